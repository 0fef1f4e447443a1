/*
 * Runs APIs named by strings, either directly or after a request arrives.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    public interface IAppCommUseCase
    {
        void ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr);
        bool WaitRequestAndExecuteAPI(int timeoutForConnection);
    }
}
