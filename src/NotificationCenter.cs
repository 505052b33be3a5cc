using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Named notifications between scripts. An observer gets a call to its own method of the posted
/// name, with the Notification where the method takes one; observers destroyed since they were
/// added are dropped.
/// </summary>
public class NotificationCenter {

	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter () {
		if (defaultCenter == null) {
			defaultCenter = new NotificationCenter();
		}
		return defaultCenter;
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey(name)) {
			observers[name] = new List<Component>();
		}
		observers[name].Add(observer);
	}

	public void PostNotification (Component aSender, string aName) {
		if (!observers.ContainsKey(aName)) {
			return;
		}
		Notification notification = new Notification(aSender, aName);
		observers[aName].RemoveAll(observer => observer == null);
		// Only the observer component itself is called, in the order the observers were added.
		foreach (Component observer in observers[aName].ToArray()) {
			MethodInfo method = observer.GetType().GetMethod(aName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(observer, method.GetParameters().Length == 1 ? new object[] { notification } : null);
			}
		}
	}
}
