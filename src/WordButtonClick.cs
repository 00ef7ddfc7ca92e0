using UnityEngine;

public class WordButtonClick : MonoBehaviour {
	
	// 游戏界面选择解释
	void OnClick(){
		GameEvent game = GameObject.Find("Empty").GetComponent<GameEvent>();
		if (GetComponent<UILabel>().text == StaticManager.GameCorrectExplain){
			game.GameScore();
			game.m_timeIntervl = 0;
			if (game.m_wordCount > 20){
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
