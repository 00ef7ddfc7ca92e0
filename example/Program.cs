// The host program: dotnet run --project example [SCENE] [--uid N]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = "Begin";
		for (int i = 0; i < args.Length; i++)
		{
			// --uid N stands in for signing in
			if (args[i] == "--uid") StaticManager.uid = args[++i];
			else scene = args[i];
		}
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
		Application.persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cet-words");
		Directory.CreateDirectory(Application.persistentDataPath);
		// The game's web services: the stand-in server, in-process, unless WWW_REDIRECT points elsewhere.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_REDIRECT")))
		{
			WordServer server = new WordServer(Path.Combine(Application.dataPath, "assets"));
			Environment.SetEnvironmentVariable("WWW_REDIRECT", server.Start(WordServer.FreePort()));
		}
		Scenes.Register();

		Host host = new Host(Console.Out);
		host.Load(scene);
		Console.Write(host.Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				host.Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
