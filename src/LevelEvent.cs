/*
 * When clicked, reads the level number from the button's label and, if the level is unlocked,
 * starts Study or Game mode for it through the scene object named Empty.
 */
using UnityEngine;

public class LevelEvent : MonoBehaviour {
	
	public GameObject m_LockSprite;
	
	void OnClick() {
		if (!m_LockSprite.activeSelf){
			StaticManager.Level = int.Parse(transform.FindChild("Label").GetComponent<UILabel>().text);
			if (StaticManager.GameMode=="Study"){
				
				// 友盟统计后台
				Umeng.GA.StartLevel("Study:"+StaticManager.Level);
				
				// 学习模式
				StaticManager.words.Clear();
				GameObject.Find("Empty").GetComponent<StudyEvent>().ReadDatabaseInformation();
				GameObject.Find("Empty").GetComponent<StudyEvent>().LevelToWordList();
			}
			if (StaticManager.GameMode=="Game"){
				
				// 友盟统计后台
				Umeng.GA.StartLevel("Game:"+StaticManager.Level);
				
				// StaticManager.words is cleared first because ReadDatabaseInformation can append
				// to it. The first word is then taken before the game panel is built.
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
	}
}
