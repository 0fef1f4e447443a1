using System.Collections.Generic;

namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the services: each is built from the DLL wrappers it uses and picks its own out of the list.
    /// </summary>
    public abstract class ServiceBase
    {
        protected ServiceBase(IEnumerable<object> dllWrapperList)
        {
        }

        /// <summary>
        /// Ends the service; services that hold native instances or handlers release them here.
        /// </summary>
        public virtual void Terminate()
        {
        }
    }
}
