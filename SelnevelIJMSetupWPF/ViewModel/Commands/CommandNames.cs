namespace Selnevel.IJ.MSetup.WPF.ViewModel.Commands
{
    // The names of MSetup view commands, as recorded in the activity history. A route navigator
    // compares the last command's name with nameof() of these classes.

    public sealed class NextButtonCommand { private NextButtonCommand() { } }

    public sealed class OtherPrinterCommand { private OtherPrinterCommand() { } }

    public sealed class ConnectOtherPrinterCommand { private ConnectOtherPrinterCommand() { } }

    public sealed class InnerCommandForSelectCancel { private InnerCommandForSelectCancel() { } }

    public sealed class SearchAgainCommand { private SearchAgainCommand() { } }
}
