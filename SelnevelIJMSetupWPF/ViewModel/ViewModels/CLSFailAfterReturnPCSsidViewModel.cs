namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-18": cableless setup failed after the PC went back to its own network from
    /// the one the printer was set to; it goes on as "2-7-9".
    /// </summary>
    public class CLSFailAfterReturnPCSsidViewModel : CLSFailViewModel
    {
        public CLSFailAfterReturnPCSsidViewModel(object[] objectArgs)
            : base(objectArgs)
        {
        }
    }
}
