using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupObjects
{
    /// <summary>
    /// What the user searched a printer by.
    /// </summary>
    public class MSetupIPSearchInfo : IMSetupIPSearchInfo
    {
        /// <summary>
        /// The address is kept as entered and is not checked against the search type.
        /// </summary>
        public MSetupIPSearchInfo(string address, IPSearchType ipSearchType)
        {
            Address = address;
            IpSearchType = ipSearchType;
        }

        public string Address { get; }

        public IPSearchType IpSearchType { get; }
    }
}
