/*
 * Runs a vocabulary study scene built on NGUI labels and sprites. The scene has a level or
 * saved-word list, a study view that steps through words, a multiple-choice exercise and an end
 * screen listing missed words. The current word list is the static StaticManager.words: the level
 * reader, the local saved-word reader and the server page reader replace or fill it, and most
 * other methods find a word by matching label text against it. Windows are switched by activating
 * GameObjects. Update sends Escape to the right back action for the game mode and open window, and
 * each frame drives timed continuous play, the answer hint fade and the exercise button wrap.
 * Per-word forget state, pronunciation choice and study settings are kept in PlayerPrefs.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Controller for the study scene; it expects dbAccess and AudioSource components on its own
/// GameObject, since Start, the readers and GetWordSound fetch them with GetComponent.
/// </summary>
public class StudyEvent : MonoBehaviour
{
    /// <summary>
    /// SimpleSQL manager queried only by ForgetWordIphone, with paged SELECTs on the ForgetWord
    /// table.
    /// </summary>
    public SimpleSQL.SimpleSQLManager dbManager;
    /// <summary>
    /// Forget-mark button on the exercise hint panel; ExerciseForgetWordMark passes it to
    /// ForgetWordMark together with m_rightShowWord.
    /// </summary>
    public GameObject m_exerciseMark;
    /// <summary>
    /// Overlay shown while ReadForgetWord waits on the server, and hidden again when the page is
    /// handled or a response fails to parse.
    /// </summary>
    public GameObject m_syncLoading;
    /// <summary>
    /// Shows "/ " plus the page count, taken from the server total or from the "local_page" pref.
    /// </summary>
    public GameObject m_totalPage;
    /// <summary>
    /// Forget-mark button in the study view; its child sprite name, "加2" or "减1", is the state that
    /// ForgetWordMark reads and flips.
    /// </summary>
    public GameObject m_forgetMark;
    /// <summary>
    /// Scroll panel of the word list; each list rebuild resets its position and clip offset to the
    /// same fixed values.
    /// </summary>
    public GameObject m_wordListPanel;
    /// <summary>
    /// Holds the current page number as text; the paging methods read it back with int.Parse, so it
    /// has to stay numeric.
    /// </summary>
    public GameObject m_currentPage;
    /// <summary>
    /// Hint panel shown after a wrong answer through the "RightDefShow" clip and hidden through
    /// "RightDefHide".
    /// </summary>
    public GameObject m_rightShow;
    public GameObject m_rightShowWord;
    public GameObject m_rightShowDef;
    /// <summary>
    /// Phonetics label, filled in brackets with pron1 under "英式" and pron2 under "美式".
    /// </summary>
    public GameObject m_wordPhonics;
    public GameObject m_studyTimeCoreect;
    /// <summary>
    /// Toggles between "连续播放" and "暂停"; ShowNextWordInformation reads it to reset it once the last
    /// word is reached.
    /// </summary>
    public GameObject m_continuePlayText;
    public GameObject m_niceOhNo;   //Nice Or Oh No text
    /// <summary>
    /// Holds one entry for each exercise word answered wrongly at least once; ErrorWordWriteIn
    /// appends to it and the back methods clear it.
    /// </summary>
    private List<StudyWordError> m_errorList = new List<StudyWordError>();    //List for error word
    /// <summary>
    /// While true, Update calls NiceOhNoTime each frame; both answer animations set it and
    /// NiceOhNoTime clears it after one second.
    /// </summary>
    private bool m_hintShow;    //show correct or incorrect hint
    /// <summary>
    /// Seconds since the hint appeared; each answer resets it to 0, so a new answer restarts the
    /// grow and fade.
    /// </summary>
    private float m_niceOhNoTime;
    /// <summary>
    /// Seconds between automatic steps of continuous play; Start keeps it within 5 to 10.
    /// </summary>
    private int m_continueTime = 5;        // continue study time interval
    /// <summary>
    /// GetWordSound, EngAmeSelectClick and ContinuePlayClick match this label's text against
    /// StaticManager.words; it is a separate field from m_WordName, which the study steps update.
    /// </summary>
    public GameObject m_wordText;  //当前界面显示的单词
    public GameObject m_ItemParent;
    public GameObject m_WordList;    //单词列表
    public GameObject m_StudyWindow;
    /// <summary>
    /// The study steps find the current index by matching this label's text in StaticManager.words,
    /// so a word listed twice resolves to its first occurrence.
    /// </summary>
    public GameObject m_WordName;   //需要学习单词
    public GameObject m_WordDescription;    //英英解释
    public GameObject m_NextViewButton; //下一个按钮
    public GameObject m_WordStudyWindow;    //需要的练习单词界面
    /// <summary>
    /// ErrorWordWriteIn takes the missed word's text from this label, so it has to be recorded
    /// before the label moves on.
    /// </summary>
    public GameObject m_ExerciseWord;   //需要选择的单词
    /// <summary>
    /// ExerciseInstantiate fills indexes 0 to 6, so the array needs at least seven labels.
    /// </summary>
    public GameObject[] m_ExerciseExplain;  //练习界面提供的解释
    public GameObject m_WordButtonWindow;    //选择 word按钮的界面
    public GameObject m_ExerciseEndWindow;  //练习结束时统计界面
    /// <summary>
    /// ExerciseButtonMove wraps these buttons by world position while the correct-answer slide
    /// runs.
    /// </summary>
    public GameObject[] m_AllWordButton;    //选择word界面的所有button按钮
    /// <summary>
    /// True from a correct answer until ShowNextWord runs at the end of the slide; while it is
    /// true, ExerciseButtonMove wraps the buttons each frame.
    /// </summary>
    public bool m_PlayCorrectAnimation; //播放正确动画
    public GameObject m_WordListPause;
    public GameObject m_StudyPause; //结束后暂停界面
    /// <summary>
    /// While true, Update steps the study view every m_continueTime seconds; manual steps, the back
    /// actions and reaching the last word set it false.
    /// </summary>
    private bool m_continuePlay;    //连续播放
    /// <summary>
    /// Collects Time.deltaTime and is reset after each automatic step; ContinuePlayClick does not
    /// reset it, so a resumed run keeps the time left over from before.
    /// </summary>
    private float m_continuePlayTime;   //连续播放计时
    public GameObject m_sentenceParent; //包含句子的object
    public GameObject m_loading;    //读取时的加载界面
    public GameObject m_currentWordShow;
    /// <summary>
    /// Shown as "n/total"; ExerciseInstantiate increments it and the back methods reset it to 0.
    /// </summary>
    private int m_currentWordNumber;  //记录当前练习的单词数量
    /// <summary>
    /// Wrong picks for the current exercise word; WrongAnswerAnimation raises it, and
    /// ErrorWordWriteIn moves it into m_errorList and zeroes it.
    /// </summary>
    private int m_errorClick;   //练习时单词的错误次数
    public GameObject m_errorListParent;    //错误单词列表界面的父类
    public GameObject m_notConnectWindow;   //没有句子的时候提示添加句子的界面
    public GameObject m_soundSprite;    //发音Sprite
    public GameObject m_levelSelectWindow;   //等级选择界面
    public GameObject m_wordWrongClick; //单词错误点击显示栏
    /// <summary>
    /// Wrong clicks over the whole exercise rather than per word; the back methods reset it.
    /// </summary>
    private int m_wrongCount;   //记录错误点击的次数
    /// <summary>
    /// Set in Start and reassigned by several readers; ReadDatabaseInformation and ReadForgetWord
    /// declare local variables of the same name instead.
    /// </summary>
    private dbAccess db;
    public GameObject m_engAmeShow;
    public GameObject m_syncButton;    //同步按钮
    /// <summary>
    /// WordEndShow tints this background when the level is above the passed level; the back and
    /// next-unit methods restore its base color.
    /// </summary>
    public GameObject m_studyToGameBackground; //关卡显示的背景图片
    // Use this for initialization
    void Start()
    {
        // Fetched here because ForgetWordMark uses the field without fetching it.
        db = GetComponent<dbAccess>();
        if (StaticManager.GameMode == "ForgetWord")
        {
            if (StaticManager.versionCheck == "1")
            {
                // A versionCheck of "1" hides the sync button, so paging stays on the local table
                // for this scene.
                m_syncButton.SetActive(false);
            }
            else
            {
                m_syncButton.SetActive(true);
            }
            // Each scene load in this mode resets "sync" to "no", so paging reads the local table
            // until SyncForgetWord switches it to "yes".
            PlayerPrefs.SetString("sync", "no");
            // In this mode ReadLevelWords loads page 1 of the local saved-word table and builds
            // its rows.
            ReadLevelWords();
        }
        //读取单词连续播放时间显示
        if (IsNumeric(PlayerPrefs.GetString("continue_time")))
        {
            // Worked values: "7" gives 7; "10" or more gives 10; "5" or less, e.g. "3", gives 5. A
            // missing or non-digit value leaves the initial 5.
            if (int.Parse(PlayerPrefs.GetString("continue_time")) > 5 && int.Parse(PlayerPrefs.GetString("continue_time")) < 10)
            {
                m_continueTime = int.Parse(PlayerPrefs.GetString("continue_time"));
            }
            else if (int.Parse(PlayerPrefs.GetString("continue_time")) >= 10)
            {
                m_continueTime = 10;
            }
            else
            {
                m_continueTime = 5;
            }
        }
    }

    //美式英式选择
    public void EngAmeSelectClick()
    {
        // Toggles on the label text itself, so the label and the "word_pron" pref must agree; "英式"
        // pairs with pron1, as in ShowWordInformation, and with audio1 in GetWordSound.
        if (m_engAmeShow.GetComponent<UILabel>().text == "美式")
        {
            m_engAmeShow.GetComponent<UILabel>().text = "英式";
            PlayerPrefs.SetString("word_pron", "英式");
            // The loop has no break, so if a word appears twice the last match sets the phonetics.
            for (int i = 0; i < StaticManager.words.Count; i++)
            {
                if (m_wordText.GetComponent<UILabel>().text == StaticManager.words[i].word)
                {
                    m_wordPhonics.GetComponent<UILabel>().text = "[" + StaticManager.words[i].pron1 + "]";
                }
            }
        }
        else
        {
            m_engAmeShow.GetComponent<UILabel>().text = "美式";
            PlayerPrefs.SetString("word_pron", "美式");
            for (int i = 0; i < StaticManager.words.Count; i++)
            {
                if (m_wordText.GetComponent<UILabel>().text == StaticManager.words[i].word)
                {
                    m_wordPhonics.GetComponent<UILabel>().text = "[" + StaticManager.words[i].pron2 + "]";
                }
            }
        }
    }
    //用于判断连续播放时间字符串是否为纯数字字符串
    bool IsNumeric(string str)
    {
        // Null or empty counts as not numeric, so an unset pref keeps the default time.
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        char[] charArray = str.ToCharArray();
        // Only the ASCII digits 0 to 9 pass; a sign, space or decimal point fails, e.g. "-3" or
        // "7.5".
        for (int i = 0; i < charArray.Length; i++)
        {
            if (charArray[i] < '0' || charArray[i] > '9')
            {
                return false;
            }
        }
        return true;
    }
    //提示单词跳出界面
    public void HideRightShow()
    {
        // Counterpart of the "RightDefShow" clip played by WrongAnswerAnimation, using the legacy
        // animation component.
        m_rightShow.animation.Play("RightDefHide");
    }
    //读取单词发音
    private IEnumerator GetWordSound()
    {
        // Stays empty when the shown word is not in StaticManager.words. Otherwise it takes audio1
        // under "英式", which is also the default when the pref is unset, and audio2 otherwise.
        string audioURL = string.Empty;

        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            if (m_wordText.GetComponent<UILabel>().text == StaticManager.words[i].word)
            {
                if (PlayerPrefs.GetString("word_pron", "英式") == "英式")
                {
                    audioURL = StaticManager.words[i].audio1;
                }
                else
                {
                    audioURL = StaticManager.words[i].audio2;
                }
            }
        }
        // Waits for the download, then swaps the clip and plays it; when two calls overlap,
        // whichever finishes later sets the clip last.
        WWW wwwAudio = new WWW(audioURL);
        yield return wwwAudio;
        GetComponent<AudioSource>().clip = wwwAudio.audioClip;
        GetComponent<AudioSource>().Play();

    }
    //阅读单词发音
    public void ReadWordSound()
    {
        // Each call starts an independent coroutine, and nothing stops one already running.
        StartCoroutine(GetWordSound());
    }
    //错误点击次数
    public void WrongClickAmount()
    {
        // Counts wrong clicks for the whole exercise and mirrors them to the label; the per-word
        // count is kept separately by WrongAnswerAnimation.
        m_wrongCount++;
        m_wordWrongClick.GetComponent<UILabel>().text = m_wrongCount.ToString();
    }


    #region 学习单词 ***********************************************************************************
    /// <summary>
    /// 等级选择界面进入单词列表界面
    /// </summary>
    public void LevelToWordList()
    {
        m_levelSelectWindow.SetActive(false);
        m_WordList.SetActive(true);
        // Needs StaticManager.words to be filled already, as LearnNextUnit does by calling
        // ReadDatabaseInformation first; in Study mode ReadLevelWords only builds rows from the
        // current list.
        ReadLevelWords();
    }

    /// <summary>
    /// 读取数据库的字典表
    /// </summary>
    public void ReadDatabaseInformation()
    {
        // "studysort" draws a random 20 words from the level; any other value takes the whole
        // level list as the reader returns it.
        if (PlayerPrefs.GetString("study_sort") == "studysort")
        {
            dbAccess db = GetComponent<dbAccess>();
            // Passes the book name from the "vocabulary_book" pref (default "CET4") plus ".db",
            // the book name again, "groups" and the current level number.
            List<Words> levelWords = db.AndroidReadDatabase(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", PlayerPrefs.GetString("vocabulary_book", "CET4"), "groups", StaticManager.Level.ToString());
            int index;
            // Each pick removes the chosen word from levelWords, so the 20 words are distinct and
            // the level must hold at least 20. Words are appended, which is why LearnNextUnit
            // clears the shared list first.
            for (int i = 0; i < 20; i++)
            {
                index = UnityEngine.Random.Range(0, levelWords.Count);
                StaticManager.words.Add(levelWords[index]);
                levelWords.RemoveAt(index);
            }
        }
        else
        {
            dbAccess db = GetComponent<dbAccess>();
            // Replaces the shared list outright, so no clearing is needed on this path.
            StaticManager.words = db.AndroidReadDatabase(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", PlayerPrefs.GetString("vocabulary_book", "CET4"), "groups", StaticManager.Level.ToString());
        }

    }

    //插入或删除Word
    private IEnumerator InsertOrDeleteWord(string mode, string word)
    {
        // Sends the user id, the mode ("insert" or "delete" from ForgetWordMark) and the word as
        // query parameters; the reply is only logged, so local state does not depend on it.
        string url = "http://words.example/words/updateWord.jsp?userId=" + StaticManager.uid + "&mod=" + mode + "&groupName=Quabetix&word=" + word;
        WWW www = new WWW(url);
        yield return www;
        XmlDocument xmlDoc = new XmlDocument();
        // With a null resolver the parser does not fetch external resources named in the response
        // while loading it.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(www.text);
        Debug.Log(xmlDoc.SelectSingleNode("response/result").InnerText);

    }
    /// <summary>
    /// Flips a word's forget state based on the mark's sprite name: "加2" adds the word and any
    /// other name removes it. The state is kept on the server through InsertOrDeleteWord, in a
    /// PlayerPrefs key equal to the word ("forget" or "remember") and in the local ForgetWord
    /// table. The break handles only the first word that matches.
    /// </summary>
    public void ForgetWordMark(GameObject word, GameObject mark)
    {
        if (mark.transform.FindChild("Background").GetComponent<UISprite>().spriteName == "加2")
        {
            for (int i = 0; i < StaticManager.words.Count; i++)
            {
                if (word.GetComponent<UILabel>().text == StaticManager.words[i].word)
                {
                    // The server request is sent on every add, even when the word is already
                    // marked locally.
                    StartCoroutine(InsertOrDeleteWord("insert", StaticManager.words[i].word));
                    // The pref guards the local insert, so marking the same word twice does not
                    // add a second table row.
                    if (PlayerPrefs.GetString(StaticManager.words[i].word) != "forget")
                    {
                        PlayerPrefs.SetString(StaticManager.words[i].word, "forget");
                        string pronStr;
                        // Also brings the m_engAmeShow label in line with the pref before the
                        // pronunciation is stored.
                        if (PlayerPrefs.GetString("word_pron", "英式") == "英式")
                        {
                            m_engAmeShow.GetComponent<UILabel>().text = "英式";
                            pronStr = StaticManager.words[i].pron1;
                        }
                        else
                        {
                            m_engAmeShow.GetComponent<UILabel>().text = "美式";
                            pronStr = StaticManager.words[i].pron2;
                        }
                        char[] strChar = pronStr.ToCharArray();
                        // Only the selected pronunciation is checked for a leading '['. When it
                        // has none, both pron1 and pron2 are stored wrapped, e.g. "xy" becomes
                        // "[xy]".
                        if (strChar[0] != '[')
                        {
                            db.InsertForgetWord("ForgetWord", StaticManager.words[i].word, "[" + StaticManager.words[i].pron1 + "]", StaticManager.words[i].def, StaticManager.words[i].audio1, "[" + StaticManager.words[i].pron2 + "]", StaticManager.words[i].audio2, 0, 0, 0);
                        }
                        else
                        {
                            db.InsertForgetWord("ForgetWord", StaticManager.words[i].word, StaticManager.words[i].pron1, StaticManager.words[i].def, StaticManager.words[i].audio1, StaticManager.words[i].pron2, StaticManager.words[i].audio2, 0, 0, 0);
                        }
                    }
                    mark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "减1";
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < StaticManager.words.Count; i++)
            {
                if (word.GetComponent<UILabel>().text == StaticManager.words[i].word)
                {
                    StartCoroutine(InsertOrDeleteWord("delete", StaticManager.words[i].word));
                    // Only a word marked "forget" loses its table row; the pref then becomes
                    // "remember", which ShowWordInformation shows as unmarked.
                    if (PlayerPrefs.GetString(StaticManager.words[i].word) == "forget")
                    {
                        PlayerPrefs.SetString(StaticManager.words[i].word, "remember");
                        db.DeleteDataRow(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", "ForgetWord", StaticManager.words[i].word);
                    }
                    mark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "加2";
                    break;
                }
            }
        }
    }

    //学习界面删除单词
    public void StudyForgetWordMark()
    {
        // The study view marks the word shown in m_WordName.
        ForgetWordMark(m_WordName, m_forgetMark);
    }

    //练习界面删除单词
    public void ExerciseForgetWordMark()
    {
        // The exercise hint panel marks m_rightShowWord, which WrongAnswerAnimation sets to the
        // correct answer.
        ForgetWordMark(m_rightShowWord, m_exerciseMark);
    }
    //记录错误的单词和错误的次数
    private void ErrorWordWriteIn()
    {
        // Words answered right at the first try are not recorded. Example: two wrong picks then a
        // right one adds {word, 2} and resets the count to 0. WordEndShow calls this once more so
        // the last word's misses are kept.
        if (m_errorClick > 0)
        {
            StudyWordError errorWord = new StudyWordError();
            errorWord.word = m_ExerciseWord.GetComponent<UILabel>().text;
            errorWord.errorCount = m_errorClick;
            m_errorList.Add(errorWord);
            m_errorClick = 0;
        }
    }
    //显示正确答案动画
    public void CorrectAnswerAnimation()
    {
        // Shows the "nice@2x" sprite; resetting the timer makes NiceOhNoTime play its grow and
        // fade from the start.
        m_niceOhNo.SetActive(true);
        m_niceOhNo.GetComponent<UISprite>().spriteName = "nice@2x";
        m_niceOhNo.GetComponent<UISprite>().MakePixelPerfect();
        m_hintShow = true;
        m_niceOhNoTime = 0;
        // Must run before ShowNextWord changes the exercise label, because ErrorWordWriteIn reads
        // the missed word from it.
        ErrorWordWriteIn();
        // Set before the tween starts so that ExerciseButtonMove wraps the buttons during the
        // whole slide.
        m_PlayCorrectAnimation = true;
        // Slides the button window 2.71 units left over 0.8 s; when it finishes, iTween calls
        // ShowNextWord on this GameObject, which loads the next word and clears the flag.
        iTween.MoveTo(m_WordButtonWindow, iTween.Hash("position", new Vector3(m_WordButtonWindow.transform.position.x - 2.71f, m_WordButtonWindow.transform.position.y, m_WordButtonWindow.transform.position.z), "Time", 0.8f, "easetype", iTween.EaseType.easeInOutQuint, "oncomplete", "ShowNextWord", "oncompletetarget", gameObject)); //移动object所需时间，移动方式
    }
    /// <summary>
    /// 显示错误单词
    /// </summary>
    /// <returns></returns>
    public IEnumerator WrongAnswerAnimation()
    {
        m_niceOhNo.SetActive(true);
        m_niceOhNo.GetComponent<UISprite>().spriteName = "oh-no@2x";
        m_niceOhNo.GetComponent<UISprite>().MakePixelPerfect();
        m_hintShow = true;
        m_niceOhNoTime = 0;
        // Counts misses for the current word only; ErrorWordWriteIn stores the count once the word
        // is answered right.
        m_errorClick++;
        iTween.ShakePosition(m_WordButtonWindow, new Vector3(0.1f, 0, 0), 0.5f); //移动object所需时间，移动方式
        // The panel shows the correct answer, which ExerciseForgetWordMark then uses when the
        // player marks it.
        m_rightShowWord.GetComponent<UILabel>().text = StaticManager.ExerciseCurrentWord;
        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            if (StaticManager.words[i].word == StaticManager.ExerciseCurrentWord)
            {
                // Strips the definition markers: "n.+book@v.+reserve@" displays as
                // "n.bookv.reserve".
                m_rightShowDef.GetComponent<UILabel>().text = StaticManager.words[i].def.Replace("@", string.Empty).Replace("+", string.Empty);
            }
        }
        // The panel appears 0.7 s after the shake starts; the wait uses scaled time, so a pause
        // delays it.
        yield return new WaitForSeconds(0.7f);
        m_rightShow.animation.Play("RightDefShow");
    }


    /// <summary>
    /// 读取界面上应该显示的字典列表
    /// </summary>
    void ReadLevelWords()
    {
        // Shared row counter that sets each row's position and background color.
        int i = 0;
        if (StaticManager.GameMode == "Study")
        {
            foreach (Words TempWord in StaticManager.words)
            {
                GameObject item = Instantiate(Resources.Load("Prefabs/Item"), transform.position, Quaternion.identity) as GameObject;
                item.transform.FindChild("Word").GetComponent<UILabel>().text = TempWord.word;
                item.transform.parent = m_ItemParent.transform;
                // Rows step down 100 units from 256: i = 0 gives 256, 1 gives 156, 3 gives -44.
                item.transform.localPosition = new Vector3(0, 256 - 100 * i, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                // Even rows are white and odd rows light grey, so neighbouring rows alternate.
                if (i % 2 == 0)
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(0.95f, 0.95f, 0.95f, 1);
                }
                i++;
            }
        }
        if (StaticManager.GameMode == "ForgetWord")
        {
            db = GetComponent<dbAccess>();
            // Replaces the list with page 1 of the local ForgetWord table, read the same way the
            // paging methods read later pages.
            StaticManager.words = db.AndroidForgetWordRead(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", "ForgetWord", 1);
            for (int j = 0; j < StaticManager.words.Count; j++)
            {
                GameObject item = Instantiate(Resources.Load("Prefabs/Item"), transform.position, Quaternion.identity) as GameObject;
                // The Study branch is not taken in this mode, so i starts at 0 and moves in step
                // with j.
                item.transform.FindChild("Word").GetComponent<UILabel>().text = StaticManager.words[i].word;
                item.transform.parent = m_ItemParent.transform;
                item.transform.localPosition = new Vector3(0, 256 - 100 * i, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                if (i % 2 == 0)
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(0.95f, 0.95f, 0.95f, 1);
                }
                i++;
            }
            // The page total comes from the "local_page" pref (default 1), which ReadForgetWord
            // raises as pages are stored; SyncForgetWord sets it to 0.
            m_totalPage.GetComponent<UILabel>().text = "/ " + PlayerPrefs.GetInt("local_page", 1);
        }
    }

    //读取在线生词本的单词及翻译
    private IEnumerator ReadForgetWord(int page)
    {
        // The shared list keeps the words shown until a new page replaces them.
        m_syncLoading.SetActive(true);
        // Asks the server for one page of 20 saved words for the user.
        string url = "http://words.example/words/wordListService.jsp?u=" + StaticManager.uid + "&pageCounts=20&pageNumber=" + page;
        WWW wwwWord = new WWW(url);
        yield return wwwWord;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        // A failed request or a body that is not XML ends the read and hides the loading overlay.
        try
        {
            xmlDoc.LoadXml(wwwWord.text);
        }
        catch (XmlException)
        {
            m_syncLoading.SetActive(false);
            yield break;
        }
        XmlNodeList nodeList = xmlDoc.SelectNodes("response/row");
        string totalPage = xmlDoc.SelectSingleNode("response/totalPage").InnerText;
        // The total label is updated before the page check below, so it changes even when the page
        // is out of range.
        m_totalPage.GetComponent<UILabel>().text = "/ " + totalPage;
        List<Words> pageWords = new List<Words>();
        // Each row makes its own dictionary request, awaited in turn, so a full page waits on 21
        // requests one after another.
        foreach (XmlNode node in nodeList)
        {
            Words newWord = new Words();
            newWord.word = node.SelectSingleNode("Word").InnerText;
            string dictionaryUrl = "http://dict-co.iciba.com/api/dictionary.php?w=" + newWord.word + "&key=YOUR_ICIBA_API_KEY";
            WWW wwwPron = new WWW(dictionaryUrl);
            yield return wwwPron;
            XmlDocument xmlPron = new XmlDocument();
            xmlPron.XmlResolver = null;
            try
            {
                xmlPron.LoadXml(wwwPron.text);
            }
            catch (XmlException)
            {
                // A dictionary reply that fails to parse drops the whole page, including words
                // already built.
                m_syncLoading.SetActive(false);
                yield break;
            }
            XmlNodeList nodeListPron = xmlPron.SelectNodes("dict/ps");
            XmlNodeList nodeListAudio = xmlPron.SelectNodes("dict/pron");
            XmlNodeList nodeListPos = xmlPron.SelectNodes("dict/pos");
            XmlNodeList nodeListAcceptation = xmlPron.SelectNodes("dict/acceptation");
            List<string> pronStr = new List<string>();
            List<string> audioStr = new List<string>();
            List<string> posStr = new List<string>();
            List<string> acceptationStr = new List<string>();
            foreach (XmlNode nodePron in nodeListPron)
            {
                pronStr.Add(nodePron.InnerText);
            }
            foreach (XmlNode nodeAudio in nodeListAudio)
            {
                audioStr.Add(nodeAudio.InnerText);
            }
            foreach (XmlNode nodePos in nodeListPos)
            {
                posStr.Add(nodePos.InnerText);
            }
            foreach (XmlNode nodeAcceptation in nodeListAcceptation)
            {
                acceptationStr.Add(nodeAcceptation.InnerText);
            }

            // Pairs each part of speech with the meaning at the same index: "n." and "book" give
            // "n.+book@". The loop runs over posStr, so it needs at least as many meaning nodes as
            // part-of-speech nodes.
            string def = string.Empty;
            if (posStr.Count > 0 && acceptationStr.Count > 0)
            {
                for (int i = 0; i < posStr.Count; i++)
                {
                    def = def + posStr[i] + "+" + acceptationStr[i] + "@";
                }
                newWord.def = def;
            }
            else
            {
                // "null" is a string marker; ShowWordInformation tests pronunciations for it to
                // hide the phonetics.
                newWord.def = "null";
            }
            if (pronStr.Count > 0)
            {
                // The first pronunciation node becomes pron1 and the last becomes pron2, so a
                // single node fills both.
                newWord.pron1 = pronStr[0];
                newWord.pron2 = pronStr[pronStr.Count - 1];
            }
            else
            {
                newWord.pron1 = "null";
                newWord.pron2 = "null";
            }

            if (audioStr.Count > 0)
            {
                newWord.audio1 = audioStr[0];
                newWord.audio2 = audioStr[audioStr.Count - 1];
            }
            else
            {
                newWord.audio1 = "null";
                newWord.audio2 = "null";
            }

            newWord.remember = 2;
            pageWords.Add(newWord);
        }
        // A page past the server's total leaves the words and rows shown and the page label as
        // they are.
        if (int.Parse(totalPage) >= page)
        {
            StaticManager.words = pageWords;
            // "local_page" is the highest page stored locally, so each page is inserted only the
            // first time it is reached after a sync. Example: after a sync it is 0; page 1 inserts
            // and sets 1, page 2 inserts and sets 2, and going back to page 1 inserts nothing.
            if (PlayerPrefs.GetInt("local_page", 0) < page)
            {
                PlayerPrefs.SetInt("local_page", page);
                for (int j = 0; j < StaticManager.words.Count; j++)
                {
                    dbAccess db = GetComponent<dbAccess>();
                    db.InsertForgetWord("ForgetWord", StaticManager.words[j].word, StaticManager.words[j].pron1, StaticManager.words[j].def, StaticManager.words[j].audio1, StaticManager.words[j].pron2, StaticManager.words[j].audio2, 0, 0, 0);

                }
            }
            m_currentPage.GetComponent<UILabel>().text = page.ToString();
            // Old rows are destroyed and the panel reset before the new rows are built, as in the
            // local paging methods.
            foreach (Transform child in m_ItemParent.transform)
            {
                Destroy(child.gameObject);
            }
            m_wordListPanel.transform.localPosition = new Vector3(0, 52.43f, 0);
            m_wordListPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -60);
            int i = 0;
            for (int j = 0; j < StaticManager.words.Count; j++)
            {
                GameObject item = Instantiate(Resources.Load("Prefabs/Item"), transform.position, Quaternion.identity) as GameObject;
                item.transform.FindChild("Word").GetComponent<UILabel>().text = StaticManager.words[i].word;
                item.transform.parent = m_ItemParent.transform;
                item.transform.localPosition = new Vector3(0, 256 - 100 * i, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                if (i % 2 == 0)
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(0.95f, 0.95f, 0.95f, 1);
                }
                i++;
            }
        }
        // Also reached when the page was past the total, so the overlay does not stay up.
        m_syncLoading.SetActive(false);
    }

    /// <summary>
    /// 同步单词
    /// </summary>
    public void SyncForgetWord()
    {
        // Does nothing without a user id. Otherwise it empties the local table and "local_page" so
        // that server pages refill the table as they are read.
        if (StaticManager.uid != string.Empty)
        {
            // From here on both paging methods ask the server for the rest of this scene.
            PlayerPrefs.SetString("sync", "yes");
            PlayerPrefs.SetInt("local_page", 0);
            db = GetComponent<dbAccess>();
            db.DeleteTableData(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", "Forgetword");
            foreach (Transform child in m_ItemParent.transform)
            {
                Destroy(child.gameObject);
            }
            m_wordListPanel.transform.localPosition = new Vector3(0, 52.43f, 0);
            m_wordListPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -60);
            m_currentPage.GetComponent<UILabel>().text = "1";
            StartCoroutine(ReadForgetWord(1));
        }
    }

    /// <summary>
    /// 背单词模式Iphone读取数据库
    /// </summary>
    /// <param name="page"></param>
    public void ForgetWordIphone(int page)
    {
        List<Words> allWords = new List<Words>();
        // Page n maps to LIMIT 20*(n-1),20: page 1 gives 0,20 and page 3 gives 40,20. It copies
        // the word, pronunciations, definition and audio, replaces the shared list and builds no
        // rows.
        List<ForgetWord> forgetWords = dbManager.Query<ForgetWord>("SELECT * " + " FROM " + " ForgetWord " + "LIMIT " + 20 * (page - 1) + ",20");
        for (int i = 0; i < forgetWords.Count; i++)
        {
            Words word = new Words();
            word.word = forgetWords[i].word;
            word.pron1 = forgetWords[i].pron1;
            word.def = forgetWords[i].def;
            word.pron2 = forgetWords[i].pron2;
            word.audio1 = forgetWords[i].audio1;
            word.audio2 = forgetWords[i].audio2;
            allWords.Add(word);
        }
        StaticManager.words = allWords;
    }
    /// <summary>
    /// 上一页
    /// </summary>
    public void ForgetWordPreviousPage()
    {
        // On page 1 or below nothing happens.
        if (int.Parse(m_currentPage.GetComponent<UILabel>().text) > 1)
        {
            if (PlayerPrefs.GetString("sync") == "no")
            {
                // The label is decremented before the read, so the read below uses the new page.
                m_currentPage.GetComponent<UILabel>().text = (int.Parse(m_currentPage.GetComponent<UILabel>().text) - 1).ToString();
                foreach (Transform child in m_ItemParent.transform)
                {
                    Destroy(child.gameObject);
                }
                m_wordListPanel.transform.localPosition = new Vector3(0, 52.43f, 0);
                m_wordListPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -60);
                db = GetComponent<dbAccess>();
                // The page read is the already decremented label, the page shown.
                StaticManager.words = db.AndroidForgetWordRead(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", "ForgetWord", int.Parse(m_currentPage.GetComponent<UILabel>().text));
                int i = 0;
                for (int j = 0; j < StaticManager.words.Count; j++)
                {
                    GameObject item = Instantiate(Resources.Load("Prefabs/Item"), transform.position, Quaternion.identity) as GameObject;
                    item.transform.FindChild("Word").GetComponent<UILabel>().text = StaticManager.words[i].word;
                    item.transform.parent = m_ItemParent.transform;
                    item.transform.localPosition = new Vector3(0, 256 - 100 * i, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    if (i % 2 == 0)
                    {
                        item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(0.95f, 0.95f, 0.95f, 1);
                    }
                    i++;
                }
            }
            else
            {
                // In server mode the label changes only when ReadForgetWord gets the page and it
                // is within the total.
                StartCoroutine(ReadForgetWord(int.Parse(m_currentPage.GetComponent<UILabel>().text) - 1));
            }
        }
    }
    /// <summary>
    /// 下一页
    /// </summary>
    public void ForgetWordNextPage()
    {
        Debug.Log(PlayerPrefs.GetString("sync"));
        if (PlayerPrefs.GetString("sync") == "no")
        {
            db = GetComponent<dbAccess>();
            // The next page is read into StaticManager.words before the check below, so the list
            // holds that read's result either way.
            StaticManager.words = db.AndroidForgetWordRead(PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db", "ForgetWord", int.Parse(m_currentPage.GetComponent<UILabel>().text) + 1);
            // The page is only moved on when the next read returns any word.
            if (StaticManager.words.Count > 0)
            {
                m_currentPage.GetComponent<UILabel>().text = (int.Parse(m_currentPage.GetComponent<UILabel>().text) + 1).ToString();
                foreach (Transform child in m_ItemParent.transform)
                {
                    Destroy(child.gameObject);
                }
                m_wordListPanel.transform.localPosition = new Vector3(0, 52.43f, 0);
                m_wordListPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0, -60);

                int i = 0;
                for (int j = 0; j < StaticManager.words.Count; j++)
                {
                    GameObject item = Instantiate(Resources.Load("Prefabs/Item"), transform.position, Quaternion.identity) as GameObject;
                    item.transform.FindChild("Word").GetComponent<UILabel>().text = StaticManager.words[i].word;
                    item.transform.parent = m_ItemParent.transform;
                    item.transform.localPosition = new Vector3(0, 256 - 100 * i, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    if (i % 2 == 0)
                    {
                        item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        item.transform.FindChild("Background").GetComponent<UISprite>().color = new Color(0.95f, 0.95f, 0.95f, 1);
                    }
                    i++;
                }
            }
        }
        else
        {
            // There is no upper bound check here; ReadForgetWord's comparison with the server
            // total decides whether the page is shown.
            StartCoroutine(ReadForgetWord(int.Parse(m_currentPage.GetComponent<UILabel>().text) + 1));
        }
    }
    #endregion


    #region 练习单词 ***********************************************************************
    private void ExerciseInstantiate()
    {
        // Example: the third word of 20 shows "3/20".
        m_currentWordNumber++;
        m_currentWordShow.GetComponent<UILabel>().text = m_currentWordNumber.ToString() + "/" + StaticManager.words.Count.ToString();
        m_ExerciseWord.GetComponent<UILabel>().text = StaticManager.ExerciseCurrentWord;
        // Takes seven random entries out of StaticManager.exercise, so it must hold at least
        // seven; the callers refill it with Clear and ExerciseListAssign before each call.
        for (int i = 0; i < 7; i++)
        {
            int index;
            index = UnityEngine.Random.Range(0, StaticManager.exercise.Count);
            m_ExerciseExplain[i].GetComponent<UILabel>().text = StaticManager.exercise[index];
            StaticManager.exercise.RemoveAt(index);
        }

    }
    #endregion


    #region 学习开始 ********************************************************************
    /// <summary>
    /// 单词列表转入学习界面
    /// </summary>
    public void WordListToStudy()
    {
        m_WordList.SetActive(false);
        m_StudyWindow.SetActive(true);
        // With "word_read" set to "read", continuous play starts as soon as the study view opens.
        if (PlayerPrefs.GetString("word_read") == "read")
        {
            ContinuePlayClick();
        }
    }
    /// <summary>
    /// 从开始学习界面进入单词列表
    /// </summary>
    public void StudyToWordList()
    {
        // Restores both button labels and stops play, so the next visit to the study view starts
        // from a clean state.
        m_continuePlayText.GetComponent<UILabel>().text = "连续播放";
        m_NextViewButton.GetComponent<UILabel>().text = "下一个";
        m_continuePlay = false;
        m_StudyWindow.SetActive(false);
        m_WordList.SetActive(true);
    }

    //显示单词信息
    public void ShowWordInformation()
    {
        // Shows StaticManager.CurrentWord and fills its details from the first matching entry.
        m_WordName.GetComponent<UILabel>().text = StaticManager.CurrentWord;
        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            if (StaticManager.words[i].word == StaticManager.CurrentWord)
            {
                // The default "0" is never "forget", so a word without a pref shows as unmarked.
                if (PlayerPrefs.GetString(StaticManager.words[i].word, "0") == "forget")
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "减1";
                }
                else
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "加2";
                }
                string pronStr;
                if (PlayerPrefs.GetString("word_pron", "英式") == "英式")
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "英式";
                    pronStr = StaticManager.words[i].pron1;
                }
                else
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "美式";
                    pronStr = StaticManager.words[i].pron2;
                }

                // A "null" pronunciation from ReadForgetWord hides the phonetics label and sound
                // sprite; the label text is still set below.
                if (pronStr == "null")
                {
                    m_wordPhonics.SetActive(false);
                    m_soundSprite.SetActive(false);
                }
                else
                {
                    m_wordPhonics.SetActive(true);
                    m_soundSprite.SetActive(true);
                }

                char[] strChar = pronStr.ToCharArray();
                // Brackets are added only when missing: "abc" becomes "[abc]" and "[abc]" stays as
                // it is. This needs a non-empty pronunciation.
                if (strChar[0] != '[')
                {
                    m_wordPhonics.GetComponent<UILabel>().text = "[" + pronStr + "]";
                }
                else
                {
                    m_wordPhonics.GetComponent<UILabel>().text = pronStr;
                }

                m_WordDescription.GetComponent<UILabel>().text = StaticManager.words[i].def.Replace("@", string.Empty).Replace("+", string.Empty);
                break;
            }
        }

        // Sentences are fetched only with the "showsentence" pref; by default they are off.
        if (PlayerPrefs.GetString("show_sentence", "notshowsentence") == "showsentence")
        {
            StartCoroutine(GetInformation(m_WordName.GetComponent<UILabel>().text));
        }
    }

    //获取句子
    public IEnumerator GetInformation(string word)
    {
        // The loading overlay is shown and the sound sprite hidden during the request; both are
        // restored once it returns.
        m_loading.SetActive(true);
        m_notConnectWindow.SetActive(false);
        m_soundSprite.SetActive(false);
        WWW www = new WWW("http://words.example/words/apiWord.jsp?q=" + word);

        yield return www;
        m_loading.SetActive(false);
        m_soundSprite.SetActive(true);
        // An empty reply shows the window asking for sentences instead of building items.
        if (www.text == string.Empty)
        {
            m_notConnectWindow.SetActive(true);
        }
        else
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            XmlNodeList nodeList = xmlDoc.SelectNodes("data/sent");
            foreach (XmlNode node in nodeList)
            {
                GameObject transformItem = Instantiate(Resources.Load("Prefabs/TransformItem")) as GameObject;
                // Turns the <em> highlight into NGUI color tags: "[00ff00]" opens the color and
                // "[-]" closes it; the translation follows after a blank line.
                string sentence = node.SelectSingleNode("orig").InnerText.Trim().Replace("<em>", "[00ff00]");
                transformItem.transform.FindChild("IllustrativeSentence").GetComponent<UILabel>().text = sentence.Trim().Replace("</em>", "[-]") + "\n\n" + node.SelectSingleNode("trans").InnerText.Trim();
                transformItem.transform.parent = m_sentenceParent.transform;
                transformItem.transform.localPosition = new Vector3(0, 0, 0);
                transformItem.transform.localScale = new Vector3(1, 1, 1);
            }
            // A UITable is added to lay out the sentence items, which are all created at the
            // origin; the previous word's UITable goes, so only one is left.
            Destroy(m_sentenceParent.GetComponent<UITable>());
            m_sentenceParent.AddComponent<UITable>();
        }
    }
    //删除当前含有的句子以备下一次句子的到来
    private void DeleteSentenceButton()
    {
        // The previous and next steps call this before fetching, so sentences from earlier words
        // do not pile up.
        foreach (Transform child in m_sentenceParent.transform)
        {
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// 显示之前的单词内容
    /// </summary>
    public void ShowPreWordInformation()
    {
        // A manual step stops continuous play and restores its label.
        m_continuePlay = false;
        m_continuePlayText.GetComponent<UILabel>().text = "连续播放";
        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            // On the first word nothing moves; the sound below is still read.
            if (StaticManager.words[i].word == m_WordName.GetComponent<UILabel>().text && i != 0)
            {
                // Stepping back restores the "下一个" label, so reaching the last word again relabels
                // the button again.
                m_NextViewButton.GetComponent<UILabel>().text = "下一个";
                m_WordName.GetComponent<UILabel>().text = StaticManager.words[i - 1].word;
                if (PlayerPrefs.GetString(StaticManager.words[i - 1].word, "0") == "forget")
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "减1";
                }
                else
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "加2";
                }
                string pronStr;
                if (PlayerPrefs.GetString("word_pron", "英式") == "英式")
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "英式";
                    pronStr = StaticManager.words[i - 1].pron1;
                }
                else
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "美式";
                    pronStr = StaticManager.words[i - 1].pron2;
                }
                char[] strChar = pronStr.ToCharArray();
                if (strChar[0] != '[')
                {
                    m_wordPhonics.GetComponent<UILabel>().text = "[" + pronStr + "]";
                }
                else
                {
                    m_wordPhonics.GetComponent<UILabel>().text = pronStr;
                }
                m_WordDescription.GetComponent<UILabel>().text = StaticManager.words[i - 1].def.Replace("@", string.Empty).Replace("+", string.Empty);
                DeleteSentenceButton();
                if (PlayerPrefs.GetString("show_sentence", "notshowsentence") == "showsentence")
                {
                    StartCoroutine(GetInformation(StaticManager.words[i - 1].word));
                }
                break;
            }
        }

        // The sound is read after the step, including when nothing moved.
        if (PlayerPrefs.GetString("word_read") == "read")
        {
            ReadWordSound();
        }
    }

    //点击下一个或继续树枝按钮后的响应
    public void ShowNextWordClick()
    {
        // Stops continuous play before stepping, so a manual click and the timer do not both
        // advance the view.
        m_continuePlay = false;
        m_continuePlayText.GetComponent<UILabel>().text = "连续播放";
        ShowNextWordInformation();
        if (PlayerPrefs.GetString("word_read") == "read")
        {
            ReadWordSound();
        }
    }
    //显示下一个单词
    private void ShowNextWordInformation()
    {
        // Moves from the shown word to the one after it; on the last word nothing moves.
        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            if (StaticManager.words[i].word == m_WordName.GetComponent<UILabel>().text && i != StaticManager.words.Count - 1)
            {
                m_WordName.GetComponent<UILabel>().text = StaticManager.words[i + 1].word;

                if (PlayerPrefs.GetString(StaticManager.words[i + 1].word, "0") == "forget")
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "减1";
                }
                else
                {
                    m_forgetMark.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "加2";
                }
                string pronStr;
                if (PlayerPrefs.GetString("word_pron", "英式") == "英式")
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "英式";
                    pronStr = StaticManager.words[i + 1].pron1;
                }
                else
                {
                    m_engAmeShow.GetComponent<UILabel>().text = "美式";
                    pronStr = StaticManager.words[i + 1].pron2;
                }
                char[] strChar = pronStr.ToCharArray();
                if (strChar[0] != '[')
                {
                    m_wordPhonics.GetComponent<UILabel>().text = "[" + pronStr + "]";
                }
                else
                {
                    m_wordPhonics.GetComponent<UILabel>().text = pronStr;
                }
                m_WordDescription.GetComponent<UILabel>().text = StaticManager.words[i + 1].def.Replace("@", string.Empty).Replace("+", string.Empty);
                DeleteSentenceButton();
                if (PlayerPrefs.GetString("show_sentence", "notshowsentence") == "showsentence")
                {
                    StartCoroutine(GetInformation(StaticManager.words[i + 1].word));
                }
                break;
            }
        }


        // Reaching the end takes two presses. Example with words A, B, C: pressing on B shows C
        // and relabels the button "练习"; pressing on C moves nothing, finds the "练习" label and
        // starts the exercise at A.
        if (StaticManager.words[StaticManager.words.Count - 1].word == m_WordName.GetComponent<UILabel>().text)
        {
            if (m_continuePlayText.GetComponent<UILabel>().text == "暂停")
            {
                m_continuePlayText.GetComponent<UILabel>().text = "连续播放";
            }

            // The exercise is set up in the same order as WordListToExeciseButton: current word,
            // correct explanation, clear and refill the options, then instantiate. The button is
            // set back to "下一个" for the next study round.
            if (m_NextViewButton.GetComponent<UILabel>().text == "练习")
            {
                m_StudyWindow.SetActive(false);
                m_WordStudyWindow.SetActive(true);
                StaticManager.ExerciseCurrentWord = StaticManager.words[0].word;
                StaticManager.GetCorrectExplain();
                StaticManager.exercise.Clear();
                StaticManager.ExerciseListAssign();
                ExerciseInstantiate();
                m_NextViewButton.GetComponent<UILabel>().text = "下一个";
            }
            else
            {
                m_NextViewButton.GetComponent<UILabel>().text = "练习";
            }
        }
    }

    //连续播放单词显示下一个单词
    private void ContinuePlayShowInformation()
    {
        // Uses the same step as the button, so the "练习" relabel also happens during continuous
        // play.
        ShowNextWordInformation();
    }
    #endregion


    #region 练习过程 Next *******************************************************************
    //练习下一个单词
    public void ShowNextWord()
    {
        // Clearing the flag ends the button wrap once the slide is done.
        m_PlayCorrectAnimation = false;
        for (int i = 0; i < StaticManager.words.Count; i++)
        {
            // At the last word the exercise word stays as it is, and ExerciseInstantiate below
            // still runs.
            if (StaticManager.words[i].word == StaticManager.ExerciseCurrentWord && i < (StaticManager.words.Count - 1))
            {
                StaticManager.ExerciseCurrentWord = StaticManager.words[i + 1].word;
                StaticManager.GetCorrectExplain();
                StaticManager.exercise.Clear();
                StaticManager.ExerciseListAssign();
                break;
            }
        }
        ExerciseInstantiate();
    }
    #endregion


    #region 练习结束后统计 ******************************************************************
    //练习结束前展示的统计界面
    public void WordEndShow()
    {
        // Stores the last word's misses, which no correct answer has stored yet.
        ErrorWordWriteIn();
        m_WordStudyWindow.SetActive(false);
        m_ExerciseEndWindow.SetActive(true);
        for (int i = 0; i < m_errorList.Count; i++)
        {
            GameObject errorItem = Instantiate(Resources.Load("Prefabs/ErrorItem")) as GameObject;
            errorItem.transform.parent = m_errorListParent.transform;
            // Error rows step down 60 units from 160: 160, 100, 40 and so on.
            errorItem.transform.localPosition = new Vector3(0, 160 - i * 60, 0);
            errorItem.transform.localScale = new Vector3(1, 1, 1);
            errorItem.transform.FindChild("word").GetComponent<UILabel>().text = m_errorList[i].word;
            errorItem.transform.FindChild("errorCount").GetComponent<UILabel>().text = m_errorList[i].errorCount.ToString();
        }
        // Tints only in Study mode when the level is above the passed level:
        // StaticManager.overPass with a user id, otherwise the "nouser_passlevel" pref (default
        // "1"). Example: no user, pref unset, level 2 is tinted and level 1 is not. GoToGameModel
        // uses the same test.
        if ((StaticManager.GameMode == "Study" && StaticManager.uid != string.Empty && int.Parse(StaticManager.overPass) < StaticManager.Level) ||
            StaticManager.GameMode == "Study" && StaticManager.uid == string.Empty && int.Parse(PlayerPrefs.GetString("nouser_passlevel", "1")) < StaticManager.Level)
        {
            m_studyToGameBackground.GetComponent<UISprite>().color = new Color(0.57f, 0.57f, 1, 1);
        }
    }
    public void BackToBeginInterface()
    {
        m_continuePlay = false;    //连续播放
        // Loads the "Begin" scene; the static StaticManager state carries over.
        Application.LoadLevel("Begin");
    }
    //背单词模式 从练习界面返回单词列表
    public void ForgetWordStudyBack()
    {
        // Resets the exercise counters but keeps the list rows, so the saved-word list is still
        // shown on return.
        m_wrongCount = 0;
        m_currentWordNumber = 0;
        m_errorList.Clear();
        m_wordWrongClick.GetComponent<UILabel>().text = "0";
        m_currentWordShow.GetComponent<UILabel>().text = "0/20";
        m_continuePlay = false;
        m_WordStudyWindow.SetActive(false);
        m_WordList.SetActive(true);
    }
    /// <summary>
    /// Study mode's exit from an unfinished exercise: the list rows are destroyed and the level
    /// select is shown.
    /// </summary>
    public void BackToBegin()
    {
        m_wrongCount = 0;
        m_currentWordNumber = 0;
        m_errorList.Clear();
        m_continuePlay = false;
        m_wordWrongClick.GetComponent<UILabel>().text = "0";
        m_currentWordShow.GetComponent<UILabel>().text = "0/20";
        foreach (Transform child in m_ItemParent.transform)
        {
            Destroy(child.gameObject);
        }
        m_WordStudyWindow.SetActive(false);
        m_levelSelectWindow.SetActive(true);
    }
    //练习界面 返回单词列表
    public void StudyErrorStatisticsBack()
    {
        // Destroys both the list rows and the error rows and restores the background color before
        // going back to the level select.
        m_continuePlay = false;    //连续播放
        m_wrongCount = 0;
        m_currentWordNumber = 0;
        m_errorList.Clear();
        m_wordWrongClick.GetComponent<UILabel>().text = "0";
        m_currentWordShow.GetComponent<UILabel>().text = "0/20";
        foreach (Transform child in m_ItemParent.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in m_errorListParent.transform)
        {
            Destroy(child.gameObject);
        }
        m_ExerciseEndWindow.SetActive(false);
        m_studyToGameBackground.GetComponent<UISprite>().color = new Color(0.18f, 0.29f, 1, 1);
        m_levelSelectWindow.SetActive(true);
    }
    /// <summary>
    /// 单词模式下一关
    /// </summary>
    public void LearnNextUnit()
    {
        m_studyToGameBackground.GetComponent<UISprite>().color = new Color(0.18f, 0.29f, 1, 1);
        // Resets the screens first; this also reopens the level select, which LevelToWordList then
        // hides.
        StudyErrorStatisticsBack();
        StaticManager.Level++;
        // Sends an analytics level-start event tagged "Study:" plus the new level.
        Umeng.GA.StartLevel("Study:" + StaticManager.Level);
        // Cleared because the "studysort" path of ReadDatabaseInformation appends words.
        StaticManager.words.Clear();
        // Calls the StudyEvent on the GameObject named "Empty" rather than this instance.
        GameObject.Find("Empty").GetComponent<StudyEvent>().ReadDatabaseInformation();
        GameObject.Find("Empty").GetComponent<StudyEvent>().LevelToWordList();
    }
    //前往游戏界面
    public void GoToGameModel()
    {
        // Same passed-level test as WordEndShow; when it holds, the call only logs and stays in
        // the scene.
        if ((StaticManager.uid != string.Empty && int.Parse(StaticManager.overPass) < StaticManager.Level) ||
                   StaticManager.uid == string.Empty && int.Parse(PlayerPrefs.GetString("nouser_passlevel", "1")) < StaticManager.Level)
        {
            Debug.Log("还未开启此关卡");
        }
        else
        {
            m_continuePlay = false;    //连续播放
            m_wrongCount = 0;
            m_currentWordNumber = 0;
            m_errorList.Clear();
            m_wordWrongClick.GetComponent<UILabel>().text = "0";
            m_currentWordShow.GetComponent<UILabel>().text = "0/20";
            foreach (Transform child in m_ItemParent.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in m_errorListParent.transform)
            {
                Destroy(child.gameObject);
            }
            m_ExerciseEndWindow.SetActive(false);
            Application.LoadLevel("Begin");
            // Set in the same call after the scene load is requested; it is a static member, so it
            // stays readable after the scene changes.
            StaticManager.studyToGame = true;
        }
    }

    //点击练习后统计界面的 返回单词列表
    //点击练习界面 返回单词列表
    public void ForgetErrorStatisticsBack()
    {
        // Unlike StudyErrorStatisticsBack, it keeps the word list rows and returns to the list.
        m_continuePlay = false;    //连续播放
        m_wrongCount = 0;
        m_currentWordNumber = 0;
        m_errorList.Clear();
        m_wordWrongClick.GetComponent<UILabel>().text = "0";
        m_currentWordShow.GetComponent<UILabel>().text = "0/20";
        foreach (Transform child in m_errorListParent.transform)
        {
            Destroy(child.gameObject);
        }
        m_ExerciseEndWindow.SetActive(false);
        m_WordList.SetActive(true);
    }
    #endregion

    #region 练习单词移动 ********************************************************************
    //练习正确的单词Button
    private void ExerciseButtonMove()
    {
        // While the slide runs, any button left of x = -1.3 in world space moves right by 2.71,
        // the distance the window slides. Example: a button at -1.5 moves to 1.21.
        if (m_PlayCorrectAnimation)
        {
            for (int i = 0; i < m_AllWordButton.Length; i++)
            {
                if (m_AllWordButton[i].transform.position.x < -1.3f)
                {
                    m_AllWordButton[i].transform.position = new Vector3(m_AllWordButton[i].transform.position.x + 2.71f, m_AllWordButton[i].transform.position.y, m_AllWordButton[i].transform.position.z);
                }
            }
        }
    }
    #endregion 


    #region 单词列表到等级选择
    /// <summary>
    /// 单词列表到等级界面 学习背背单词使用
    /// </summary>
    public void WordListToLevel()
    {
        // The rows are destroyed so the next level builds fresh ones.
        m_WordList.SetActive(false);
        foreach (Transform child in m_ItemParent.transform)
        {
            Destroy(child.gameObject);
        }
        m_levelSelectWindow.SetActive(true);
    }
    #endregion


    #region 学习字典表后界面转换

    public void WordListPauseWindow()
    {
        // A time scale of 0 stops Time.deltaTime, which freezes the continuous-play and hint
        // timers and scaled waits until ContinueStudy sets it back to 1.
        Time.timeScale = 0;
        m_WordListPause.SetActive(true);
    }
    public void ContinueStudy()
    {
        m_WordListPause.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// 学习状态的暂停界面
    /// </summary>
    public void StudyPauseWindow()
    {
        // Freezes the same timers as WordListPauseWindow until StudyContinueStudy restores the
        // time scale.
        Time.timeScale = 0;
        m_StudyPause.SetActive(true);
    }
    /// <summary>
    /// 学习状态继续学习的调用方法
    /// </summary>
    public void StudyContinueStudy()
    {
        m_StudyPause.SetActive(false);
        Time.timeScale = 1;
    }

    //连续播放
    public void ContinuePlayClick()
    {
        // On the last word, matched through m_wordText, the call only logs and play is not
        // toggled.
        if (StaticManager.words[StaticManager.words.Count - 1].word == m_wordText.GetComponent<UILabel>().text)
        {
            Debug.Log("end");
        }
        else
        {
            if (!m_continuePlay)
            {
                // Starting plays the current word's sound at once; the first step comes after the
                // timer passes m_continueTime.
                ReadWordSound();
                m_continuePlay = true;
                m_continuePlayText.GetComponent<UILabel>().text = "暂停";
            }
            else
            {
                m_continuePlay = false;
                m_continuePlayText.GetComponent<UILabel>().text = "连续播放";
            }
        }
    }

    //连续播放时间定义
    private void ContinuePlayTime()
    {
        m_continuePlayTime += Time.deltaTime;
        // Example: with m_continueTime at 5, the view steps once the timer passes 5 s and then
        // starts counting again from 0.
        if (m_continuePlayTime > m_continueTime)
        {
            m_continuePlayTime = 0;
            // At the last word play stops; ShowNextWordInformation has already restored the label
            // when that word was reached.
            if (StaticManager.words[StaticManager.words.Count - 1].word == m_WordName.GetComponent<UILabel>().text)
            {
                m_continuePlay = false;
            }
            else
            {
                ContinuePlayShowInformation();
                ReadWordSound();
            }

        }

    }

    #region 单词列表四个按钮功能
    /// <summary>
    /// 从单词列表界面转入学习界面
    /// </summary>
    public void WordListToStudyButton()
    {
        m_WordList.SetActive(false);
        StaticManager.CurrentWord = StaticManager.words[0].word;
        ShowWordInformation();
        WordListToStudy();
    }
    /// <summary>
    /// 从单词列表转入练习界面
    /// </summary>
    public void WordListToExeciseButton()
    {
        m_WordList.SetActive(false);
        m_StudyWindow.SetActive(false);
        m_WordStudyWindow.SetActive(true);
        StaticManager.ExerciseCurrentWord = StaticManager.words[0].word;
        StaticManager.GetCorrectExplain();
        StaticManager.exercise.Clear();
        StaticManager.ExerciseListAssign();
        ExerciseInstantiate();
    }
    #endregion

    #endregion

    #region 学习界面正确/错误提示
    /// <summary>
    /// right and wrong hint time limit
    /// </summary>
    private void NiceOhNoTime()
    {

        m_niceOhNoTime += Time.deltaTime;
        // For the first 0.2 s the sprite grows as 1 + 0.5t, reaching 1.1, and its alpha rises as
        // 0.8 + t, reaching 1.0.
        if (m_niceOhNoTime >= 0 && m_niceOhNoTime <= 0.2f)
        {
            m_niceOhNo.transform.localScale = new Vector3(1 + m_niceOhNoTime * 0.5f, 1 + m_niceOhNoTime * 0.5f, 1);
            m_niceOhNo.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.8f + m_niceOhNoTime);
        }
        // Nothing changes between 0.2 and 0.5 s; from 0.5 to 1.0 s alpha falls as 2 - 2t: 1 at
        // 0.5, 0.5 at 0.75 and 0 at 1.0.
        if (m_niceOhNoTime > 0.5f && m_niceOhNoTime <= 1.0f)
        {
            m_niceOhNo.GetComponent<UISprite>().color = new Color(1, 1, 1, 2 - 2 * m_niceOhNoTime);
        }
        // After one second the updates stop and the scale is restored; the sprite stays active at
        // its last alpha.
        if (m_niceOhNoTime >= 1.0f)
        {
            m_hintShow = false;
            m_niceOhNo.transform.localScale = new Vector3(1, 1, 1);
            m_niceOhNoTime = 0;
        }
    }
    #endregion

    //if click Esc,do back operation
    void Update()
    {
        // Escape checks the windows in a fixed order and the first active one wins; ForgetWord
        // mode has no level select, so its list goes straight back to "Begin".
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (StaticManager.GameMode == "Study")
            {
                if (m_levelSelectWindow.activeSelf)
                {
                    BackToBeginInterface();
                }
                else if (m_WordList.activeSelf)
                {
                    WordListToLevel();
                }
                else if (m_WordStudyWindow.activeSelf)
                {
                    BackToBegin();
                }
                else if (m_ExerciseEndWindow.activeSelf)
                {
                    StudyErrorStatisticsBack();
                }
                else if (m_StudyWindow.activeSelf)
                {
                    StudyToWordList();
                }
                else
                {
                    Debug.Log("other");
                }
            }
            else if (StaticManager.GameMode == "ForgetWord")
            {
                if (m_WordList.activeSelf)
                {
                    BackToBeginInterface();
                }
                else if (m_WordStudyWindow.activeSelf)
                {
                    ForgetWordStudyBack();
                }
                else if (m_ExerciseEndWindow.activeSelf)
                {
                    ForgetErrorStatisticsBack();
                }
                else if (m_StudyWindow.activeSelf)
                {
                    StudyToWordList();
                }
                else
                {
                    Debug.Log("other");
                }
            }
        }

        // Runs every frame but acts only while m_PlayCorrectAnimation is set.
        ExerciseButtonMove();

        //indicate whether continue play word
        if (m_continuePlay)
        {
            ContinuePlayTime();
        }

        //right and wrong hind limit
        if (m_hintShow)
        {
            NiceOhNoTime();
        }
    }
}
