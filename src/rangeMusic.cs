using UnityEngine;

/// <summary>
/// Moves the game camera up and down a little with the music while it plays. createPlayer disables
/// it when the camera movement option is off.
/// </summary>
public class rangeMusic : MonoBehaviour {

	private float startY;

	void Start () {
		startY = transform.position.y;
	}

	void Update () {
		if (audio.isPlaying) {
			transform.position = new Vector3(transform.position.x, startY + Mathf.Sin(audio.time * audio.pitch * 8f) * 0.1f, transform.position.z);
		}
	}
}
