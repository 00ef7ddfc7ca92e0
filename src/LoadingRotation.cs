/*
 * Spins the object about its forward axis at 100 degrees per second.
 */
using UnityEngine;

public class LoadingRotation : MonoBehaviour {
	
	void Update () {
		transform.Rotate(Vector3.forward * Time.deltaTime*100);
	}
}
