using UnityEngine;

/// <summary>
/// mute 0 means sound on and 1 means muted. This value also indexes the sound textures.
/// </summary>
public class muteAudio : MonoBehaviour {
	
	public static muteAudio mute;
	public Texture[] sound;
	GameObject soundButton;

	void Awake () {
		mute=this;
		soundButton=GameObject.Find("muteButton");
	}

	void Start () {
		GameState.gs.Cargar ();
		if (GameState.gs.mute == 1) {
			AudioListener.volume=0;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// sound must hold at least two textures, one for each mute state.
		soundButton.renderer.material.mainTexture = sound [GameState.gs.mute];
		// Removes itself once a scene whose name contains Game is loaded.
		if(Application.loadedLevelName.Contains("Game")){
			Destroy(gameObject);
		}
	}


	void OnMouseDown () {
		if (GameState.gs.mute == 0) {
			AudioListener.volume=0;
				GameState.gs.mute=1;
				GameState.gs.Guardar();
		}else if(GameState.gs.mute == 1){
			AudioListener.volume=1;
				GameState.gs.mute=0;
				GameState.gs.Guardar();
		}
	}
}
