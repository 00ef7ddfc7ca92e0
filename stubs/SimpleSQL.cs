// Stand-in for the SimpleSQL plug-in: a component naming its database file, whose Query runs
// through sqlite-net-pcl on that file's copy in persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}

	public class SimpleSQLManager : MonoBehaviour
	{
		public string databaseFile;

		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			// The copy is made from dataPath's assets/ first when missing, as dbAccess.OpenDB does.
			string path = Path.Combine(Application.persistentDataPath, databaseFile);
			if (!File.Exists(path))
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.Copy(Path.Combine(Application.dataPath, "assets", databaseFile), path);
			}
			using (SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(path))
			{
				return connection.Query<T>(sql, args);
			}
		}
	}
}
