using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
    /// <summary>
    /// IVEC exchanges with a printer through cnmpu2 (network: targets hold its IP address) or cnmpu3 (USB:
    /// targets hold its port name), each a request written to the control URL and the reply read back; the
    /// replies are read with cnclxml. An exchange whose reply is no "OK" (or fails the filter) is tried again
    /// as the settings of the port kind say.
    /// </summary>
    public class IvecHandler<TWrapper> : IIvecHandler where TWrapper : class
    {
        private readonly ICnclxmlWrapper cnclxmlWrapper;
        private readonly TWrapper cnmpuWrapper;
        private readonly string target;
        private readonly IPrinterCommInfo commInfo;

        public IvecHandler(ICnclxmlWrapper cnclxmlWrapper, TWrapper cnmpuWrapper, List<string> targets, IIvecSettingInfo ivecSettingInfo)
        {
            this.cnclxmlWrapper = cnclxmlWrapper;
            this.cnmpuWrapper = cnmpuWrapper;
            // Only the first target is used. A null or empty list leaves target null, and every
            // exchange is then made with a null address or port name.
            target = targets?.FirstOrDefault();
            // The PU3 settings go with a cnmpu3 wrapper and the PU2 settings with any other
            // wrapper. Missing settings leave commInfo null, and the defaults in Request and
            // Exchange then apply.
            commInfo = cnmpuWrapper is ICnmpu3Wrapper ? ivecSettingInfo?.PU3IvecSettingInfo : ivecSettingInfo?.PU2IvecSettingInfo;
        }

        public bool GetDeviceServiceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag)
        {
            readDataListWithIvecTag = new Dictionary<string, bool>();
            var request = string.Format(CoreConstants.IvecFormatGetCapability, CoreConstants.IvecServiceType_Device);
            if (!Request(request, CoreConstants.IvecServiceType_Device, ivecTagList, null, out var values))
            {
                return false;
            }

            foreach (var tag in ivecTagList)
            {
                // A tag counts as supported when it appears in the reply at all; its value is
                // ignored.
                readDataListWithIvecTag[tag] = values.ContainsKey(tag);
            }

            return true;
        }

        public bool GetDeviceServiceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            var request = string.Format(CoreConstants.IvecFormatGetConfiguration, CoreConstants.IvecServiceType_Device);
            return Request(request, CoreConstants.IvecServiceType_Device, ivecTagList, filter, out readDataListWithIvecTag);
        }

        /// <summary>
        /// Starts a job, sets the value within it and ends the job.
        /// </summary>
        public bool SetDeviceServiceConfiguration(string tagName, string param)
        {
            var device = CoreConstants.IvecServiceType_Device;
            var jobIDTag = string.Format(CoreConstants.IvecTagDeviceJobID, device);
            // The job must give back an ID. Without one, nothing is set and no end-job request is
            // sent.
            if (!Request(string.Format(CoreConstants.IvecFormatStartJob, device), device, new List<string> { jobIDTag }, null, out var values)
                || !values.TryGetValue(jobIDTag, out var jobIDs))
            {
                return false;
            }

            // values only ever holds non-empty lists, so First always finds an element.
            var jobID = jobIDs.First();
            // With an empty tag list, only the reply's success code decides the result.
            var result = Request(string.Format(CoreConstants.IvecFormatSetConfiguration, device, jobID, tagName, param), device, new List<string>(), null, out _);
            // The end-job request is sent even when the set failed, so the job is not left open.
            // Its own result is ignored.
            Request(string.Format(CoreConstants.IvecFormatEndJob, device, jobID), device, new List<string>(), null, out _);
            return result;
        }

        public bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            var request = string.Format(CoreConstants.IvecFormatGetStatus, CoreConstants.IvecServiceType_Device);
            return Request(request, CoreConstants.IvecServiceType_Device, ivecTagList, filter, out readDataListWithIvecTag);
        }

        public bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            var request = string.Format(CoreConstants.IvecFormatGetStatus, CoreConstants.IvecServiceType_Print);
            return Request(request, CoreConstants.IvecServiceType_Print, ivecTagList, filter, out readDataListWithIvecTag);
        }

        /// <summary>
        /// Sends the request until an "OK" reply that passes the filter comes; values holds the values of each
        /// tag the reply has.
        /// </summary>
        private bool Request(string request, string serviceType, List<string> ivecTagList, Predicate<Dictionary<string, List<string>>> filter, out Dictionary<string, List<string>> values)
        {
            values = new Dictionary<string, List<string>>();
            // There is always at least one try, even when the count is zero, negative or missing.
            // A count of 3 gives up to 3 exchanges with 2 waits between them.
            var tryCount = Math.Max(commInfo?.PuConnectionTryCount ?? 1, 1);
            for (var i = 0; i < tryCount; i++)
            {
                if (i > 0)
                {
                    // The wait comes only between tries, never before the first. With no settings
                    // there is no wait.
                    Thread.Sleep(commInfo?.PuConnectionRetryWaitTime ?? 0);
                }

                var reply = Exchange(request);
                // The reply must carry the success code at the response tag of this service type.
                // Otherwise it counts like no reply.
                if (reply == null
                    || Parse(reply, string.Format(CoreConstants.IvecTagDeviceResponse, serviceType)).FirstOrDefault() != CoreConstants.IvecResponseParamSuccess)
                {
                    continue;
                }

                // values is rebuilt for each accepted reply. When every later try fails, it keeps
                // the last reply the filter rejected, or stays empty when none got this far.
                values = new Dictionary<string, List<string>>();
                foreach (var tag in ivecTagList)
                {
                    var tagValues = Parse(reply, tag);
                    // A tag missing from the reply gets no entry, never an empty list.
                    if (tagValues.Count > 0)
                    {
                        values[tag] = tagValues;
                    }
                }

                if (filter == null || filter(values))
                {
                    return true;
                }
            }

            CrossModelHandler.TraceLog($"No IVEC reply from {target}");
            return false;
        }

        /// <summary>
        /// The printer's reply to the request, or null.
        /// </summary>
        private string Exchange(string request)
        {
            // With no settings, a timeout of 0 is passed to the read.
            var timeout = commInfo?.PuConnectionTimeout ?? 0;
            string reply = null;
            if (cnmpuWrapper is ICnmpu2Wrapper pu2)
            {
                var handle = pu2.Pu2Open();
                // A handle of 0 means the open failed; there is nothing to close.
                if (handle == 0)
                {
                    return null;
                }

                try
                {
                    // The steps must run in this order, and the first one that fails skips the
                    // rest. A failed read drops whatever reply it gave.
                    var ok = pu2.Pu2SetIP(handle, target) == Cnmpu2Error.Ok
                        && pu2.Pu2SetUrl(handle, CoreConstants.CnmpuUrlControl) == Cnmpu2Error.Ok
                        && pu2.Pu2Write(handle, request) == Cnmpu2Error.Ok
                        && pu2.Pu2Read(handle, out reply, timeout) == Cnmpu2Error.Ok;
                    return ok ? reply : null;
                }
                finally
                {
                    // The handle is closed on every path after a successful open, exceptions
                    // included.
                    pu2.Pu2Close(handle);
                }
            }

            // This is checked after cnmpu2, so a wrapper of both kinds goes the network way.
            if (cnmpuWrapper is ICnmpu3Wrapper pu3)
            {
                var handle = pu3.Pu3Open();
                if (handle == 0)
                {
                    return null;
                }

                try
                {
                    var ok = pu3.Pu3SetPortName(handle, target) == Cnmpu3Error.Cnmpu3ErrorSuccess
                        && pu3.Pu3SetUrl(handle, CoreConstants.CnmpuUrlControl) == Cnmpu3Error.Cnmpu3ErrorSuccess
                        && pu3.Pu3Write(handle, request) == Cnmpu3Error.Cnmpu3ErrorSuccess
                        && pu3.Pu3Read(handle, out reply, timeout) == Cnmpu3Error.Cnmpu3ErrorSuccess;
                    return ok ? reply : null;
                }
                finally
                {
                    pu3.Pu3Close(handle);
                }
            }

            // A wrapper of neither kind makes every exchange null, so Request fails after all its
            // tries.
            return null;
        }

        /// <summary>
        /// The values at the IVEC path in the reply.
        /// </summary>
        private List<string> Parse(string reply, string tag)
        {
            // Having no parser or a failed parse gives the same empty list as a missing tag. Both
            // the reply and the tag go to the parser as UTF-8 bytes.
            if (cnclxmlWrapper == null || !cnclxmlWrapper.IvecXmlParse(Encoding.UTF8.GetBytes(reply), Encoding.UTF8.GetBytes(tag), out var parsed))
            {
                return new List<string>();
            }

            return parsed.Select(p => Encoding.UTF8.GetString(p)).ToList();
        }
    }
}
