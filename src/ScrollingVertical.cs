/*
 * Scrolls the material texture vertically while the player runs, started and stopped by the same
 * notifications as the horizontal scroller.
 */
using UnityEngine;

public class ScrollingVertical : MonoBehaviour {

	public float velocidad;
	private float tiempoInicio;
	
	public bool enMovimiento = false;

	void Start () {		
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerStartRun");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerDead");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerEnd");
	}
	
	private void PlayerDead(){
		enMovimiento = false;
	}
	
	private void PlayerEnd(){
		enMovimiento = false;
	}
	
	private void PlayerStartRun(){
		
		enMovimiento = true;
		
		tiempoInicio = Time.time;
	}
	
	void Update () {
		
		if (enMovimiento) {

			// Same wrap as the horizontal scroller, on the y offset: 2.5 s at 0.5 gives 0.25.
			renderer.material.mainTextureOffset = new Vector2 (0, (Time.time - tiempoInicio) * velocidad % 1);
		}
		
	}
}
