/*
 * Plays the hit clip at the camera position, at volume 0.1, when this body collides.
 */
using UnityEngine;

public class collisionObject : MonoBehaviour {
	public AudioClip hit;

	void OnCollisionEnter2D(Collision2D other) 
	{
		// Speeds under 0.5 stay silent, so resting contacts make no sound.
		if(rigidbody2D.velocity.magnitude >= 0.5f)
			AudioSource.PlayClipAtPoint (hit, Camera.main.transform.position, 0.1f);
	}
}
