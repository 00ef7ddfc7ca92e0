/*
 * Fetches the leaderboard once on start while a loading icon spins. It shows the player's own rank
 * and score, then adds one Rank prefab row per entry. Pressing Escape returns to the Begin scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class RankingEvent : MonoBehaviour {
	
	public GameObject m_loadingIcon;
	public GameObject m_rankParent;
	public GameObject m_ranking, m_score;
	
	void Start () {
		StartCoroutine(ReadRanking());
	}
	
	IEnumerator ReadRanking(){
		m_loadingIcon.SetActive(true);
		string url;
		// Guests have no uid, so the request is sent without one and their own score field is
		// hidden.
		if (StaticManager.uid==string.Empty){
			url = "http://word.quabetix.com/words/cet4w/getSort.jsp?";
			m_score.SetActive(false);
		}
		else{
			url = "http://word.quabetix.com/words/cet4w/getSort.jsp?uid="+StaticManager.uid;
			m_score.SetActive(true);
		}
		WWW www = new WWW(url);
		yield return www;
		Dictionary<string, object> jsonObjects = Json.Deserialize(www.text) as Dictionary<string, object>;
		// 请求失败或返回的不是JSON时不显示排行，收起加载图标
		if (jsonObjects == null){
			m_loadingIcon.SetActive(false);
			yield break;
		}
		Debug.Log(jsonObjects["sort"]);
		m_ranking.GetComponent<UILabel>().text = jsonObjects["sort"]+"名";
		m_score.GetComponent<UILabel>().text = StaticManager.userScore;
		
		// Each entry in data becomes a row 40 units below the one before, starting at y = -30. For
		// example, the third row sits at y = -110 and shows rank 3, so the server's ordering
		// decides the ranks.
		var objectList = jsonObjects["data"] as List<object>;
		Debug.Log(objectList.Count);
		for (int i=0;i<objectList.Count;i++) {
			GameObject obj = Instantiate(Resources.Load("Prefabs/Rank")) as GameObject;
			obj.transform.parent = m_rankParent.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(249.5f, -30+i*(-1)*40, 0);
			obj.transform.FindChild("number").GetComponent<UILabel>().text = (i+1).ToString();
			Dictionary<string, object> entry = objectList[i] as Dictionary<string, object>;
			
			obj.transform.FindChild("name").GetComponent<UILabel>().text = entry["username"].ToString();
			obj.transform.FindChild("score").GetComponent<UILabel>().text = entry["score"].ToString();
		}		
		
		m_loadingIcon.SetActive(false);
	}
	
	public void BackToBegin(){
		Application.LoadLevel("Begin");
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			BackToBegin();
		}
	}
}
