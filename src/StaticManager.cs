using System.Collections.Generic;
using UnityEngine;
public class StaticManager : MonoBehaviour
{
    static public int Level = 1;
    static public string GameMode = string.Empty;
    static public string CurrentWord = string.Empty;
    static public string GameCurrentWord = string.Empty;
    static public string ExerciseCurrentWord = string.Empty;
    static public string GameCorrectExplain = string.Empty;
    static public string ExerciseCorrectExplain = string.Empty;
    static public float CorrectProbability = 10;
    static public List<Words> words = new List<Words>();
    static public List<string> explain = new List<string>();
    static public List<string> explain_2 = new List<string>();
    static public List<string> exercise = new List<string>();
    static public List<string> forgetWord = new List<string>();
    static public string userName = string.Empty;
    static public string uid = string.Empty;
    static public string userPoints = string.Empty;
    static public string userScore = string.Empty;
    static public string overPass = "1";
    static public string userVIP = "0";
    static public int enterCounts = 0;
    static public string userEmail = string.Empty ;
    static public Texture portraitTexture;
    static public string platform = "Android";

    static public string versionCheck = "0";
    static public bool studyToGame = false;
    static public List<string> CutOutDef(string str)
    {
        string st = string.Empty;
        int a = 0;
        
        List<string> newStringList = new List<string>();
        List<string> strList = new List<string>();
        int b = 0, c = 0, d = 0, e = 0;
        // Each chunk ending in '@' becomes a segment; text after the last '@' is not kept unless
        // the string has no '@' at all.
        char[] word = str.ToCharArray();
        for (int i = 0; i < word.Length; i++)
        {
            if (word[i] == '@')
            {
                d++;
                
                if (d == 1)
                {
                    strList.Add(str.Substring(0, i));
                }
                else
                {
                    strList.Add(str.Substring(b + 1, i - b - 1));
                }
                b = i;
            }
        }
        // With no '@' the whole string is treated as one segment.
        if(strList.Count <= 0)
        {
            strList.Add(str);
        }
        if (strList.Count > 0)
        {
            for (int y = 0; y < strList.Count; y++)
            {
                char[] word_1 = strList[y].ToCharArray();
                // Within a segment, '+' marks a prefix and the full-width '；' ends each meaning;
                // text after the last '；' is not returned.
                for (int j = 0; j < word_1.Length; j++)
                {
                    if(word_1[j] == '+')
                    {
                        
                        // st keeps the text before the latest '+', and it is not reset between
                        // segments. Example: "n.+apple；fruit；" yields "n. apple" and "n.fruit".
                        st = strList[y].Substring(0, j).Replace("+", " ");
                        a = j;
                    }
                    if (word_1[j] == '；')
                    {

                        e++;
                        if (e == 1)
                        {
                            // The first meaning keeps its own prefix with '+' turned into a space;
                            // later meanings get st prepended.
                            newStringList.Add(strList[y].Substring(0, j).Replace("+", " "));
                        }
                        else
                        {
                            newStringList.Add(st + strList[y].Substring(c + 1, j - c - 1));
                        }
                        c = j;
                    }
                }
                // c and e restart per segment so the first '；' of each segment is handled as a
                // first meaning.
                c = 0;//歸0
                e = 0;//歸0
            }
      
        }

        

        return newStringList;
    }

    static public string CutOutString(string str)
    {
        char[] word = str.ToCharArray();
        int a = 0;
        for (int i = 0; i < word.Length; i++)
        {
            // Cuts at the first full-width '；' or '，'. If neither appears, a stays 0 and the
            // result is empty.
            if (word[i] == '；' || word[i] == '，')
            {
                a = i;
                break;
            }
        }
        return str.Substring(0, a);
    }
    /// <summary>
    /// Appends to explain and explain_2 without clearing them. With CorrectProbability 10 each list
    /// gets 6 random meanings, 3 blanks and 1 correct meaning, 10 in all. The counts always add to
    /// about 10, so the correct share grows by one per 5 of probability. The float bounds round
    /// loop counts up.
    /// </summary>
    static public void CorrectExplainProbability()
    {
        for(int i = 0;i < (8 - CorrectProbability/5); i++)
        {
            int randomNum = Random.Range(0, words.Count);
            List<string> newString = CutOutDef(words[randomNum].def);

            int random2num = Random.Range(0, newString.Count);
            explain.Add(newString[random2num]);
        }
        for(int i = 0;i < 3; i++)
        {
            explain.Add(string.Empty);
        }
        // Both lists use GameCorrectExplain, not ExerciseCorrectExplain.
        for(int i = 0; i < (CorrectProbability / 5-1); i++)
        {
            explain.Add(GameCorrectExplain);
        }

        for (int i = 0; i < (8 - CorrectProbability / 5); i++)
        {
            int randomNum = Random.Range(0, words.Count);
            List<string> newString = CutOutDef(words[randomNum].def);

            int random2num = Random.Range(0, newString.Count);
            explain_2.Add(newString[random2num]);
        }
        for (int i = 0; i < 3; i++)
        {
            explain_2.Add(string.Empty);
        }
        for (int i = 0; i < (CorrectProbability / 5 - 1); i++)
        {
            explain_2.Add(GameCorrectExplain);
        }
    }
    static public void GetCorrectExplain()
    {
        // If a word appears more than once, the last match decides. With no match, the previous
        // value stays.
        for(int i = 0;i < words.Count; i++)
        {
            if(GameCurrentWord == words[i].word)
            {
                List<string> newString = CutOutDef(words[i].def);

                int random2num = Random.Range(0, newString.Count);
                GameCorrectExplain = newString[random2num];
            }
            if (ExerciseCurrentWord == words[i].word)
            {
                List<string> newString = CutOutDef(words[i].def);

                int random2num = Random.Range(0, newString.Count);
                ExerciseCorrectExplain = newString[random2num];
            }
        }
    }
    /// <summary>
    /// Appends the correct meaning first, then 6 random ones. A random pick can repeat the correct
    /// meaning. The list is not cleared here.
    /// </summary>
    static public void ExerciseListAssign()
    {
        exercise.Add(ExerciseCorrectExplain);
        for (int i = 0; i < 6; i++)
        {
            int randomNum = Random.Range(0, words.Count);
            List<string> newString = CutOutDef(words[randomNum].def);

            int random2num = Random.Range(0, newString.Count);
            exercise.Add(newString[random2num]);
        }
    }
}
