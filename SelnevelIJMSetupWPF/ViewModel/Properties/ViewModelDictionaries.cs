namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// Tables of the view-model layer; the application's dictionaries class implements it.
    /// </summary>
    public interface IViewModelDictionaries
    {
    }

    /// <summary>
    /// Holds the tables of the view-model layer, assigned once at startup.
    /// </summary>
    public static class ViewModelDictionaries
    {
        public static IViewModelDictionaries Dictionaries { get; set; }
    }
}
