/*
 * Loads GameState and shows the chosen accessory sprite on obj, except in scenes whose name
 * contains "5".
 */
using UnityEngine;

public class changeAccesory : MonoBehaviour {

	public Sprite[] sprite;
	public GameObject obj;


	void Start () {
		if(!Application.loadedLevelName.Contains("5")){
			GameState.gs.Cargar();
			// cobiAccesory is used directly as an index, so it must be within the sprite array.
			obj.GetComponent<SpriteRenderer>().sprite = sprite[GameState.gs.cobiAccesory];
		}
	
	}

}
