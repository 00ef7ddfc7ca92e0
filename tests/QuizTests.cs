/*
 * Runs the study quiz: StartQuiz opens a unit's word list from Begin and starts its exercise, and
 * AnswerRight clicks the choice equal to StaticManager.ExerciseCorrectExplain, which tracks the
 * word on screen. Wrong answers are counted, and at the end each missed word is listed as an
 * ErrorItem with its count; the unit's game can then start only if that level is unlocked. The
 * last test pages through the local ForgetWord table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests : GameTest
{
	void StartQuiz(string level)
	{
		Play("Begin", "call BeginEvent.BeginToStudy", "click " + level, "call StudyEvent.WordListToExeciseButton");
	}

	void AnswerRight(int words)
	{
		for (int i = 0; i < words; i++) host.Do("click " + StaticManager.ExerciseCorrectExplain);
	}

	[Fact]
	public void AQuizCountsWrongAnswersUpToItsStatisticsThenGoesToTheGame()
	{
		StartQuiz("1");
		string[] choices = ChildTexts("Choices");
		Assert.Equal(new[] { "abandon", "1/20" }, new[] { Text("ExerciseWord"), Text("ExerciseCount") });
		// Seven choice labels carry text, one of them the right meaning.
		Assert.Equal(7, choices.Count(c => c != ""));
		Assert.Contains(StaticManager.ExerciseCorrectExplain, choices);
		// A wrong click raises WrongCount and shows the right word and meaning, and the word stays
		// until answered right.
		Play(null, "click " + choices.First(c => c != StaticManager.ExerciseCorrectExplain));
		Assert.Equal(new[] { "1", "oh-no@2x", "abandon", "v.放弃；抛弃；n.放任；放纵；" }, new[] { Text("WrongCount"), SpriteName("NiceOhNo"), Text("RightWord"), Text("RightDef") });
		Assert.Equal("RightDefShow", GameObject.Find("RightShow").animation.playedClip);
		AnswerRight(1);
		Assert.Equal(new[] { "ability", "2/20", "nice@2x" }, new[] { Text("ExerciseWord"), Text("ExerciseCount"), SpriteName("NiceOhNo") });
		// 19 more finish the 20 words, closing the quiz; only abandon, missed once, is listed.
		AnswerRight(19);
		Assert.False(Shown("WordStudyWindow"));
		Assert.Equal(1, Count("ErrorItem(Clone)"));
		Assert.Equal(new[] { "abandon", "1" }, new[] { Text("word"), Text("errorCount") });

		// Level 1 is open for a fresh guest, so the game loads on the first word of the same unit.
		Play(null, "call StudyEvent.GoToGameModel");
		Assert.Equal("Begin", Engine.loadedLevel);
		Assert.Equal(new[] { "1", "abandon", "1/20" }, new[] { Text("Level"), Text("Word"), Text("WordCount") });
		Assert.Equal(1, Count("WordButtonWindow(Clone)"));
	}

	[Fact]
	public void TheNextUnitIsStudiedButItsGameStaysLocked()
	{
		StartQuiz("1");
		AnswerRight(20);
		// LearnNextUnit moves to level 2 and lists its 20 words, starting with address.
		Play(null, "call StudyEvent.LearnNextUnit");
		Assert.Equal(2, StaticManager.Level);
		Assert.Equal(20, Count("Item(Clone)"));
		Assert.Equal("address", Text("Word"));
		Play(null, "call StudyEvent.WordListToExeciseButton");
		AnswerRight(20);
		Assert.Equal(0, Count("ErrorItem(Clone)"));
		// Level 2 is still locked, so the button is dimmed (red 0.57) and GoToGameModel keeps the
		// Study scene and shows the end window.
		Assert.Equal(0.57f, GameObject.Find("GoToGame").GetComponent<UISprite>().color.r);
		Play(null, "call StudyEvent.GoToGameModel");
		Assert.Equal("Study", Engine.loadedLevel);
		Assert.True(Shown("ExerciseEndWindow"));
	}

	[Fact]
	public void TheForgetWordBookPagesThroughItsLocalTable()
	{
		dbAccess db = new GameObject("db").AddComponent<dbAccess>();
		// 41 rows give pages of 20, 20 and 1.
		for (int i = 0; i < 41; i++)
		{
			db.InsertForgetWord("ForgetWord", "word" + i, "p", "n.+词；@", "a", "p", "a", 0, 0, 0);
		}
		Play("Begin", "call BeginEvent.BeginToForgetWord", "call StudyEvent.ForgetWordNextPage");
		Assert.Equal(new[] { "2", "word20" }, new[] { Text("CurrentPage"), Text("Word") });
		// a last page of one word shows
		Play(null, "call StudyEvent.ForgetWordNextPage", "call StudyEvent.ForgetWordNextPage");
		// Of the two next-page calls, the first reaches page 3 and the second, past the last page,
		// stays there.
		Assert.Equal(new[] { "3", "word40" }, new[] { Text("CurrentPage"), Text("Word") });
		Assert.Equal(1, Count("Item(Clone)"));
		// going back reads the page it shows
		Play(null, "call StudyEvent.ForgetWordPreviousPage", "click word25");
		// Clicking word25 opens its card, while StaticManager.words still holds page 2 from
		// word20.
		Assert.Equal("word25", Text("WordName"));
		Assert.Equal("word20", StaticManager.words[0].word);
	}
}
