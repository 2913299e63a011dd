/*
 * Observers register per name. PostNotification first prunes destroyed observers, then
 * SendMessages the name with a Notification to a copy of the list, so adding observers during a
 * send is harmless. An unregistered name does nothing, and registering the same observer twice
 * delivers to it twice.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Sends a named notification to each live observer of that name, by SendMessage.
/// </summary>
public class NotificationCenter {
	public class Notification {
		public Component sender;
		public string name;
		public Notification (Component sender, string name) {
			this.sender = sender;
			this.name = name;
		}
	}

	public static readonly NotificationCenter DefaultCenter = new NotificationCenter ();

	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey (name)) {
			observers [name] = new List<Component> ();
		}
		observers [name].Add (observer);
	}

	public void PostNotification (Component sender, string name) {
		List<Component> list;
		if (!observers.TryGetValue (name, out list)) {
			return;
		}
		list.RemoveAll (o => o == null);
		foreach (Component observer in list.ToArray ()) {
			observer.SendMessage (name, new Notification (sender, name));
		}
	}
}
