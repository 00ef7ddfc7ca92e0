/*
 * Exercises the dbAccess component's SQLite helpers, and two SimpleSQL-driven readers, against the
 * CET4.db copy that each test gets in its own persistentDataPath. Tests reach dbAccess through the
 * db property, so all calls in one test share one component on the Empty object. Covered are
 * reading word groups by column position, paging and deleting ForgetWord rows, quoted and bound
 * element reads and updates, the ITEM row, the previous-study row of the chosen book, and raw
 * table calls on an open connection. Counts and values asserted come from the database file
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;
using Xunit;

public class DatabaseTests : GameTest
{
	readonly GameObject empty = new GameObject("Empty");
	/// <summary>
	/// The first access adds the component and later accesses find it, so inserts made in one
	/// statement are visible to reads in the next.
	/// </summary>
	dbAccess db { get { return empty.GetComponent<dbAccess>() ?? empty.AddComponent<dbAccess>(); } }

	[Fact]
	public void AGroupsWordsAreReadByColumnPosition()
	{
		// Group "2" holds exactly 20 words; the field checks below catch any column landing in the
		// wrong Words member.
		List<Words> words = db.AndroidReadDatabase("CET4.db", "CET4", "groups", "2");
		Assert.Equal(20, words.Count);
		Words address = words.Single(w => w.word == "address");
		Assert.Equal(2, address.groups);
		Assert.Equal("ə'dres", address.pron1);
		Assert.Equal("'ædrɛs", address.pron2);
		Assert.Equal("n.+地址；演说；@v.+演讲；处理；@", address.def);
		Assert.Equal("http://words.example/audio/us/address.mp3", address.audio2);
		// ReadErrorDatabase must return the same words, in the same order, as AndroidReadDatabase
		// for the same group.
		Assert.Equal(words.Select(w => w.word), db.ReadErrorDatabase("CET4.db", "CET4", "groups", "2").Select(w => w.word));
	}

	[Fact]
	public void ForgetWordsAreInsertedReadByPagesOfTwentyAndDeleted()
	{
		// 21 inserts make a full first page of 20 and a second page holding only word20.
		for (int i = 0; i < 21; i++)
		{
			db.InsertForgetWord("ForgetWord", "word" + i, "ə'b", "n.+词；@", "a1", "b'c", "a2", 0, 1, 5);
		}
		Assert.Equal(20, db.AndroidForgetWordRead("CET4.db", "ForgetWord", 1).Count);
		Words last = db.AndroidForgetWordRead("CET4.db", "ForgetWord", 2).Single();
		// Apostrophes come back as backticks, and remember reads 2 and errorcount 0, so these two
		// fields are not simply the last arguments passed on insert.
		Assert.Equal(new object[] { "word20", "ə`b", "b`c", 2, 0 }, new object[] { last.word, last.pron1, last.pron2, last.remember, last.errorcount });
		// Page 2 held only word20, so deleting it by word empties that page; DeleteTableData then
		// clears the table, leaving page 1 empty too.
		db.DeleteDataRow("CET4.db", "ForgetWord", "word20");
		Assert.Empty(db.AndroidForgetWordRead("CET4.db", "ForgetWord", 2));
		db.DeleteTableData("CET4.db", "ForgetWord");
		Assert.Empty(db.AndroidForgetWordRead("CET4.db", "ForgetWord", 1));
	}

	[Fact]
	public void ElementsAreReadAndUpdatedQuotedOrBound()
	{
		Assert.Equal(60, db.ReadFieldElement("CET4.db", "CET4", "word").Count);
		// The where value is passed already quoted, and one string comes back per listed column,
		// here def then groups.
		Assert.Equal(new[] { "v.+申请；应用；@", "3" }, db.ReadTableElement("CET4.db", "CET4", "def, groups", "word", "'apply'"));
		// This update takes an unquoted value and key, and the stored text has its apostrophe
		// turned into a backtick, as the next read shows.
		db.UpdateTableElement("CET4.db", "CET4", "def", "it's", "word", "apply");
		Assert.Equal("it`s", db.ReadErrorCountElement("CET4.db", "CET4", "def", "word", "apply")[0]);
		// The value is an SQL expression, not a literal, so from a count of 0 it stores 2.
		db.UpdateErrorElement("CET4.db", "CET4", "errorcount", "errorcount + 2", "word", "apply");
		Assert.Equal("2", db.ReadErrorCountElement("CET4.db", "CET4", "errorcount", "word", "apply")[0]);
		// no row: the values stay null
		Assert.Null(db.ReadTableElement("CET4.db", "CET4", "def", "word", "'none'")[0]);
	}

	[Fact]
	public void ItemDataIsReadAndUpdated()
	{
		// The row comes back as its seven columns in table order; the update replaces the four
		// values after the level key and keeps the last two columns.
		Assert.Equal(new[] { "2", "3", "3", "3", "3", "0", "lock" }, db.ReadItemData("CET4.db", "ITEM", "2"));
		db.UpdateItemDatabase("ITEM", "2", "1", "0", "2", "4");
		Assert.Equal(new[] { "2", "1", "0", "2", "4", "0", "lock" }, db.ReadItemData("CET4.db", "ITEM", "2"));
	}

	[Fact]
	public void ThePreviousStudyDateIsReadAndUpdatedInTheChosenBook()
	{
		// The date is written to the database named by the vocabulary_book pref, so switching back
		// to CET4 reads that book's own unchanged row.
		PlayerPrefs.SetString("vocabulary_book", "CET6");
		db.UpdatePreTime("2026", "12", "18");
		Assert.Equal(new[] { "previous", "2026", "12", "18" }, db.ReadPreSystemTimeData());
		PlayerPrefs.SetString("vocabulary_book", "CET4");
		Assert.Equal(new[] { "previous", "2014", "9", "1" }, db.ReadPreSystemTimeData());
	}

	[Fact]
	public void TheRememberFlagIsSetInTheBooksTable()
	{
		// The table is named without ".db"; the flag is seen again through a group 3 read of the
		// same book.
		db.UpdateDatabaseDb("CET4", "annoy", 1);
		Assert.Equal(1, db.AndroidReadDatabase("CET4.db", "CET4", "groups", "3").Single(w => w.word == "annoy").remember);
	}

	[Fact]
	public void TableCallsWorkOnAnOpenConnection()
	{
		// These calls use the connection opened here instead of taking a file name, so OpenDB must
		// come first and CloseDB last.
		db.OpenDB("CET4.db");
		Assert.True(db.CreateTable("Note", new[] { "id", "text" }, new[] { "INTEGER", "TEXT" }));
		// A second CreateTable for an existing table returns false.
		Assert.False(db.CreateTable("Note", new[] { "id" }, new[] { "INTEGER" }));
		Assert.Equal(1, db.InsertIntoSingle("Note", "id", "1"));
		// Values are placed into SQL as written, so text needs its own quotes.
		Assert.Equal(1, db.InsertIntoSpecific("Note", new[] { "id", "text" }, new[] { "2", "'b'" }));
		Assert.Equal(1, db.InsertInto("Note", new[] { "3", "'c'" }));
		// An insert into a missing table reports 0 rows instead of throwing.
		Assert.Equal(0, db.InsertInto("Missing", new[] { "1" }));
		// Each row is a string[] of the selected columns; "id > 1" keeps rows 2 and 3 in insert
		// order.
		ArrayList rows = db.SingleSelectWhere("Note", "id, text", "id", ">", "1");
		Assert.Equal(new[] { "2", "b" }, (string[])rows[0]);
		Assert.Equal(new[] { "3", "c" }, (string[])rows[1]);
		// The reader is handed back live, so Read must be called before GetInt32.
		IDataReader reader = db.BasicQuery("SELECT count(*) FROM Note");
		reader.Read();
		Assert.Equal(3, reader.GetInt32(0));
		db.CloseDB();
	}

	[Fact]
	public void SimpleSqlReadsTheLevelsItemsAndAForgetWordPage()
	{
		SimpleSQL.SimpleSQLManager manager = empty.AddComponent<SimpleSQL.SimpleSQLManager>();
		manager.databaseFile = "CET4.db";
		GameEvent game = empty.AddComponent<GameEvent>();
		game.dbManager = manager;
		// ReadItemData reads the ITEM row for StaticManager.Level, so level 3 picks its row.
		StaticManager.Level = 3;
		ITEM item = game.ReadItemData().Single();
		Assert.Equal(new object[] { 3, 3, 3, "lock" }, new object[] { item.level, item.health, item.motionless, item.levellock });

		// 22 rows fill page 1 and leave word20 and word21 for page 2, which ForgetWordIphone(2)
		// puts into StaticManager.words.
		for (int i = 0; i < 22; i++)
		{
			db.InsertForgetWord("ForgetWord", "word" + i, "p1", "n.+词；@", "a1", "p2", "a2", 0, 0, 0);
		}
		StudyEvent study = empty.AddComponent<StudyEvent>();
		study.dbManager = manager;
		study.ForgetWordIphone(2);
		Assert.Equal(new[] { "word20", "word21" }, StaticManager.words.Select(w => w.word));
		Assert.Equal(new[] { "p1", "n.+词；@", "a1", "p2", "a2" }, new[] { StaticManager.words[0].pron1, StaticManager.words[0].def, StaticManager.words[0].audio1, StaticManager.words[0].pron2, StaticManager.words[0].audio2 });
	}
}
