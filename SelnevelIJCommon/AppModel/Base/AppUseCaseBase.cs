using Selnevel.IJ.Common.Core.ModelBase;

namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// Base of the application's use cases: each is built over one core use case.
    /// </summary>
    public class AppUseCaseBase
    {
        /// <param name="useCase">The core use case this use case works through.</param>
        public AppUseCaseBase(object useCase)
        {
            UseCase = useCase;
        }

        /// <summary>
        /// The core use case this use case works through.
        /// </summary>
        protected object UseCase { get; }

        /// <summary>
        /// Ends the use case and the core use case under it.
        /// </summary>
        public virtual void Terminate()
        {
            (UseCase as UseCaseBase)?.Terminate();
        }
    }
}
