/*
 * Checks a practice choice: the right definition on the last word of StaticManager.words opens the
 * summary, otherwise plays the correct animation, and a wrong one is counted and animated.
 */
using UnityEngine;

public class ExerciseExplainClick : MonoBehaviour {
	
	// 练习界面选择解释
	void OnClick(){
		StudyEvent study = GameObject.Find("Empty").GetComponent<StudyEvent>();
		if (GetComponent<UILabel>().text == StaticManager.ExerciseCorrectExplain){
			// 最后一个单词答对后显示统计界面
			if (StaticManager.ExerciseCurrentWord == StaticManager.words[StaticManager.words.Count-1].word){
				study.WordEndShow();
			}
			else{
				study.CorrectAnswerAnimation();
			}
		}
		else{
			study.WrongClickAmount();
			study.StartCoroutine(study.WrongAnswerAnimation());
		}
	}
}
