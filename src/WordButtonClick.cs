/*
 * Checks a game answer: a label matching StaticManager.GameCorrectExplain scores, resets
 * m_timeIntervl and moves on or ends on the last word, and anything else goes to
 * YesOrNotDrainHealth.
 */
using UnityEngine;

public class WordButtonClick : MonoBehaviour {
	
	// 游戏界面选择解释
	void OnClick(){
		GameEvent game = GameObject.Find("Empty").GetComponent<GameEvent>();
		if (GetComponent<UILabel>().text == StaticManager.GameCorrectExplain){
			game.GameScore();
			game.m_timeIntervl = 0;
			// 最后一个单词答对后显示完成界面（跳过的单词不计数）
			if (StaticManager.GameCurrentWord == StaticManager.words[StaticManager.words.Count-1].word){
				game.WordEndShow();
			}
			else{
				// 下一个单词，重新生成单词按钮
				game.ShowNextWord();
				Destroy(transform.parent.gameObject);
				game.InstantiateWordButton();
			}
		}
		else{
			game.YesOrNotDrainHealth();
		}
	}
}
