/*
 * Runs one level of the word game on an NGUI panel. It loads the level's words into StaticManager,
 * builds the word button window, scores each answer by elapsed time, and opens the win or lose
 * panels. Item counts (health, pass, motionless) are kept only as the text of their UILabels, so
 * each use parses that text, decrements it and writes it back. The m_buttonMove flag is shared by
 * the pass slide, the motionless item, the health drain and the end panels. A level starts by
 * clearing StaticManager.words, calling ReadDatabaseInformation, setting the first word and its
 * explanations, and then calling InstantiateGameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;
using MiniJSON;
using LitJson;

public class GameEvent : MonoBehaviour {

	public SimpleSQLManager dbManager;
	
	public GameObject m_healthIcon, m_passIcon, m_motionlessIcon;
	public GameObject m_wordNumberShow;		// 单词个数
	public GameObject m_UIGame;
	public GameObject m_Word;				// 单词button所在位置
	public GameObject m_EndWindow;			// 游戏结束界面
	public GameObject m_levelShow;			// 当前关卡数
	public GameObject m_healthAmount;		// 生命道具数量
	public GameObject m_passAmount;			// 跳过道具数量
	public GameObject m_bombAmount;			// 炸弹道具数量
	public GameObject m_motionlessAmount;	// 静止道具数量
	public GameObject m_levelWindow;		// 关卡选择界面
	public GameObject m_gameWindow;			// 游戏界面
	public GameObject m_gameOver;			// 游戏结束
	
	public string[] m_itemData;				// 决定使用道具数量
	
	// 游戏开始时的星点和分数
	public GameObject m_scoreShow;
	public GameObject m_oneStar, m_twoStar, m_threeStar;
	private bool m_starTime;
	
	// 使用生命后的消耗血量系统
	public float m_timeIntervl;
	public GameObject m_drainHealth;
	public float m_gameTime;				// 游戏面板整体用时
	
	// 游戏结束（检查是否能继续）后显示的数据、
	public GameObject m_loseScore, m_loseTime, m_loseHealth;
	public GameObject m_loseOneStar, m_loseTwoStar, m_loseThreeStar;
	
	// 胜利系统中的数据
	// 显示胜利界面时出现星星显示
	public GameObject m_successOneStar, m_successTwoStar, m_successThreeStar;
	// 胜利界面的分数
	public GameObject m_successScore;
	// 胜利界面的时间
	public GameObject m_successTime;
	
	// 胜利界面将道具使用次数显示
	public GameObject m_successHealthUse, m_successPassUse, m_successMotionlessUse;
	/// <summary>
	/// Item uses for the current attempt. InstantiateItemAmount sets them to zero and WordEndShow
	/// shows them on the win panel.
	/// </summary>
	private int m_healthUseAmount, m_passUseAmount, m_motionlessUseAmount;
	
	public GameObject m_successFailShow;
	
	// 游戏内部控件图片时效性
	public int m_wordCount = 1;
	/// <summary>
	/// Set to false during the pass slide, after a motionless item, during the health drain and
	/// while the end panel is open. ButtonMotionless only works while it is true.
	/// </summary>
	public bool m_buttonMove = true;
	
	/// <summary>
	/// The level is bound through the ? parameter rather than joined into the SQL text, so only
	/// rows for StaticManager.Level come back.
	/// </summary>
	public List<ITEM> ReadItemData() {
		List<ITEM> items = dbManager.Query<ITEM>(
			"SELECT " +
			" level, " +
			" health, " +
			" pass, " +
			" bomb, " +
			" motionless, " +
			" highscore, " +
			" levellock " +
			"FROM ITEM "+
			"WHERE level = ?",
			StaticManager.Level
			);
		return items;
	}
	
	// 跳过按钮（道具）的响应
	public void PassItemClick(){
		// The label text is the stored count, so a label reading 0 makes this click do nothing.
		if (int.Parse(m_passAmount.GetComponent<UILabel>().text)>0){
			m_passUseAmount+=1;
			m_passAmount.GetComponent<UILabel>().text = (int.Parse(m_passAmount.GetComponent<UILabel>().text)-1).ToString();
			if (int.Parse(m_passAmount.GetComponent<UILabel>().text)<=0){
				// When the last one is spent the icon switches to its used-up sprite, and the
				// Game*To* handlers switch it back.
				m_passIcon.GetComponent<UISprite>().spriteName = "跳过无@2x";
			}
			// The word is advanced first, then the current window slides 2.5 units left over 0.8
			// s, and GamePassEnd rebuilds the window when the tween ends.
			m_buttonMove = false;
			ShowNextWord();
			iTween.MoveTo(m_UIGame, iTween.Hash(
				"position",
				new Vector3(m_UIGame.transform.position.x-2.5f,m_UIGame.transform.position.y,m_UIGame.transform.position.z),
				"time",
				0.8f,
				"easetype",
				iTween.EaseType.easeInOutQuint,
				"oncomplete",
				"GamePassEnd",
				"oncompletetarget",
				gameObject
				));
		}
	}
	
	/// <summary>
	/// iTween calls this by name on this object when the pass slide finishes. Rebuilding the window
	/// also moves m_UIGame back to the origin inside InstantiateWordButton.
	/// </summary>
	void GamePassEnd(){
		m_buttonMove = true;
		// 最后一个单词没有下一个，重新生成它的解释
		if (StaticManager.explain.Count == 0){
			StaticManager.CorrectExplainProbability();
		}
		DestroyGameButton();
		InstantiateWordButton();
	}
	
	// 静止按钮（道具）的响应
	public void ButtonMotionless(){
		// It is refused while m_buttonMove is already false, so it cannot be used during a pass
		// slide, or again after a motionless item, until something sets the flag back to true.
		if (int.Parse(m_motionlessAmount.GetComponent<UILabel>().text)>0 && m_buttonMove){
			m_motionlessUseAmount+=1;
			m_motionlessAmount.GetComponent<UILabel>().text = (int.Parse(m_motionlessAmount.GetComponent<UILabel>().text)-1).ToString();
			if (int.Parse(m_motionlessAmount.GetComponent<UILabel>().text)<=0){
				m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止无@2x";
			}
			m_buttonMove = false;
		}
	}
	
	
	// 血量系统
	// 在要求拖支的情况下，消耗血量系统启动
	public void YesOrNotDrainHealth() {
		// Play freezes and the lose panel is filled in. The time is truncated, so 12.9 s shows as
		// 12.
		m_buttonMove = false;
		m_drainHealth.animation.Play("UseHealthAnimation_1");
		m_loseScore.GetComponent<UILabel>().text = m_scoreShow.GetComponent<UILabel>().text;
		m_loseTime.GetComponent<UILabel>().text = ((int)m_gameTime).ToString();
		m_loseHealth.GetComponent<UILabel>().text = m_healthAmount.GetComponent<UILabel>().text;
	}
	
	// 最终结束界面展示
	public void GameOverShow() {
		m_gameOver.SetActive(true);
	}
	
	// 点击退出按钮从游戏内置界面回到主界面
	public void GameOverToMain() {
		m_drainHealth.SetActive(false);
		m_gameOver.SetActive(false);
		Application.LoadLevel("Begin");
	}
	
	// 非最终结束界面展示
	// 可以选择继续游戏挑战
	public void ContinueGame() {
		// Play resumes only when a health item remains. With a count of 0 this does nothing.
		if (int.Parse(m_healthAmount.GetComponent<UILabel>().text)>0){
			m_buttonMove = true;
			m_healthUseAmount+=1;
			m_drainHealth.animation.Play("UseHealthAnimation_2");
			m_healthAmount.GetComponent<UILabel>().text = (int.Parse(m_healthAmount.GetComponent<UILabel>().text)-1).ToString();
			if (int.Parse(m_healthAmount.GetComponent<UILabel>().text)<=0){
				m_healthIcon.GetComponent<UISprite>().spriteName = "生命无@2x";
			}
		}
	}
	
	// 游戏界面初始化
	public void InstantiateGameData(){
		// 删除关卡选择界面，游戏界面展示
		m_levelWindow.SetActive(false);
		m_gameWindow.SetActive(true);
		
		// 游戏单词展示
		m_Word.GetComponent<UILabel>().text = StaticManager.GameCurrentWord;
		// The current word must already be set in StaticManager before the window is built. The
		// counters are then reset by InstantiateItemAmount.
		InstantiateWordButton();
		
		// 游戏面板信息初始化
		InstantiateItemAmount();
	}
	
	// 游戏初始化时读取道具仓库数据（本地数据库）
	public void ReadDatabaseInformation(){
		// When the game_sort preference equals gamesort, 20 words are drawn at random with no
		// repeats, because each pick is removed from the list. Otherwise the whole group for the
		// level is taken. The vocabulary_book preference, CET4 by default, names both the database
		// file and the table.
		if (PlayerPrefs.GetString("game_sort")=="gamesort"){
			dbAccess db = GetComponent<dbAccess>();
			List<Words> wordlist = db.AndroidReadDatabase(PlayerPrefs.GetString("vocabulary_book", "CET4")+".db", PlayerPrefs.GetString("vocabulary_book", "CET4"), "groups", StaticManager.Level.ToString());
			
			for (int i=0;i<20;i++){
				int index = Random.Range(0,wordlist.Count);
				// This branch appends to the list, so callers clear StaticManager.words before
				// calling this method.
				StaticManager.words.Add(wordlist[index]);
				wordlist.RemoveAt(index);
			}
		}
		else{
			dbAccess db = GetComponent<dbAccess>();
			StaticManager.words = db.AndroidReadDatabase(PlayerPrefs.GetString("vocabulary_book", "CET4")+".db", PlayerPrefs.GetString("vocabulary_book", "CET4"), "groups", StaticManager.Level.ToString());
		}
	}
	
	// 更新道具数量到服务
	IEnumerator UpdateLevelItemCounts(string uid, string level, string item, string count){
		// The new count for one item of one level is sent as query parameters, and only the result
		// field of the JSON reply is logged.
		string url = "http://word.quabetix.com/words/cet4w/updatePropCount.jsp?uid="+uid+"&checkpointsid="+level+"&prop="+item+"&count="+count;
		WWW www = new WWW(url);
		yield return www;
		JsonData jd = JsonMapper.ToObject(www.text);
		Debug.Log(jd["result"]);
	}
	
	// 获取当前关卡道具数量
	IEnumerator ReadLevelItemCounts(){
		string url = "http://word.quabetix.com/words/cet4w/getPropCount.jsp?uid="+StaticManager.uid+"&checkpointsid="+StaticManager.Level.ToString();
		WWW www = new WWW(url);
		yield return www;
		
		Dictionary<string, object> jsonObject = Json.Deserialize(www.text) as Dictionary<string, object>;
		// 请求失败时保留原来的道具数量
		if (jsonObject == null){
			yield break;
		}
		// The counts set by InstantiateItemAmount are replaced with the server's values, and any
		// icon whose count is 0 or less is greyed out.
		m_healthAmount.GetComponent<UILabel>().text = jsonObject["health"].ToString();
		m_passAmount.GetComponent<UILabel>().text = jsonObject["pass"].ToString();
		m_motionlessAmount.GetComponent<UILabel>().text = jsonObject["motionless"].ToString();
		
		if (int.Parse(jsonObject["health"].ToString())<=0){
			m_healthIcon.GetComponent<UISprite>().spriteName = "生命无@2x";
		}
		if (int.Parse(jsonObject["pass"].ToString())<=0){
			m_passIcon.GetComponent<UISprite>().spriteName = "跳过无@2x";
		}
		if (int.Parse(jsonObject["motionless"].ToString())<=0){
			m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止无@2x";
		}
	}
	
	// 游戏界面面板信息初始化
	private void InstantiateItemAmount(){
		// 关卡数显示，以及游戏时显示星点和分数
		m_scoreShow.GetComponent<UILabel>().text = "0";
		m_levelShow.GetComponent<UILabel>().text = StaticManager.Level.ToString();
		m_oneStar.SetActive(false);
		m_twoStar.SetActive(false);
		m_threeStar.SetActive(false);
		
		// 游戏时辅助系统计算初始化
		m_timeIntervl = 0;
		m_gameTime = 0;
		
		// 胜利界面道具使用初始化
		m_healthUseAmount = 0;
		m_passUseAmount = 0;
		m_motionlessUseAmount = 0;
		
		// 游戏内置中道具系统
		// 单词数量初始化
		m_wordCount = 1;
		// The word counter starts at 1 of 20.
		m_wordNumberShow.GetComponent<UILabel>().text = "1/20";
		
		// Every attempt starts with 3 of each item, whatever was left over from before.
		m_healthAmount.GetComponent<UILabel>().text = "3";
		m_passAmount.GetComponent<UILabel>().text = "3";
		m_bombAmount.GetComponent<UILabel>().text = "3";
		m_motionlessAmount.GetComponent<UILabel>().text = "3";
	}
	
	// 实例化游戏单词内容
	public void InstantiateWordButton(){
		// Unity names the instance WordButtonWindow(Clone), which is the name DestroyGameButton
		// searches for.
		GameObject wordButtonWindow = Instantiate(Resources.Load("Prefabs/WordButtonWindow")) as GameObject;
		// Setting m_UIGame back to the origin undoes the 2.5-unit pass slide before the new window
		// is attached.
		m_UIGame.transform.localPosition = new Vector3(0, 0, 0);
		wordButtonWindow.transform.parent = m_UIGame.transform;
		wordButtonWindow.transform.localPosition = new Vector3(0, 0, 0);
		wordButtonWindow.transform.localScale = new Vector3(1, 1, 1);
	}
	
	// 单词按钮切换
	public void ShowNextWord(){
		// 单词展示
		for (int i=0;i<StaticManager.words.Count;i++){
			// The loop finds the current word and moves to the next one. The explanation lists are
			// cleared between fetching the correct explanation and refilling them. If the current
			// word is the last, nothing changes here, and GamePassEnd regenerates its explanations
			// instead.
			if (StaticManager.words[i].word==StaticManager.GameCurrentWord && i<StaticManager.words.Count-1){
				StaticManager.GameCurrentWord = StaticManager.words[i+1].word;
				StaticManager.GetCorrectExplain();
				StaticManager.explain.Clear();
				StaticManager.explain_2.Clear();
				StaticManager.CorrectExplainProbability();
				m_Word.GetComponent<UILabel>().text = StaticManager.GameCurrentWord;
				break;
			}
		}
	}
	
	// 用户过关分数上传
	IEnumerator UploadLevelScore(){
		// The local pass count is raised before the upload.
		StaticManager.overPass = (int.Parse(StaticManager.overPass)+1).ToString();
		string points;
		// The score maps to points in bands 200 wide: below 1000 gives 0, 1000–1199 gives 1,
		// 1200–1399 gives 2, 1400–1599 gives 3, and 1600 or more gives 4. For example, 1350 gives
		// 2.
		if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1000&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<1200){
			points = "1";
		}
		else if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1200&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<1400){
			points = "2";
		}
		else if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1400&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<1600){
			points = "3";
		}
		else if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1600){
			points = "4";
		}
		else{
			points = "0";
		}
		
		Debug.Log(m_scoreShow.GetComponent<UILabel>().text);
		// This request reports the score and the next level number, and its reply is not read.
		string url = "http://word.quabetix.com/words/cet4w/checkSuccess.jsp?uid="+StaticManager.uid+"&amount="+points+"&score="+m_scoreShow.GetComponent<UILabel>().text+"&nextcheckid="+(StaticManager.Level+1).ToString();
		WWW www = new WWW(url);
		yield return www;
		
		string urlPoints = "http://word.quabetix.com/words/cet4w/loginOverTime.jsp?uid="+StaticManager.uid+"&amount="+points;
		WWW wwwPoints = new WWW(urlPoints);
		yield return wwwPoints;
		
		// Only the second reply is parsed. A result of 1 saves the next level number in the
		// pass_level preference.
		Dictionary<string, object> jsonObjects = Json.Deserialize(wwwPoints.text) as Dictionary<string, object>;
		// 上传失败时没有结果可读
		if (jsonObjects == null){
			yield break;
		}
		Debug.Log(jsonObjects["result"]);
		
		if (jsonObjects["result"].ToString()=="1"){
			PlayerPrefs.SetString("pass_level", (int.Parse(m_levelShow.GetComponent<UILabel>().text)+1).ToString());
		}
	}
	
	// 展示完成时界面
	public void WordEndShow(){
		// The in-game stars are copied to the win panel, and 1000 points is the pass mark.
		m_buttonMove = false;
		m_EndWindow.animation.Play("WinAnimation_1");
		m_successOneStar.SetActive(false);
		m_successTwoStar.SetActive(false);
		m_successThreeStar.SetActive(false);
		if (m_oneStar.activeSelf){
			m_successOneStar.SetActive(true);
		}
		if (m_twoStar.activeSelf){
			m_successTwoStar.SetActive(true);
		}
		if (m_threeStar.activeSelf){
			m_successThreeStar.SetActive(true);
		}
		
		// 分数判断
		m_successScore.GetComponent<UILabel>().text = m_scoreShow.GetComponent<UILabel>().text;
		if (int.Parse(m_scoreShow.GetComponent<UILabel>().text) >= 1000) {
			
			// Both outcomes play their clip through the AudioSource on the scene object named
			// Empty.
			GameObject.Find("Empty").GetComponent<AudioSource>().clip 
				= Resources.Load("success") as AudioClip;
			GameObject.Find("Empty").GetComponent<AudioSource>().Play();
			
			m_successFailShow.GetComponent<UISprite>().spriteName = "win";
			// The next level's button is unlocked at once. Logged-in players (non-empty uid)
			// upload the score, while guests keep the next level in nouser_passlevel, which
			// InstantiateLevelButton reads on start.
			GetComponent<InstantiateLevelButton>().GameLevelUnlock((int.Parse(m_levelShow.GetComponent<UILabel>().text)+1).ToString());
			// 游戏过关数记录
			if (StaticManager.uid!=string.Empty){
				StartCoroutine(UploadLevelScore());
			}
			else{
				PlayerPrefs.SetString("nouser_passlevel", (int.Parse(m_levelShow.GetComponent<UILabel>().text)+1).ToString());
			}
		}	
		else {
			GameObject.Find("Empty").GetComponent<AudioSource>().clip 
				= Resources.Load("failEnd") as AudioClip;
			GameObject.Find("Empty").GetComponent<AudioSource>().Play();
			m_successFailShow.GetComponent<UISprite>().spriteName = "lose";
		}
		
		// Time is truncated to whole seconds, and item uses are shown for this attempt only.
		m_successTime.GetComponent<UILabel>().text = ((int)m_gameTime).ToString();
		m_successHealthUse.GetComponent<UILabel>().text = "使用"+m_healthUseAmount.ToString()+"次";
		m_successPassUse.GetComponent<UILabel>().text = "使用"+m_passUseAmount.ToString()+"次";
		m_successMotionlessUse.GetComponent<UILabel>().text = "使用"+m_motionlessUseAmount.ToString()+"次";
	}
	
	public void BackToBegin(){
		Application.LoadLevel("Begin");
	}
	
	// 点击确认按钮回到关卡界面
	public void GameSuccessToBegin() {
		// The three icons go back to their full sprites, since the counts reset to 3 on the next
		// start.
		m_healthIcon.GetComponent<UISprite>().spriteName = "生命有@2x";
		m_passIcon.GetComponent<UISprite>().spriteName = "跳过有@2x";
		m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止有@2x";
		m_buttonMove = true;
		m_EndWindow.transform.localScale = new Vector3(0, 0, 1);	// 重置缩放
		m_gameOver.SetActive(false);
		m_gameWindow.SetActive(false);
		DestroyGameButton();
		m_levelWindow.SetActive(true);
	}
	
	// 点击确认按钮再次挑战关卡
	public void GameSuccessToAgain() {
		m_healthIcon.GetComponent<UISprite>().spriteName = "生命有@2x";
		m_passIcon.GetComponent<UISprite>().spriteName = "跳过有@2x";
		m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止有@2x";
		m_buttonMove = true;
		m_gameWindow.SetActive(false);
		// The old word window is destroyed before InstantiateGameData builds a new one. The level
		// window shown here is hidden again by InstantiateGameData.
		DestroyGameButton();
		m_levelWindow.SetActive(true);
		m_EndWindow.transform.localScale = new Vector3(0, 0, 1);	// 重置缩放
		
		// 再次挑战该关卡
		StaticManager.words.Clear();
		// This is the same start sequence that LevelEvent uses, with the list cleared first
		// because this call can append.
		ReadDatabaseInformation();
		StaticManager.GameCurrentWord = StaticManager.words[0].word;
		StaticManager.GetCorrectExplain();
		StaticManager.explain.Clear();
		StaticManager.CorrectExplainProbability();
		// 游戏面板信息初始化
		InstantiateGameData();
	}
	
	public void GameOverToLevel(){
		m_healthIcon.GetComponent<UISprite>().spriteName = "生命有@2x";
		m_passIcon.GetComponent<UISprite>().spriteName = "跳过有@2x";
		m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止有@2x";
		// The health-drain panel is hidden by setting its scale to zero, and the view returns to
		// level selection.
		m_drainHealth.transform.localScale = new Vector3(0, 0, 1);
		m_gameOver.SetActive(false);
		m_gameWindow.SetActive(false);
		DestroyGameButton();
		m_levelWindow.SetActive(true);
		m_buttonMove = true;
	}
	
	// 删除游戏内置界面中单词按钮
	private void DestroyGameButton(){
		// Unity defers the removal until the end of the frame.
		Object.Destroy(m_UIGame.transform.FindChild("WordButtonWindow(Clone)").gameObject);
	}
	
	// 关卡开启
	public void LevelUnlock() {
		m_EndWindow.SetActive(false);
		m_levelWindow.SetActive(true);
	}
	
	// 返回到选择关卡界面
	public void GameToLevel() {
		m_healthIcon.GetComponent<UISprite>().spriteName = "生命有@2x";
		m_passIcon.GetComponent<UISprite>().spriteName = "跳过有@2x";
		m_motionlessIcon.GetComponent<UISprite>().spriteName = "静止有@2x";
		m_buttonMove = true;
		m_gameWindow.SetActive(false);
		DestroyGameButton();
		m_levelWindow.SetActive(true);
	}
	
	// 分数系统，获取时间间隔来根据间隔显示分数增加的数量
	public void GameScore() {
		// The answered word is counted first. The score then depends on m_timeIntervl, the seconds
		// Update adds while the game window is active: up to 8 s gives 100, up to 16 s gives 50,
		// up to 24 s gives 20, and anything longer gives 10. For example, 10.3 s adds 50.
		m_wordCount+=1;
		m_wordNumberShow.GetComponent<UILabel>().text = m_wordCount.ToString()+"/20";
		
		int score;
		if(m_timeIntervl >= 0 && m_timeIntervl <= 8) {
			score = 100; 
		}
		else if(m_timeIntervl > 8 && m_timeIntervl <= 16) {
			score = 50;
		}
		else if( m_timeIntervl > 16 && m_timeIntervl <= 24) {
			score = 20;
		}
		else {
			score = 10;
		}
		// 判断游戏完成一定数量时增加星点
		m_scoreShow.GetComponent<UILabel>().text = (int.Parse(m_scoreShow.GetComponent<UILabel>().text) + score).ToString();

		// A star is switched on when the total enters its band (1000–1399, 1400–1799, 1800–2000)
		// and is never switched off here. Each answer adds at most 100, so a rising total passes
		// through every band, and at 1500 both the first and second stars are on.
		if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1000&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<1400) {
			m_oneStar.SetActive(true);
		}
		if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1400&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<1800) {
			m_twoStar.SetActive(true);
		}
		if (int.Parse(m_scoreShow.GetComponent<UILabel>().text)>=1800&&int.Parse(m_scoreShow.GetComponent<UILabel>().text)<=2000) {
			m_threeStar.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		// Escape on level selection loads the Begin scene. During a game it runs GameOverToLevel
		// and then GameSuccessToBegin, closing both end panels.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (m_levelWindow.activeSelf){
				BackToBegin();
			}
			else if (m_gameWindow.activeSelf){
				GameOverToLevel();
				GameSuccessToBegin();
			}
			else{
				Debug.Log("other");
			}
		}
		
		// Both timers run only while the game window is active.
		if (m_gameWindow.activeSelf){
			m_timeIntervl += Time.deltaTime;
			m_gameTime += Time.deltaTime;
		}
	}
}
