/*
 * Checks StaticManager's definition parsing and answer-list building, all of which work on shared
 * static fields. Each test seeds the word list through the Words helper and clears any list it
 * counts before the call.
 */
using System.Collections.Generic;
using Xunit;

// The game keeps its state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StaticManagerTests
{
	static void Words(params string[] defs)
	{
		// Replaces the list so only these entries, named w0, w1 and so on in argument order, are
		// seen.
		StaticManager.words = new List<Words>();
		for (int i = 0; i < defs.Length; i++) StaticManager.words.Add(new Words { word = "w" + i, def = defs[i] });
	}

	[Fact]
	public void CutOutDefSplitsPartsAndMeanings()
	{
		// The first meaning of a part gets a space after its label, while later ones do not.
		Assert.Equal(new[] { "v. 放弃", "v.抛弃", "n. 放任", "n.放纵" }, StaticManager.CutOutDef("v.+放弃；抛弃；@n.+放任；放纵；@"));
		// text after the last '；' of a part is dropped; no '@' makes the whole text one part
		Assert.Equal(new[] { "adj. 业余的" }, StaticManager.CutOutDef("adj.+业余的；余下"));
		// A part with no '；' yields no meanings.
		Assert.Empty(StaticManager.CutOutDef("n.+无分号@"));
	}

	[Fact]
	public void GetCorrectExplainPicksAMeaningOfEachCurrentWord()
	{
		Words("n.+苹果；@", "v.+跑；奔跑；@");
		StaticManager.GameCurrentWord = "w0";
		StaticManager.ExerciseCurrentWord = "w1";
		StaticManager.GetCorrectExplain();
		Assert.Equal("n. 苹果", StaticManager.GameCorrectExplain);
		// w1 has two meanings, so either one may be picked.
		Assert.Contains(StaticManager.ExerciseCorrectExplain, new[] { "v. 跑", "v.奔跑" });
	}

	[Fact]
	public void CorrectExplainProbabilityFillsBothListsWithTenChoices()
	{
		Words("n.+苹果；@", "v.+跑；@");
		StaticManager.GameCorrectExplain = "n. 苹果";
		StaticManager.explain.Clear();
		StaticManager.explain_2.Clear();
		StaticManager.CorrectExplainProbability();
		foreach (List<string> list in new[] { StaticManager.explain, StaticManager.explain_2 })
		{
			Assert.Equal(10, list.Count);
			// Six word meanings fill indexes 0 to 5, three blanks fill 6 to 8, and the correct
			// meaning comes last.
			Assert.Equal(3, list.FindAll(s => s == "").Count);
			Assert.Equal("n. 苹果", list[9]);
			Assert.All(list.GetRange(0, 6), s => Assert.Contains(s, new[] { "n. 苹果", "v. 跑" }));
		}
	}

	[Fact]
	public void ExerciseListAssignPutsTheRightMeaningFirstThenSix()
	{
		Words("n.+苹果；@", "v.+跑；@");
		StaticManager.ExerciseCorrectExplain = "v. 跑";
		StaticManager.exercise.Clear();
		StaticManager.ExerciseListAssign();
		Assert.Equal(7, StaticManager.exercise.Count);
		Assert.Equal("v. 跑", StaticManager.exercise[0]);
		Assert.All(StaticManager.exercise, s => Assert.Contains(s, new[] { "n. 苹果", "v. 跑" }));
	}
}
