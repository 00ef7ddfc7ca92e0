/*
 * Drives the study and forgotten-word screens with GameTest's scripted Play steps, then checks the
 * visible text, which windows are shown, Time.timeScale and the loaded level. Calls with null as
 * the first argument carry on from where the previous Play left off.
 */
using UnityEngine;
using Xunit;

public class StudyTests : GameTest
{
	[Fact]
	public void ALevelsWordsOpenOnTheirCardsStepByStep()
	{
		Play("Begin", "call BeginEvent.BeginToStudy", "click 2", "click advance");
		Assert.False(Shown("WordList"));
		Assert.Equal("advance", Text("WordName"));
		Assert.Equal("[əd'vɑːns]", Text("Phonetics"));
		Assert.Equal("v.前进；提出；n.进步；预付款；", Text("Description"));
		// Toggling the accent switches both the label and the phonetic to the US form.
		Play(null, "call StudyEvent.EngAmeSelectClick");
		Assert.Equal("美式", Text("UkUs"));
		Assert.Equal("[əd'væns]", Text("Phonetics"));
		Play(null, "call StudyEvent.ShowNextWordClick");
		Assert.Equal("advantage", Text("WordName"));
		Assert.Equal("[əd'væntɪdʒ]", Text("Phonetics"));
		// Two steps back from advantage pass advance and land on adopt.
		Play(null, "call StudyEvent.ShowPreWordInformation", "call StudyEvent.ShowPreWordInformation");
		Assert.Equal("adopt", Text("WordName"));
	}

	[Fact]
	public void ContinuousPlayMovesOnAfterTheChosenInterval()
	{
		PlayerPrefs.SetString("continue_time", "7");
		Play("Begin", "call BeginEvent.BeginToStudy", "click 1", "click accurate", "call StudyEvent.ContinuePlayClick");
		Assert.Equal("暂停", Text("ContinuePlay"));
		// With a 7 second interval, the word has not changed at 6.5 s but has changed at 7.5 s.
		Play(null, "wait 6.5");
		Assert.Equal("accurate", Text("WordName"));
		Play(null, "wait 1");
		Assert.Equal("accuse", Text("WordName"));
		// paused, time stands still
		Play(null, "call StudyEvent.StudyPauseWindow", "wait 10");
		Assert.Equal("accuse", Text("WordName"));
		// Paused time is not counted, so the 0.5 s before the pause plus these 14 s pass the 7 s
		// mark twice, two words on from accuse.
		Play(null, "call StudyEvent.StudyContinueStudy", "wait 14");
		Assert.Equal("acquire", Text("WordName"));
	}

	[Fact]
	public void PauseWindowsStopTimeUntilTheStudyGoesOn()
	{
		Play("Begin", "call BeginEvent.BeginToStudy", "click 1", "call StudyEvent.WordListPauseWindow");
		Assert.True(Shown("WordListPause"));
		// Both pause windows set timeScale to 0.
		Assert.Equal(0, Time.timeScale);
		Play(null, "call StudyEvent.ContinueStudy", "click ability", "call StudyEvent.StudyPauseWindow");
		Assert.False(Shown("WordListPause"));
		Assert.True(Shown("StudyPause"));
		Assert.Equal(0, Time.timeScale);
		Play(null, "call StudyEvent.StudyContinueStudy");
		Assert.False(Shown("StudyPause"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeStepsBackInStudy()
	{
		Play("Begin", "call BeginEvent.BeginToStudy", "click 1", "click ability", "key escape");
		Assert.True(Shown("WordList"));
		Play(null, "key escape");
		Assert.True(Shown("LevelSelectWindow"));
		// Leaving the word list removes every cloned list item.
		Assert.Equal(0, Count("Item(Clone)"));
		Play(null, "key escape");
		Assert.Equal("Begin", Engine.loadedLevel);
	}

	[Fact]
	public void EscapeStepsBackInTheForgetWordBook()
	{
		new GameObject("db").AddComponent<dbAccess>().InsertForgetWord("ForgetWord", "annoy", "ə'nɔɪ", "v.+使恼怒；打扰；@", "u1", "ə'nɔɪ", "u2", 0, 0, 0);
		Play("Begin", "call BeginEvent.BeginToForgetWord", "click annoy");
		// The stored phonetic is shown in brackets, with its apostrophe turned into a backtick.
		Assert.Equal("[ə`nɔɪ]", Text("Phonetics"));
		Play(null, "key escape");
		Assert.True(Shown("WordList"));
		Play(null, "call StudyEvent.WordListToExeciseButton", "key escape");
		Assert.True(Shown("WordList"));
		// Unlike in study, escape from this word list goes straight to Begin without a level
		// select.
		Play(null, "key escape");
		Assert.Equal("Begin", Engine.loadedLevel);
	}
}
