/*
 * Handles a quit prompt: either quit the application, or close the prompt and restore normal time
 * scale.
 */
using UnityEngine;

public class QuitEvent : MonoBehaviour {
	
	public void QuiteApplication() {
		Application.Quit();
	}
	
	public void NotQuiteApplication() {
		Destroy(gameObject);	
		Time.timeScale = 1;
	}
}
