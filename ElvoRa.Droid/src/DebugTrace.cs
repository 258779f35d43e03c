using MvvmCross.Platform.Platform;

namespace ElvoRa.Droid
{
	/// <summary>
	/// Trace target that Setup.CreateDebugTrace hands to MvvmCross; log output itself goes to the console provider.
	/// </summary>
	public class DebugTrace : IMvxTrace
	{
	}
}
