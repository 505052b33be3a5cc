using UnityEngine;

/// <summary>
/// The trigger under the track. A runner that falls in uses a life while it has one, else it dies.
/// </summary>
public class deadZone : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player") {
			if (GameState.gs.life > 0) {
				NotificationCenter.DefaultCenter().PostNotification(this, "NewLife");
			} else {
				NotificationCenter.DefaultCenter().PostNotification(this, "PlayerDead");
			}
		}
	}
}
