/*
 * Scrolls the material texture horizontally while the player runs; PlayerStartRun starts it, and
 * PlayerDead or PlayerEnd stop it at its current offset.
 */
using UnityEngine;

public class Scrolling : MonoBehaviour {

	public float velocidad;
	private float tiempoInicio;
	
	//Activar y desactivar scrolling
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
		// Resetting the start time makes each run begin at offset 0.
		tiempoInicio = Time.time;
	}
	
	void Update () {		

		if (enMovimiento) {
			// Elapsed time times speed, wrapped by % 1: after 2.5 s at velocidad 0.5, 1.25 becomes
			// 0.25.
			renderer.material.mainTextureOffset = new Vector2 ((Time.time - tiempoInicio) * velocidad % 1, 0);
		}
	
	}
}
