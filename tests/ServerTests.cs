/*
 * Checks the scenes that talk to the word server started by GameTest: the ranking, word cards with
 * sentences and audio, syncing forgotten words between the local ForgetWord table and the server,
 * and the CET6 scene filling its database. server.Answer calls a server path directly, either to
 * plant data or to read back what the game stored. Offline points the game at a free port so its
 * requests get no answer.
 */
using System.Collections.Specialized;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
	[Fact]
	public void TheRankingListsTheBestTenAndTheUsersPlace()
	{
		Play("Begin", "call BeginEvent.BeginToRanking");
		// Without a uid MyRank shows 0, MyScore stays hidden, and ten ranks still list.
		Assert.Equal("0名", Text("MyRank"));
		Assert.False(Shown("MyScore") || Shown("Loading"));
		Assert.Equal(10, Count("Rank(Clone)"));
		Assert.Equal("tom", GameObject.Find("Ranks").transform.Cast<Transform>().First().FindChild("name").GetComponent<UILabel>().text);
		StaticManager.uid = "3";
		Play("Ranking");
		// Signed in as uid 3, the user is second and MyScore shows.
		Assert.Equal("2名", Text("MyRank"));
		Assert.True(Shown("MyScore"));
		// no answer: the spinner goes and no ranks show
		Offline(() => Play("Ranking"));
		Assert.False(Shown("Loading"));
		Assert.Equal(0, Count("Rank(Clone)"));
	}

	[Fact]
	public void AWordCardShowsItsSentencesAndPlaysItsSound()
	{
		// Sentences are fetched only when this pref holds "showsentence"; ability then gets two
		// sentence items.
		PlayerPrefs.SetString("show_sentence", "showsentence");
		Play("Begin", "call BeginEvent.BeginToStudy", "click 1", "click ability");
		Assert.Equal(2, Count("TransformItem(Clone)"));
		// The word is wrapped in a color tag within the sentence, and the translation follows
		// after a blank line.
		Assert.Equal("She has the [00ff00]ability[-] to learn languages quickly.\n\n她有快速学习语言的能力。", Text("IllustrativeSentence"));
		Assert.False(Shown("Loading") || Shown("NotConnect"));
		Play(null, "call StudyEvent.ShowNextWordClick", "call StudyEvent.ReadWordSound");
		Assert.Equal("He plans to study [00ff00]abroad[-] next year.\n\n他计划明年出国留学。", Text("IllustrativeSentence"));
		Assert.Equal("http://words.example/audio/uk/abroad.mp3", GameObject.Find("Empty").GetComponent<AudioSource>().clip.name);
	}

	static string[] LocalForgetWords(int page)
	{
		// A separate dbAccess reads one page straight from the local table.
		return new GameObject("db").AddComponent<dbAccess>().AndroidForgetWordRead("CET4.db", "ForgetWord", page).Select(w => w.word).ToArray();
	}

	[Fact]
	public void AForgottenWordReachesTheServerAndComesBackBySync()
	{
		StaticManager.uid = "2";
		// Marking sets a pref named after the word to "forget" and inserts the word locally.
		Play("Begin", "call BeginEvent.BeginToStudy", "click 3", "click annoy", "call StudyEvent.StudyForgetWordMark");
		Assert.Equal("forget", PlayerPrefs.GetString("annoy"));
		Assert.Equal(new[] { "annoy" }, LocalForgetWords(1));
		// Each group 2 word is also inserted on the server for user 2, so with annoy the list
		// holds 21 words over two pages.
		foreach (Words w in new GameObject("db").AddComponent<dbAccess>().AndroidReadDatabase("CET4.db", "CET4", "groups", "2"))
		{
			server.Answer("/words/updateWord.jsp", new NameValueCollection { { "userId", "2" }, { "mod", "insert" }, { "word", w.word } });
		}

		// Syncing replaces the local table with the server's first page: 20 rows and a total of 2
		// pages.
		Play("Begin", "call BeginEvent.BeginToForgetWord", "call StudyEvent.SyncForgetWord");
		Assert.Equal("/ 2", Text("TotalPage"));
		Assert.Equal(20, Count("Item(Clone)"));
		Assert.Equal(20, LocalForgetWords(1).Length);
		Play(null, "call StudyEvent.ForgetWordNextPage");
		Assert.Equal("2", Text("CurrentPage"));
		// past the server's last page, or with no answer, the page shown keeps its words
		Play(null, "call StudyEvent.ForgetWordNextPage");
		Offline(() => Play(null, "call StudyEvent.ForgetWordPreviousPage"));
		Assert.False(Shown("SyncLoading"));
		// Page 2 held only alternative; neither the call past the last page nor the unanswered
		// call replaces it, and the sync spinner is gone.
		Assert.Equal(new[] { "2", "alternative" }, new[] { Text("CurrentPage"), StaticManager.words.Single().word });
		Play(null, "click alternative");
		// Showing page 2 also wrote its word into the local table.
		Assert.Equal("alternative", LocalForgetWords(2).Single());
		Assert.Equal("[ɔːl'tɜːnətɪv]", Text("Phonetics"));
		Assert.Equal("adj.可供选择的；n.选择；替代方案；", Text("Description"));
		// Escape closes the card, then going back reads page 1, which starts with annoy.
		Play(null, "key escape", "call StudyEvent.ForgetWordPreviousPage");
		Assert.Equal("annoy", StaticManager.words[0].word);

		// unmarked, it leaves the server's list
		Play("Begin", "call BeginEvent.BeginToStudy", "click 3", "click annoy", "call StudyEvent.StudyForgetWordMark");
		// Marking again unmarks the word, removing it locally and from user 2's server list.
		Assert.DoesNotContain("annoy", LocalForgetWords(1));
		Assert.DoesNotContain("annoy", server.Answer("/words/wordListService.jsp", new NameValueCollection { { "u", "2" }, { "pageCounts", "20" }, { "pageNumber", "1" } }));
	}

	[Fact]
	public void TheCet6ToolFillsPronAndGroups()
	{
		Play("CET6");
		dbAccess db = GameObject.Find("Empty").GetComponent<dbAccess>();
		// The CET6 scene stores pron with a backtick and sets groups, so group 1 then holds 20
		// words.
		Assert.Equal(new[] { "ə`send", "2" }, db.ReadTableElement("CET6.db", "CET6", "pron, groups", "word", "'ascend'"));
		Assert.Equal(20, db.ReadErrorDatabase("CET6.db", "CET6", "groups", "1").Count);
	}
}
