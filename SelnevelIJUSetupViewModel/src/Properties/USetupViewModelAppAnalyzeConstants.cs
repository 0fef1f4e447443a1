/*
 * Holds fixed string keys for a screen and a button, each equal to its own property name.
 */
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
	public static class USetupViewModelAppAnalyzeConstants
	{
		public static string Screen_CloseApp { get; } = "Screen_CloseApp";
		public static string PushButton_QuitSetup { get; } = "PushButton_QuitSetup";
	}
}
