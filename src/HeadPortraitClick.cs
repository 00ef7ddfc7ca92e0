/*
 * When clicked, passes this button's portrait sprite name to BeginEvent.PortraitShow on the scene
 * object named Empty.
 */
using UnityEngine;

public class HeadPortraitClick : MonoBehaviour {
	
	void OnClick(){
		GameObject.Find("Empty").GetComponent<BeginEvent>().PortraitShow(
			transform.FindChild("portrait").GetComponent<UISprite>().spriteName);
	}
}
