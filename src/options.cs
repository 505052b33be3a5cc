/*
 * Runs the options screen. Start loads the saved GameState.gs values before any labels are built,
 * and it hides the banner if one is showing. On each left-button release, Update raycasts from the
 * main camera, and the name of the collider that is hit picks the action. Toggles flip a 0/1 flag
 * on GameState.gs, rebuild the labels through checkLanguage, and save with Guardar. The other
 * actions open the Google Play Games screens or ask the user to sign in, show a stats dialog, or
 * return to MainTitle after a short delay.
 */
using UnityEngine;
using System.Collections;

public class options : MonoBehaviour {


	public AudioClip[] sounds;
	public GameObject[] pcElements;
	public EasyFontTextMesh[] text;
	public SpriteRenderer cupSprite;
	public SpriteRenderer userSprite;
	public Sprite[] Cup;
	public Sprite[] User;
	void Start () {
		GameState.gs.Cargar ();
		checkLanguage ();
		if (TappxManagerUnity.instance.isBannerVisible ()) {
			TappxManagerUnity.instance.hide();		
		}
		
	}

	void Update () {
		// The sprites are read every frame, so they change as soon as sign-in state changes. Index
		// 0 is used when signed in and index 1 otherwise, so Cup and User need at least two
		// entries each.
		cupSprite.sprite = (Social.localUser.authenticated)? Cup [0] : Cup [1];
		userSprite.sprite = (Social.localUser.authenticated)? User [0] : User [1];
		if (Input.GetMouseButtonUp(0)) {
			RaycastHit hitInfo = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hitInfo)){
				// Names are matched with Contains in separate if blocks, not else-if. A collider
				// whose name holds several keywords runs every matching branch, in the order
				// written.
				string word=hitInfo.collider.name;	
				if(word.Contains("language")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					// Any value other than 0 becomes 0, so after one tap the flag is back within 0
					// and 1.
					if(GameState.gs.lan==0){
						GameState.gs.lan=1;
					}else{
						GameState.gs.lan=0;
					}
					// The labels are rebuilt before saving, so the new value shows on screen at
					// once.
					checkLanguage();
					GameState.gs.Guardar();
				}
				if(word.Contains("notification")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(GameState.gs.disableNot==0){
						GameState.gs.disableNot=1;
					}else{
						GameState.gs.disableNot=0;
					}
					checkLanguage();
					GameState.gs.Guardar();
				}
				if(word.Contains("camera")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(GameState.gs.cameraM==0){
						GameState.gs.cameraM=1;
					}else{
						GameState.gs.cameraM=0;
					}
					checkLanguage();
					GameState.gs.Guardar();
				}
				if(word.Contains("music")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(GameState.gs.ownMusic==0){
						// The warning appears only when the option is turned on, in the language
						// set at that moment.
						GameState.gs.ownMusic=1;
						if(GameState.gs.lan==0){
							new MobileNativeMessage("Advertencia", "Para poder reproducir tu música, asegúrate que esta se encuentra en tu carpeta 'Music' en tu dispositivo Android");
						}else{
							new MobileNativeMessage("Advice", "For playing your music, be sure that your music is in the 'music' folder in your Android device");
						}
					}else{
						GameState.gs.ownMusic=0;
					}
					checkLanguage();
					GameState.gs.Guardar();
				}
				if(word.Contains("particle")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(GameState.gs.disablePart==0){
						GameState.gs.disablePart=1;
					}else{
						GameState.gs.disablePart=0;
					}
					checkLanguage();
					GameState.gs.Guardar();
				}
				if(word.Contains("cup")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					// The cast assumes the active social platform is the Google Play Games one.
					if(Social.localUser.authenticated){
						((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowAchievementsUI();
					}else{
						// The result is ignored here. Because the sprites read authenticated every
						// frame, a successful sign-in still shows on a later frame.
						Social.localUser.Authenticate((bool success) => {});
					}
				}
				if(word.Contains("user")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(Social.localUser.authenticated){
						Social.ShowLeaderboardUI();
					}else{
						Social.localUser.Authenticate((bool success) => {});
					}
				}
				if(word.Contains("stats")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					// Starts at 100, so a player with no games played sees 100%.
					float skill=100;
					if(GameState.gs.partidasJugadas>0){
						// The fall percentage is taken from 100 and any result at or below 0
						// becomes 0. For example, 3 falls in 12 games gives 100 - 300/12 = 75.
						skill=((100-((GameState.gs.partidasCaidas*100)/GameState.gs.partidasJugadas)) <=0) ? 0 : 100-((GameState.gs.partidasCaidas*100)/GameState.gs.partidasJugadas);
					}
					Debug.Log(skill);
					if(GameState.gs.lan==0){
						new MobileNativeMessage("Estadísticas", "Habilidad del jugador : "+skill+"%\nMejor puntuación nivel 1: "+GameState.gs.maxDistance1+
						                        "m\nMejor puntuación nivel 2: "+GameState.gs.maxDistance2+
						                        "m\nMejor puntuación nivel 3: "+GameState.gs.maxDistance3+
						                        "m\nMejor puntuación nivel 4: "+GameState.gs.maxDistance4+
						                        "m\nMejor puntuación nivel 5: "+GameState.gs.maxDistance5+
						                        "m\nMejor puntuación nivel 6: "+GameState.gs.maxDistance6+
						                        "m\nMejor puntuación nivel 7: "+GameState.gs.maxDistance7+
						                        "m\nMejor puntuación nivel 8: "+GameState.gs.maxDistance8+
						                        "m\nMejor puntuación nivel 9: "+GameState.gs.maxDistance9+
						                        "m\nMetros recorridos totales: "+GameState.gs.totalDistance+
						                        "m\nVeces que te has caído: "+GameState.gs.partidasCaidas+
						                        "\nPartidas que has jugado: "+GameState.gs.partidasJugadas+
						                        "\nSaltos totales: "+GameState.gs.totalSaltos+"\n");
					}else{
						new MobileNativeMessage("Stats", "Player skill : "+skill+"%\nBest score level 1: "+GameState.gs.maxDistance1+
						                        "m\nBest score level 2: "+GameState.gs.maxDistance2+
						                        "m\nBest score level 3: "+GameState.gs.maxDistance3+
						                        "m\nBest score level 4: "+GameState.gs.maxDistance4+
						                        "m\nBest score level 5: "+GameState.gs.maxDistance5+
						                        "m\nBest score level 6: "+GameState.gs.maxDistance6+
						                        "m\nBest score level 7: "+GameState.gs.maxDistance7+
						                        "m\nBest score level 8: "+GameState.gs.maxDistance8+
						                        "m\nBest score level 9: "+GameState.gs.maxDistance9+
						                        "m\nTotal meters: "+GameState.gs.totalDistance+
						                        "m\nTimes you've fallen: "+GameState.gs.partidasCaidas+
						                        "\nTimes you've played: "+GameState.gs.partidasJugadas+
						                        "\nTotal jumps: "+GameState.gs.totalSaltos+"\n");
					}
				
				}
				// Uses sounds[1] at full volume, where the other buttons use sounds[0].
				if(word.Contains("back")){
					AudioSource.PlayClipAtPoint(sounds[1],Camera.main.transform.position,1);
					StartCoroutine(loadLevel("MainTitle"));
				}
			}
		}
	}

	/// <summary>
	/// Waits 0.25 s so the click sound can start, then loads the level only if
	/// CanStreamedLevelBeLoaded allows it; otherwise the screen stays as it is.
	/// </summary>
	IEnumerator loadLevel (string l) {
		yield return new WaitForSeconds (.25f);
		if (Application.CanStreamedLevelBeLoaded (l))
			Application.LoadLevel (l);
			}

	/// <summary>
	/// Text slots are 0 language, 1 particles, 2 notifications, 3 back, 4 camera and 5 music, so
	/// text needs at least six entries. Each label is rewritten in full before its state is
	/// appended, so repeated calls never stack suffixes.
	/// </summary>
	void checkLanguage () { 
		if (GameState.gs.lan == 0) {
			text[0].Text = "Idioma: ";
			text[1].Text =  "Particulas: ";
			text[2].Text = "Notificaciones: ";
			text[3].Text = "Atrás";
			text[4].Text = "Movimiento de cámara: ";
			text[5].Text = "Reproducir tu carpeta de\nmúsica personal: ";
		} else {
			text[0].Text = "Language: ";
			text[1].Text =  "Particles: ";
			text[2].Text = "Notifications: ";
			text[3].Text = "Go back";
			text[4].Text = "Camera movement: ";
			text[5].Text = "Play your personal music\nfolder: ";
		}
		// The states codes do not follow the slot numbers: slot 4 gets code 3 and slot 5 gets code
		// 5. Slot 3, the back button, gets no state.
		text [0].Text += states (0);
		text [1].Text += states (1);
		text [2].Text += states (2);
		text [4].Text += states (3);
		text [5].Text += states (5);
	}

	/// <summary>
	/// Codes with no case, such as 4, return null, and appending null adds nothing. The music case
	/// is reversed from the others: ownMusic 1 shows ON, while a disable flag or cameraM set to 1
	/// shows OFF.
	/// </summary>
	string states (int x) {
		string ret = null;
		switch (x) {
		case 0:
			ret= (GameState.gs.lan == 0) ? "Español" : "English";
			break;
		case 1:
			ret= (GameState.gs.disablePart == 1) ? "OFF" : "ON";
			break;
		case 2:
			ret= (GameState.gs.disableNot == 1) ? "OFF" : "ON";
			break;
		case 3:
			ret= (GameState.gs.cameraM == 1) ? "OFF" : "ON";
			break;
		case 5:
			ret= (GameState.gs.ownMusic == 1) ? "ON" : "OFF";
			break;
		}
				
		return ret;
	}
}
