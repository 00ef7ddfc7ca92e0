// The game's scenes and prefabs, built in code as the Unity editor would hold them: an object for
// each public GameObject field of the scripts, inside the window that holds it.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each scene is an Action that builds its objects afresh when Engine.LoadScene runs it. Each
	/// prefab path gives a new Prefab on every Resources.Load, whose builder makes a whole new tree
	/// on each Instantiate, named after the last path part plus (Clone), for example Rank(Clone).
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Begin", Begin);
		// Study and ForgetWord share one builder; the flag only decides which window opens first
		// and whether level buttons are made.
		Engine.RegisterScene("Study", () => Study(false));
		Engine.RegisterScene("ForgetWord", () => Study(true));
		Engine.RegisterScene("Ranking", Ranking);
		Engine.RegisterScene("CET6", CET6);

		Engine.RegisterPrefab("Prefabs/LevelButton", LevelButton);
		Engine.RegisterPrefab("Prefabs/Item", Item);
		Engine.RegisterPrefab("Prefabs/WordButtonWindow", WordButtonWindow);
		// These rows are a bare root with one empty UILabel child per name, so Host.Show lists a
		// row only once a script gives one of its labels text.
		Engine.RegisterPrefab("Prefabs/Rank", () => Labels("Rank", "number", "name", "score"));
		Engine.RegisterPrefab("Prefabs/ErrorItem", () => Labels("ErrorItem", "word", "errorCount"));
		Engine.RegisterPrefab("Prefabs/TransformItem", () => Labels("TransformItem", "IllustrativeSentence"));
		Engine.RegisterPrefab("Prefabs/Quit", Quit);
		// Audio resources are fresh clips named after their path, and that name is what
		// AudioSource.Play logs.
		Engine.RegisterResource("success", () => new AudioClip { name = "success" });
		Engine.RegisterResource("failEnd", () => new AudioClip { name = "failEnd" });
	}

	/// <summary>
	/// The constructor puts the object among the scene roots, and setting parent moves it under the
	/// parent's children. The active state is set before any component is added, so a script added
	/// to an inactive object gets no Awake when added, and no Start until it is activated.
	/// </summary>
	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject Label(string name, GameObject parent, string text = "", bool active = true)
	{
		GameObject g = Go(name, parent, active);
		g.AddComponent<UILabel>().text = text;
		return g;
	}

	static GameObject Sprite(string name, GameObject parent, string sprite, bool active = true)
	{
		GameObject g = Go(name, parent, active);
		g.AddComponent<UISprite>().spriteName = sprite;
		return g;
	}

	static GameObject Animated(string name, GameObject parent)
	{
		GameObject g = Go(name, parent);
		g.AddComponent<Animation>();
		return g;
	}

	/// <summary>
	/// The spinner starts hidden, so its LoadingRotation is neither awoken nor started until a
	/// script shows it.
	/// </summary>
	static GameObject Loading(string name, GameObject parent)
	{
		GameObject g = Sprite(name, parent, "loading", false);
		g.AddComponent<LoadingRotation>();
		return g;
	}

	// A forget mark: its child Background's sprite tells the state.
	static GameObject Mark(string name, GameObject parent)
	{
		GameObject g = Go(name, parent);
		Sprite("Background", g, "加2");
		return g;
	}

	static GameObject Labels(string name, params string[] children)
	{
		GameObject g = Go(name, null);
		foreach (string child in children) Label(child, g);
		return g;
	}

	static void Begin()
	{
		// Scripts such as WordButtonClick find this holder with GameObject.Find("Empty"), so the
		// name must stay, and BeginEvent reads GameEvent from this same object.
		GameObject empty = Go("Empty", null);
		empty.AddComponent<dbAccess>();
		// Each script added here has its Awake run inside AddComponent, before any field below is
		// wired. Only Start, run in the first frame after the whole scene exists, can rely on
		// those fields.
		GameEvent game = empty.AddComponent<GameEvent>();
		InstantiateLevelButton levels = empty.AddComponent<InstantiateLevelButton>();
		BeginEvent begin = empty.AddComponent<BeginEvent>();
		empty.AddComponent<AudioSource>();
		// The database file is named only after GameEvent's Awake has already run.
		game.dbManager = empty.AddComponent<SimpleSQL.SimpleSQLManager>();
		game.dbManager.databaseFile = "CET4.db";

		// 主界面
		GameObject menu = Go("MainMenu", null);
		begin.m_portrait = Sprite("HeadPortrait", menu, "head1");
		// Portrait1 to Portrait3 are HeadPortraitClick holders whose child sprites are head1 to
		// head3, while HeadPortrait starts as head1.
		for (int i = 1; i <= 3; i++)
		{
			GameObject choice = Go("Portrait" + i, menu);
			choice.AddComponent<HeadPortraitClick>();
			Sprite("portrait", choice, "head" + i);
		}
		// Host.Click reaches each box by its label text or by its name, rememberBox or
		// autoLoginBox.
		CheckBox(menu, "记住密码", "remember");
		CheckBox(menu, "自动登录", "autoLogin");

		// 关卡选择界面
		game.m_levelWindow = Go("LevelWindow", null, false);
		// LevelWindow is built inactive, so neither it nor the buttons made under this parent show
		// or take clicks until BeginToLevel activates it.
		levels.m_LevelButtonParent = Go("LevelButtons", game.m_levelWindow);

		// 游戏界面
		GameObject w = game.m_gameWindow = Go("GameWindow", null, false);
		game.m_levelShow = Label("Level", w);
		// The counters start at a fresh level's values: score 0, word 1 of 20, and 3 of each aid.
		game.m_scoreShow = Label("Score", w, "0");
		game.m_wordNumberShow = Label("WordCount", w, "1/20");
		// The stars here and in the lose and end windows start hidden, so Host.Show prints them
		// only once a script activates them.
		game.m_oneStar = Sprite("OneStar", w, "star", false);
		game.m_twoStar = Sprite("TwoStar", w, "star", false);
		game.m_threeStar = Sprite("ThreeStar", w, "star", false);
		game.m_Word = Label("Word", w);
		game.m_UIGame = Go("UIGame", w);
		game.m_healthIcon = Sprite("HealthIcon", w, "生命有@2x");
		game.m_healthAmount = Label("HealthAmount", w, "3");
		game.m_passIcon = Sprite("PassIcon", w, "跳过有@2x");
		game.m_passAmount = Label("PassAmount", w, "3");
		game.m_motionlessIcon = Sprite("MotionlessIcon", w, "静止有@2x");
		game.m_motionlessAmount = Label("MotionlessAmount", w, "3");
		game.m_bombAmount = Label("BombAmount", w, "3");

		// LoseWindow and EndWindow carry an Animation, so Host.Show adds the last clip played on
		// them in parentheses.
		GameObject lose = game.m_drainHealth = Animated("LoseWindow", w);
		game.m_loseScore = Label("LoseScore", lose);
		game.m_loseTime = Label("LoseTime", lose);
		game.m_loseHealth = Label("LoseHealth", lose);
		game.m_loseOneStar = Sprite("LoseOneStar", lose, "star", false);
		game.m_loseTwoStar = Sprite("LoseTwoStar", lose, "star", false);
		game.m_loseThreeStar = Sprite("LoseThreeStar", lose, "star", false);

		GameObject end = game.m_EndWindow = Animated("EndWindow", w);
		// EndWindow starts with zero x and y scale, but Host.Show ignores scale, so the window is
		// listed whenever it is active.
		end.transform.localScale = new Vector3(0, 0, 1);
		// An empty sprite name is not printed, so WinOrLose appears only once a script names a
		// sprite.
		game.m_successFailShow = Sprite("WinOrLose", end, "");
		game.m_successOneStar = Sprite("SuccessOneStar", end, "star", false);
		game.m_successTwoStar = Sprite("SuccessTwoStar", end, "star", false);
		game.m_successThreeStar = Sprite("SuccessThreeStar", end, "star", false);
		game.m_successScore = Label("SuccessScore", end);
		game.m_successTime = Label("SuccessTime", end);
		game.m_successHealthUse = Label("HealthUse", end);
		game.m_successPassUse = Label("PassUse", end);
		game.m_successMotionlessUse = Label("MotionlessUse", end);

		game.m_gameOver = Label("GameOver", w, "游戏结束", false);
	}

	/// <summary>
	/// The box itself is the label with the text, and its SetButtonClick holds the hidden check
	/// sprite, named after mark, as m_checkMark.
	/// </summary>
	static void CheckBox(GameObject parent, string text, string mark)
	{
		GameObject box = Label(mark + "Box", parent, text);
		box.AddComponent<SetButtonClick>().m_checkMark = Sprite(mark, box, "check", false);
	}

	// Study, and ForgetWord (the same windows, opening on the word list).
	static void Study(bool forget)
	{
		GameObject empty = Go("Empty", null);
		empty.AddComponent<dbAccess>();
		StudyEvent study = empty.AddComponent<StudyEvent>();
		// With forget set, no InstantiateLevelButton is added and no LevelButtons parent is made,
		// and WordList rather than LevelSelectWindow starts active.
		InstantiateLevelButton levels = forget ? null : empty.AddComponent<InstantiateLevelButton>();
		empty.AddComponent<AudioSource>();
		study.dbManager = empty.AddComponent<SimpleSQL.SimpleSQLManager>();
		study.dbManager.databaseFile = "CET4.db";

		// 等级选择界面
		study.m_levelSelectWindow = Go("LevelSelectWindow", null, !forget);
		if (levels != null) levels.m_LevelButtonParent = Go("LevelButtons", study.m_levelSelectWindow);

		// 单词列表
		GameObject list = study.m_WordList = Go("WordList", null, forget);
		study.m_wordListPanel = Go("WordListPanel", list);
		study.m_wordListPanel.AddComponent<UIPanel>();
		study.m_ItemParent = Go("Items", study.m_wordListPanel);
		study.m_currentPage = Label("CurrentPage", list, "1");
		study.m_totalPage = Label("TotalPage", list, "/ 1");
		study.m_syncButton = Label("SyncButton", list, "同步");
		study.m_syncLoading = Loading("SyncLoading", list);
		study.m_WordListPause = Label("WordListPause", list, "暂停", false);

		// 学习界面
		GameObject card = study.m_StudyWindow = Go("StudyWindow", null, false);
		// One label is wired to both m_WordName and m_wordText, so writing either field writes the
		// same text.
		study.m_WordName = study.m_wordText = Label("WordName", card);
		study.m_wordPhonics = Label("Phonetics", card);
		study.m_engAmeShow = Label("UkUs", card, "英式");
		study.m_WordDescription = Label("Description", card);
		study.m_soundSprite = Sprite("Sound", card, "sound");
		// Two marks are made, ForgetMark here and ExerciseMark inside RightShow, and each is a
		// holder whose Background sprite scripts change.
		study.m_forgetMark = Mark("ForgetMark", card);
		study.m_NextViewButton = Label("Next", card, "下一个");
		study.m_continuePlayText = Label("ContinuePlay", card, "连续播放");
		study.m_studyTimeCoreect = Go("StudyTime", card);
		study.m_sentenceParent = Go("Sentences", card);
		study.m_loading = Loading("Loading", card);
		study.m_notConnectWindow = Label("NotConnect", card, "暂无例句", false);
		study.m_StudyPause = Label("StudyPause", card, "暂停", false);

		// 练习界面
		GameObject quiz = study.m_WordStudyWindow = Go("WordStudyWindow", null, false);
		study.m_ExerciseWord = Label("ExerciseWord", quiz);
		study.m_currentWordShow = Label("ExerciseCount", quiz, "0/20");
		study.m_wordWrongClick = Label("WrongCount", quiz, "0");
		study.m_WordButtonWindow = Go("Choices", quiz);
		// m_ExerciseExplain and m_AllWordButton are one array of seven, so filling it fills both.
		// Each label from Choice1 to Choice7 is an ExerciseExplainClick, which compares its own
		// text with StaticManager.ExerciseCorrectExplain.
		study.m_ExerciseExplain = study.m_AllWordButton = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			study.m_ExerciseExplain[i] = Label("Choice" + (i + 1), study.m_WordButtonWindow);
			study.m_ExerciseExplain[i].AddComponent<ExerciseExplainClick>();
		}
		// NiceOhNo starts hidden and with no sprite name.
		study.m_niceOhNo = Sprite("NiceOhNo", quiz, "", false);
		GameObject right = study.m_rightShow = Animated("RightShow", quiz);
		study.m_rightShowWord = Label("RightWord", right);
		study.m_rightShowDef = Label("RightDef", right);
		study.m_exerciseMark = Mark("ExerciseMark", right);

		// 练习结束统计界面
		GameObject end = study.m_ExerciseEndWindow = Go("ExerciseEndWindow", null, false);
		study.m_errorListParent = Go("ErrorList", end);
		study.m_studyToGameBackground = Sprite("GoToGame", end, "button");
	}

	static void Ranking()
	{
		// Ranking has no Empty holder: RankingEvent sits on the root, beside a hidden spinner and
		// two empty labels that show only once given text.
		GameObject ranking = Go("Ranking", null);
		RankingEvent events = ranking.AddComponent<RankingEvent>();
		events.m_loadingIcon = Loading("Loading", ranking);
		events.m_ranking = Label("MyRank", ranking);
		events.m_score = Label("MyScore", ranking);
		events.m_rankParent = Go("Ranks", ranking);
	}

	static void CET6()
	{
		// CET6 is only a script holder with no label or sprite, so Host.Show prints nothing for it
		// unless a script builds objects.
		GameObject empty = Go("Empty", null);
		empty.AddComponent<dbAccess>();
		empty.AddComponent<GetCET6Information>();
	}

	static GameObject LevelButton()
	{
		// Each instance has a LevelEvent, an empty Label child and a hidden LockSprite wired to
		// m_LockSprite. Host.Click reaches it by the name Instantiate gives, LevelButton(Clone),
		// or by its label's text.
		GameObject button = Go("LevelButton", null);
		LevelEvent level = button.AddComponent<LevelEvent>();
		Label("Label", button);
		level.m_LockSprite = Sprite("LockSprite", button, "lock", false);
		return button;
	}

	static GameObject Item()
	{
		// A word row: WordClick on the root, the word in its Word label, and a Background sprite
		// with no name yet.
		GameObject item = Go("Item", null);
		item.AddComponent<WordClick>();
		Label("Word", item);
		Sprite("Background", item, "");
		return item;
	}

	static GameObject WordButtonWindow()
	{
		// Twenty buttons, Button1 to Button20, each a WordButtonClick, which destroys this whole
		// window after a right answer and calls InstantiateWordButton.
		GameObject window = Go("WordButtonWindow", null);
		WordButtonInstantiate buttons = window.AddComponent<WordButtonInstantiate>();
		buttons.m_WordExplain = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			buttons.m_WordExplain[i] = Label("Button" + (i + 1), window);
			buttons.m_WordExplain[i].AddComponent<WordButtonClick>();
		}
		return window;
	}

	static GameObject Quit()
	{
		// The quit prompt is a single label carrying QuitEvent, and BeginEvent makes it on Escape
		// from the main menu.
		GameObject quit = Label("Quit", null, "确定退出游戏吗？");
		quit.AddComponent<QuitEvent>();
		return quit;
	}
}
