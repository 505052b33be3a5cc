/*
 * Stand-in for the Android toast helper: it shows each text it is asked to show. IS_ENABLED is
 * only a field the callers set.
 */
using System;

public static class Toast
{
	public static bool IS_ENABLED;

	public static void showText(string text, int seconds)
	{
		Console.WriteLine("toast: " + text);
	}
}
