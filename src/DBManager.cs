/*
 * Keeps worksheet star scores in a SQLite table keyed by notebook and sheet, in scores.db under
 * persistent data. The path is fixed when the constructor runs, so Application.persistentDataPath
 * must be set before a DBManager is built. Each call opens and closes its own connection.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Star scores of the worksheets, kept in scores.db in persistent data.
/// </summary>
public class DBManager {
	private string connectionString;

	public DBManager () {
		connectionString = "Data Source=" + Path.Combine (Application.persistentDataPath, "scores.db");
		// The composite primary key means a later INSERT OR REPLACE for the same notebook and
		// sheet overwrites the earlier stars.
		execute ("CREATE TABLE IF NOT EXISTS scores (notebook TEXT NOT NULL, sheet TEXT NOT NULL, stars INTEGER NOT NULL, PRIMARY KEY (notebook, sheet))");
	}

	/// <summary>
	/// The stored score of a sheet; a sheet with no row has 0 stars.
	/// </summary>
	public Score getScore (string notebook, string sheet) {
		using (var connection = new SqliteConnection (connectionString)) {
			connection.Open ();
			SqliteCommand command = connection.CreateCommand ();
			command.CommandText = "SELECT stars FROM scores WHERE notebook = $notebook AND sheet = $sheet";
			command.Parameters.AddWithValue ("$notebook", notebook);
			command.Parameters.AddWithValue ("$sheet", sheet);
			// ExecuteScalar gives null when no row matches, which becomes 0 stars below; a stored
			// 3 becomes 3.
			object stars = command.ExecuteScalar ();
			Score score = new Score ();
			score.Stars = stars == null ? 0 : Convert.ToInt32 (stars);
			return score;
		}
	}

	/// <summary>
	/// Empties the whole table, for every notebook and sheet.
	/// </summary>
	public void deleteRecordsUser () {
		execute ("DELETE FROM scores");
	}

	private void execute (string sql) {
		using (var connection = new SqliteConnection (connectionString)) {
			connection.Open ();
			SqliteCommand command = connection.CreateCommand ();
			command.CommandText = sql;
			command.ExecuteNonQuery ();
		}
	}

	public class Score {
		public int Stars { get; set; }
	}
}
