/*
 * Stand-in for the local notifications plug-in: send() prints the notification it would schedule.
 */
using System;
using UnityEngine;

public class ELANNotification : MonoBehaviour
{
	public string message;
	public string title;
	public int delay;
	public int repetition;
	public bool useVibration;

	public void send()
	{
		Console.WriteLine("notification in " + delay + " s, every " + repetition + " s: " + title + ": " + message);
	}
}
