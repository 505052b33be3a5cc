/*
 * Sets up the credits scene in the saved language and opens an external page when a social or
 * donation button is tapped.
 */
using UnityEngine;

public class credits : MonoBehaviour {

	
	public TextMesh text;
	
	public GameObject[] credit;
	
	// Use this for initialization
	void Start () {
		
		GameState.gs.Cargar();
		
		// Language 1 swaps the first credits panel for the second.
		if (GameState.gs.lan == 1)
		{
			credit[0].SetActive(false);
			credit[1].SetActive(true);
		}
		
		text.text = GameState.gs.lan == 0 ? "Atrás" : "Go back";
		
	}
	
	// Update is called once per frame
	void Update (){
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit))
			{
				// The names are checked in order, and only the first match opens a page.
				if (hit.collider.name.Contains("youtube"))
					Application.OpenURL("https://www.youtube.com/user/autovelab");
				else if(hit.collider.name.Contains("twitter"))
					Application.OpenURL("https://twitter.com/autovelab");
				else if(hit.collider.name.Contains("google"))
					Application.OpenURL("https://plus.google.com/u/0/000000000000000000000/posts");
				else if(hit.collider.name.Contains("facebook"))
					Application.OpenURL("https://www.facebook.com/cobirun");
				else if(hit.collider.name.Contains("pp"))
					Application.OpenURL("https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=donations%40mail%2eexample&lc=US&item_name=donaci%c3%b3n%20a%20Prilerio%20Lab&no_note=0&currency_code=EUR&bn=PP%2dDonationsBF%3abtn_donateCC_LG%2egif%3aNonHostedGuest");
			
			}
		}
	}
}
