namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    /// <summary>
    /// What a view model asks of the window beside popups and message boxes.
    /// </summary>
    public interface IPopupHandler
    {
        void HidePopupDialog();

        void CloseWindow();

        void ShowWindow();

        void HideWindow();
    }

    /// <summary>
    /// Shows popups of one popup type.
    /// </summary>
    public interface IPopupHandler<in TPopup>
    {
        void ShowPopupDialog(TPopup popupType);
    }

    /// <summary>
    /// Shows message boxes of one message box type and returns the button pressed.
    /// </summary>
    public interface IPopupHandler<out TRet, in TMsg>
    {
        /// <param name="message">A text put into the message box's text; null for none.</param>
        TRet ShowMessageBox(TMsg messageBoxType, string message);
    }

    /// <summary>
    /// Everything a view model of <c>ViewModelBase&lt;TRet, TMsg, TPopup&gt;</c> asks of the window.
    /// </summary>
    public interface IPopupHandler<out TRet, in TMsg, in TPopup> : IPopupHandler<TRet, TMsg>, IPopupHandler<TPopup>, IPopupHandler
    {
    }
}
