/*
 * On start, fills each label in m_WordExplain with a random string taken from
 * StaticManager.explain and removes it there, so no string repeats. Once explain runs empty, it
 * draws from explain_2 instead.
 */
using System;
using UnityEngine;

public class WordButtonInstantiate : MonoBehaviour {

	public GameObject[] m_WordExplain;
	void Start () {
		for(int i=0; i<m_WordExplain.Length; i++){
			if(StaticManager.explain.Count > 0){
				// The integer Random.Range excludes its upper bound, so index is always a valid
				// position in the list.
				int index = UnityEngine.Random.Range(0, StaticManager.explain.Count);
				m_WordExplain[i].GetComponent<UILabel>().text = StaticManager.explain[index];
				StaticManager.explain.RemoveAt(index);
			}else{
				int index = UnityEngine.Random.Range(0, StaticManager.explain_2.Count);
				m_WordExplain[i].GetComponent<UILabel>().text = StaticManager.explain_2[index];
				StaticManager.explain_2.RemoveAt(index);
			}
		}
	}
}
