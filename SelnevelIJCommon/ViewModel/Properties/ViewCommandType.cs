namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Kinds of view commands, recorded with each executed command in the activity history.
    /// The framework records <see cref="ViewModelInternalCommand"/> for inner commands registered
    /// without a kind, <see cref="ViewClosingCommand"/> when the user closes the window and
    /// <see cref="ForceTerminateOnUSetup"/> for a command registered <see cref="IdleOrClose"/>.
    /// </summary>
    public enum ViewCommandType
    {
        Other,
        ViewModelInternalCommand,
        ViewClosingCommand,
        ForceTerminateOnUSetup,
        Asynchronous,
        AutoNavigate,
        BackOff,
        ClearAllAndTag,
        Dialog,
        Forward,
        GoToNext,
        IdleOrClose,
        InnerGoTo,
        Interrupt,
        InterruptSetup,
        Message,
        Navigate,
        NavigateCyclic,
        NavigateExit,
        Next,
        NoParameter,
        OpenBrowser,
        OpenPopup,
        OpenPopupOrChangeWindow,
        OpenWebManual,
        Outer,
        ParameterLess,
        Retry,
        Show,
        ShowPopup,
        Special,
        Un_requisite,
    }
}
