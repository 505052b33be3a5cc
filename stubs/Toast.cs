/*
 * Stand-in for the Android toast helper: a text shows only while IS_ENABLED is false, which it
 * then sets; the callers reset it.
 */
using System;

public static class Toast
{
	public static bool IS_ENABLED;

	public static void showText(string text, int seconds)
	{
		if (IS_ENABLED)
			return;
		IS_ENABLED = true;
		Console.WriteLine("toast: " + text);
	}
}
