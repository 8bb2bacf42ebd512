// Replacement for the SimpleSQL plug-in's database component, handed on to sqlite-net-pcl: it opens the game's
// database, a plain SQL script loaded into an in-memory SQLite database, and maps each row of a query to T by
// column name.
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
	public class SimpleSQLManager : MonoBehaviour
	{
		// The SQL script, found beside the program.
		public string databaseFile = "game.sql";

		SQLiteConnection connection;

		public List<T> Query<T>(string query) where T : new()
		{
			if (connection == null)
			{
				connection = new SQLiteConnection(":memory:");
				string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, databaseFile));
				if (SQLitePCL.raw.sqlite3_exec(connection.Handle, script) != SQLitePCL.raw.SQLITE_OK)
					throw new InvalidDataException(databaseFile + ": " + SQLitePCL.raw.sqlite3_errmsg(connection.Handle).utf8_to_string());
			}
			return connection.Query<T>(query);
		}

		public void Close()
		{
			if (connection != null) connection.Close();
			connection = null;
		}
	}
}
