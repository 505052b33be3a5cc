/*
 * Runs one play session of a level: it spawns the chosen guinea pig, keeps the camera beside it,
 * and turns screen taps and the Escape key into pause, mute, restart, menu and social actions.
 * Start must run GameState.gs.Cargar() before anything else, because almost every step reads the
 * loaded settings. When the player dies, endGame fills the result panels and the save box opens
 * half a second later. Paying to continue goes through writeStates, which stores the run's state.
 * Every scene change ends in changeSameLevel, which saves and then loads the next scene.
 */
using System;
using System.Collections;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class createPlayer : MonoBehaviour
{
	/// <summary>
	/// Set to the last instance that ran Awake.
	/// </summary>
	public static createPlayer cplayer;
	
	//para direccionar la cámara al personaje
	Transform player;
	
	/// <summary>
	/// Horizontal distance LateUpdate keeps between the camera and the player.
	/// </summary>
	public float CameraSeparation = 6;
	
	[HideInInspector]
	public bool opened = false;
	
	[HideInInspector]
	public bool passed = false;
	
	public AudioClip[] sounds;
	
	//texto para nombre del nivel y puntuación final
	public EasyFontTextMesh finalItemsText;
	
	/// <summary>
	/// Created once by openSaveGuineaPigBox, so later openings of the save box don't spawn another
	/// video button.
	/// </summary>
	GameObject videoHolder;
	
	//para mostrar u ocultar el gui
	[HideInInspector]
	public GameObject[] HideGUI;
	
	//para mostrar u ocultar el gui
	public GameObject[] pauseMenuText;
	
	public GameObject[] pauseText;
	
	public GameObject[] isPCElements;
	
	//para el sprite de la guineapig
	public Texture[] GuineaPigsLife;
	
	public Sprite[] SuperPowerImage;
	
	//para el sprite del sori
	public Sprite[] Cup;
	
	public Sprite[] sound;
	
	//para salvar cobaya y terminar nivel
	public GameObject other, saveGuineaPigBox, endLevelBox, blackScreen, lifeIcon, pauseTextPC, soundIcon;
	
	public GameObject tryLuckText;
	
	public GameObject pauseButton;
	
	//para script universal
	public MonoBehaviour someJS;
	 
	/// <summary>
	/// Sprites for the two social buttons and for the super power icon that changeSprite picks.
	/// </summary>
	public SpriteRenderer cupSprite, userSprite, spriteFlag;
	
	Score scoreScript;
	
	PlayerControl playerControl;
	
	/// <summary>
	/// Set only by changeSameLevel, so click sounds stop once a scene change has begun.
	/// </summary>
	bool muteSound;
	
	void Awake()
	{
		cplayer = this;
		
		scoreScript = gameObject.GetComponent<Score>();
		
		// In scenes whose name contains any of these digits, platform lights whose parent is named
		// BiggestPlatform are removed.
		if (Application.loadedLevelName.Contains("2") || Application.loadedLevelName.Contains("6") || Application.loadedLevelName.Contains("7") || Application.loadedLevelName.Contains("0"))
		{
			GameObject[] platformLight = GameObject.FindGameObjectsWithTag("platformLight");
			
			foreach(GameObject go in platformLight)
			{
				if (go.transform.parent.name == "BiggestPlatform")
				Destroy(go);
			}
		}
	}
	
	void startGame()
	{
		GameState.gs.partidasJugadas++;
	}

	//esta es la función encargada de crear la cobaya
	string getGuineaPigs(int n)
	{
		// Cases 0 to 9 map the selected pig to its prefab path; any other n returns only the
		// folder prefix.
		string prefab = "Guinea Pigs/";
		
		switch(n)
		{
			#region Guineapigs
			
			case 0:
				prefab += "Cobi";
			break;
						
			case 1:
				prefab += "wendy";
			break;
						
			case 2:
				prefab += "tofu";
			break;
						
			case 3:
				prefab += "carl";
			break;
						
			case 4:
				prefab += "daisy";
			break;
						
			case 5:
				prefab += "wildo";
			break;
						
			case 6:
				prefab += "george";
			break;
						
			case 7:
				prefab += "tommy";
			break;
						
			case 8:
				prefab += "mufasa";
			break;
						
			case 9:
				prefab += "charlie";
			break;
			
			#endregion
		}
		return prefab;
	}
	
	#region Start
	
	void Start()
	{
		GameState.gs.Cargar();
		// The black screen is hidden after 0.5 s, and the play counter goes up one second after
		// start.
		Invoke("hideBlackScreen",0.5f);
		
		// Spawns the selected pig at the origin; LateUpdate follows its transform.
		GameObject guineapig = Instantiate(Resources.Load(getGuineaPigs(GameState.gs.guineapig), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		player = guineapig.transform;
		
		// In camera mode 1, the component named rangeMusic on the main camera is turned off.
		if (GameState.gs.cameraM == 1)
		{
			//desactiva el script de la música para evitar errores
			someJS = Camera.main.GetComponent("rangeMusic") as MonoBehaviour;
			someJS.enabled = false;
		}
		
		Invoke("startGame",1);
		
		// The life icon texture is numbered from 1, so pig 0 uses Lives/life1.
		lifeIcon.renderer.material.mainTexture = Resources.Load<Texture>( "Lives/life"+(GameState.gs.guineapig +1) );
		
		// Sound sprite index 0 means sound on and 1 means muted, matching GameState.gs.mute.
		soundIcon.GetComponent<SpriteRenderer>().sprite = sound[GameState.gs.mute == 0 ? 0 : 1];
		
		//para el texto de pause
		string pauseLabel = GameState.gs.lan == 0 ? "PAUSA" : "PAUSE";
		// Language 0 gives Spanish text; any other value gives English.
		pauseText[1].GetComponent<EasyFontTextMesh>().Text = pauseLabel;
		pauseText[0].GetComponent<EasyFontTextMesh>().Text = pauseLabel;
		pauseMenuText[3].GetComponent<EasyFontTextMesh>().Text = GameState.gs.lan == 0 ? "Silenciar audio" :"Audio: OFF";
			
		scoreScript = gameObject.GetComponent<Score>();
		
		blackScreen.GetComponent<Animator>().SetBool("on", true);
		
		// Collects the objects tagged guiToHide, which endGame switches off.
		HideGUI = GameObject.FindGameObjectsWithTag("guiToHide");

		//desactiva partículas de fondo si el juegador lo especifica
		if (GameState.gs.disablePart == 1)
		{
			// Each particle object is looked up by name and hidden only if it exists, when the
			// player has turned background particles off.
			if (GameObject.Find("part") != null)
			{
				GameObject.Find("part").SetActive(false);
			}
			
			if (GameObject.Find("particle") != null)
			{
				GameObject.Find("particle").SetActive(false);
			}
			
			if (GameObject.Find("Particle System") != null)
			{
				GameObject.Find("Particle System").SetActive(false);
			}
		}

        
		playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		
		// Registers this object for the PlayerDead, PlayerEnd and Pause notifications.
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerDead");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerEnd");
		NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
	}
	
	void PlayerEnd(Notification not)
	{
		passed = true;
	}
	#endregion
	
	/// <summary>
	/// i indexes SuperPowerImage and must be within its bounds.
	/// </summary>
	public void changeSprite (int i)
	{
		spriteFlag.sprite = SuperPowerImage[i];
	}
	
	void hideBlackScreen()
	{
		blackScreen.SetActive(false);
	}
	
	#region PlayerDead

	//abre la caja para salvar a la cobaya para poderla comprar
	void PlayerDead()
	{
		// Does nothing once the score script reports the level has ended, so a death after the end
		// opens no save box.
		if(scoreScript.isEnd == false)
		{
			transform.Find("dead_ambience").audio.Play();
			Invoke("openSaveGuineaPigBox",0.5f);
			endGame();
		}		
	}
	#endregion
	
	/// <summary>
	/// Fills the save box and the end-level panel with the final numbers, hides the in-game GUI and
	/// takes back any pause.
	/// </summary>
	public void endGame()
	{
		//pone las variables correspondientes en la caja de salvar a la cobaya
		saveGuineaPigBox.transform.Find("money").GetComponent<EasyFontTextMesh>().Text = scoreScript.score < 1000 ? GameState.gs.setLan(20) : GameState.gs.setLan(21);
		
		// Numbers are formatted with "n0", so 1500 shows as "1,500m" in the current culture.
		saveGuineaPigBox.transform.Find("meters").GetComponent<EasyFontTextMesh>().Text = (scoreScript.score).ToString("n0")+"m";
		
		//cambia la puntuación recogida
		finalItemsText.Text = GameState.gs.puntuacionItems.ToString("n0");
		
		//cambia los textos del cartel de puntuación final y nivel
		endLevelBox.transform.Find("finalScoreFlag").transform.Find("score").GetComponent<EasyFontTextMesh>().Text = (scoreScript.score).ToString("n0")+"m";
		// The record line shows the higher of this run and the level's stored best; score 1500
		// against a best of 1200 shows 1500m.
		endLevelBox.transform.Find("finalScoreFlag").transform.Find("record").GetComponent<EasyFontTextMesh>().Text = (GameState.gs.lan == 0 ? GameState.gs.setLan(2) : GameState.gs.setLan(3))+((scoreScript.score) > scoreScript.getMaxDistanceByLevel(scoreScript.levelNumber) ? (scoreScript.score) : scoreScript.getMaxDistanceByLevel(scoreScript.levelNumber)).ToString("n0")+"m";

		foreach (GameObject go in HideGUI)
		{
			go.SetActive(false);
		}
		
		pauseText[0].SetActive(false);
		
		// Time must run again before openToRight, because its Invoke steps stall while timeScale
		// is 0.
		Time.timeScale = 1;
		AudioListener.pause = false;
		openToRight();
		resume();
	}
	
	//paga por salvar a la cobaya y transporta al juegador a otro nivel
	void payForSaveGuineaPig()
	{
		if(scoreScript.isEnd == false)
		{
			if (!muteSound)
			{
				AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
			}
			
			// Continuing costs 500 items under 1000 m and 1000 items otherwise.
			if (GameState.gs.puntuacionItems >= 500 && scoreScript.score < 1000)
			{
				blackScreen.SetActive(true);
				hideBox();
			
				blackScreen.GetComponent<Animator>().SetBool("on", false);
 
				GameState.gs.puntuacionItems -= 500;
				
				// writeStates saves the run and reloads this scene after 0.25 s.
				writeStates();
				
				blackScreen.SetActive(true);
			}
			else if (GameState.gs.puntuacionItems >= 1000)
			{
				blackScreen.SetActive(true);
				hideBox();
			
				blackScreen.GetComponent<Animator>().SetBool("on", false);
	
				GameState.gs.puntuacionItems -= 1000;
				
				writeStates();
			
				blackScreen.SetActive(true);
			}
			else
			{
				// Too few items for either price: a native two-button dialog opens, and
				// OnDialogClose reacts only to the yes answer.
				if (GameState.gs.lan == 0)
				{
					// create a Native Dialog with two buttons
					var dialog = new MobileNativeDialog("No tienes suficiente", "Puedes conseguir más diversión y entretenimiento al adquirir la versión Cobi Run PRO. Todas las lechugas valdrán el doble además de conseguir regalos exclusivos. ¿Quieres conseguirlos?", "Por supuesto", "Ahora no");
					dialog.OnComplete += OnDialogClose;
				}
				else
				{
					// create a Native Dialog with two buttons
					var dialog = new MobileNativeDialog("You don't have enough", "You can get so much more fun and entertainment when you purchase Cobi Run PRO! Lettuce is worth twice as much, plus you'll get exclusive gifts that are unavailable in this version. Do you want to get it?", "Of course", "Not now");
					dialog.OnComplete += OnDialogClose;
				}
			}
		}
	}
	
	//abre la caja de finalizar nivel
	void openSaveGuineaPigBox()
	{
		// The tutorial has no save box and goes straight to the end-level panel.
		if(scoreScript.levelNumber != (int)LevelList.TUTORIAL)
		{
			if (videoHolder == null)
			{
				videoHolder = new GameObject();
				
				videoHolder.transform.parent = Camera.main.transform;
				// The holder is parented to the main camera, so the video button moves with the
				// view.
				videoHolder.transform.localPosition = new Vector3(0.2f,-3.1f,0.5f);
				
				
				GameObject verVideo = Instantiate(Resources.Load("viewVideo", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				
				verVideo.transform.parent = videoHolder.transform;
				verVideo.transform.localPosition = new Vector3(8.74f,9.02f, 0);
			}
	
			saveGuineaPigBox.SetActive(true);
		}
		else
		{
			enableEndLevel();
		}
	}
	
	public void hideBox()
	{
		saveGuineaPigBox.SetActive(false);
	}
	
	public void enableEndLevel ()
	{
		tryLuckText.GetComponent<EasyFontTextMesh>().Text = GameState.gs.lan == 0 ? GameState.gs.setLan(6) : GameState.gs.setLan(7);
		
		endLevelBox.SetActive(true);
		
		// The try-your-luck text appears only while coin is nonzero; the try button sets coin back
		// to 0.
		if(GameState.gs.coin != 0)
		{
			tryLuckText.SetActive(true);
		}
	}

	//las siguientes dos funciones son para ocultar el interfaz de pause
	public void openToLeft(){
		// Moves the pause panel 0.5 units each step until it reaches local x 10.21, then pauses;
		// pausing comes last because Invoke stops while timeScale is 0.
		if(other.transform.localPosition.x >= 10.21f){
			other.transform.position = new Vector3(other.transform.position.x - 0.5f,other.transform.position.y, other.transform.position.z);
			Invoke ("openToLeft",0.002f);
		}else{
			opened = true;
			pause();
		}	
	}
	
	public void openToRight(){
		// Moves the panel out 0.5 units each step until local x passes 15.
		if(other.transform.localPosition.x <= 15){
			other.transform.position = new Vector3(other.transform.position.x + 0.5f,other.transform.position.y, other.transform.position.z);
			Invoke ("openToRight",0.002f);
		}else{
			opened = false;
		}	
	}
	
	#region LateUpdate
	
	void LateUpdate()
	{
		if (!passed)
		{
			// Only x follows the player; with the player at x 10 and a separation of 6, the camera
			// sits at x 16.
			transform.position = new Vector3(player.position.x + CameraSeparation , transform.position.y, transform.position.z);	
		}
	}
	
	#endregion
	
	#region Update

	void Update ()
	{
		//actualiza los sprites de los botones de sociales
		cupSprite.sprite = Social.localUser.authenticated ? Cup[0] : Cup[1];
		userSprite.sprite = Social.localUser.authenticated ? Cup[2] : Cup[3];
		
		#region detectar botones
		
		//teclas, botones y así
		RaycastHit l_hit;
		Ray l_ray = Camera.main.ScreenPointToRay( Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(l_ray, out l_hit))
			{
				// Each button is matched by a substring of the collider name. The checks below are
				// separate ifs, so a name holding several keys runs every matching action.
				var str = l_hit.collider.name;

				if(str.Contains("jump")){
					PlayerControl.player.jump();
				}

				// Pausing is blocked while the super power bar is on screen; the pause state flips
				// between the two branches.
				if(str.Contains("Pause") && playerControl.isShowingSuperPowerBar == false)
				{
					if(PlayerControl.player.isPause == false){

						if (TappxManagerUnity.instance.isBannerVisible() == false) { 
							TappxManagerUnity.instance.show(); //show the banner
						}
						
						openToLeft();
						PlayerControl.player.isPause = !PlayerControl.player.isPause;
						pauseText[0].SetActive(true);
						
						
					}else{
						if (TappxManagerUnity.instance.isBannerVisible()) { 
							TappxManagerUnity.instance.hide(); //hide the banner
						}
						

						pauseText[0].SetActive(false);
						Time.timeScale = 1;
						AudioListener.pause = false;
						openToRight();
						resume();
					}
				}

				if (str.Contains("Mute"))
				{
					if (GameState.gs.mute == 0)
					{
						GameState.gs.mute = 1;
						
						AudioListener.volume  = 0;
					}
					else
					{
						GameState.gs.mute = 0;
						
						AudioListener.volume  = 1;
					}
					
					soundIcon.GetComponent<SpriteRenderer>().sprite = sound[GameState.gs.mute == 0 ? 0 : 1];
				}

				if(str.Contains("estart")){
					resume();
					
					// Clears the stored continue data that writeStates fills, then reloads this
					// scene at once.
					GameState.gs.lastAudioCamera = GameState.gs.lastVelocity = 0;
					GameState.gs.lastItem = GameState.gs.lastScore = 0;
					GameState.gs.lastLevelName = string.Empty;
					
					StartCoroutine(changeSameLevel(Application.loadedLevelName, 0f));
				}

				if(str.Contains("large"))
				{
					// Acts only while the button's x scale is at least 4.72. Each press shrinks it
					// by 5%, so a scale of 5 allows two presses (5, 4.75) before 4.51 blocks any
					// more.
					if(l_hit.collider.gameObject.transform.localScale.x >= 4.72f){
						
						// The parent's Animator is turned off so it no longer drives the button
						// while it is shrunk.
						l_hit.collider.gameObject.transform.parent.GetComponent<Animator>().enabled = false;
						
						l_hit.collider.gameObject.transform.localScale *= 0.95f;

						if (!muteSound)
						{
							AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
						}
						
						blackScreen.SetActive(true);			
						blackScreen.GetComponent<Animator>().SetBool("on", false);
			
						StartCoroutine(changeSameLevel("ChooseLevel",0.5f));
					}
				}
				
				if(str.Contains("try"))
				{
					// Clearing coin uses up the chance that enableEndLevel offers.
					GameState.gs.coin = 0;
					
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}

					blackScreen.SetActive(true);		
					blackScreen.GetComponent<Animator>().SetBool("on", false);
			
					StartCoroutine(changeSameLevel("boni", 0.5f));
				}

				if(str.Contains("mainMenu")){
					resume();
					// Like the other exits, changeSameLevel marks a passed level cleared and saves.
					StartCoroutine(changeSameLevel("MainTitle", 0f));
				}
				
				if (str.Contains("user"))
				{
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}

					if (Social.localUser.authenticated)
					{
						Social.ShowLeaderboardUI();
					}
					else
					{
						// When not signed in, pressing the button starts sign-in, and the result
						// is ignored.
						Social.localUser.Authenticate((bool success) => {});
					}
				}
				if(str.Contains("ChooseMenuButton"))
				{
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}
					resume();
					StartCoroutine(changeSameLevel("ChooseLevel", 0f));
				}
				if(str.Contains("accept"))
				{
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}
					// Charges for a continue; the sound above and the one in payForSaveGuineaPig
					// can both play.
					payForSaveGuineaPig();
				}
				if(str.Contains("cup"))
				{
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}
					if (Social.localUser.authenticated)
					{
						((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
					}
					else
					{
						Social.localUser.Authenticate((bool success) => {});
					}
				}
				if(str.Contains("cancel"))
				{
					if (!muteSound)
					{
						AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position);
					}
					// Turning down the continue swaps the save box for the end-level panel.
					hideBox();

					enableEndLevel();
				}
			}
		}

		
		// The Escape key pauses only while the score script reports the run is moving.
		if(Input.GetKeyDown(KeyCode.Escape) && scoreScript.enMovimiento && playerControl.isShowingSuperPowerBar == false)
		{
			if(PlayerControl.player.isPause == false){
				if (TappxManagerUnity.instance.isBannerVisible() == false) { 
					TappxManagerUnity.instance.show(); //show the banner
				}
				
				openToLeft();
				PlayerControl.player.isPause = !PlayerControl.player.isPause;
				pauseText[0].SetActive(true);
			}else{
				if (TappxManagerUnity.instance.isBannerVisible())
					{ //hay que mirar si hay o no porque si hay y ponemos "show", no le hace caso
					TappxManagerUnity.instance.hide(); //hide the banner
				}
				// Resuming with Escape also tells the banner manager that the app is no longer
				// paused.
				TappxManagerUnity.instance.OnApplicationPause(false);
				pauseText[0].SetActive(false);
				Time.timeScale = 1;
				AudioListener.pause = false;
				openToRight();
				resume();
			}
		}
		#endregion	
	}
	
	#endregion

	/// <summary>
	/// Stores the run's score, speed, animation speed, music position, generator timings and scene
	/// name, saves them, and reloads the scene.
	/// </summary>
	void writeStates()
	{
		GameState.gs.lastScore = scoreScript.score;
		
		GameState.gs.lastVelocity = PlayerControl.player.velocidad;
		
		// While running, the stored speed is 10 lower; a speed of 25 is stored as 15.
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().isRunning)
			GameState.gs.lastVelocity -= 10;
		
		GameState.gs.animatorVelocity = PlayerControl.player.animator.speed;
		
		GameState.gs.lastAudioCamera = Camera.main.audio.time;
		
		GameState.gs.maxTime1 = generator.gen.maxTime1;
		GameState.gs.maxTime2 = generator.gen.maxTime2;
		GameState.gs.maxTime3 = generator.gen.maxTime3;
			
		GameState.gs.minTime1 = generator.gen.minTime1;
		GameState.gs.minTime2 = generator.gen.minTime2;
		GameState.gs.minTime3 = generator.gen.minTime3;
		
		GameState.gs.lastLevelName = Application.loadedLevelName;
		
		GameState.gs.Guardar();
		
		if (!muteSound)
		{
			AudioSource.PlayClipAtPoint(sounds[1], Camera.main.transform.position);
		}
		
		StartCoroutine(changeSameLevel(Application.loadedLevelName, 0.25f));
	}

	//para pausar toda la aplicación
	void pause(){
		// Freezes scaled time and all audio, but leaves isPause as it is.
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	//para despausar al juego únicamente
	void resume()
	{
		// Unlike pause, this also clears the player's isPause flag.
		Time.timeScale = 1;
		AudioListener.pause = false;
		PlayerControl.player.isPause = false;
	}
	
	void OnDialogClose(MNDialogResult result)
	{
		//parse the result
		switch(result)
		{
		case MNDialogResult.YES:
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro");

			break;
		}
	}

	IEnumerator changeSameLevel (string str, float t) 
	{
		// A level that was passed is marked cleared before saving, so every exit records it.
		if (scoreScript.levelIsPassed)
		{
			scoreScript.setLevelCleared(scoreScript.levelNumber);
		}

		GameState.gs.Guardar();
		
		muteSound = true;
		
		// WaitForSeconds counts scaled time, so the delay only ends while timeScale is above 0.
		yield return new WaitForSeconds(t);
		
		Application.LoadLevel(str);
	}
}
