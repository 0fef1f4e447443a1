using System.Collections.Generic;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.UseCase.AppComm
{
    /// <summary>
    /// The elevated setup helper's side of the calls the setup hands it: runs the wrapper API asked for and
    /// answers over the named pipe.
    /// </summary>
    public class AppCommUseCase : UseCaseBase, IAppCommUseCase
    {
        private readonly IExecuteApiService executeApiService;
        private readonly IProcessCommService processCommService;
        private bool isServerCreated;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceList">サービスリスト</param>
        public AppCommUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            this.executeApiService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IExecuteApiService)) as IExecuteApiService);
            this.processCommService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IProcessCommService)) as IProcessCommService);
        }

        /// <summary>
        /// One call given on the command line (administrator mode): runs it and sends the result to the
        /// setup's pipe.
        /// </summary>
        public void ExecuteAPI(string typeName, string apiName, string paramStr, string genericTypeStr)
        {
            var result = this.executeApiService.ExecuteAPI(typeName, apiName, paramStr, genericTypeStr);
            if (!this.processCommService.ConnectAndSendData(CoreConstants.PipeServerName, result))
            {
                CrossModelHandler.TraceLog($"AppCommUseCase: the result of {apiName} was not sent");
            }
        }

        /// <summary>
        /// Serves one request of the setup on the helper's pipe (standard mode); false when none came in time or
        /// the setup asked the helper to end.
        /// </summary>
        public bool WaitRequestAndExecuteAPI(int timeoutForConnection)
        {
            if (!this.isServerCreated && !(this.isServerCreated = this.processCommService.CreateServer()))
            {
                return false;
            }

            if (!this.processCommService.WaitConnectionAsync(timeoutForConnection).Result)
            {
                return false;
            }

            var request = this.processCommService.ReceiveData();
            var isEnd = request == null || this.processCommService.IsCommEndRequest(request);
            if (!isEnd)
            {
                this.processCommService.SendData(this.executeApiService.ExecuteAPI(request));
            }

            // Each request of the setup comes on a connection of its own.
            this.isServerCreated = this.processCommService.CloseAndCreateServer();
            return !isEnd;
        }
    }
}
