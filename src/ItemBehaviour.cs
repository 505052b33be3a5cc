/*
 * Handles the player touching a pickup by acting on this object's own tag. Lettuce tags add points
 * through pickupItem and show a coloured popup through createText. Coins bump the shared coin
 * counter. A "random" box runs giveRandomPowerUp to roll and apply a power-up. Every pickup is then
 * destroyed, and some types also increment a Play Games achievement.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class ItemBehaviour : MonoBehaviour {
	public AudioClip[] itemSoundClip;
	public GameObject pointsText;
	private Animator flag;
	private EasyFontTextMesh flagText;
	/// <summary>
	/// Popup colours for the x1, x2, x5 and x10 lettuce tiers, in that order.
	/// </summary>
	private Color green = new Color32(183, 255, 119, 255);
	private Color yellow = new Color32(255, 219, 51, 255);
	private Color red = new Color32(255, 81, 63, 255);
	private Color blue = new Color32(131, 88, 255, 255);
	private int randomValue = 0;
	private Score scoreScript;
	/// <summary>
	/// Volume for every clip this script plays.
	/// </summary>
	private float soundVal = .8f;
	// Use this for initialization
	void Start () {
		// Caches the score script and the banner objects once, because every pickup and every
		// power-up uses them.
		scoreScript = Camera.main.GetComponent<Score> ();
		flag = GameObject.Find ("superPowerFlag").GetComponent<Animator> ();
		flagText = GameObject.Find ("textFlag").GetComponent<EasyFontTextMesh> ();
	}
		
	void OnTriggerEnter2D (Collider2D collider) {

		if (collider.tag == "Player") {
			// Switches on this item's tag, not the collider's. An unmatched tag does nothing here
			// but still reaches the Destroy below.
			switch (tag) {
			case "x1":
				pickupItem (1);
				createText (1, green);
				((PlayGamesPlatform) Social.Active).IncrementAchievement("ACHIEVEMENT_ID_LETTUCE_X1", 1, (bool success) => {
					// handle success or failure
					if (success) 
						return;

				});
				break;
			case "x2":
				pickupItem (2);
				createText (2, yellow);
				break;
			case "x5":
				pickupItem (5);
				createText (5, red);
				break;
			case "x10":
				pickupItem (10);
				createText (10, blue);
				((PlayGamesPlatform) Social.Active).IncrementAchievement("ACHIEVEMENT_ID_LETTUCE_X10", 1, (bool success) => {
					// handle success or failure
					if (success) 
						return;
				});
				break;
			case "random":
				((PlayGamesPlatform) Social.Active).IncrementAchievement("ACHIEVEMENT_ID_RANDOM_ITEM", 1, (bool success) => {
					// handle success or failure
					if (success) 
						return;
				});
			
				giveRandomPowerUp ();
				break;
			case "coin":
				AudioSource.PlayClipAtPoint (itemSoundClip [3], Camera.main.transform.position, soundVal);
				((PlayGamesPlatform) Social.Active).IncrementAchievement("ACHIEVEMENT_ID_COIN", 1, (bool success) => {
					// handle success or failure
					if (success) 
						return;
				});
				GameState.gs.coin++;
				break;
			}

			// Destroys the parent so the whole pickup is removed, not just this trigger child.
			Destroy (transform.parent.gameObject);
		}
	}
		
	private void RocketLauncher() {
		NotificationCenter.DefaultCenter().PostNotification(this, "RocketLauncher");
		AudioSource.PlayClipAtPoint (itemSoundClip [2], Camera.main.transform.position, soundVal);
	}
		
	private void pickupItem(int num) {
		// A multiplicador of exactly 1 doubles the amount, so an x5 lettuce adds 10.
		if (GameState.gs.multiplicador == 1) num *= 2;
		scoreScript.IncrementarItems (num);
		// The pickup sound plays only while checkLevel returns false.
		if(!PlayerControl.player.checkLevel()) AudioSource.PlayClipAtPoint (itemSoundClip [1], Camera.main.transform.position, soundVal);
	}
	
	private void createText (int num, Color col) {
		// Repeats the doubling from pickupItem so the popup matches the points added, for example
		// "+10" for x5.
		if (GameState.gs.multiplicador == 1)
			num *= 2;
		// Spawns the popup offset 1.5 right and 0.7 up from the item.
		GameObject t = Instantiate (pointsText, new Vector3 (transform.position.x + 1.5f, transform.position.y + .7f, transform.position.z), Quaternion.identity);
		EasyFontTextMesh textM = t.GetComponentInChildren<EasyFontTextMesh>();
		textM.Text = "+" + num;
		textM.FontColorTop = col;
	}

	private void giveRandomPowerUp() {
		// Range with ints excludes 13, giving 0 to 12. Results 0 to 5 each share a case with 7 to
		// 12, while 6 has only one, so Bad Lettuce is the rarest.
		randomValue = UnityEngine.Random.Range (0, 13);
		// Re-rolls until the raw number differs from the one stored last time.
		while (GameState.gs.lastItem == randomValue)
			randomValue = UnityEngine.Random.Range (0, 13);
		flag.SetBool ("hasSuperPower", true);
		// Slows the game to 15% speed while the banner shows.
		Time.timeScale = .15f;
		GameState.gs.lastItem = randomValue;
		PlayerControl.player.isShowingSuperPowerBar = true;
		if(!PlayerControl.player.checkLevel())
			AudioSource.PlayClipAtPoint(itemSoundClip[2], Camera.main.transform.position, soundVal);
		switch (randomValue) {
		case 0: case 7:
			createPlayer.cplayer.changeSprite(0);
			// lan 0 picks the Spanish banner text; any other value picks English.
			flagText.Text = (GameState.gs.lan == 0) ? "¡Súper Cobaya!" : "Super Guinea Pig!";
			PlayerControl.player.grow ();
			break; 
		case 1: case 8:
			createPlayer.cplayer.changeSprite(1);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Velocidad Extra!" : "Super Speed!";
			PlayerControl.player.faster (); 
			break;
		case 2: case 9:
			createPlayer.cplayer.changeSprite(2);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Más lechugas!" : "More lettuce!";
			PlayerControl.player.doubleItems (); 
			break;
		case 3: case 10:
			createPlayer.cplayer.changeSprite(3);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Saltos más altos!" : "Higher jumps!";
			PlayerControl.player.lessWeight (); 
			break;
		case 4: case 11:
			createPlayer.cplayer.changeSprite(4);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Cohete!" : "Rocket!";
			PlayerControl.player.RocketLauncher ();
			break;
		case 5: case 12:
			createPlayer.cplayer.changeSprite(5);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Las lechugas valen el doble!" : "The Lettuce value is twice!";
			PlayerControl.player.doubleValue ();
			break;
		case 6: 
			createPlayer.cplayer.changeSprite(6);
			flagText.Text = (GameState.gs.lan == 0) ? "¡Lechuga en mal estado!" : "Bad Lettuce!";
			PlayerControl.player.badLettuce(); 
			break;
		}

	}
}
