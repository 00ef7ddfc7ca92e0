using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Each test gets its own persistentDataPath (its prefs and database copies) and the game's
// statics back at their start values.
public abstract class GameTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "cet-test-" + Guid.NewGuid().ToString("N"));
	protected readonly Host host = new Host(TextWriter.Null);

	protected static readonly WordServer server = new WordServer(Path.Combine(AppContext.BaseDirectory, "assets"));

	static GameTest()
	{
		Scenes.Register();
		Environment.SetEnvironmentVariable("WWW_REDIRECT", server.Start(WordServer.FreePort()));
	}

	protected GameTest()
	{
		Engine.quit = false;
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
		Application.persistentDataPath = dir;
		Directory.CreateDirectory(dir);
		StaticManager.uid = string.Empty;
		StaticManager.overPass = "1";
		StaticManager.Level = 1;
		StaticManager.GameMode = string.Empty;
		StaticManager.studyToGame = false;
		StaticManager.words = new List<Words>();
		Time.timeScale = 1;
	}

	// Loads the scene, then runs the example's commands, a frame after each.
	protected void Play(string scene, params string[] commands)
	{
		if (scene != null) host.Load(scene);
		foreach (string command in commands) host.Do(command);
	}

	// Runs the steps with the game's servers out of reach.
	protected static void Offline(Action steps)
	{
		string server = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://127.0.0.1:" + WordServer.FreePort());
		try { steps(); } finally { Environment.SetEnvironmentVariable("WWW_REDIRECT", server); }
	}

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	protected static string SpriteName(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	// The labels of an object's children, in order.
	protected static string[] ChildTexts(string parent) { return GameObject.Find(parent).transform.Cast<Transform>().Select(c => c.GetComponent<UILabel>().text).ToArray(); }
	// Whether each level button shows its lock, from level 1.
	protected static bool[] Locks() { return GameObject.Find("LevelButtons").transform.Cast<Transform>().Select(b => b.FindChild("LockSprite").gameObject.activeSelf).ToArray(); }
	protected static int Count(string name) { return Engine.AllObjects().Count(g => g.name == name && g.activeInHierarchy); }

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}
}
