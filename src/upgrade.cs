/*
 * Keeps a single store button alive across scene loads and destroys any duplicate in Awake. It
 * removes itself once a scene whose name contains "Game" is loaded. Tapping it opens the PRO
 * version's store page, and its label follows the GameState language.
 */
using UnityEngine;

public class upgrade : MonoBehaviour
{
	public static upgrade upg;

	void Awake()
	{		
		if (upgrade.upg == null)
		{
			upgrade.upg = this;
			DontDestroyOnLoad(this.gameObject);

		}
		else if (upgrade.upg != this)
		{
			Destroy (gameObject);
			return;
		}
	}

	void Start()
	{
		transform.Find ("text").GetComponent < EasyFontTextMesh >().Text = (GameState.gs.lan == 0) ? "¡Consigue la\nversión PRO!" : "Get the PRO\nversion!";
	}

	void Update () {
		if (Application.loadedLevelName.Contains("Game"))
		{
			Destroy(this.gameObject);
		}
	}

	void OnMouseDown()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro");
	}
}
