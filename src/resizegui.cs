/*
 * Shows a text box in which typed codes are checked against a fixed list on every fixed step. A
 * match changes GameState.gs values, saves them, shows a toast and blocks further matches for 2.5
 * s. Start also shows one of three hints picked by a saved counter that goes up on each visit.
 */
using UnityEngine;

public class resizegui : MonoBehaviour {

	bool codeAccepted;
	public float difference = 1f;
	
	string stringToEdit = string.Empty;

	// Update the text box difference each fixed update
	void FixedUpdate () {
		checkString ();
		// Scales the GUI against a 1280-pixel-wide screen. For example, a width of 640 gives 0.5,
		// so the box is 162.5 by 25 pixels. Until the first fixed step runs, OnGUI uses the
		// default of 1.
		difference = Screen.width/12.8f/100;
	}

	// Check stringToEdit
	void checkString () {
		// codeAccepted blocks new codes until stop runs, about 2.5 s after one is accepted.
		if(!codeAccepted){
			// OnGUI already stores the text in upper case, and ToUpper here also covers anything
			// set elsewhere.
			switch (stringToEdit.ToUpper()) { 
			case "HESOYAM":
				GameState.gs.puntuacionItems+=1000;
				cheatActivated();
				break;
			case "COBINATOR":
				// Most codes have a saved per-code counter, so they work once. HESOYAM and the two
				// time-scale codes have no counter and can be entered again.
				if(GameState.gs.cheatCobinator==0){
					GameState.gs.life+=25;
					GameState.gs.cheatCobinator++;
					cheatActivated();
				}
				break;
			case "LETTUCELETTUCE":case "LECHUGALECHUGA":
				if(GameState.gs.cheatLettuce==0){
					GameState.gs.puntuacionItems+=500;
					GameState.gs.cheatLettuce++;
					cheatActivated();
				}
				break;
			case "EXTRA":
				if(GameState.gs.cheatCobiRun==0){
					GameState.gs.life+=1;
					GameState.gs.cheatCobiRun++;
					cheatActivated();
				}
				break;
			case "RUNFORREST":case "CORREFORREST":
				if(GameState.gs.cheatForrest==0){
					GameState.gs.totalDistance+=5000;
					GameState.gs.cheatForrest++;
					cheatActivated();
				}
				break;	
			case "LIFEISPASSINGMEBY":
				cheatActivated();
				// Time.timeScale is not saved and stays as set until something else changes it.
				Time.timeScale=2f;
				break;
			case "SLOWITDOWN":
				cheatActivated();
				Time.timeScale=0.5f;
				break;
			}
		}
	}

	// Display the toast
	void cheatActivated () {
		codeAccepted = true;
		Social.ReportProgress("YOUR_ACHIEVEMENT_ID_CODE", 100.0f, (bool success) => {});
		// Clears the box so a matched code does not fire again once codeAccepted resets.
		stringToEdit= "";
		GameState.gs.Guardar ();
		Toast.showText ((GameState.gs.lan == 0) ? "¡Truco activado!" : "¡Cheat enabled!", 2);
		Invoke ("stop", 2.5f);
	}

	// Stop the toast
	void stop () {
		// Also turns off Toast.IS_ENABLED, which ends the toast together with the lock.
		Toast.IS_ENABLED = codeAccepted = false;
	}
	// Check info variable
	void Start () {
		// Values of 3 and above show no hint, but the counter still goes up and is saved.
		if (GameState.gs.info == 0) {
			new MobileNativeMessage((GameState.gs.lan==0)? "Información" : "Info",(GameState.gs.lan==0)? "Puedes introducir códigos con los que conseguirás recompensas.\nIntroduce estos códigos en el recuadro de la parte superior.":"You can write codes for obtain rewards. Write these codes into the top box.");
		} else if (GameState.gs.info == 1) {
			new MobileNativeMessage((GameState.gs.lan==0)? "Información" : "Info",(GameState.gs.lan==0)? "Toca el icono de la derecha para ver tus estadísticas.":"Touch the icon on the right to see your stats.");
		} else if (GameState.gs.info == 2) {
			new MobileNativeMessage((GameState.gs.lan==0)? "Información" : "Info",(GameState.gs.lan==0)? "Inicia sesión en Google play para acceder a los logros y puntuaciones.":"Sign in to access Google play achievements and scores.");
		}
		GameState.gs.info+=1;
		GameState.gs.Guardar();
		stringToEdit = "";
	}

	// Create the text box
	void OnGUI () {
		GUI.skin.textField.fontSize = 12;
		// The box is centred horizontally with its top edge 280 * difference above the middle of
		// the screen, and input is capped at 1000 characters.
		stringToEdit = GUI.TextField (new Rect (Screen.width / 2 - 325 * difference / 2, Screen.height / 2 - 280 * difference, 325 * difference, 50 * difference), stringToEdit.ToUpper (),1000);
	}
}
