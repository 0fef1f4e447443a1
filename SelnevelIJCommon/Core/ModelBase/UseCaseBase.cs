using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the core use cases: each is built from the services it uses.
    /// </summary>
    public abstract class UseCaseBase
    {
        private readonly List<object> serviceList;

        protected UseCaseBase(IEnumerable<object> serviceList)
        {
            this.serviceList = serviceList?.ToList() ?? new List<object>();
        }

        /// <summary>
        /// The first service of the given type, or null.
        /// </summary>
        protected object ExtractService(Type serviceType)
        {
            return serviceList.FirstOrDefault(serviceType.IsInstanceOfType);
        }

        /// <summary>
        /// Ends the use case and its services.
        /// </summary>
        public virtual void Terminate()
        {
            foreach (var service in serviceList.OfType<ServiceBase>())
            {
                service.Terminate();
            }
        }
    }
}
