/*
 * Drives the level-select carousel, a row of level panels that slides by a fixed step per screen
 * and reopens on the last viewed screen stored in the shared GameState. Start rolls for ads and
 * unlocks levels whose distance thresholds have been reached. It then builds a per-screen status
 * list and labels everything in the chosen language. The status list must exist before any top
 * text is drawn, because changeTopText indexes it. Each frame, a released click is raycast and
 * matched by substrings of the hit collider's name to arrow scrolling, level loading, Play Games
 * screens or going back, and scene changes wait on a short coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using GooglePlayGames; 
using GooglePlayGames.BasicApi; 
using GooglePlayGames.BasicApi.Multiplayer;

public class scrollingBar : MonoBehaviour 
{
	// OBJETOS //
	public AudioClip[] sounds;
	/// <summary>
	/// Index of the panel in view; both move methods change GameState.gs.lastSelectedScreen by the
	/// same step.
	/// </summary>
	[HideInInspector]public int currentScreen;
	public GameObject[] levels;
	public GameObject[] pcElements;
	public GameObject left, right, AdMob;
	public GameObject upgrade;
	public EasyFontTextMesh lives,items,back;
	public EasyFontTextMesh topText;
	public SpriteRenderer cupSprite;
	public SpriteRenderer userSprite;
	public Sprite[] Cup;
	public Sprite[] User;

	public Texture[] blockedLevels;
	public Texture[] unblockedLevels;

	/// <summary>
	/// World-space width of one panel, so screen n sits at x = -n * 9.6; screen 3, for example,
	/// needs a shift of -28.8.
	/// </summary>
	[HideInInspector]public float scrollMovement = 9.6f;

	/// <summary>
	/// One status code per level index, read by changeTopText: 0 blocked, 1 unblocked, 2 PRO only,
	/// 3 infinite mode.
	/// </summary>
	[HideInInspector]public List<int> levelsProgress = new List<int>();

	// TEXTOS //
	private string[] es = {"Oslo\n(Noruega)","Bardenas Reales\n(España)","Menorca\n(España)","Ko Samui\n(Tailandia)","Wulingyuan\n(China)","Mar Serenidad\n(Luna)","Manitoba\n(Canadá)","Giza\n(Egipto)","Cielo","Ocean Beach\n(Miami)"};
	/// <summary>
	/// Start labels panels by indexing these arrays with the panel position, so levels may hold at
	/// most ten panels.
	/// </summary>
	private string[] en = {"Oslo\n(Norway)","Bardenas Reales\n(Spain)","Menorca\n(Spain)","Ko Samui\n(Thailand)","Wulingyuan\n(China)","Serenity Sea\n(Moon)","Manitoba\n(Canada)","Giza\n(Egypt)","Sky","Ocean Beach\n(Miami)"};
	
	/// <summary>
	/// Each Spanish label is followed by its English form at the next odd index; GameState.gs.lan
	/// == 0 picks Spanish.
	/// </summary>
	private string[] text = {"Atrás","Go back","Desbloqueado","Unblocked","Bloqueado","Blocked","Sólo en la\nversión PRO","Only in the\nPRO version","Modo infinito","Infinite mode"};

	private void Start()
	{
		// Random.Range with ints excludes the maximum, so adChance is 0..99: 0..20 (21 values) may
		// show an interstitial, 80..99 (20 values) shows the AdMob object, and any value between
		// shows no extra ad.
		int adChance = Random.Range(0,100);
		if(adChance <= 20)
			{
				// An interstitial is requested only when no banner is showing.
				if(!TappxManagerUnity.instance.isBannerVisible())
				{
					TappxManagerUnity.instance.showInterstitial();
				}
			}

		else if(adChance >= 80)
			{
				AdMob.SetActive(true);
				if(TappxManagerUnity.instance.isBannerVisible())
				{
					// In this branch the other banner is hidden, leaving only the AdMob object.
					TappxManagerUnity.instance.hide();
				}
			}

		// A second, independent roll: 0..60 (61 of 100 values) shows the upgrade prompt, but only
		// while remindLan equals 1.
		if(Random.Range(0,100) <= 60 && GameState.gs.remindLan == 1)
			{
				upgrade.SetActive(true);
			}
 
		// Cargar estado
		GameState.gs.Cargar();

		// Resetting to the origin first makes the translation below absolute rather than added to
		// the scene's stored offset.
		transform.localPosition = new Vector3(0f,0f,9f);

		transform.Translate(new Vector2(-GameState.gs.lastSelectedScreen * scrollMovement,0));
		currentScreen = GameState.gs.lastSelectedScreen;
		
		if(currentScreen == 0)
		{
			left.SetActive(false);
		}
		
		else if(currentScreen == levels.Length - 1)
		{
			right.SetActive(false);
		}
		// Order matters: checkIfLevelIsCleared sets the Scene*_block flags that
		// updateLevelsProgress copies, and changeTopText indexes the list that
		// updateLevelsProgress fills; with the list still empty, that index would throw.
		checkIfLevelIsCleared();
		updateBookmarks();
		updateLevelsProgress();
		changeTopText(currentScreen);
		
		// ENGLISH
		back.Text = (GameState.gs.lan == 0) ? text[0] : text[1];
		
		for (int i = 0; i <= levels.Length - 1;i++)
		{
			levels[i].transform.Find("image").transform.Find("text").GetComponent<EasyFontTextMesh>().Text = (GameState.gs.lan == 0) ? es[i] : en[i] ;
		} //english

		// Each time this screen opens, the values GameState keeps from the last run are zeroed.
		GameState.gs.lastAudioCamera = 0f;
		GameState.gs.lastVelocity = 0f;
		GameState.gs.lastItem = 0;
		GameState.gs.lastScore = 0;
		GameState.gs.lastLevelName = string.Empty;
	}
    

	private void Update () 
	{
		// Sprites
		cupSprite.sprite = (Social.localUser.authenticated) ? Cup[0] : Cup[1];
		userSprite.sprite = (Social.localUser.authenticated) ? User[0] : User[1];

		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Each keyword test below is a separate if, so a collider name that contains several
			// keywords fires every matching action.
			if(Physics.Raycast(ray,out hit))
			{
				string objName = hit.collider.name;
				
				if((objName.Contains("right")))
				{
					moveToRight();
				}
				
				if((objName.Contains("left")))
				{
					moveToLeft();
				}
				
				if((objName.Contains("Level")) && !objName.Contains("disable"))
				{
					// The first click shrinks the panel to 0.95, so later clicks on the same panel
					// fail this test and the load does not start twice.
					if(hit.collider.gameObject.transform.localScale.x == 1f)
					{
						AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
						hit.collider.gameObject.transform.localScale *=0.95f;
						// All non-digits are stripped from the collider name, so Level4 gives 4
						// and GameScene4 is stored. A name with no digits makes int.Parse throw.
						GameState.gs.levelToLoad = "GameScene" + int.Parse(Regex.Replace(objName, "[^0-9]", ""));
						GameState.gs.Guardar();
						if(GameState.gs.lan == 0){
							MNP.ShowPreloader("Preparando las Cobayas","Cargando...");
						} else {
							MNP.ShowPreloader("Loading Guinea pigs","Loading...");
						}
						// The guinea-pig selection scene loads next, while the chosen level name
						// waits in GameState.gs.levelToLoad.
						StartCoroutine(loadLevel("ChooseGuineaPig"));
						
					}				
				}

				if(objName.Contains("cup")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					// Tapping while signed out only starts sign-in and ignores the result, so the
					// achievements screen needs another tap.
					if(Social.localUser.authenticated)
					{
						((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
					}
					else
					{
						Social.localUser.Authenticate((bool success) => {
						});
					}
				}


				if(objName.Contains("user")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					if(Social.localUser.authenticated)
					{
						Social.ShowLeaderboardUI();
					}
					else
					{
						Social.localUser.Authenticate((bool success) => {
						});
					}
				}
				
				if(objName.Contains("back"))
				{
					AudioSource.PlayClipAtPoint(sounds[1],Camera.main.transform.position, 1f);
					StartCoroutine(loadLevel("MainTitle"));
				}
			}
		}
		
		// Escape, which the Android back button also raises, returns to the title scene just like
		// the back button.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
			StartCoroutine(loadLevel("MainTitle"));
		}
	}
	
	private IEnumerator loadLevel(string l)
	{
		// The method waits 0.25 s and then loads only if the scene can be loaded; otherwise
		// nothing happens and this screen stays.
		yield return new WaitForSeconds(.25f);
		
		
		if(Application.CanStreamedLevelBeLoaded(l))
		{
			Application.LoadLevel(l);
		}
	}

	private void updateBookmarks()
	{
		lives.Text = "x" + GameState.gs.life;

		// n0 formats with group separators and no decimals in the current culture, so 12345 shows
		// as 12,345 under English settings.
		items.Text = GameState.gs.puntuacionItems.ToString("n0");
	}

	/// <summary>
	/// Returns the distance needed to clear level num for 1..9; any other value comes back
	/// unchanged, so 0 needs 0.
	/// </summary>
	private int scoreToArrive(int num)
	{
		switch(num)
		{
		case 1:
			num = 800;
			break;
		case 2:
			num = 1000;
			break;
		case 3:
			num = 1000;
			break;
		case 4:
			num = 900;
			break;
		case 5:
			num = 600;
			break;
		case 6:
			num = 800;
			break;
		case 7:
			num = 900;
			break;
		case 8:
			num = 1500;
			break;
		case 9:
			num = 1500;
			break;
		}

		return num;
	}

	public void checkIfLevelIsCleared()
	{
		// The loop starts at 1, since panel 0 is the infinite mode. Panels whose names contain no
		// are skipped. Clearing level i sets its cleared flag and unlocks Scene(i+1)_block, and
		// level 8 reports an achievement instead. For example, maxDistance3 = 950 is below 1000,
		// so level 4 stays locked.
		for(int i = 1; i <= levels.Length - 1;i++)
		{
			if(!levels[i].name.Contains("no"))
			{
				switch(i)
				{
					case 1:
						if(GameState.gs.maxDistance1 >= scoreToArrive(i))
						{
							GameState.gs.Level1Cleared = 1;
							GameState.gs.Scene2_block = 1;
						}
						break;
					case 2:
						if(GameState.gs.maxDistance2 >= scoreToArrive(i))
						{
							GameState.gs.Level2Cleared = 1;
							GameState.gs.Scene3_block = 1;
						}
						break;
					case 3:
						if(GameState.gs.maxDistance3 >= scoreToArrive(i))
						{
							GameState.gs.Level3Cleared = 1;
							GameState.gs.Scene4_block = 1;
						}
						break;
					case 4:
						if(GameState.gs.maxDistance4 >= scoreToArrive(i))
						{
							GameState.gs.Level4Cleared = 1;
							GameState.gs.Scene5_block = 1;
						}
						break;
					case 5:
						if(GameState.gs.maxDistance5 >= scoreToArrive(i))
						{
							GameState.gs.Level5Cleared = 1;
							GameState.gs.Scene6_block = 1;
						}
						break;
					case 6:
						if(GameState.gs.maxDistance6 >= scoreToArrive(i))
						{
							GameState.gs.Level6Cleared = 1;
							GameState.gs.Scene7_block = 1;
						}
						break;
					case 7:
						if(GameState.gs.maxDistance7 >= scoreToArrive(i))
						{
							GameState.gs.Level7Cleared = 1;
							GameState.gs.Scene8_block = 1;
						}
						break;
					case 8:
						if(GameState.gs.maxDistance8 >= scoreToArrive(i))
						{
							GameState.gs.Level8Cleared = 1;
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL8", 100, (bool success) => {});
						}
						break;
				}
			}
		}

		// Saved once after the loop, even when nothing changed.
		GameState.gs.Guardar();
	}

    private void updateLevelsProgress()
    {
		// Rebuilt as ten entries: index 0 fixed at 3, index 1 always unlocked, indices 2..8 from
		// the saved unlock flags, and index 9 fixed at 2.
		levelsProgress.Clear();
		
		levelsProgress.Add (3);
		levelsProgress.Add (1);
		
		levelsProgress.Add(GameState.gs.Scene2_block);
		levelsProgress.Add(GameState.gs.Scene3_block);
		levelsProgress.Add(GameState.gs.Scene4_block);
		levelsProgress.Add(GameState.gs.Scene5_block);
		levelsProgress.Add(GameState.gs.Scene6_block);
		levelsProgress.Add(GameState.gs.Scene7_block);
		levelsProgress.Add(GameState.gs.Scene8_block);
		
		levelsProgress.Add(2);

		for (int i = 0; i < levels.Length; i++) 
		{
			if(!levels[i].name.Contains("no"))
			{
				// Locked panels get the blocked texture and the _disable suffix, which the click
				// handler in Update checks before loading.
				if(levelsProgress[i] == 0) {
					levels[i].transform.Find("image").renderer.material.mainTexture = blockedLevels[i];
					levels[i].name += "_disable";
				}
				else if(levels[i].name.Contains("disable")) {
					levels[i].transform.Find("image").renderer.material.mainTexture = unblockedLevels[i];
					// 8 is the length of _disable, so Level3_disable becomes Level3 again.
					levels[i].name = levels[i].name.Substring(0,levels[i].name.Length - 8);
				}
			}
		}
        
    }

	private void moveToRight()
	{
		// Length - 2 keeps the new index in range; with 10 panels, the last possible move goes
		// from 8 to 9.
		if(currentScreen <= levels.Length - 2)
		{
			if(!left.activeInHierarchy)
			{
				left.SetActive(true);
			}
			
			// The content shifts left by one panel so the next one comes into view.
			transform.Translate(new Vector2(-scrollMovement,0));
			
			currentScreen++;
			GameState.gs.lastSelectedScreen++;
			changeTopText(currentScreen);
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
		}
		// Checked outside the if, so the right arrow is hidden whenever the last panel is shown.
		if(currentScreen == levels.Length - 1)
		{
			right.SetActive(false);
		}
	}
	
	private void moveToLeft()
	{
		// Mirrors moveToRight: it shifts right one panel and hides the left arrow on reaching
		// index 0.
		if(currentScreen > 0)
		{
			if(!right.activeInHierarchy)
			{
				right.SetActive(true);
			}
			
			transform.Translate(new Vector2(scrollMovement,0));
			
			currentScreen--;
			GameState.gs.lastSelectedScreen--;
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
			changeTopText(currentScreen);
		}
		if(currentScreen == 0)
		{
			left.SetActive(false);
		}
	}

	private void changeTopText(int x)
	{
		// The top text is the 1-based position plus the status label; x = 0 with status 3 gives
		// "1. Infinite mode" in English. Any other status leaves the text unchanged.
		switch(levelsProgress[x])
		{
			case 0:
				topText.Text = (x + 1) + ". " + ((GameState.gs.lan == 0) ? text[4] : text[5]);
				break;
			case 1:
				topText.Text = (x + 1) + ". " + ((GameState.gs.lan == 0) ? text[2] : text[3]);
				break;
			case 2:
				topText.Text = (x + 1) + ". " + ((GameState.gs.lan == 0) ? text[6] : text[7]);
				break;
			case 3:
				topText.Text = (x + 1) + ". " + ((GameState.gs.lan == 0) ? text[8] : text[9]);
				break;
		}
	}
}
