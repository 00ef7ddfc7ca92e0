/*
 * Holds game-wide state in public static fields and builds the multiple-choice answer lists for
 * the word game and exercise modes. CutOutDef parses each entry's def in the words list into
 * separate meanings. GetCorrectExplain uses it to pick one meaning for the current game word and
 * one for the exercise word. CorrectExplainProbability and ExerciseListAssign then append that
 * correct meaning, along with random meanings of other words, to the explain, explain_2 and
 * exercise lists. None of these methods clear the lists, so repeated calls keep appending, and
 * GetCorrectExplain should run first because the builders copy whatever correct meaning is stored
 * at the time.
 */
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
    /// <summary>
    /// Read as a float and divided by 5 in CorrectExplainProbability; at the default 10 it yields
    /// one correct entry among ten.
    /// </summary>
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
        string prefix = string.Empty;
        
        List<string> meanings = new List<string>();
        List<string> segments = new List<string>();
        int lastAt = 0, lastSemicolon = 0, atCount = 0, meaningCount = 0;
        char[] chars = str.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] == '@')
            {
                atCount++;
                
                if (atCount == 1)
                {
                    segments.Add(str.Substring(0, i));
                }
                else
                {
                    segments.Add(str.Substring(lastAt + 1, i - lastAt - 1));
                }
                lastAt = i;
            }
        }
        if(segments.Count <= 0)
        {
            segments.Add(str);
        }
        if (segments.Count > 0)
        {
            for (int y = 0; y < segments.Count; y++)
            {
                char[] segmentChars = segments[y].ToCharArray();
                for (int j = 0; j < segmentChars.Length; j++)
                {
                    if(segmentChars[j] == '+')
                    {
                        
                        // prefix keeps the text before the latest '+', and it is not reset between
                        // segments. Example: "n.+apple；fruit；" yields "n. apple" and "n.fruit".
                        prefix = segments[y].Substring(0, j).Replace("+", " ");
                    }
                    if (segmentChars[j] == '；')
                    {

                        meaningCount++;
                        if (meaningCount == 1)
                        {
                            // The first meaning keeps its own prefix with '+' turned into a space;
                            // later meanings get prefix prepended.
                            meanings.Add(segments[y].Substring(0, j).Replace("+", " "));
                        }
                        else
                        {
                            meanings.Add(prefix + segments[y].Substring(lastSemicolon + 1, j - lastSemicolon - 1));
                        }
                        lastSemicolon = j;
                    }
                }
                // lastSemicolon and meaningCount restart per segment so the first '；' of each
                // segment is handled as a first meaning.
                lastSemicolon = 0;//歸0
                meaningCount = 0;//歸0
            }
      
        }

        

        return meanings;
    }

    static public string CutOutString(string str)
    {
        char[] chars = str.ToCharArray();
        int cut = 0;
        for (int i = 0; i < chars.Length; i++)
        {
            // Cuts at the first full-width '；' or '，'. If neither appears, cut stays 0 and the
            // result is empty.
            if (chars[i] == '；' || chars[i] == '，')
            {
                cut = i;
                break;
            }
        }
        return str.Substring(0, cut);
    }
    /// <summary>
    /// When CorrectProbability is a multiple of 5, this appends ten options to explain: at 10, 8 -
    /// 10/5 = 6 random meanings, 3 empty strings and 10/5 - 1 = 1 copy of GameCorrectExplain. The
    /// loop bounds are floats, so other values round each count up. It needs a non-empty words list
    /// whose defs each yield at least one meaning, or indexing meanings throws.
    /// </summary>
    static public void CorrectExplainProbability()
    {
        for(int i = 0;i < (8 - CorrectProbability/5); i++)
        {
            // The random word may be the current word itself, so a random meaning can match the
            // correct one.
            int wordIndex = Random.Range(0, words.Count);
            List<string> meanings = CutOutDef(words[wordIndex].def);

            int meaningIndex = Random.Range(0, meanings.Count);
            explain.Add(meanings[meaningIndex]);
        }
        for(int i = 0;i < 3; i++)
        {
            explain.Add(string.Empty);
        }
        for(int i = 0; i < (CorrectProbability / 5-1); i++)
        {
            explain.Add(GameCorrectExplain);
        }

        // explain_2 gets the same mix drawn independently, ending with the same
        // GameCorrectExplain.
        for (int i = 0; i < (8 - CorrectProbability / 5); i++)
        {
            int wordIndex = Random.Range(0, words.Count);
            List<string> meanings = CutOutDef(words[wordIndex].def);

            int meaningIndex = Random.Range(0, meanings.Count);
            explain_2.Add(meanings[meaningIndex]);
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
    /// <summary>
    /// Each matching entry re-rolls the chosen meaning, so with duplicate words the last match
    /// wins. With no match, the previous value is left unchanged.
    /// </summary>
    static public void GetCorrectExplain()
    {
        for(int i = 0;i < words.Count; i++)
        {
            if(GameCurrentWord == words[i].word)
            {
                List<string> meanings = CutOutDef(words[i].def);

                int meaningIndex = Random.Range(0, meanings.Count);
                GameCorrectExplain = meanings[meaningIndex];
            }
            if (ExerciseCurrentWord == words[i].word)
            {
                List<string> meanings = CutOutDef(words[i].def);

                int meaningIndex = Random.Range(0, meanings.Count);
                ExerciseCorrectExplain = meanings[meaningIndex];
            }
        }
    }
    static public void ExerciseListAssign()
    {
        // The correct meaning is placed first, followed by six random meanings that may repeat it,
        // so the list grows by seven per call.
        exercise.Add(ExerciseCorrectExplain);
        for (int i = 0; i < 6; i++)
        {
            int wordIndex = Random.Range(0, words.Count);
            List<string> meanings = CutOutDef(words[wordIndex].def);

            int meaningIndex = Random.Range(0, meanings.Count);
            exercise.Add(meanings[meaningIndex]);
        }
    }
}
