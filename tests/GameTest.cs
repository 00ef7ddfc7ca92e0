using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Each test gets its own persistentDataPath (its prefs and database copies) and the game's
// statics back at their start values.
public abstract class GameTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "cet-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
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

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}
}
