/*
 * Holds the start scene's menu actions: Awake sets the mode to Game, the public methods open the
 * level window or set StaticManager.GameMode and switch scene, and Escape on the bare main menu
 * opens the quit prompt.
 */
using UnityEngine;

public class BeginEvent : MonoBehaviour {
	
	public GameObject m_portrait;			// 主界面头像
	
	void Awake(){
		// 开始界面包含游戏的关卡选择和游戏界面
		StaticManager.GameMode = "Game";
	}
	
	// 选择头像后显示在主界面
	public void PortraitShow(string spriteName){
		m_portrait.GetComponent<UISprite>().spriteName = spriteName;
	}
	
	// 进入游戏关卡选择界面
	public void BeginToLevel(){
		GetComponent<GameEvent>().m_levelWindow.SetActive(true);
	}
	
	// 进入学习界面
	public void BeginToStudy(){
		// GameMode is static, so the value set before the switch outlasts the scene change.
		StaticManager.GameMode = "Study";
		Application.LoadLevel("Study");
	}
	
	// 进入生词本界面
	public void BeginToForgetWord(){
		StaticManager.GameMode = "ForgetWord";
		Application.LoadLevel("ForgetWord");
	}
	
	// 进入排行榜界面
	public void BeginToRanking(){
		Application.LoadLevel("Ranking");
	}
	
	void Update () {
		// 主界面按返回键弹出退出提示
		if (Input.GetKeyDown(KeyCode.Escape)){
			GameEvent game = GetComponent<GameEvent>();
			if (!game.m_levelWindow.activeSelf && !game.m_gameWindow.activeSelf){
				Instantiate(Resources.Load("Prefabs/Quit"));
				Time.timeScale = 0;
			}
		}
	}
}
