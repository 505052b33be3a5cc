/*
 * Shows a reward button only when a video ad can be played. A tap plays the ad, and the result
 * callback decides whether getReward runs. getReward hides the button, bursts particles and starts
 * the Lettuces loop, which adds one item per step. When the loop ends it saves GameState and
 * schedules a repeating reminder notification. GameState.gs holds the shared counters, the
 * language and the wait4Video flag.
 */
using UnityEngine;

public class unityAds_start : MonoBehaviour
{
	public AudioClip[] sounds;											//Sounds for the add lettuce button.
	
	private ParticleEmitter AddLettuces;
	public EasyFontTextMesh lives;
	public EasyFontTextMesh items;
	private int quantityToAdd;
	private ELANNotification parametrizedNotification;
	private int toArrive = 30;
	
	/// <summary>
	/// The button starts hidden so it cannot be tapped before an ad is ready; the readiness check
	/// below turns it on.
	/// </summary>
	void Awake ()
	 {
		gameObject.SetActive(false);
		UnityEngine.Advertisements.Advertisement.allowPrecache = true;
		UnityEngine.Advertisements.Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
	    checkIfVideoIsReady();
	}
	
	void Start ()
	{
	    AddLettuces = transform.Find ("particle").GetComponent < ParticleEmitter >();
		items = GameObject.Find ("item_number").GetComponent < EasyFontTextMesh >();
		if (GameObject.Find ("not") != null)
		{
			parametrizedNotification = GameObject.Find ("not").GetComponent < ELANNotification >();
		}
		transform.Find ("text").GetComponent < EasyFontTextMesh >().Text = (GameState.gs.lan == 0) ? "Ganar lechuga" : "Earn lettuce";
		updateBookmarks();
		// A pending wait4Video flag keeps the button hidden even when an ad is ready.
		if (GameState.gs.wait4Video)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reschedules itself every 2 seconds while no ad is ready; the first successful check cancels
	/// any pending retry and shows the button.
	/// </summary>
	private void checkIfVideoIsReady()
	{
		if (!UnityEngine.Advertisements.Advertisement.isReady ())
		{
			Invoke("checkIfVideoIsReady", 2);
			return;
		}
		else
		{
			CancelInvoke("checkIfVideoIsReady");
			gameObject.SetActive(true);
		}
	}

	void OnMouseDown()
	{
		if (UnityEngine.Advertisements.Advertisement.isReady ())
		{
			PlayVideo(true);
			AudioSource.PlayClipAtPoint(sounds[0], transform.position);
			GameState.gs.Guardar();
			// Shrinks the button by 5 percent on every tap, so repeated taps compound.
			transform.localScale *= 0.95f;
		}
	}
	
	public void PlayVideo(bool canplayvideo)
	{
		if (canplayvideo)
		{
			canplayvideo = false;
			UnityEngine.Advertisements.Advertisement.Show("defaultVideoAndPictureZone", new UnityEngine.Advertisements.ShowOptions
				{
		            pause = false,
					resultCallback = result =>
					{
						// getReward runs before toArrive is set in each case, so its particle
						// timing uses the value toArrive held before: 30 gives 2.1 s and 1.2 s,
						// anything else gives 1.05 s and 0.6 s.
						switch (result)
						{
							case UnityEngine.Advertisements.ShowResult.Finished:
								getReward();
							toArrive = 30;
							break;
				        case UnityEngine.Advertisements.ShowResult.Skipped:
							Toast.IS_ENABLED=false;
							Toast.showText((GameState.gs.lan == 0) ? "Si omites el vídeo, no ganarás toda la recompensa" : "If you skip the video, you won't earn all the reward",2);
							getReward();
							toArrive = 15;
							break;
						// A failed ad grants nothing, but it still sets wait4Video and resets both
						// timers.
						case UnityEngine.Advertisements.ShowResult.Failed:
						GameState.gs.wait4Video = true;
						GameState.gs.timer = GameState.gs.timerSave = 0f;
							break;
						}
					}
				}
			);
		}
	}
	
	void updateBookmarks()
	{
		items.Text = GameState.gs.puntuacionItems.ToString ("n0");
	}

	private void SendMessage()
	{
		if (GameState.gs.disableNot != 1)
		{
			parametrizedNotification = new ELANNotification();
			parametrizedNotification.message = ((GameState.gs.lan == 0) ? "¡Sigue jugando para conseguir recompensas!" : "Keep playing to get rewards!");
			parametrizedNotification.title = "Cobi Run";
			parametrizedNotification.delay = 30 * 60;
			parametrizedNotification.repetition = 24 * 60 * 60;
			parametrizedNotification.useVibration = true;
			parametrizedNotification.send ();
		}
	}
	
	private void getReward()
	{		
		GameState.gs.wait4Video = true;
		GameState.gs.timer = GameState.gs.timerSave = 0f;
		AddLettuces.maxEmission = 15;
        Invoke("StopLettuces", (toArrive == 30)? 2.1f : 1.05f);
        Invoke("Lettuces", (toArrive == 30)? 1.2f : 0.6f);
		gameObject.collider.enabled = false;
		gameObject.GetComponent < SpriteRenderer >().enabled = false;
		this.gameObject.transform.Find("text").gameObject.SetActive(false);
		this.gameObject.transform.Find("lettuce").gameObject.SetActive(false);
		parametrizedNotification = GetComponent < ELANNotification >();
		GameState.gs.Guardar();
	}
	
	/// <summary>
	/// Adds one item per call and calls itself every 0.06 s; starting from quantityToAdd 0, the
	/// &lt;= toArrive test passes toArrive + 1 times: 31 for a finished video, 16 for a skipped one.
	/// The else branch then saves and clears both counters.
	/// </summary>
	void Lettuces()
	{
		if (quantityToAdd <= toArrive)
		{		
			GameState.gs.puntuacionItems++;
			quantityToAdd++;
			updateBookmarks();
			items.GetComponent < Animation >().Play();
			AudioSource.PlayClipAtPoint(sounds [1], transform.position);
			Invoke("Lettuces", 0.06f);
		} 
		else
		{
			GameState.gs.Guardar();
			quantityToAdd = toArrive = 0;
			SendMessage();	
		}
	}
	
	void StopLettuces()
	{
		AddLettuces.maxEmission = 0;
	}
}
