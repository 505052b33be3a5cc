/*
 * Runs the cannon launch. The swing sound plays while the body's angle is outside 93 to 150. The
 * first press stops the swing and launches the cube with a force set by the angle. After 2.5 s the
 * screen fades and the camera music is turned down step by step before ChooseLevel loads.
 */
using UnityEngine;

public class shootCanyon : MonoBehaviour {
	public GameObject cube;
	public GameObject clight;
	GameObject body;
	bool canyonIsStopped=false;
	bool isShooted=false;
	public Animator blackScreenAnimator;
	public float yForce=200;
	public float xForce=200;
	// Use this for initialization
	void Start () {
		blackScreenAnimator.SetBool ("on", true);
		body = this.transform.Find ("foot").transform.Find ("body").gameObject;
	}
	public void playAudio () {
		if (!body.audio.isPlaying && !canyonIsStopped) {
			body.audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (body.transform.localEulerAngles.z <= 93 || body.transform.localEulerAngles.z >= 150) {
			playAudio();		
		}

		if (Input.GetMouseButtonDown (0)||Input.GetButtonDown("Fire1")||Input.GetKeyDown(KeyCode.Space)) {
			if(!isShooted){
				isShooted=true;
				audio.Play();
				if(body.audio.isPlaying){
					body.audio.Stop();
				}
				canyonIsStopped=true;
				clight.SetActive(true);
				Invoke("stoplight",0.02f);
				body.GetComponent<Animator>().speed = 0f;
				cube.SetActive (true);
				cube.rigidbody2D.isKinematic=false;
				float currentBodyRotationZ =body.transform.localEulerAngles.z;
				// The vertical force grows with the angle. For example, 155 degrees with a yForce
				// of 200 gives 200 * 75 / 150 = 100, and any angle below 80 gives downward force.
				cube.rigidbody2D.AddForce(new Vector2(xForce, yForce*(currentBodyRotationZ-80)/150));
				Invoke("fade",2.5f);
			}
		}
	}

	void fade () {
		blackScreenAnimator.SetBool ("on", false);
		this.muteAudio ();
	}
	void muteAudio () {
		// Lowers the volume by 0.01 every 0.1 s, so from full volume it takes about 10 s before
		// the level loads.
		if (Camera.main.audio.volume != 0) {
			Camera.main.audio.volume -= 0.01f;
			Invoke("muteAudio",0.1f);
			
		} else {
			Application.LoadLevel("ChooseLevel");
		}
	}
	void stoplight (){
		clight.SetActive (false);
	}
}
