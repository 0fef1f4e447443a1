namespace Selnevel.IJ.Common.ViewModel.Commands
{
    // The names of common view commands, as recorded in the activity history. A route navigator
    // compares the last command's name with nameof() of these classes.

    public sealed class AutoNavigateCommand { private AutoNavigateCommand() { } }

    /// <summary>
    /// These classes have private constructors and are never created. Only their names matter, so
    /// renaming one changes the recorded command name and breaks the navigator's nameof comparison.
    /// </summary>
    public sealed class EPDetectAutoNavigateCommand { private EPDetectAutoNavigateCommand() { } }

    public sealed class ConnectCommand { private ConnectCommand() { } }

    public sealed class OtherConnectIFCommand { private OtherConnectIFCommand() { } }

    public sealed class OtherConnectIFInPopupCommand { private OtherConnectIFInPopupCommand() { } }

    public sealed class InnerGotoNextCommand { private InnerGotoNextCommand() { } }

    public sealed class InnerGotoClsFailCommand { private InnerGotoClsFailCommand() { } }

    public sealed class ConnectByUSBCommand { private ConnectByUSBCommand() { } }

    public sealed class ConnectByWirelessCommand { private ConnectByWirelessCommand() { } }

    public sealed class ConnectByWiredCommand { private ConnectByWiredCommand() { } }

    public sealed class WifiInfraSetupCommand { private WifiInfraSetupCommand() { } }

    public sealed class UsbSetupCommand { private UsbSetupCommand() { } }

    public sealed class SetTargetAndConnectCommand { private SetTargetAndConnectCommand() { } }

    public sealed class AlternativeMethodCommand { private AlternativeMethodCommand() { } }

    public sealed class InnerEPConnectCommand { private InnerEPConnectCommand() { } }

    public sealed class InnerEPDetectNextCommand { private InnerEPDetectNextCommand() { } }

    public sealed class OtherSelectionButtonCommand { private OtherSelectionButtonCommand() { } }

    /// <summary>
    /// nameof gives only the bare class name, so a class of the same name elsewhere would compare
    /// equal.
    /// </summary>
    public sealed class InputPasswordOtherSelectionButtonCommand { private InputPasswordOtherSelectionButtonCommand() { } }
}
