/*
 * When a collider tagged Item enters this trigger, the device vibrates, the reward text is shown,
 * and the particles and sound play. The parent object's name then picks the reward, and the state
 * is saved.
 */
using UnityEngine;

public class ringScript : MonoBehaviour {

	void Start () {
		GameState.gs.Cargar ();
	
	}
	public GameObject textReward;

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Item") {
			Handheld.Vibrate();
			EasyFontTextMesh rewardTextMesh=textReward.GetComponent<EasyFontTextMesh>();
			textReward.SetActive(true);
			GetComponent<ParticleSystem>().Play();
			audio.Play();
			// Any other parent name still vibrates and plays the effects but grants nothing.
			switch (transform.parent.name) {
			case "Ring_A":
				// setLan text comes in pairs, with the even index for lan 0.
				rewardTextMesh.Text=(GameState.gs.lan==0)?GameState.gs.setLan(26):GameState.gs.setLan(27);
				GameState.gs.puntuacionItems += 100;
				break;
			case "Ring_B":
				rewardTextMesh.Text=(GameState.gs.lan==0)?GameState.gs.setLan(28):GameState.gs.setLan(29);
				GameState.gs.life += 1;
				break;
			case "Ring_C":
				rewardTextMesh.Text=(GameState.gs.lan==0)?GameState.gs.setLan(30):GameState.gs.setLan(31);
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_RING", 100.0f, (bool success) => {});	
				GameState.gs.puntuacionItems += 350;
				break;
			}
			GameState.gs.Guardar();
		}
	}

	
}
