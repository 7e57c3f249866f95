// Stand-in for the native popups plugin (TheNextFlow.UnityPlugins): prints the alert and, as the tap
// on its one button, calls back. Only the member that the game calls.
using System;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
		{
			Console.WriteLine("Alert: " + title + ": " + message + " [" + cancel + "]");
			onCancel();
		}
	}
}
