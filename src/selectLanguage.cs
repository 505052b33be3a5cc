/*
 * Loads saved state and clears mute, then activates the ms object and accepts taps after 2.25 s
 * and plays a sound at 2.75 s; a tap saves and loads the title scene.
 */
using UnityEngine;

public class selectLanguage : MonoBehaviour {

	public AudioClip[] sound;
	public GameObject ms;
	
	private bool isTouched;
	private bool condition;
	// Use this for initialization
	void Start () {
		GameState.gs.Cargar();
		GameState.gs.mute = 0; // Pongo reset
		Invoke("startSound", 2.25f);
		Invoke("startSoundClick", 2.75f);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(Input.GetMouseButtonDown(0) && condition){
			AudioSource.PlayClipAtPoint(sound[0],Camera.main.transform.position,1f);
			isTouched = !isTouched;
			changeLevel();
		}
	}
	
	void changeLevel()
	{
		GameState.gs.Guardar();
		Application.LoadLevel("MainTitle");
	}
	
	void startSound(){
		// condition starts false, so taps are ignored until this runs.
		condition = !condition;
		ms.SetActive(true);
	}
	
	void startSoundClick()
	{
		AudioSource.PlayClipAtPoint(sound[1],Camera.main.transform.position,1f);
	}
}
