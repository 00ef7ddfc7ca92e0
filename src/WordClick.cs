/*
 * On click, stores the child Word label's text in StaticManager.CurrentWord. It then calls
 * ShowWordInformation and WordListToStudy on the StudyEvent attached to the object named Empty.
 */
using UnityEngine;

public class WordClick : MonoBehaviour {

	void OnClick(){
		StaticManager.CurrentWord = transform.FindChild("Word").GetComponent<UILabel>().text;
		GameObject.Find("Empty").GetComponent<StudyEvent>().ShowWordInformation ();
		GameObject.Find("Empty").GetComponent<StudyEvent>().WordListToStudy();
	}
}
