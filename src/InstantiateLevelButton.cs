/*
 * Builds the level-select grid of 227 buttons, five to a row, and locks them by progress. If
 * StaticManager.studyToGame is set, it starts the game for StaticManager.Level directly. GameEvent
 * calls GameLevelUnlock after a win.
 */
using UnityEngine;

public class InstantiateLevelButton : MonoBehaviour {
		
	public GameObject m_LevelButtonParent;		// 实例化按钮的父体
	
	void Start () {
		for (int i=0;i<227;i++){
			// Button i sits at column i%5 and row i/5. For example, i = 7 gives row 1, column 2,
			// which is local position (0, 180.5).
			int row = i/5;
			int column = i%5;
			
			GameObject level = Instantiate(Resources.Load("Prefabs/LevelButton")) as GameObject;
			level.transform.parent = m_LevelButtonParent.transform;
			level.transform.localPosition = new Vector3(-200+100*column, 290-109.5f*row, 0);
			level.transform.localScale = new Vector3(1, 1, 1);
			
			level.transform.FindChild("Label").GetComponent<UILabel>().text = (i+1).ToString();
			// Locks apply only in Game mode. Guests are limited by nouser_passlevel (default 1)
			// and logged-in players by StaticManager.overPass.
			if (StaticManager.GameMode=="Game"){
				if (StaticManager.uid==string.Empty){
					if (i+1 <= int.Parse(PlayerPrefs.GetString("nouser_passlevel","1"))){
						level.transform.FindChild("LockSprite").gameObject.SetActive(false);
					}
					else{
						level.transform.FindChild("LockSprite").gameObject.SetActive(true);
					}
				}
				else{
					if (i+1 <= int.Parse(StaticManager.overPass)){
						level.transform.FindChild("LockSprite").gameObject.SetActive(false);
					}
					else{
						level.transform.FindChild("LockSprite").gameObject.SetActive(true);
					}
				}
			}
		}
		
		if (StaticManager.studyToGame){
			// The flag is cleared first so this shortcut runs only once.
			StaticManager.studyToGame = false;
			
			Umeng.GA.StartLevel("Game:"+StaticManager.Level);
			
			StaticManager.words.Clear();
			GameObject.Find("Empty").GetComponent<GameEvent>().ReadDatabaseInformation();
			StaticManager.GameCurrentWord = StaticManager.words[0].word;
			StaticManager.GetCorrectExplain();
			StaticManager.explain.Clear();
			StaticManager.CorrectExplainProbability();
			// 游戏面板信息初始化
			GameObject.Find("Empty").GetComponent<GameEvent>().InstantiateGameData();
		}
	}
	
	// 过关后关卡开启
	public void GameLevelUnlock(string level){
		// Unlocks the num-th child of the parent, so it relies on the children staying in creation
		// order. For example, level 5 clears the fifth button's lock.
		int num = int.Parse(level);
		int count = 0;
		foreach (Transform button in m_LevelButtonParent.transform) {
			count+=1;
			if (count==num){
				button.FindChild("LockSprite").gameObject.SetActive(false);
			}
		}
	}
}
