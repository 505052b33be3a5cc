/*
 * Stand-in for the native popups plug-in: preloader, message box and yes/no dialog. Each prints
 * what the player would see; the host answers the open dialog.
 */
using System;

public static class MNP
{
	private static bool shown;

	public static void ShowPreloader(string title, string message)
	{
		shown = true;
		Console.WriteLine("preloader: " + title + " - " + message);
	}

	public static void HidePreloader()
	{
		if (shown)
			Console.WriteLine("preloader hidden");
		shown = false;
	}
}

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message)
	{
		Console.WriteLine("message: " + title + ": " + message.Replace("\n", " / "));
	}
}

public class MobileNativeDialog
{
	/// <summary>The dialog waiting for the player's answer.</summary>
	public static MobileNativeDialog open;

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message, string yes, string no)
	{
		open = this;
		Console.WriteLine("dialog: " + title + ": " + message + " [" + yes + "] [" + no + "]");
	}

	/// <summary>The host's answer to the open dialog.</summary>
	public static void Answer(bool yes)
	{
		MobileNativeDialog dialog = open;
		open = null;
		if (dialog != null && dialog.OnComplete != null)
			dialog.OnComplete(yes ? MNDialogResult.YES : MNDialogResult.NO);
	}
}
