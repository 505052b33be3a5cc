/*
 * Runs the hat shop carousel: one panel per accessory, scrolled by a fixed step and opened on the
 * hat currently worn. Ownership flags from GameState are gathered into accesoriesProgress. That
 * list decides whether each panel shows a green price and a _disable name suffix, or the owned
 * label and the tick marker. Released clicks are raycast and matched by collider name. Owned
 * panels select the hat, while unowned ones open a purchase box that blocks scrolling until it is
 * cancelled or confirmed. Confirming with too little currency opens a native dialog offering the
 * PRO version, and each selection or purchase writes GameState through Guardar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using GooglePlayGames; 
using GooglePlayGames.BasicApi; 
using GooglePlayGames.BasicApi.Multiplayer;

public class scrollingBarAccesories : MonoBehaviour 
{
	// OBJETOS //
	public AudioClip[] sounds;
	/// <summary>
	/// Panel in view; it starts at the worn hat's index and is also the index used to price and buy
	/// hats.
	/// </summary>
	[HideInInspector]public int currentScreen;
	public GameObject[] accesories;
	public GameObject[] pcElements;
	/// <summary>
	/// The unowned panel whose purchase box is open; after buying, its name supplies the hat to
	/// wear.
	/// </summary>
	public GameObject last;
	/// <summary>
	/// The worn hat is marked by reparenting tick onto that panel.
	/// </summary>
	public GameObject left, right, tick, buyBox;
	public EasyFontTextMesh lives,items,back;
	public EasyFontTextMesh topText;
	public SpriteRenderer cupSprite;
	public SpriteRenderer userSprite;
	public Sprite[] Cup;
	public Sprite[] User;

	[HideInInspector]public float scrollMovement = 9.6f;

	/// <summary>
	/// True while the purchase box is shown; it blocks the arrows and the opening of a second box.
	/// </summary>
	private bool boxIsOpen;
	/// <summary>
	/// Index 0 is always 1, so Nothing is owned; indices 1..14 copy hat1..hat14, and 1 means owned.
	/// </summary>
	[HideInInspector]public List<int> accesoriesProgress = new List<int>();

	// TEXTOS //
	private string[] es = { "Nada","Gorra","Gorro de lana","Fez","Caza tesoros","Lazo","Detective","Navidad","Vikingo","Flor","Mago","Unicornio","Rey del pop","Corona","Tiburón"};
	/// <summary>
	/// Names and prices are indexed by panel position, so accesories may hold at most fifteen
	/// panels.
	/// </summary>
	private string[] en = { "Nothing","Hat","Wool hat","Fez","Relic Hunter","Tie","Detective","Christmas","Viking","Flower","Wizard","Unicorn","King of pop","Corona","Shark hat"};
	
	/// <summary>
	/// Each Spanish label is followed by its English form at the next odd index.
	/// </summary>
	private string[] text = {"Atrás","Go back","Comprado","Acquired","Comprar","Buy"};

	private void Start()
	{
		// Cargar estado
		GameState.gs.Cargar();

		transform.localPosition = new Vector3(0f,0f,9f);
		
		// The row opens on the worn hat; with cobiAccesory 2, it shifts by -19.2.
		transform.Translate(new Vector2(-GameState.gs.cobiAccesory * scrollMovement,0));
		currentScreen = GameState.gs.cobiAccesory;
		
		if(currentScreen == 0)
		{
			left.SetActive(false);
		}
		
		else if(currentScreen == accesories.Length - 1)
		{
			right.SetActive(false);
		}

		updateBookmarks();
		// updateLevelsProgress also parents the tick onto the worn hat and shows it.
		updateLevelsProgress();
		changeTopText(currentScreen);
		
		// ENGLISH
		back.Text = (GameState.gs.lan == 0) ? text[0] : text[1];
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
			if(Physics.Raycast(ray,out hit))
			{
				string objName = hit.collider.name;
				
				if((objName.Contains("right")) && !boxIsOpen)
				{
					moveToRight();
				}
				
				if((objName.Contains("left")) && !boxIsOpen)
				{
					moveToLeft();
				}
				
				// Owned panels, which have no _disable suffix, are selected at once, even while
				// the purchase box is open; Accesory5, for example, selects 5.
				if((objName.Contains("Accesory")) && !objName.Contains("disable"))
				{
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
					tick.transform.parent = hit.collider.transform;
					tick.transform.localPosition = new Vector3(1.99f,1f,-0.5f);
					GameState.gs.cobiAccesory = int.Parse(Regex.Replace(objName, "[^0-9]", ""));
					GameState.gs.Guardar();
				}

				// The price is taken from currentScreen, the panel in view, and the OK handler
				// below uses the same index.
				if((objName.Contains("Accesory"))  && (objName.Contains("disable")) && !boxIsOpen)
				{
					// Guarded by !boxIsOpen, so this toggle always sets the flag to true.
					boxIsOpen = !boxIsOpen;
					buyBox.SetActive(true);
					last = hit.collider.gameObject;
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
					// The message is two localized pieces from GameState.gs.setLan around the
					// price, followed by a question mark.
					buyBox.transform.Find("text").GetComponent<EasyFontTextMesh>().Text = ((GameState.gs.lan == 0) ? GameState.gs.setLan(34) : GameState.gs.setLan(35)) + getAccesoryPrice(currentScreen).ToString() + ((GameState.gs.lan == 0) ? GameState.gs.setLan(10) : GameState.gs.setLan(11)) +  "?"; 
				}

				if(objName.Contains("cup")){
					AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position);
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
					StartCoroutine(loadLevel("ChooseGuineaPig"));
				}

				// Cancel closes the box and drops the pending panel without spending anything.
				if(objName.Contains("cancel"))
				{
					buyBox.SetActive(false);
					boxIsOpen = false;
					last = null;
					AudioSource.PlayClipAtPoint(sounds[1],Camera.main.transform.position);
				}

				if(objName.Contains("OK"))
				{
					// Affordable when the balance is at least the price; 400 with a price of 150
					// leaves 250.
					if(GameState.gs.puntuacionItems >= getAccesoryPrice(currentScreen))
					{
						buyBox.SetActive(false);
						boxIsOpen = false;
						AudioSource.PlayClipAtPoint(sounds[2],Camera.main.transform.position);
						GameState.gs.puntuacionItems -= getAccesoryPrice(currentScreen);
						// Order matters: updateLevelsProgress reads the flag set by buyAccesory to
						// strip _disable and show the owned label, and updateBookmarks then shows
						// the reduced balance.
						buyAccesory(currentScreen);
						updateLevelsProgress();
						updateBookmarks();
						changeTopText(currentScreen);
						// last still names the bought panel; its digits become the worn hat, and
						// last is cleared only after the tick has been reparented.
						GameState.gs.cobiAccesory = int.Parse(Regex.Replace(last.name, "[^0-9]", ""));
						tick.transform.parent = last.transform;
						last = null;
						tick.transform.localPosition = new Vector3(1.99f,1f,-0.5f);
						GameState.gs.Guardar();
					}
					else 
					{
						NotEnoughMoney();
					}
				}
			}
		}
		
		// Escape returns to the guinea-pig selection scene, as the back button does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
			StartCoroutine(loadLevel("ChooseGuineaPig"));
		}
	}

	/// <summary>
	/// Builds a two-button native dialog in the current language; its result arrives later in
	/// OnDialogClose.
	/// </summary>
	void NotEnoughMoney()
	{
		if(GameState.gs.lan == 0){ //spanish
			MobileNativeDialog dialog = new MobileNativeDialog("No tienes suficiente", "Puedes conseguir más diversión y entretenimiento al adquirir la versión Cobi Run PRO. Todas las lechugas valdrán el doble además de conseguir regalos exclusivos. ¿Quieres conseguirlos?", "Por supuesto", "Ahora no");
			dialog.OnComplete += OnDialogClose;
		} else { //english
			MobileNativeDialog dialog = new MobileNativeDialog("You don't have enough", "You can get so much more fun and entertainment when you purchase Cobi Run PRO! Lettuce is worth twice as much, plus you'll get exclusive gifts that are unavailable in this version. Do you want to get it?", "Of course", "Not now");
			dialog.OnComplete += OnDialogClose;
		}
	}
	
	/// <summary>
	/// Waits 0.25 s and then loads only if the scene can be loaded.
	/// </summary>
	private IEnumerator loadLevel(string l)
	{
		yield return new WaitForSeconds(.25f);
		
		
		if(Application.CanStreamedLevelBeLoaded(l))
		{
			Application.LoadLevel(l);
		}
	}

	private void updateBookmarks()
	{
		lives.Text = "x" + GameState.gs.life;
		items.Text = GameState.gs.puntuacionItems.ToString("n0");
	}

    private void updateLevelsProgress()
    {
		// x counts owned hats from index 0 up to the first unowned one.
		int x = 0;
		accesoriesProgress.Clear();
		
		accesoriesProgress.Add (1);
		accesoriesProgress.Add(GameState.gs.hat1);
		accesoriesProgress.Add(GameState.gs.hat2);
		accesoriesProgress.Add(GameState.gs.hat3);
		accesoriesProgress.Add(GameState.gs.hat4);
		accesoriesProgress.Add(GameState.gs.hat5);
		accesoriesProgress.Add(GameState.gs.hat6);
		accesoriesProgress.Add(GameState.gs.hat7);
		accesoriesProgress.Add(GameState.gs.hat8);
		accesoriesProgress.Add(GameState.gs.hat9);
		accesoriesProgress.Add(GameState.gs.hat10);
		accesoriesProgress.Add(GameState.gs.hat11);
		accesoriesProgress.Add(GameState.gs.hat12);
		accesoriesProgress.Add(GameState.gs.hat13);
		accesoriesProgress.Add(GameState.gs.hat14);

		for(int i = 0; i < accesories.Length; i++)
		{
			if(accesoriesProgress[i] == 0)
				break;
			x++;
		}
		// The all-hats achievement is reported only when every panel is owned, and again on each
		// call after that.
		if(x == accesories.Length)
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALL_HATS", 100, (bool success) => {});

		for (int i = 0; i < accesories.Length; i++) 
		{
			// Any value other than 1 counts as not owned and shows the price in green.
			if(accesoriesProgress[i] != 1)
			{
				accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().Text = getAccesoryPrice(i).ToString();
				accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().FontColorTop = new Color(0.722f,0.875f,0.357f,1f);
				accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().FontColorBottom = new Color(0.633f,0.787f,0.266f,1f);
				// The guard keeps repeated calls from stacking the suffix.
				if(!accesories[i].name.Contains("disable")) 
					accesories[i].name += "_disable";
			}
			else 
			{
				accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().FontColorTop = new Color(1f,1f,1f,1f);
				accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().FontColorBottom = new Color(0.9f,0.9f,0.9f,1f);
				// Panel 0 shows the Nothing name instead of the owned label.
				if(i == 0){
					accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().Text = (GameState.gs.lan == 0) ? es[0] : en[0];
				} else {
					accesories[i].transform.Find("name").GetComponent<EasyFontTextMesh>().Text = (GameState.gs.lan == 0) ? text[2] : text[3];
				}
				// The tick is moved and shown only when the worn hat is owned.
				if( i == GameState.gs.cobiAccesory)
				{
					tick.transform.parent = accesories[i].transform;
					tick.transform.localPosition = new Vector3(1.99f,1f,-0.5f);
					tick.SetActive(true);
				}
				// Cuts the 8-character _disable suffix off once the hat is owned.
				if(accesories[i].name.Contains("disable"))
					accesories[i].name = accesories[i].name.Substring(0,accesories[i].name.Length - 8);
			}
		}
    }

	private void moveToRight()
	{
		// Length - 2 keeps the index in range; no GameState value changes here, so scrolling alone
		// does not change the worn hat.
		if(currentScreen <= accesories.Length - 2)
		{
			if(!left.activeInHierarchy)
			{
				left.SetActive(true);
			}
			
			transform.Translate(new Vector2(-scrollMovement,0));
			
			currentScreen++;
			changeTopText(currentScreen);
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
		}
		if(currentScreen == accesories.Length - 1)
		{
			right.SetActive(false);
		}
	}
	
	private void moveToLeft()
	{
		if(currentScreen > 0)
		{
			if(!right.activeInHierarchy)
			{
				right.SetActive(true);
			}
			
			transform.Translate(new Vector2(scrollMovement,0));
			
			currentScreen--;
			AudioSource.PlayClipAtPoint(sounds[0],Camera.main.transform.position, 1f);
			changeTopText(currentScreen);
		}
		if(currentScreen == 0)
		{
			left.SetActive(false);
		}
	}

	/// <summary>
	/// The number comes from x and the name from currentScreen; every caller passes currentScreen,
	/// so screen 2 gives "3. Wool hat" in English.
	/// </summary>
	private void changeTopText(int x)
	{
		topText.Text = (x + 1) + ". " + ((GameState.gs.lan == 0) ? es[currentScreen] : en[currentScreen]);
	}

	/// <summary>
	/// Price for hats 1..14; 0 and any other index come back unchanged, so Nothing costs 0.
	/// </summary>
	private int getAccesoryPrice(int x)
	{	
		switch(x)
		{
			case 1:
				x = 150;
				break;
			case 2:
				x = 175;
				break;
			case 3:
				x = 200;
				break;
			case 4:
				x = 300;
				break;
			case 5:
				x = 100;
				break;
			case 6:
				x = 500;
				break;
			case 7:
				x = 350;
				break;
			case 8:
				x = 650;
				break;
			case 9:
				x = 50;
				break;
			case 10:
				x = 150;
				break;
			case 11:
				x = 800;
				break;
			case 12:
				x = 1000;
				break;
			case 13:
				x = 1500;
				break;
			case 14:
				x = 1850;
				break;
		}

		return x;
	}

	/// <summary>
	/// Marks hat x as owned in GameState; 0 or any index above 14 changes nothing, and saving is
	/// left to the caller.
	/// </summary>
	private void buyAccesory(int x)
	{
		switch(x)
		{
		case 1:
			GameState.gs.hat1 = 1;
			break;
		case 2:
			GameState.gs.hat2 = 1;
			break;
		case 3:
			GameState.gs.hat3 = 1;
			break;
		case 4:
			GameState.gs.hat4 = 1;
			break;
		case 5:
			GameState.gs.hat5 = 1;
			break;
		case 6:
			GameState.gs.hat6 = 1;
			break;
		case 7:
			GameState.gs.hat7 = 1;
			break;
		case 8:
			GameState.gs.hat8 = 1;
			break;
		case 9:
			GameState.gs.hat9 = 1;
			break;
		case 10:
			GameState.gs.hat10 = 1;
			break;
		case 11:
			GameState.gs.hat11 = 1;
			break;
		case 12:
			GameState.gs.hat12 = 1;
			break;
		case 13:
			GameState.gs.hat13 = 1;
			break;
		case 14:
			GameState.gs.hat14 = 1;
			break;
		}
	}

	/// <summary>
	/// YES opens the PRO version's store page, while NO and any other result do nothing.
	/// </summary>
	private void OnDialogClose(MNDialogResult result)
	{
		switch(result)
		{
			case MNDialogResult.YES:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro");
				break;
			case MNDialogResult.NO:
				break;
		}
	}
}
