/*
 * Keeps the player's progress and settings in one object that outlives scene loads, and moves them
 * to and from PlayerPrefs as a flat set of keys. Awake makes the first instance the shared gs and
 * destroys any later copy. Update counts the wait after a reward video and saves once it ends.
 * Guardar and Cargar mirror each other key for key, so a field added to one must be added to the
 * other under the same name and PlayerPrefs type. Three lookup methods map a number to a text, a
 * starting speed or a speed rise, each with a default for numbers they don't list.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The player's progress and settings, shared by every scene. The first one woken becomes gs and is
/// kept across scenes; a later one destroys itself. Guardar saves every field under its own name and
/// Cargar reads them back.
/// </summary>
public class GameState : MonoBehaviour {

	/// <summary>
	/// Null until the first Awake runs; from then on it is the one instance the other scripts read
	/// and write.
	/// </summary>
	public static GameState gs;

	/// <summary>
	/// Each int here has a key of exactly the same name in Guardar and Cargar; renaming a field
	/// without renaming its key string breaks saved progress silently.
	/// </summary>
	public int lan, mute, remindLan, info, life, puntuacionItems, coin, multiplicador, lastItem, lastScore;
	public int lastSelectedScreen, lastSelectedGuineaPig, guineapig, cobiAccesory, disablePart, disableNot, cameraM, ownMusic, isRated, partidasJugadas;
	public int partidasCaidas, totalSaltos, totalDistance, cheatCobinator, cheatLettuce, cheatCobiRun, cheatForrest, maxDistance0, maxDistance1, maxDistance2;
	public int maxDistance3, maxDistance4, maxDistance5, maxDistance6, maxDistance7, maxDistance8, maxDistance9, Level1Cleared, Level2Cleared, Level3Cleared;
	public int Level4Cleared, Level5Cleared, Level6Cleared, Level7Cleared, Level8Cleared, Level9Cleared, Scene2_block, Scene3_block, Scene4_block, Scene5_block;
	public int Scene6_block, Scene7_block, Scene8_block, gp2_unblocked, gp3_unblocked, gp4_unblocked, gp5_unblocked, gp6_unblocked, gp9_unblocked, gp10_unblocked;
	public int gp11_unblocked, hat1, hat2, hat3, hat4, hat5, hat6, hat7, hat8, hat9;
	public int hat10, hat11, hat12, hat13, hat14;
	/// <summary>
	/// timer counts seconds only while wait4Video is set; timerSave is the copy of timer taken at
	/// the last Guardar, and it is the value Cargar restores from.
	/// </summary>
	public float lastVelocity, lastAudioCamera, animatorVelocity, minTime1, minTime2, minTime3, maxTime1, maxTime2, maxTime3, timer, timerSave;
	/// <summary>
	/// Both strings start empty rather than null, so they can be stored with SetString before any
	/// scene sets them.
	/// </summary>
	public string lastLevelName = string.Empty, levelToLoad = string.Empty;
	// Set after a reward video; the video is offered again once timer reaches the reminder's delay.
	public bool wait4Video;
	/// <summary>
	/// False until this instance's first Cargar; because gs survives scene loads, every later
	/// Cargar leaves timer alone.
	/// </summary>
	private bool cargado;

	void Awake () {
		// Only the first GameState becomes gs; the check against this means the same instance
		// waking again is not destroyed.
		if (GameState.gs == null) {
			GameState.gs = this;
			// Without DontDestroyOnLoad, Application.LoadLevel would drop the progress along with
			// the rest of the old scene.
			DontDestroyOnLoad(this.gameObject);
			// The scripts cast Social.Active to PlayGamesPlatform, so it is activated once, here.
			PlayGamesPlatform.Activate();
		} else if (GameState.gs != this) {
			// Each scene builds its own GameState, so from the second scene on this branch removes
			// the new copy and gs stays the original.
			Destroy(gameObject);
		}
	}

	void Update () {
		// Time.deltaTime is added each frame, so the wait runs in game time and pauses whenever
		// Update does not run.
		if (wait4Video) {
			timer += Time.deltaTime;
			// 30 minutes, the delay of the reminder that unityAds_start sends.
			if (timer >= 30 * 60) {
				// At 30 × 60 = 1800 seconds the flag and timer are cleared and saved together, so
				// a restart does not resume a wait that already ended.
				wait4Video = false;
				timer = 0;
				Guardar();
			}
		}
	}

	public void Guardar () {
		// Copied before any key is written, so the saved timerSave matches the saved timer.
		timerSave = timer;
		// Keys are written in the same order as Cargar reads them, which makes a missing pair easy
		// to spot when comparing the two methods.
		PlayerPrefs.SetInt("lan", lan);
		PlayerPrefs.SetInt("mute", mute);
		PlayerPrefs.SetInt("remindLan", remindLan);
		PlayerPrefs.SetInt("info", info);
		PlayerPrefs.SetInt("life", life);
		PlayerPrefs.SetInt("puntuacionItems", puntuacionItems);
		PlayerPrefs.SetInt("coin", coin);
		PlayerPrefs.SetInt("multiplicador", multiplicador);
		PlayerPrefs.SetInt("lastItem", lastItem);
		PlayerPrefs.SetInt("lastScore", lastScore);
		PlayerPrefs.SetInt("lastSelectedScreen", lastSelectedScreen);
		PlayerPrefs.SetInt("lastSelectedGuineaPig", lastSelectedGuineaPig);
		PlayerPrefs.SetInt("guineapig", guineapig);
		PlayerPrefs.SetInt("cobiAccesory", cobiAccesory);
		PlayerPrefs.SetInt("disablePart", disablePart);
		PlayerPrefs.SetInt("disableNot", disableNot);
		PlayerPrefs.SetInt("cameraM", cameraM);
		PlayerPrefs.SetInt("ownMusic", ownMusic);
		PlayerPrefs.SetInt("isRated", isRated);
		PlayerPrefs.SetInt("partidasJugadas", partidasJugadas);
		PlayerPrefs.SetInt("partidasCaidas", partidasCaidas);
		PlayerPrefs.SetInt("totalSaltos", totalSaltos);
		PlayerPrefs.SetInt("totalDistance", totalDistance);
		PlayerPrefs.SetInt("cheatCobinator", cheatCobinator);
		PlayerPrefs.SetInt("cheatLettuce", cheatLettuce);
		PlayerPrefs.SetInt("cheatCobiRun", cheatCobiRun);
		PlayerPrefs.SetInt("cheatForrest", cheatForrest);
		PlayerPrefs.SetInt("maxDistance0", maxDistance0);
		PlayerPrefs.SetInt("maxDistance1", maxDistance1);
		PlayerPrefs.SetInt("maxDistance2", maxDistance2);
		PlayerPrefs.SetInt("maxDistance3", maxDistance3);
		PlayerPrefs.SetInt("maxDistance4", maxDistance4);
		PlayerPrefs.SetInt("maxDistance5", maxDistance5);
		PlayerPrefs.SetInt("maxDistance6", maxDistance6);
		PlayerPrefs.SetInt("maxDistance7", maxDistance7);
		PlayerPrefs.SetInt("maxDistance8", maxDistance8);
		PlayerPrefs.SetInt("maxDistance9", maxDistance9);
		PlayerPrefs.SetInt("Level1Cleared", Level1Cleared);
		PlayerPrefs.SetInt("Level2Cleared", Level2Cleared);
		PlayerPrefs.SetInt("Level3Cleared", Level3Cleared);
		PlayerPrefs.SetInt("Level4Cleared", Level4Cleared);
		PlayerPrefs.SetInt("Level5Cleared", Level5Cleared);
		PlayerPrefs.SetInt("Level6Cleared", Level6Cleared);
		PlayerPrefs.SetInt("Level7Cleared", Level7Cleared);
		PlayerPrefs.SetInt("Level8Cleared", Level8Cleared);
		PlayerPrefs.SetInt("Level9Cleared", Level9Cleared);
		PlayerPrefs.SetInt("Scene2_block", Scene2_block);
		PlayerPrefs.SetInt("Scene3_block", Scene3_block);
		PlayerPrefs.SetInt("Scene4_block", Scene4_block);
		PlayerPrefs.SetInt("Scene5_block", Scene5_block);
		PlayerPrefs.SetInt("Scene6_block", Scene6_block);
		PlayerPrefs.SetInt("Scene7_block", Scene7_block);
		PlayerPrefs.SetInt("Scene8_block", Scene8_block);
		// Only these unlock numbers are stored; Cargar reads the same set, so any other guinea pig
		// keeps no saved unlock state here.
		PlayerPrefs.SetInt("gp2_unblocked", gp2_unblocked);
		PlayerPrefs.SetInt("gp3_unblocked", gp3_unblocked);
		PlayerPrefs.SetInt("gp4_unblocked", gp4_unblocked);
		PlayerPrefs.SetInt("gp5_unblocked", gp5_unblocked);
		PlayerPrefs.SetInt("gp6_unblocked", gp6_unblocked);
		PlayerPrefs.SetInt("gp9_unblocked", gp9_unblocked);
		PlayerPrefs.SetInt("gp10_unblocked", gp10_unblocked);
		PlayerPrefs.SetInt("gp11_unblocked", gp11_unblocked);
		PlayerPrefs.SetInt("hat1", hat1);
		PlayerPrefs.SetInt("hat2", hat2);
		PlayerPrefs.SetInt("hat3", hat3);
		PlayerPrefs.SetInt("hat4", hat4);
		PlayerPrefs.SetInt("hat5", hat5);
		PlayerPrefs.SetInt("hat6", hat6);
		PlayerPrefs.SetInt("hat7", hat7);
		PlayerPrefs.SetInt("hat8", hat8);
		PlayerPrefs.SetInt("hat9", hat9);
		PlayerPrefs.SetInt("hat10", hat10);
		PlayerPrefs.SetInt("hat11", hat11);
		PlayerPrefs.SetInt("hat12", hat12);
		PlayerPrefs.SetInt("hat13", hat13);
		PlayerPrefs.SetInt("hat14", hat14);
		// Floats go through SetFloat and must come back through GetFloat; reading one of these
		// keys with GetInt would not return the stored value.
		PlayerPrefs.SetFloat("lastVelocity", lastVelocity);
		PlayerPrefs.SetFloat("lastAudioCamera", lastAudioCamera);
		PlayerPrefs.SetFloat("animatorVelocity", animatorVelocity);
		PlayerPrefs.SetFloat("minTime1", minTime1);
		PlayerPrefs.SetFloat("minTime2", minTime2);
		PlayerPrefs.SetFloat("minTime3", minTime3);
		PlayerPrefs.SetFloat("maxTime1", maxTime1);
		PlayerPrefs.SetFloat("maxTime2", maxTime2);
		PlayerPrefs.SetFloat("maxTime3", maxTime3);
		PlayerPrefs.SetFloat("timer", timer);
		PlayerPrefs.SetFloat("timerSave", timerSave);
		PlayerPrefs.SetString("lastLevelName", lastLevelName);
		PlayerPrefs.SetString("levelToLoad", levelToLoad);
		// The bool is stored as 1 or 0, and Cargar turns it back with a comparison to 1.
		PlayerPrefs.SetInt("wait4Video", wait4Video ? 1 : 0);
		// Writes the keys out at once instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}

	public void Cargar () {
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run starts with
		// every int at zero.
		lan = PlayerPrefs.GetInt("lan");
		mute = PlayerPrefs.GetInt("mute");
		remindLan = PlayerPrefs.GetInt("remindLan");
		info = PlayerPrefs.GetInt("info");
		life = PlayerPrefs.GetInt("life");
		puntuacionItems = PlayerPrefs.GetInt("puntuacionItems");
		coin = PlayerPrefs.GetInt("coin");
		multiplicador = PlayerPrefs.GetInt("multiplicador");
		lastItem = PlayerPrefs.GetInt("lastItem");
		lastScore = PlayerPrefs.GetInt("lastScore");
		lastSelectedScreen = PlayerPrefs.GetInt("lastSelectedScreen");
		lastSelectedGuineaPig = PlayerPrefs.GetInt("lastSelectedGuineaPig");
		guineapig = PlayerPrefs.GetInt("guineapig");
		cobiAccesory = PlayerPrefs.GetInt("cobiAccesory");
		disablePart = PlayerPrefs.GetInt("disablePart");
		disableNot = PlayerPrefs.GetInt("disableNot");
		cameraM = PlayerPrefs.GetInt("cameraM");
		ownMusic = PlayerPrefs.GetInt("ownMusic");
		isRated = PlayerPrefs.GetInt("isRated");
		partidasJugadas = PlayerPrefs.GetInt("partidasJugadas");
		partidasCaidas = PlayerPrefs.GetInt("partidasCaidas");
		totalSaltos = PlayerPrefs.GetInt("totalSaltos");
		totalDistance = PlayerPrefs.GetInt("totalDistance");
		cheatCobinator = PlayerPrefs.GetInt("cheatCobinator");
		cheatLettuce = PlayerPrefs.GetInt("cheatLettuce");
		cheatCobiRun = PlayerPrefs.GetInt("cheatCobiRun");
		cheatForrest = PlayerPrefs.GetInt("cheatForrest");
		maxDistance0 = PlayerPrefs.GetInt("maxDistance0");
		maxDistance1 = PlayerPrefs.GetInt("maxDistance1");
		maxDistance2 = PlayerPrefs.GetInt("maxDistance2");
		maxDistance3 = PlayerPrefs.GetInt("maxDistance3");
		maxDistance4 = PlayerPrefs.GetInt("maxDistance4");
		maxDistance5 = PlayerPrefs.GetInt("maxDistance5");
		maxDistance6 = PlayerPrefs.GetInt("maxDistance6");
		maxDistance7 = PlayerPrefs.GetInt("maxDistance7");
		maxDistance8 = PlayerPrefs.GetInt("maxDistance8");
		maxDistance9 = PlayerPrefs.GetInt("maxDistance9");
		Level1Cleared = PlayerPrefs.GetInt("Level1Cleared");
		Level2Cleared = PlayerPrefs.GetInt("Level2Cleared");
		Level3Cleared = PlayerPrefs.GetInt("Level3Cleared");
		Level4Cleared = PlayerPrefs.GetInt("Level4Cleared");
		Level5Cleared = PlayerPrefs.GetInt("Level5Cleared");
		Level6Cleared = PlayerPrefs.GetInt("Level6Cleared");
		Level7Cleared = PlayerPrefs.GetInt("Level7Cleared");
		Level8Cleared = PlayerPrefs.GetInt("Level8Cleared");
		Level9Cleared = PlayerPrefs.GetInt("Level9Cleared");
		Scene2_block = PlayerPrefs.GetInt("Scene2_block");
		Scene3_block = PlayerPrefs.GetInt("Scene3_block");
		Scene4_block = PlayerPrefs.GetInt("Scene4_block");
		Scene5_block = PlayerPrefs.GetInt("Scene5_block");
		Scene6_block = PlayerPrefs.GetInt("Scene6_block");
		Scene7_block = PlayerPrefs.GetInt("Scene7_block");
		Scene8_block = PlayerPrefs.GetInt("Scene8_block");
		gp2_unblocked = PlayerPrefs.GetInt("gp2_unblocked");
		gp3_unblocked = PlayerPrefs.GetInt("gp3_unblocked");
		gp4_unblocked = PlayerPrefs.GetInt("gp4_unblocked");
		gp5_unblocked = PlayerPrefs.GetInt("gp5_unblocked");
		gp6_unblocked = PlayerPrefs.GetInt("gp6_unblocked");
		gp9_unblocked = PlayerPrefs.GetInt("gp9_unblocked");
		gp10_unblocked = PlayerPrefs.GetInt("gp10_unblocked");
		gp11_unblocked = PlayerPrefs.GetInt("gp11_unblocked");
		hat1 = PlayerPrefs.GetInt("hat1");
		hat2 = PlayerPrefs.GetInt("hat2");
		hat3 = PlayerPrefs.GetInt("hat3");
		hat4 = PlayerPrefs.GetInt("hat4");
		hat5 = PlayerPrefs.GetInt("hat5");
		hat6 = PlayerPrefs.GetInt("hat6");
		hat7 = PlayerPrefs.GetInt("hat7");
		hat8 = PlayerPrefs.GetInt("hat8");
		hat9 = PlayerPrefs.GetInt("hat9");
		hat10 = PlayerPrefs.GetInt("hat10");
		hat11 = PlayerPrefs.GetInt("hat11");
		hat12 = PlayerPrefs.GetInt("hat12");
		hat13 = PlayerPrefs.GetInt("hat13");
		hat14 = PlayerPrefs.GetInt("hat14");
		lastVelocity = PlayerPrefs.GetFloat("lastVelocity");
		lastAudioCamera = PlayerPrefs.GetFloat("lastAudioCamera");
		animatorVelocity = PlayerPrefs.GetFloat("animatorVelocity");
		minTime1 = PlayerPrefs.GetFloat("minTime1");
		minTime2 = PlayerPrefs.GetFloat("minTime2");
		minTime3 = PlayerPrefs.GetFloat("minTime3");
		maxTime1 = PlayerPrefs.GetFloat("maxTime1");
		maxTime2 = PlayerPrefs.GetFloat("maxTime2");
		maxTime3 = PlayerPrefs.GetFloat("maxTime3");
		// timer itself is not read here; it is set from timerSave below, and only on the first
		// load.
		timerSave = PlayerPrefs.GetFloat("timerSave");
		lastLevelName = PlayerPrefs.GetString("lastLevelName");
		levelToLoad = PlayerPrefs.GetString("levelToLoad");
		// Any stored value other than 1 reads as false.
		wait4Video = PlayerPrefs.GetInt("wait4Video") == 1;
		// A fresh start resumes the wait for the reward video from where it was saved; a later
		// scene keeps the time counted so far.
		if (!cargado) {
			timer = timerSave;
			cargado = true;
		}
	}

	/// <summary>
	/// The game's texts: Spanish at an even number, English at the odd one after it. 20 and 21 are
	/// the two prices to continue a run.
	/// </summary>
	public string setLan (int num) {
		// Numbers with no case (8, 9, 12 to 17, 22, 23, negatives and anything above 39) return
		// this empty string.
		string text = string.Empty;
		switch (num) {
		// Pairs share a meaning: 0 and 1 are the new-record text, 2 and 3 the record label, and so
		// on.
		case 0:
			text = "¡Nuevo récord!";
			break;
		case 1:
			text = "New record!";
			break;
		case 2:
			text = "Récord: ";
			break;
		case 3:
			text = "Record: ";
			break;
		case 4:
			text = "¡Nivel superado!\nSiguiente nivel desbloqueado";
			break;
		case 5:
			text = "Level passed!\nNext level unlocked";
			break;
		case 6:
			text = "¡Prueba suerte con tus monedas!";
			break;
		case 7:
			text = "Try your luck with your coins!";
			break;
		case 10:
			text = " lechugas";
			break;
		case 11:
			text = " lettuce";
			break;
		case 18:
			text = "¿Salvar a la cobaya?";
			break;
		case 19:
			text = "Save the guinea pig?";
			break;
		// Plain digits, not phrases, so the same text serves both languages.
		case 20:
			text = "500";
			break;
		case 21:
			text = "1000";
			break;
		case 24:
			text = "No has superado tu récord";
			break;
		case 25:
			text = "Below your record";
			break;
		case 26:
			text = "+100 lechugas";
			break;
		case 27:
			text = "+100 lettuce";
			break;
		case 28:
			text = "+1 vida";
			break;
		case 29:
			text = "+1 life";
			break;
		case 30:
			text = "+350 lechugas";
			break;
		case 31:
			text = "+350 lettuce";
			break;
		case 32:
			text = "¿Comprar esta cobaya por ";
			break;
		case 33:
			text = "Buy this guinea pig for ";
			break;
		case 34:
			text = "¿Comprar este gorro por ";
			break;
		case 35:
			text = "Buy this hat for ";
			break;
		case 36:
			text = "¡Has igualado tu récord!";
			break;
		case 37:
			text = "Record equalled!";
			break;
		case 38:
			text = "¡Nivel superado otra vez!";
			break;
		case 39:
			text = "Level passed again!";
			break;
		}
		return text;
	}

	/// <summary>
	/// The runner's starting speed on each level. Score counts distance only above 10.
	/// </summary>
	public float levelSpeed (int num) {
		// Any level number outside 0 to 9 keeps this default of 11.
		float speed = 11f;
		switch (num) {
		// The speeds do not rise with the level number: level 0 starts at 12 while levels 1 and 5
		// start at 11.
		case 0:
			speed = 12f;
			break;
		case 1:
			speed = 11f;
			break;
		case 2:
			speed = 11.5f;
			break;
		case 3:
			speed = 11.5f;
			break;
		case 4:
			speed = 12f;
			break;
		case 5:
			speed = 11f;
			break;
		case 6:
			speed = 12.5f;
			break;
		case 7:
			speed = 12.5f;
			break;
		case 8:
			speed = 13f;
			break;
		case 9:
			speed = 13.5f;
			break;
		}
		return speed;
	}

	/// <summary>
	/// How much the runner's speed rises on each physics step of a level.
	/// </summary>
	public float levelDifficulty (int num) {
		// Any level number outside 0 to 9 keeps this default of 0.001.
		float difficulty = 0.001f;
		switch (num) {
		case 0:
			difficulty = 0.002f;
			break;
		case 1:
			difficulty = 0.0005f;
			break;
		case 2:
			difficulty = 0.0008f;
			break;
		case 3:
			difficulty = 0.001f;
			break;
		case 4:
			difficulty = 0.001f;
			break;
		case 5:
			difficulty = 0.0005f;
			break;
		case 6:
			difficulty = 0.0012f;
			break;
		case 7:
			difficulty = 0.0012f;
			break;
		case 8:
			difficulty = 0.0015f;
			break;
		case 9:
			difficulty = 0.002f;
			break;
		}
		return difficulty;
	}
}
