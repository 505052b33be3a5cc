/*
 * Drives a 2D side-scrolling runner: every physics step raises the horizontal speed by a per-level
 * increment, applies it to the body and probes a ground circle that gates jumps and the single air
 * jump. Each public power-up method resets sPDuration to 0 and starts getSuperPower, a
 * self-rescheduling tick that adds 0.1 every 0.1 s until the value passes 12 and stopSuperPower
 * undoes whatever effects are flagged; Update draws the time left as a shrinking bar.
 * Notifications subscribed in Start route new lives, death and level end here, and both death and
 * end finish in changeValues, which updates the shared GameState, reports to Social and saves.
 * Timing throughout uses Invoke chains, so the flags set before a chain starts decide what is
 * later reverted.
 */
using UnityEngine;
using GooglePlayGames;
using System.Text.RegularExpressions;


/// <summary>
/// Named event with its sender and an optional payload; the two-argument constructor leaves data
/// null.
/// </summary>
public class Notification{
	public Component sender;
	public string name;
	public object data;
	public Notification(Component aSender, string aName){
		sender = aSender;
		name = aName;
		data = null;
	}
	public Notification(Component aSender, string aName, object aData){
		sender = aSender;
		name = aName;
		data = aData;		
	}
}

public class PlayerControl : MonoBehaviour {

	public float fuerzaSalto = 100f; 
	public float velocidad = 3f; 

	public float sPDuration = 12f;
	public float sPWidth;
	public float velocidadDificultad = 0.001f;
	
	private float gravity;
	/// <summary>
	/// Radius of the ground-check circle; badLettuce widens it to 3 and stopSuperPower puts it back
	/// to 2.6.
	/// </summary>
	private float comprobadorRadio = 2.6f; 

	/// <summary>
	/// Jump force and x scale captured in Start; stopSuperPower restores the jump force after
	/// lessWeight, and IsDecreasing shrinks back toward the stored scale.
	/// </summary>
	private float fuerzaSaltog;
	private float scaleg;

	/// <summary>
	/// Tracks speed added by IsRunning in 0.1 steps so IsWalking can take roughly the same amount
	/// back off.
	/// </summary>
	private float velocityIncrement;

	/// <summary>
	/// Assigned in Awake, so with several instances the last one to wake is the one other scripts
	/// reach.
	/// </summary>
	public static PlayerControl player;

	[HideInInspector]
	public bool enSuelo = true;
	[HideInInspector]
	public bool corriendo = true; 
	[HideInInspector]
	public bool hasSpecialPower;
	[HideInInspector]
	public bool IsGrow;	
	[HideInInspector]
	public bool isPause;	
	[HideInInspector]
	public bool isRunning;
	[HideInInspector]
	public bool isShowingSuperPowerBar;

	private bool canDoubleJump; 
	private bool isSick;
	private bool lessweight;
	private bool isRocket;
	private bool isLaunching;
	/// <summary>
	/// Set when the jump sound plays and cleared on landing, so the sound and the jump counter fire
	/// at most once per airborne period.
	/// </summary>
	private bool jumpCounted;
	private bool doubleitems;

	public GameObject cohete;
	public GameObject rocket;
	public GameObject particleStarsCollision;
	private GameObject soundButton;
	
	public AudioClip newLife;
	public AudioClip beep;
	public AudioClip hitSound;

	public Texture[] sound;

	public Transform comprobadorSuelo; 
	public LayerMask mascaraSuelo;
	private GUITexture superpower_bar;

	public Animator animator; 
	public Animator showSuperPowerBarAnimator; 
	public Animator animatorLife; 

	private int totalSaltos;
	
	private Score scoreScript;

	private void Awake(){
		player = this;
		animator = GetComponent<Animator>();	
		Time.timeScale = 1;
		// Scene names containing "5" keep the helmet, disable changeAccesory and divide gravity by
		// 1.5; Start reads gravityScale after this, so the reduced value is what NewLife later
		// climbs back to.
		if(!checkLevel()){
			transform.Find("cuerpo_cobi").transform.Find("helmet").gameObject.SetActive(false);		
		} else {
			GetComponent<changeAccesory>().enabled = false;
			rigidbody2D.gravityScale /= 1.5f;
		}
	}

    public bool checkLevel()
    {
        return Application.loadedLevelName.Contains("5");
    }

	//start to run
	private void Start() {

        scoreScript = Camera.main.GetComponent<Score>();

		fuerzaSaltog = fuerzaSalto;
		scaleg = transform.localScale.x;

		GameState.gs.Cargar();

        // Strips every non-digit from the scene name and parses the rest, e.g. "Level12" gives 12;
        // a name with no digits makes int.Parse throw.
        velocidadDificultad = GameState.gs.levelDifficulty(int.Parse(Regex.Replace(Application.loadedLevelName, "[^0-9]", string.Empty)));
        
        velocidad = GameState.gs.levelSpeed(int.Parse(Regex.Replace(Application.loadedLevelName, "[^0-9]", string.Empty)));

        gravity = rigidbody2D.gravityScale;

		if(GameState.gs.mute == 1){
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}

		totalSaltos = GameState.gs.totalSaltos;

		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerDead");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerEnd");
		NotificationCenter.DefaultCenter().AddObserver(this, "NewLife");
		NotificationCenter.DefaultCenter().AddObserver(this, "faster");
		NotificationCenter.DefaultCenter().AddObserver(this, "grow");
		
		// Observers are registered first, then the run start is announced.
		NotificationCenter.DefaultCenter().PostNotification(this, "PlayerStartRun");

		superpower_bar = GameObject.Find ("SPduration").GetComponent<GUITexture>();


		// A nonzero saved lastVelocity overrides the per-level speed set above.
		if(GameState.gs.lastVelocity != 0){
			velocidad = GameState.gs.lastVelocity;
		}


		checkAchievements();

	}

	private void checkAchievements(){
        Social.ReportProgress("ACHIEVEMENT_ID_FIRST_RUN", 100, (bool success) => {
		});
	}

	private void stopAnimatorLife(){		
		animatorLife.SetInteger("add",0);
	}

	private void setOffshowSuperPowerBarAnimator(){
        // Looked up fresh on every call; runs 0.3 s (0.25 s for faster) after a power-up,
        // restoring time scale 1 and hiding the flag.
        showSuperPowerBarAnimator = GameObject.Find("superPowerFlag").GetComponent<Animator>();
		Time.timeScale = 1;
		showSuperPowerBarAnimator.SetBool("hasSuperPower", false);
		isShowingSuperPowerBar = false;
	}

	//PowerUps

	public void doubleValue(){

		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		// Restarting from 0 with getSuperPower gives roughly 121 ticks of 0.1 s, about 12 s,
		// before stopSuperPower runs.
		sPDuration = 0; 
		getSuperPower();
		// Cleared back to 0 by stopSuperPower.
		GameState.gs.multiplicador = 1;
		hasSpecialPower = true;
		playSoundSuperPower();

	}

	public void badLettuce(){
		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		sPDuration = 0; 
		getSuperPower();
		// Lets the body rotate while the power lasts; stopSuperPower zeroes the rotation and fixes
		// the angle again.
		rigidbody2D.fixedAngle = false;
		hasSpecialPower = true;
		isSick = true;
		comprobadorRadio = 3f;
		playSoundSuperPower();
	}

	public void RocketLauncher(){
		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		sPDuration = 0; 
		getSuperPower(); 
		isRocket = true; 
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		hasSpecialPower = true;
		playSoundSuperPower();
        // A rocket picked up again replaces the one still flying, so stopSuperPower removes it.
        Destroy(rocket);
        // Spawns the rocket 0.5 units nearer the camera on z, parents it to cuerpo_cobi and shifts
        // it 2 units up in local space.
        rocket = (GameObject)Instantiate(cohete, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,gameObject.transform.position.z - 0.5f ), Quaternion.identity);
		rocket.transform.parent=gameObject.transform.Find("cuerpo_cobi").transform;
		rocket.transform.Translate(new Vector2(0,2f));

	}

	public void doubleItems(){
		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		sPDuration = 0; 
		getSuperPower();
		hasSpecialPower = true;
		playSoundSuperPower();
		// Halving both item intervals doubles how often items spawn, once while the power lasts;
		// stopSuperPower multiplies them by 2.
		if(!doubleitems){
			generator.gen.minItemTime /= 2;
			generator.gen.maxItemTime /= 2;
		}
		doubleitems = true;
	}

	public void lessWeight(){
		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		// Raises jump force by half, e.g. 100 becomes 150; the Start value is restored on stop.
		fuerzaSalto *=1.5f; 
		lessweight = true;
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		sPDuration = 0; 
		getSuperPower();
		hasSpecialPower = true;
		playSoundSuperPower();
	}

	 public void grow(){
		Invoke("setOffshowSuperPowerBarAnimator",0.3f);
		IsGrowing();
		IsGrow = true;
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		sPDuration = 0; 
		getSuperPower();
		hasSpecialPower = true;
		playSoundSuperPower();
	}

	public void faster(){
		Invoke("setOffshowSuperPowerBarAnimator",0.25f);
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		sPDuration = 0; 

		// Rounds an odd score down to even, e.g. 7 becomes 6.
		if(scoreScript.score % 2 != 0){
			scoreScript.score--;
		}

		// Only when not already running: IsRunning then adds 0.1 to velocidad per call until the
		// counter passes 10, about 101 calls: speed about +10.1, animator speed about +0.2, music
		// pitch about +0.1.
		if(!isRunning){
			velocityIncrement = 0;

			isRunning = true;

			// Dividing obstacle intervals by 1.8 spawns obstacles 1.8 times as often;
			// stopSuperPower multiplies them back.
			generator.gen.minTime1 /= 1.8f;
			generator.gen.minTime2 /= 1.8f;
			generator.gen.minTime3 /= 1.8f;
			generator.gen.maxTime1 /= 1.8f;
			generator.gen.maxTime2 /= 1.8f;
			generator.gen.maxTime3 /= 1.8f;
		}
		hasSpecialPower = true;
		getSuperPower();
		playSoundSuperPower();
		IsRunning();
	}

	private void getSuperPower(){
		if(sPDuration <= 12){			
			sPDuration += 0.1f; 
			// One tick chain at a time, also when a power-up restarts it.
			CancelInvoke("getSuperPower");
			Invoke("getSuperPower",0.1f);
		} else {
			stopSuperPower();
		}
	}

	private void IsRunning() {
		if(velocityIncrement <= 10){
			velocidad += 0.1f;
			animator.speed += 0.002f;
			Camera.main.audio.pitch += 0.001f;
			velocityIncrement += 0.1f;
			Invoke("IsRunning",0.01f);		
		}
	}

	/// <summary>
	/// Runs while the counter is not negative, stepping speed, pitch and animator speed back down.
	/// </summary>
	private void IsWalking() {
		if(velocityIncrement >= 0){
			velocidad -= 0.1f;
			Camera.main.audio.pitch -= 0.001f;
			velocityIncrement -= 0.1f;
			animator.speed -= 0.002f;
			Invoke("IsWalking",0.01f);
		}
	}
 
	//will play the last seconds of powerup
	private void playSoundSuperPower(){

		// Reschedules with delay (12.2 - sPDuration) * 0.1: 1.22 s at 0, 0.42 s at 8, 0.12 s at
		// 11, so beeps, heard only from 8 on, speed up and stop after 11.5.
		if(sPDuration <= 11.5f){
			if(sPDuration >= 8){
				AudioSource.PlayClipAtPoint(beep, Camera.main.transform.position, 0.25f);
			}
			CancelInvoke("playSoundSuperPower");
			Invoke("playSoundSuperPower", (12.2f - sPDuration) * 0.1f);
		}
	}

	//will stop every powerup
	private void stopSuperPower(){

		// Each flagged effect is reversed independently, so several active effects all end
		// together here.
		Invoke("stopParticle", 0.5f);
		hasSpecialPower = false;	
		//IsGrowing
		if(IsGrow){		
			IsGrow = false;
			IsDecreasing();
		}
		//IsRunning
		if(isRunning){
			isRunning = false;
			IsWalking();
			generator.gen.minTime1 *= 1.8f;
			generator.gen.minTime2 *= 1.8f;
			generator.gen.minTime3 *= 1.8f;
			generator.gen.maxTime1 *= 1.8f;
			generator.gen.maxTime2 *= 1.8f;
			generator.gen.maxTime3 *= 1.8f;
		}
		//doubleItems
		if(doubleitems){
			doubleitems = false;
			generator.gen.minItemTime *= 2;
			generator.gen.maxItemTime *= 2;
		}
		//lessWeight
		if(lessweight){
			lessweight = false;
			fuerzaSalto = fuerzaSaltog;
		}
		//RocketLauncher 
		if(isRocket){
			// Ends the rocket at height 11.5 with gravity halved; isLaunching makes the next
			// collision double it back.
			transform.position = new Vector2(transform.position.x,11.5f);
			transform.rigidbody2D.gravityScale /= 2;
			isRocket = false;
			isLaunching = true;
			Destroy(rocket);
		}
		//isSick
		if(isSick){					
			transform.localEulerAngles = Vector3.zero;
			rigidbody2D.fixedAngle = true;
			comprobadorRadio = 2.6f;
			isSick = false;
		}
		//Multiplicador
		if(GameState.gs.multiplicador != 0){
			GameState.gs.multiplicador = 0;
		}	
	}


	//when the player hits the platform, creates the dust
	private void OnCollisionEnter2D(Collision2D other) {
		// The first contact after a rocket flight restores the gravity halved in stopSuperPower.
		if(isLaunching){	
			transform.rigidbody2D.gravityScale *= 2;
			isLaunching = false;
		}
	
		//Disable Particles
		if(other.gameObject.tag == "platform" && GameState.gs.disablePart != 1){
			// Dust appears at the first contact point with a random 0 to 1 x offset; disablePart 1
			// suppresses it, and "5" levels skip the hit sound.
			ContactPoint2D contacto = other.contacts[0];
			Instantiate(particleStarsCollision,new Vector3(contacto.point.x+Random.Range(0f,1f),contacto.point.y,transform.position.z), Quaternion.identity);
            if (!checkLevel())
            {		
			    AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position);
            }
		}
	}

	//IsGrown
	private void IsDecreasing(){
		// Shrinks 2.5% per call while x is not below the stored scale, so it stops one step under
		// it.
		if(transform.localScale.x >= scaleg){
			transform.localScale *= 0.975f;
			Invoke("IsDecreasing", 0.01f);		
		} 
	}

	private void IsGrowing(){
		// Grows 2.5% and lifts 0.1 per call until x passes 1.8; from scale 1 that is 24 calls,
		// ending near 1.81 and 2.4 units higher.
		if(transform.localScale.x <= 1.8f){
			transform.localScale *= 1.025f;
			transform.position = new Vector2(transform.position.x,transform.position.y + 0.1f);
			Invoke("IsGrowing", 0.01f);		
		} 
	}

	//If the player received a new live, he will be in air until reach the floor
	private void NewLife(Notification notification){
		Handheld.Vibrate();
		AudioSource.PlayClipAtPoint(newLife, Camera.main.transform.position,0.5f);
		// Gravity drops to an eighth, then retrieveGravity adds 0.5 every 0.05 s up to the stored
		// value; with stored 2 it goes 0.25, 0.75, 1.25, 1.75, 2 and stops.
		rigidbody2D.gravityScale = rigidbody2D.gravityScale / 8;
		retrieveGravity();
		updateHealth();
		transform.Find("particle").GetComponent<ParticleEmitter>().maxEmission = 100;
		// Placed at height 11 with zero velocity, so the runner falls back in from above.
		transform.localPosition = new Vector3(transform.localPosition.x, 11, transform.localPosition.z);
		if(!hasSpecialPower)
			Invoke("stopParticle", 0.5f);
		rigidbody2D.velocity = Vector3.zero;
	}

	private void updateHealth(){
		// Receiving a life consumes one from the stored count and refreshes the label.
		GameState.gs.life--;
		scoreScript.liveScore.Text = "x"+ GameState.gs.life;
	}

	//retriev the gravity when you get the live
	private void retrieveGravity(){
		if(rigidbody2D.gravityScale < gravity){
			rigidbody2D.gravityScale = Mathf.Clamp(rigidbody2D.gravityScale + 0.5f, 0, gravity);
			Invoke("retrieveGravity", 0.05f);
		}	
	}

	private void stopParticle(){
		transform.Find("particle").gameObject.GetComponent<ParticleEmitter>().maxEmission = 0;
	}
	//When the level ends, calls to changeValues() for update values
	private void PlayerEnd(){
		changeValues();
	}
	
	private void changeValues(){
		//vibration just in case of Android
		Handheld.Vibrate();
		//update values
		sPDuration = 12;
		GameState.gs.totalSaltos = totalSaltos;
        GameState.gs.totalDistance += scoreScript.score;
		//Achievements
		if(GameState.gs.totalSaltos >= 1000){
            Social.ReportProgress("ACHIEVEMENT_ID_JUMPS", 100, (bool success) => {
			});
		}

		((PlayGamesPlatform) Social.Active).IncrementAchievement("ACHIEVEMENT_ID_GAMES_PLAYED", 1, (bool success) => {
		});


		// The score leaderboard is only reported when levelNumber is 0; distance and falls always
		// are.
		if(scoreScript.levelNumber == 0){
            Social.ReportScore(scoreScript.score, "LEADERBOARD_ID_SCORE", (bool success) => {
			});
		}

        Social.ReportScore(GameState.gs.totalDistance, "LEADERBOARD_ID_DISTANCE", (bool success) => {
		});

        Social.ReportScore(GameState.gs.partidasCaidas, "LEADERBOARD_ID_FALLS", (bool success) => {
		});



		// Persists GameState after totals and counters are updated.
		GameState.gs.Guardar();	
	}
	//if the player is dead, will apply kinematic movement until reach the floor
	private void PlayerDead(Notification notification){
		// If the level has not ended, running stops and the body turns kinematic so FixedUpdate no
		// longer moves it, and changeValues saves; otherwise it is snapped to height -1.2, as
		// PlayerEnd has already run changeValues.
		if(!scoreScript.isEnd){
			corriendo = false; 
			rigidbody2D.isKinematic = true; 

			GameState.gs.partidasCaidas++; 

			// On every tenth fall, a coin flip chooses an interstitial with a lives hint or an
			// upgrade message; lan 0 picks Spanish text.
			if(GameState.gs.partidasCaidas %10 == 0){
				if(Random.Range(0,100) < 50){
					TappxManagerUnity.instance.showInterstitial();

					if(GameState.gs.lan == 0){
						new MobileNativeMessage("¿Problemas?","Consigue vidas en el menú de bonificaciones para superar niveles más fácilmente");
					} else {
						new MobileNativeMessage("¿Problems?","Obtain lives in the bonification menu for overcome levels easier");
					}
				} else {
					if(GameState.gs.lan == 0){
						new MobileNativeMessage("¿Problemas?","Puedes conseguir más diversión y entretenimiento al adquirir la versión Cobi Run PRO. Todas las lechugas valdrán el doble además de conseguir regalos exclusivos");
					} else {
						new MobileNativeMessage("¿Problems?","You can get so much more fun and entertainment when you purchase Cobi Run PRO! Lettuce is worth twice as much, plus you'll get exclusive gifts that are unavailable in this version");
					}
				}
			}

            Social.ReportProgress("ACHIEVEMENT_ID_FIRST_FALL", 100, (bool success) => {
			});

			changeValues();
		} else {
			transform.localPosition = new Vector3(transform.position.x,-1.2f, transform.position.z);
		}

	}



	//makes the effect of animation, add some fixes for our calculations
	private void FixedUpdate(){		
				
		// Speed grows every physics step, e.g. 0.001 at 50 steps per second adds 0.05 per second.
		velocidad = velocidad + velocidadDificultad;
		animator.speed += 0.00003f;
		
		// Outside rocket flight, anything above 15 is pulled down to 12.5.
		if(transform.position.y > 15 && !isRocket){
			transform.position = new Vector2(transform.position.x,12.5f);
		}		

		// When neither running nor in a rocket, velocity is left alone.
		if(corriendo && !isRocket){
			//Running
			rigidbody2D.velocity = new Vector2(velocidad, rigidbody2D.velocity.y);
		} else if(isRocket){
			//if you are launching
			rigidbody2D.velocity = new Vector2(velocidad*1.1f, 10.5f);
		}

		//animation if you are running
		animator.SetFloat("velX", rigidbody2D.velocity.x); 

		//checking ground, returns bool
		enSuelo = Physics2D.OverlapCircle(comprobadorSuelo.position, comprobadorRadio, mascaraSuelo);

		//animation for jump
		animator.SetBool("isGrounded", enSuelo); 
		
		//if you are on the ground, cant double jump
		if(enSuelo){
			// Landing re-enables the air jump and the jump sound.
			canDoubleJump = false; 
			jumpCounted = false;
		}
	}

	//make a jump
	public void jump(){		
		//if you are dead cant jump
		if(corriendo){
			//if you are on the ground, or if you can jump
			if(enSuelo || !canDoubleJump){
				// A grounded jump leaves canDoubleJump false, so one air jump remains; that jump
				// sets it true, blocking more until landing. Rockets block jumping.
				if(!isRocket){
                    if (!Application.loadedLevelName.Contains("5") && !jumpCounted)
                    {					
						audio.pitch = 1 + Random.Range(-0.05f, 0.07f);
						totalSaltos++;
						audio.Play();
						jumpCounted = true;
					}
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, fuerzaSalto);
					rigidbody2D.AddForce (new Vector2 (0, fuerzaSalto));
					if (!canDoubleJump && !enSuelo) {
						canDoubleJump = true;
					}
				}
			}
		}
	}

	//Update every time depending on frames
	private void Update () {	
		//calculates width of bar
		sPWidth = ((Screen.width/4.5f) * (12-sPDuration)/12);

		//draws bar according to calculations
        superpower_bar.transform.position = Vector3.zero;
		superpower_bar.pixelInset = new Rect(((Screen.width)*0.0185f),((Screen.height) - Screen.height*0.08f - (((Screen.height-Screen.height/20))*0.055f)),(sPWidth <= 0?0:sPWidth),(Screen.height*0.03f));
	}
}
