/*
 * Tracks the distance run in a level, shows it against the level's target and stored best, and
 * writes the results to the shared GameState when the run ends. Awake reads the level number from
 * the scene name. Start loads GameState, restores the state of a repeated level and schedules
 * updateScore, which reschedules itself every 0.1 s while adding distance. Level 0 is infinite
 * mode with no target. Both the PlayerDead notification and reaching the target go through
 * viewScore, which picks the messages, records a new best and saves.
 */
using UnityEngine;

using System.Text.RegularExpressions;

public class Score : MonoBehaviour {


	[HideInInspector]
	public int score;
	[HideInInspector]
	public int levelScore;
	
	[HideInInspector]
	public int toArrive;

	[HideInInspector]
	public int levelNumber;
	/// <summary>
	/// Stored best for this level as read in Start; viewScore compares the final score with it to
	/// choose the message.
	/// </summary>
	private int maxScoreRecord;

	public string enCredits;

	public EasyFontTextMesh distance;
	public EasyFontTextMesh itemsScore;
	public EasyFontTextMesh liveScore;
	public EasyFontTextMesh topBoxText;

	public EasyFontTextMesh message2;
	public EasyFontTextMesh message;	
	public EasyFontTextMesh save;

	[HideInInspector]
	public bool enMovimiento = true;
	[HideInInspector]
	public bool levelIsPassed = false;
	[HideInInspector]
	public bool isEnd = false;
	[HideInInspector]
	public bool scape = true;

	// FOR INFINITY
	private bool infiniteMode;
	
	private Animator pointsAnimator;
	private Animator scoreAnimator;
	public GameObject scoreGameObject;
	public GameObject distanceGameObject;
	public GameObject topBox;
	public GameObject particleStars;

	public GameObject creditsGO;
	private PlayerControl player;
	/// <summary>
	/// Cached in Awake so endLevelActive can raise its emission without another lookup.
	/// </summary>
	private ParticleEmitter particleStarsEmitter;
	
	private createPlayer cplayer;


	private void Awake(){
		MNP.HidePreloader ();

		// Joins every digit of the scene name, so "Level3" gives 3; a name without digits makes
		// int.Parse throw.
		levelNumber = int.Parse (Regex.Replace (Application.loadedLevelName, "[^0-9]", ""));
		particleStarsEmitter = particleStars.GetComponent<ParticleEmitter>();
	}

	private void Start () {		

		// Must run before any GameState value below is read.
		GameState.gs.Cargar();
	
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerStartRun");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerDead");

		if(TappxManagerUnity.instance.isBannerVisible()){
			
			TappxManagerUnity.instance.hide();
		}

		cplayer = GetComponent<createPlayer>();

		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

		// levelScore holds the same stored best as maxScoreRecord and is shown as "best" until the
		// run passes it.
		levelScore = getMaxDistanceByLevel(levelNumber);

		toArrive = scoreToArrive(levelNumber);

		// Actualizamos el score maximo y el to arrive de cada fase
		maxScoreRecord = getMaxDistanceByLevel(levelNumber);
		
		// Iniciamos los textos
		liveScore.Text = "x" + GameState.gs.life;
		
		itemsScore.Text = GameState.gs.puntuacionItems.ToString("n0");

		// El multiplicador de puntuacion nunca puede ser 1
		if(GameState.gs.multiplicador == 1){
			GameState.gs.multiplicador = 0;
		}

		// Restauramos el estado si se repite la misma fase
		if(GameState.gs.lastLevelName == Application.loadedLevelName){
			
			// Each saved value is applied only when nonzero, so a zero means nothing was saved and
			// the current value is kept.
			if(GameState.gs.lastScore != 0){
				score = GameState.gs.lastScore;
			}
			
			if(GameState.gs.lastAudioCamera != 0){
				Camera.main.audio.time = GameState.gs.lastAudioCamera;
			}
			
			if(GameState.gs.minTime1 != 0){
				generator.gen.minTime1 = GameState.gs.minTime1;
			}
			
			if(GameState.gs.minTime2 != 0){
				generator.gen.minTime2 = GameState.gs.minTime2;
			}
			
			if(GameState.gs.minTime3 != 0){
				generator.gen.minTime3 = GameState.gs.minTime3;
			}
			
			if(GameState.gs.maxTime1 != 0){
				generator.gen.maxTime1 = GameState.gs.maxTime1;
			}
			
			if(GameState.gs.maxTime2 != 0){
				generator.gen.maxTime2 = GameState.gs.maxTime2;
			}
			
			if(GameState.gs.maxTime3 != 0){
				generator.gen.maxTime3 = GameState.gs.maxTime3;
			}
			
			if(GameState.gs.animatorVelocity != 0){
				PlayerControl.player.animator.speed = GameState.gs.animatorVelocity;
			}

		}
		
		// Playback starts after the saved audio time is applied, so a retry resumes the music
		// where it stopped.
		Camera.main.audio.Play ();

		if(levelNumber != 0){
			// With score 250, target 800 and best 600 this reads "250m of 800m (best: 600m)"; once
			// score reaches the best, the score itself is shown as best.
			distance.Text = score.ToString("n0") + (GameState.gs.lan == 0 ? "m de "
			                                        : "m of ") +  toArrive.ToString("n0") + (GameState.gs.lan == 0 ? "m (mejor: " : "m (best: ") 
				+ (score < maxScoreRecord ? levelScore.ToString("n0") : score.ToString("n0")) + "m)";	
		}else{
			
			infiniteMode = true;
			distance.Text = score.ToString("n0") + "m " + (GameState.gs.lan == 0 
			                                               ? "(mejor: " : "(best: ") 
				+ (score < maxScoreRecord ? levelScore.ToString("n0") : score.ToString("n0")) + "m)";	
		}
				
		// First tick of the distance loop; later ticks come from updateScore itself.
		Invoke("updateScore", 0.125f);		

	}

	/// <summary>
	/// Runs from PlayerDead and endLevelActive. The first branch wins on a cleared level at or
	/// above the best, so there the new best is not written; only the score &gt; best branch calls
	/// setMaxDistanceLevel.
	/// </summary>
	private void viewScore(int num){

		save.Text = (GameState.gs.lan == 0 ? GameState.gs.setLan (18) :  GameState.gs.setLan (19));

		// Si se ha superado la distancia maxima anterior y ha pasado la fase...
		if(checkIfLevelIsCleared(num) == 1 && score >= maxScoreRecord){			
			message.Text = GameState.gs.lan == 0 ? GameState.gs.setLan (38) : GameState.gs.setLan (39);

		}else if(score == maxScoreRecord){
			message.Text = GameState.gs.lan == 0 ? GameState.gs.setLan (36) : GameState.gs.setLan (37);

		}else if(score > maxScoreRecord){
			message.Text = GameState.gs.lan == 0 ?  GameState.gs.setLan (0) : GameState.gs.setLan (1);
			setMaxDistanceLevel(num);

		}else if(score < maxScoreRecord){
			
			message.Text = GameState.gs.lan == 0 ? GameState.gs.setLan (24) : GameState.gs.setLan (25);
		}

		if (levelNumber != 0) {
			// A first-time clear of a numbered level shows message2 and sets levelIsPassed;
			// setLevelCleared is not called here.
			if (checkIfLevelIsCleared (num) != 1 && score >= scoreToArrive (num)) {

				message2.gameObject.SetActive(true);				
				message2.Text = GameState.gs.lan == 0 ?  GameState.gs.setLan (4) : GameState.gs.setLan (5);
				levelIsPassed = true;
			} else {
				
				message2.transform.localPosition = new Vector2(0, 10);
			}
		} else {
			
			message2.gameObject.SetActive(false);
		}

		// Saves after setMaxDistanceLevel, which does not save on its own.
		GameState.gs.Guardar ();
	}

	private void PlayerDead(Notification notificacion){

		enMovimiento = false;

		// Does not cancel the pending updateScore tick; only endLevelActive does.
		viewScore(levelNumber);
	}

	public void IncrementarItems(int value){
		if (enMovimiento) {
			
			// The score display pulses on each pickup, and the total goes into GameState, where it
			// persists across levels.
			scoreGameObject.animation.Play();
			GameState.gs.puntuacionItems = GameState.gs.puntuacionItems + value;
			
			itemsScore.Text = GameState.gs.puntuacionItems.ToString("n0");
		}
	}

	
	/// <summary>
	/// Each tick adds 2 m while running or 1 m otherwise, but only when horizontal speed exceeds
	/// 10; slower ticks add nothing yet still reschedule. Achievements are reported on every tick
	/// once their distance is passed.
	/// </summary>
	private void updateScore(){

		if(score >= 1000){
		
			Social.ReportProgress("ACHIEVEMENT_ID_1000M", 100.0f, delegate(bool success) {});
			
		}

		if(score >= 1500){
			
			Social.ReportProgress("ACHIEVEMENT_ID_1500M", 100.0f, delegate(bool success) {});
			
		}	
		
		if(!infiniteMode){	
	
			if(player.gameObject.rigidbody2D.velocity.x > 10){
				score = score + (PlayerControl.player.isRunning ? 2 : 1);
				distance.Text = score.ToString("n0") + (GameState.gs.lan == 0 ? "m de " : "m of ") +  toArrive.ToString("n0") + (GameState.gs.lan == 0 ? "m (mejor: " : "m (best: ") 
					+ (score < maxScoreRecord ? levelScore.ToString("n0") : score.ToString("n0")) + "m)";	
				
				// Steps of 2 can skip a mark: 99 + 2 gives 101, so no pulse at 100. Every 100 m
				// mark pulses the distance, and every 200 m mark shows the box for 2 seconds.
				if(score % 100 == 0 && score < scoreToArrive(levelNumber)) {				
					distanceGameObject.animation.Play();

					if(score % 200 == 0){
						topBoxText.Text = ((score/100) * 100).ToString("n0") + "m";

						Invoke("hideWoodBox", 2.0f);
						topBox.SetActive(true);
					}
				}
				
			}
			
			// A 2 m step can overshoot the target, e.g. 799 + 2 = 801, so score is clamped to 800
			// before the end sequence. No further tick is scheduled.
			if(score >= scoreToArrive(levelNumber) && !isEnd){
				
				isEnd = true;
				score = scoreToArrive(levelNumber);
				endLevelActive();
				
				// The rating dialog appears on every even count of played games until the player
				// accepts once.
				if(GameState.gs.partidasJugadas % 2 == 0 && GameState.gs.isRated < 1){
					
					
					if(GameState.gs.lan == 0){
						MobileNativeDialog dialog = new MobileNativeDialog("¿Te gusta esta APP?", "Si te gusta puntuános y deja un comentario, Por favor.", "Ok", "Ahora no");
						dialog.OnComplete += OnDialogClose;
					}else{
						MobileNativeDialog dialog = new MobileNativeDialog("Do you like this APP?", "Please, rate to support future updates! ", "Ok", "Not now");
						dialog.OnComplete += OnDialogClose;
					}
					
				}
				
				
				// Scenes whose name contains "8" get no interstitial.
				if(!Application.loadedLevelName.Contains("8")){
					TappxManagerUnity.instance.showInterstitial();
				}	
				
			}else{
				Invoke("updateScore", 0.1f);
			}
			
		}else{
			
			if(player.gameObject.rigidbody2D.velocity.x > 10){
				score = score + (PlayerControl.player.isRunning ? 2 : 1);
				distance.Text = score.ToString("n0") + "m " + (GameState.gs.lan == 0 
				                                               ? "(mejor: " : "(best: ") 
					+ (score < maxScoreRecord ? levelScore.ToString("n0") : score.ToString("n0")) + "m)";	
				
				if(score % 100 == 0){	
					distanceGameObject.animation.Play();

					
					if(score % 200 == 0){

						topBoxText.Text = ((score/100) * 100).ToString("n0") + "m";
						
						Invoke("hideWoodBox", 2.0f);
						topBox.SetActive(true);
						
					}
					
				}
				
			}
			
			// Infinite mode always reschedules; the loop only ends if the component stops running
			// or CancelInvoke is called.
			Invoke("updateScore", 0.1f);
			
		}

	}	
	
	/// <summary>
	/// Accepting opens the store page and raises isRated, which stops the dialog condition in
	/// updateScore.
	/// </summary>
	private void OnDialogClose(MNDialogResult result) {
		
		if(result == MNDialogResult.YES) {
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.runnergame");
			GameState.gs.isRated = GameState.gs.isRated + 1;
			
		}
		
	}
	
	/// <summary>
	/// Cancels the pending tick, stops item counting and shows results. It then posts PlayerEnd,
	/// which stops the scrollers, and starts the star particles. Credits appear after 0.5 s, with
	/// the English text swapped in when the language is not 0.
	/// </summary>
	private void endLevelActive(){

		if(creditsGO != null){
			
			if(GameState.gs.lan != 0 && enCredits != null){
				
				creditsGO.transform.Find("text").GetComponent<EasyFontTextMesh>().Text = enCredits;
			}

			Invoke("enableCredits", 0.5f);
		}

		CancelInvoke("updateScore");

		enMovimiento = false;

		viewScore(levelNumber);

		NotificationCenter.DefaultCenter().PostNotification(this, "PlayerEnd");
		
		cplayer.endGame();
		
		cplayer.enableEndLevel();
		
		particleStars.SetActive(true);
		particleStarsEmitter.maxEmission = 50;

	}

	private void enableCredits(){

		creditsGO.SetActive(true);
	}

	private void hideWoodBox(){
		topBox.SetActive(false);
	}

	/// <summary>
	/// Targets for levels 1 to 9; any other number comes back unchanged.
	/// </summary>
	private int scoreToArrive(int num){

		switch (num) {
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

	/// <summary>
	/// Writes the current score into the best-distance slot for the level; numbers outside 0 to 9
	/// are ignored.
	/// </summary>
	public void setMaxDistanceLevel(int num){

		switch (num) {
		case 0:
			GameState.gs.maxDistance0 = score;
			break;
		case 1:
			GameState.gs.maxDistance1 = score;
			break;
		case 2:
			GameState.gs.maxDistance2 = score;
			break;
		case 3:
			GameState.gs.maxDistance3 = score;
			break;
		case 4:
			GameState.gs.maxDistance4 = score;
			break;
		case 5:
			GameState.gs.maxDistance5 = score;
			break;
		case 6:
			GameState.gs.maxDistance6 = score;
			break;
		case 7:
			GameState.gs.maxDistance7 = score;
			break;
		case 8:
			GameState.gs.maxDistance8 = score;
			break;
		case 9:
			GameState.gs.maxDistance9 = score;
			break;
		
		}
	}

	/// <summary>
	/// Marks the level cleared and sets the block flag of the next scene to 1; level 8 reports an
	/// achievement instead, levels 0 and 9 set nothing, and every call saves.
	/// </summary>
	public void setLevelCleared(int num){

		switch (num) {
		case 0:
		
			break;
		case 1:			
			GameState.gs.Level1Cleared = 1;
			GameState.gs.Scene2_block = 1;
			
			break;
		case 2:
			GameState.gs.Level2Cleared = 1;
			GameState.gs.Scene3_block = 1;
			break;
		case 3:
			GameState.gs.Level3Cleared = 1;
			GameState.gs.Scene4_block = 1;
			break;
		case 4:
			GameState.gs.Level4Cleared = 1;
			GameState.gs.Scene5_block = 1;
			break;
		case 5:
			GameState.gs.Level5Cleared = 1;
			GameState.gs.Scene6_block = 1;
			break;
		case 6:
			GameState.gs.Level6Cleared = 1;
			GameState.gs.Scene7_block = 1;
			break;
		case 7:
			GameState.gs.Level7Cleared = 1;
			GameState.gs.Scene8_block = 1;
			break;
		case 8:
			GameState.gs.Level8Cleared = 1;
			
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL8", 100.0f, delegate(bool success) {});
			
			break;

		}
		
		GameState.gs.Guardar ();
	
	}

	/// <summary>
	/// Returns the stored best for levels 0 to 9; any other number is returned as it is.
	/// </summary>
	public int getMaxDistanceByLevel(int num){
		
		switch (num) {
		case 0:
			num = GameState.gs.maxDistance0;
			break;
		case 1:
			num = GameState.gs.maxDistance1;
			break;
		case 2:
			num = GameState.gs.maxDistance2;
			break;
		case 3:
			num = GameState.gs.maxDistance3;
			break;
		case 4:
			num = GameState.gs.maxDistance4;
			break;
		case 5:
			num = GameState.gs.maxDistance5;
			break;
		case 6:
			num = GameState.gs.maxDistance6;
			break;
		case 7:
			num = GameState.gs.maxDistance7;
			break;
		case 8:
			num = GameState.gs.maxDistance8;
			break;
		case 9:
			num = GameState.gs.maxDistance9;
			break;
			
		}
		
		return num;
	}

	/// <summary>
	/// Level 0 returns 0, which never equals 1, so the first branch in viewScore never matches in
	/// infinite mode.
	/// </summary>
	private int checkIfLevelIsCleared(int num){

		switch (num) {
		case 0:

			break;
		case 1:
			num = GameState.gs.Level1Cleared;
			break;
		case 2:
			num = GameState.gs.Level2Cleared;
			break;
		case 3:
			num = GameState.gs.Level3Cleared;
			break;
		case 4:
			num = GameState.gs.Level4Cleared;
			break;
		case 5:
			num = GameState.gs.Level5Cleared;
			break;
		case 6:
			num = GameState.gs.Level6Cleared;
			break;		
		case 7:
			num = GameState.gs.Level7Cleared;
			break;
		case 8:
			num = GameState.gs.Level8Cleared;
			break;
		case 9:
			num = GameState.gs.Level9Cleared;
			break;
			
		}
		
		return num;
	}
	
}
