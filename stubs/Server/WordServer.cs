// Stand-in for the game's web servers (word.quabetix.com, words.example) and the dictionary
// service (dict-co.iciba.com): a small HTTP server on 127.0.0.1 that answers by path, whatever
// the host, computing each answer from users.tsv, sentences.tsv and the game's word databases
// (read-only). Scores, points, passed levels and word lists are kept in memory.
// Alone: dotnet run --project stubs/Server -- PORT DATA_FOLDER
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;

public class WordServer
{
	class User
	{
		public string uid, username;
		public long score, points;
		public int passLevel;
		public List<string> words = new List<string>();
	}

	readonly List<User> users = new List<User>();
	readonly List<string[]> sentences;
	readonly string dataFolder;
	HttpListener listener;

	// dataFolder holds CET4.db and CET6.db.
	public WordServer(string dataFolder)
	{
		this.dataFolder = dataFolder;
		foreach (string[] row in Rows("users.tsv"))
		{
			users.Add(new User { uid = row[0], username = row[1], score = long.Parse(row[2]) });
		}
		sentences = Rows("sentences.tsv");
	}

	static List<string[]> Rows(string file)
	{
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)).Where(l => l != "").Select(l => l.Split('\t')).ToList();
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// Starts serving on 127.0.0.1:port and gives the base URL.
	public string Start(int port)
	{
		string url = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		return url.TrimEnd('/');
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			Console.Error.WriteLine("server: " + context.Request.Url.PathAndQuery);
			byte[] body;
			try
			{
				lock (users) body = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath, context.Request.QueryString));
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 500;
				body = Encoding.UTF8.GetBytes(e.Message);
			}
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public string Answer(string path, NameValueCollection q)
	{
		switch (path)
		{
			case "/words/cet4w/getSort.jsp": return Sort(q["uid"]);
			case "/words/cet4w/checkSuccess.jsp": return CheckSuccess(Find(q["uid"]), q);
			case "/words/cet4w/loginOverTime.jsp": return AddPoints(Find(q["uid"]), q["amount"]);
			case "/words/updateWord.jsp": return UpdateWord(Find(q["userId"]), q["mod"], q["word"]);
			case "/words/wordListService.jsp": return WordList(Find(q["u"]), int.Parse(q["pageCounts"]), int.Parse(q["pageNumber"]));
			case "/api/dictionary.php": return Dictionary(q["w"]);
			case "/words/apiWord.jsp": return ApiWord(q["q"]);
			default: return "";	// the sound files: a blank placeholder
		}
	}

	User Find(string uid)
	{
		return users.FirstOrDefault(u => u.uid == uid);
	}

	static string Result(bool ok)
	{
		return JsonSerializer.Serialize(new { result = ok ? "1" : "0" });
	}

	// {"sort": the user's place by score (0 for none), "data": the best ten}
	string Sort(string uid)
	{
		List<User> ranked = users.OrderByDescending(u => u.score).ToList();
		return JsonSerializer.Serialize(new
		{
			sort = ranked.FindIndex(u => u.uid == uid) + 1,
			data = ranked.Take(10).Select(u => new { username = u.username, score = u.score })
		});
	}

	static string CheckSuccess(User user, NameValueCollection q)
	{
		if (user == null) return Result(false);
		user.score += long.Parse(q["score"]);
		user.passLevel = Math.Max(user.passLevel, int.Parse(q["nextcheckid"]));
		return Result(true);
	}

	static string AddPoints(User user, string amount)
	{
		if (user == null) return Result(false);
		user.points += long.Parse(amount);
		return Result(true);
	}

	static string UpdateWord(User user, string mode, string word)
	{
		bool ok = user != null && (mode == "insert" || mode == "delete");
		if (ok)
		{
			user.words.Remove(word);
			if (mode == "insert") user.words.Add(word);
		}
		return new XElement("response", new XElement("result", ok ? "1" : "0")).ToString();
	}

	static string WordList(User user, int pageCounts, int pageNumber)
	{
		List<string> words = user == null ? new List<string>() : user.words;
		return new XElement("response",
			new XElement("totalPage", (words.Count + pageCounts - 1) / pageCounts),
			words.Skip(pageCounts * (pageNumber - 1)).Take(pageCounts).Select(w => new XElement("row", new XElement("Word", w)))).ToString();
	}

	// The word's row in CET4.db or CET6.db: pron1, audio1, pron2, audio2, def; null when unknown.
	string[] Lookup(string word)
	{
		foreach (string book in new[] { "CET4", "CET6" })
		{
			using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(dataFolder, book + ".db") + ";Mode=ReadOnly;Pooling=False"))
			{
				db.Open();
				SqliteCommand command = db.CreateCommand();
				command.CommandText = "SELECT pron1, audio1, pron2, audio2, def FROM " + book + " WHERE word = $word";
				command.Parameters.AddWithValue("$word", word ?? "");
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					if (reader.Read()) return Enumerable.Range(0, 5).Select(reader.GetString).ToArray();
				}
			}
		}
		return null;
	}

	// UK and US <ps> and <pron>, and a <pos> and an <acceptation> for each part of speech.
	string Dictionary(string word)
	{
		XElement dict = new XElement("dict");
		string[] row = Lookup(word);
		if (row != null)
		{
			dict.Add(new XElement("key", word),
				new XElement("ps", row[0]), new XElement("pron", row[1]),
				new XElement("ps", row[2]), new XElement("pron", row[3]));
			foreach (string part in row[4].Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int plus = part.IndexOf('+');
				dict.Add(new XElement("pos", part.Substring(0, plus)), new XElement("acceptation", part.Substring(plus + 1)));
			}
		}
		return dict.ToString();
	}

	// The word's phonetics and its sentences, the word marked <em> in each.
	string ApiWord(string word)
	{
		XElement data = new XElement("data");
		string[] row = Lookup(word);
		if (row != null)
		{
			data.Add(new XElement("pron", row[0]));
			foreach (string[] s in sentences.Where(s => s[0] == word))
			{
				string orig = new Regex("\\b" + Regex.Escape(word) + "\\b", RegexOptions.IgnoreCase).Replace(s[1], m => "<em>" + m.Value + "</em>", 1);
				data.Add(new XElement("sent", new XElement("orig", orig), new XElement("trans", s[2])));
			}
		}
		return data.ToString();
	}

	public static void Main(string[] args)
	{
		WordServer server = new WordServer(args[1]);
		Console.WriteLine("listening on " + server.Start(int.Parse(args[0])));
		Thread.Sleep(Timeout.Infinite);
	}
}
