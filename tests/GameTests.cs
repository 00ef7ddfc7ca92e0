/*
 * Plays whole levels of the word game through the host's commands and checks score, word count,
 * items, end windows and what gets saved. StartLevel opens the level list from Begin and clicks a
 * numbered button; AnswerRight clicks the button whose label equals
 * StaticManager.GameCorrectExplain, which the game keeps for the word on screen, so each click
 * answers the current word. "wait n" lets time pass first, lowering the points earned: a word
 * answered at once scores 100, after 9 it scores 50, after 17 it scores 20, after 25 it scores 10.
 * Outcomes are read from labels, sprites, PlayerPrefs, StaticManager and requests written to
 * Console.Error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	/// <summary>
	/// The button must be unlocked, so tests above level 1 set nouser_passlevel first.
	/// </summary>
	void StartLevel(int level)
	{
		Play("Begin", "call BeginEvent.BeginToLevel", "click " + level);
	}

	void AnswerRight(int words)
	{
		for (int i = 0; i < words; i++) host.Do("click " + StaticManager.GameCorrectExplain);
	}

	// A button whose meaning is not the word's.
	static string WrongChoice()
	{
		// Empty labels are skipped so the click lands on a real meaning.
		return ChildTexts("WordButtonWindow(Clone)").First(t => t != "" && t != StaticManager.GameCorrectExplain);
	}

	[Fact]
	public void ALevelWonByRightMeaningsScoresByTimeAndUnlocksTheNext()
	{
		StartLevel(1);
		Assert.Equal("abandon", Text("Word"));
		// The correct meaning appears on at least two buttons.
		Assert.True(ChildTexts("WordButtonWindow(Clone)").Count(t => t == StaticManager.GameCorrectExplain) >= 2);
		Play(null, "wait 9");
		AnswerRight(1);
		Assert.Equal("50", Text("Score"));
		Assert.Equal("2/20", Text("WordCount"));
		Assert.Equal("ability", Text("Word"));
		// Changing word leaves only one button window alive.
		Assert.Equal(1, Count("WordButtonWindow(Clone)"));
		Play(null, "wait 17");
		AnswerRight(1);
		Play(null, "wait 25");
		AnswerRight(1);
		Assert.Equal("80", Text("Score"));
		// 1780 = 50 + 20 + 10 + 17 × 100.
		AnswerRight(17);
		Assert.Equal("1780", Text("Score"));
		// The count runs past the total to 21/20 once the last word is answered.
		Assert.Equal("21/20", Text("WordCount"));
		Assert.True(Shown("OneStar") && Shown("TwoStar") && !Shown("ThreeStar"));
		Assert.Equal("WinAnimation_1", GameObject.Find("EndWindow").animation.playedClip);
		Assert.Equal("win", SpriteName("WinOrLose"));
		Assert.Equal("1780", Text("SuccessScore"));
		Assert.True(Shown("SuccessTwoStar") && !Shown("SuccessThreeStar"));
		Assert.Equal("success", GameObject.Find("Empty").GetComponent<AudioSource>().clip.name);
		// A guest win raises nouser_passlevel to the next level.
		Assert.Equal("2", PlayerPrefs.GetString("nouser_passlevel"));
		Play(null, "call GameEvent.GameSuccessToBegin");
		// Locks is zero-based: level 2 is now open and level 3 still locked.
		Assert.True(!Locks()[1] && Locks()[2]);
	}

	[Fact]
	public void AWonLevelSignedInUploadsItsScoreAndPoints()
	{
		// With a uid the win is uploaded and the guest pref stays empty.
		StaticManager.uid = "12";
		StartLevel(1);
		// Four slow answers at 20 plus 16 quick ones at 100 give 80 + 1600 = 1680.
		for (int i = 0; i < 4; i++)
		{
			Play(null, "wait 17");
			AnswerRight(1);
		}
		AnswerRight(15);
		// Only the final answer ends the level, so only its requests are captured.
		TextWriter log = Console.Error;
		StringWriter requests = new StringWriter();
		Console.SetError(requests);
		try { AnswerRight(1); } finally { Console.SetError(log); }
		Assert.Equal("1680", Text("SuccessScore"));
		// 1600 to 1799 earn 4 points
		Assert.Contains("checkSuccess.jsp?uid=12&amount=4&score=1680&nextcheckid=2", requests.ToString());
		Assert.Contains("loginOverTime.jsp?uid=12&amount=4", requests.ToString());
		// pass_level and overPass both move on to level 2 for the signed-in user.
		Assert.Equal("2", PlayerPrefs.GetString("pass_level"));
		Assert.Equal("2", StaticManager.overPass);
		Assert.Equal("", PlayerPrefs.GetString("nouser_passlevel"));
		Play("Ranking");
		Assert.Equal("6名", Text("MyRank"));
	}

	[Fact]
	public void AWrongMeaningLosesUnlessHealthIsSpent()
	{
		PlayerPrefs.SetString("nouser_passlevel", "2");
		// One right answer then a wrong one opens the lose window with score 100 and 3 health.
		StartLevel(2);
		AnswerRight(1);
		Play(null, "click " + WrongChoice());
		Assert.Equal("UseHealthAnimation_1", GameObject.Find("LoseWindow").animation.playedClip);
		Assert.Equal(new[] { "100", "3" }, new[] { Text("LoseScore"), Text("LoseHealth") });
		// Three continues spend the health; the fourth plays the second animation, the amount
		// shows 0 and the icon switches sprite, yet the level goes on to word 3.
		Play(null, "call GameEvent.ContinueGame", "call GameEvent.ContinueGame", "call GameEvent.ContinueGame", "call GameEvent.ContinueGame");
		Assert.Equal("UseHealthAnimation_2", GameObject.Find("LoseWindow").animation.playedClip);
		Assert.Equal("0", Text("HealthAmount"));
		Assert.Equal("生命无@2x", SpriteName("HealthIcon"));
		AnswerRight(1);
		Assert.Equal("3/20", Text("WordCount"));
		// GameOverShow then GameOverToMain reloads Begin without the game window.
		Play(null, "call GameEvent.GameOverShow");
		Assert.True(Shown("GameOver"));
		Play(null, "call GameEvent.GameOverToMain");
		Assert.Equal("Begin", Engine.loadedLevel);
		Assert.False(Shown("GameWindow"));
	}

	[Fact]
	public void PassAndMotionlessAreCountedAndRunOut()
	{
		StartLevel(1);
		// motionless holds the buttons, so a second one waits for a pass to free them
		Play(null, "call GameEvent.ButtonMotionless", "call GameEvent.ButtonMotionless");
		// Only one of the two calls is spent, leaving 2.
		Assert.Equal(new[] { "2", "静止有@2x" }, new[] { Text("MotionlessAmount"), SpriteName("MotionlessIcon") });
		Play(null, "call GameEvent.PassItemClick");
		// A pass moves to the next word with a fresh button window but leaves WordCount at 1/20.
		Assert.Equal(new[] { "ability", "2", "1/20" }, new[] { Text("Word"), Text("PassAmount"), Text("WordCount") });
		Assert.Equal(1, Count("WordButtonWindow(Clone)"));
		Assert.True(ChildTexts("WordButtonWindow(Clone)").Count(t => t == StaticManager.GameCorrectExplain) >= 2);
		// Two more passes reach absence and spend the last pass; the third finds none and leaves
		// the word, and two more motionless calls bring that count to 0.
		Play(null, "call GameEvent.ButtonMotionless", "call GameEvent.PassItemClick", "call GameEvent.ButtonMotionless", "call GameEvent.PassItemClick", "call GameEvent.PassItemClick");
		Assert.Equal(new[] { "absence", "0", "跳过无@2x" }, new[] { Text("Word"), Text("PassAmount"), SpriteName("PassIcon") });
		Assert.Equal(new[] { "0", "静止无@2x" }, new[] { Text("MotionlessAmount"), SpriteName("MotionlessIcon") });
	}

	[Fact]
	public void ALevelWithAPassedWordEndsOnItsLastWord()
	{
		// A passed word is skipped without being answered, so 19 right answers end the level and
		// PassUse reports one use.
		StartLevel(1);
		Play(null, "call GameEvent.PassItemClick");
		AnswerRight(19);
		Assert.Equal("WinAnimation_1", GameObject.Find("EndWindow").animation.playedClip);
		Assert.Equal(new[] { "win", "使用1次" }, new[] { SpriteName("WinOrLose"), Text("PassUse") });
	}

	[Fact]
	public void ThePassUsedOnTheLastWordLeavesItAnswerable()
	{
		StartLevel(1);
		AnswerRight(19);
		// A pass on the last word spends one pass but keeps the word and its count, so it still
		// has to be answered.
		Play(null, "call GameEvent.PassItemClick");
		Assert.Equal(new[] { "adapt", "20/20", "2" }, new[] { Text("Word"), Text("WordCount"), Text("PassAmount") });
		Assert.Contains(StaticManager.GameCorrectExplain, ChildTexts("WordButtonWindow(Clone)"));
		AnswerRight(1);
		Assert.Equal(new[] { "win", "使用1次" }, new[] { SpriteName("WinOrLose"), Text("PassUse") });
	}

	[Fact]
	public void ALevelEndedUnderAThousandIsLost()
	{
		StartLevel(1);
		// Twenty answers at 20 each give 400, below the thousand needed, so the level is lost and
		// nouser_passlevel is not written.
		for (int i = 0; i < 20; i++)
		{
			Play(null, "wait 17");
			AnswerRight(1);
		}
		Assert.Equal(new[] { "400", "lose" }, new[] { Text("SuccessScore"), SpriteName("WinOrLose") });
		Assert.False(Shown("SuccessOneStar"));
		Assert.Equal("failEnd", GameObject.Find("Empty").GetComponent<AudioSource>().clip.name);
		Assert.Equal("", PlayerPrefs.GetString("nouser_passlevel"));
	}

	[Fact]
	public void TryingAgainRestartsAndBackGoesToTheLevels()
	{
		StartLevel(1);
		AnswerRight(3);
		// Restarting mid-level returns to the first word with score 0 and a single button window.
		Play(null, "call GameEvent.GameSuccessToAgain");
		Assert.Equal(new[] { "abandon", "0", "1/20" }, new[] { Text("Word"), Text("Score"), Text("WordCount") });
		Assert.Equal(1, Count("WordButtonWindow(Clone)"));
		// GameToLevel removes the game window with its button windows and shows the level list.
		Play(null, "call GameEvent.PassItemClick", "call GameEvent.GameToLevel");
		Assert.True(Shown("LevelWindow") && !Shown("GameWindow"));
		Assert.Equal(0, Count("WordButtonWindow(Clone)"));
		// Escape during a level returns to the level list, and a second Escape closes the list.
		Play(null, "click 1", "key escape");
		Assert.True(Shown("LevelWindow") && !Shown("GameWindow"));
		Play(null, "key escape");
		Assert.False(Shown("LevelWindow"));
	}
}
