using UnityEngine;

public class BeginEvent : MonoBehaviour {
	
	public GameObject m_portrait;			// 主界面头像
	
	// 选择头像后显示在主界面
	public void PortraitShow(string spriteName){
		m_portrait.GetComponent<UISprite>().spriteName = spriteName;
	}
}
