/*
 * Fills in the CET6 table with pronunciations. For each word it requests XML data one word at a
 * time, reads data/pron, and writes it back together with a group number. A failed request or
 * parse is logged and the loop moves on.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class GetCET6Information : MonoBehaviour {
	dbAccess db;
	
	IEnumerator FixData() {
		db = GetComponent<dbAccess>();
		List<string> words = db.ReadFieldElement("CET6.db", "CET6", "word");
		Debug.Log(words.Count);
		for (int i=0;i<words.Count;i++){
			Debug.Log(words[i]);
			string url="http://word.quabetix.com/words/apiWord.jsp?q="+words[i];
			WWW www = new WWW(url);
			yield return www;
			
			try{
				XmlDocument xmlDoc = new XmlDocument();
				// This stops the parser from resolving external resources.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(www.text);
				string pron = xmlDoc.SelectSingleNode("data/pron").InnerText;
				
				db.UpdateTableElement("CET6.db", "CET6", "pron", pron, "word", words[i]);
				// Words are grouped 20 at a time by index: i = 0..19 gives group 1, and i = 45
				// gives group 3.
				db.UpdateTableElement("CET6.db", "CET6", "groups", (1+i/20).ToString(), "word", words[i]);
			}
			catch(System.SystemException e) { Debug.Log(e); }
		}
	}
	
	void Start () {
		StartCoroutine(FixData());
	}
}
