using System.Linq;
using System.Text;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnclxml;
using Selnevel.IJ.Setup.Net.Cnmpu2;
using Xunit;

namespace Selnevel.Tests.Core
{
    public class WrappersIvecTests
    {
        /// <summary>
        /// The operation name is the key the device description answers under
        /// (ivec.GetDeviceServiceStatus).
        /// </summary>
        private const string Request =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\"><ivec:contents><ivec:operation>GetDeviceServiceStatus</ivec:operation></ivec:contents></cmd>";

        private const string Response =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\" xmlns:vcn=\"y\"><ivec:contents>" +
            "<ivec:param_set servicetype=\"print\"><vcn:pdr>9</vcn:pdr></ivec:param_set>" +
            "<ivec:param_set servicetype=\"device\"><vcn:printer_setup><ivec:marker_info>" +
            "<ivec:ink><ivec:color>black</ivec:color><ivec:status>ok</ivec:status></ivec:ink>" +
            "<ivec:ink><ivec:color>cyan</ivec:color><ivec:status>low</ivec:status></ivec:ink>" +
            "</ivec:marker_info></vcn:printer_setup></ivec:param_set></ivec:contents></cmd>";

        [Fact]
        public void IvecXmlParse_OfThePrintersAnswer_GivesTheValuesAtTheTag()
        {
            // The description maps the operation to the exact answer the printer returns.
            using (var devices = new WrappersDevices("[printer]\nname=Office\nip=127.0.0.2\nivec.GetDeviceServiceStatus=" + Response + "\n"))
            {
                var cnmpu2 = new Cnmpu2Wrapper();
                var handle = cnmpu2.Pu2Open();
                string answer;
                try
                {
                    Assert.Equal(Cnmpu2Error.Ok, cnmpu2.Pu2SetIF(handle, Cnmpu2IfType.Http));
                    Assert.Equal(Cnmpu2Error.Ok, cnmpu2.Pu2SetIP(handle, "127.0.0.2"));
                    Assert.Equal(Cnmpu2Error.Ok, cnmpu2.Pu2Write(handle, Request));
                    // The read waits up to PU2READ_NOCONTENT_RETRY_TIMEOUT for content.
                    Assert.Equal(Cnmpu2Error.Ok, cnmpu2.Pu2Read(handle, out answer, CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT));
                }
                finally
                {
                    // The handle is closed before parsing and even if a call failed.
                    cnmpu2.Pu2Close(handle);
                }

                // Parsing gives every value at the tag, in document order. Both ink colors come
                // from the device param_set, black before cyan.
                Assert.True(new CnclxmlWrapper().IvecXmlParse(Encoding.UTF8.GetBytes(answer), Encoding.UTF8.GetBytes(CoreConstants.IvecTagInkColor), out var colors));
                Assert.Equal(new[] { "black", "cyan" }, colors.Select(c => Encoding.UTF8.GetString(c)));
            }
        }

        [Fact]
        public void IvecXmlParse_OfATruncatedAnswer_Fails()
        {
            // Dropping the last 20 characters cuts off closing tags, so the document is no longer
            // well formed.
            var truncated = Encoding.UTF8.GetBytes(Response.Substring(0, Response.Length - 20));

            Assert.False(new CnclxmlWrapper().IvecXmlParse(truncated, Encoding.UTF8.GetBytes(CoreConstants.IvecTagInkColor), out var values));
            // On failure the values are an empty list, not null.
            Assert.Empty(values);
        }
    }
}
