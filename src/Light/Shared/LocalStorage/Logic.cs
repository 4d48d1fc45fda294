/*
 * The player's saved progress in one SQLite database: a row per level played, a row per attempt
 * and per session, and the app's identity. DatabasePath may be pointed elsewhere before first use;
 * by default it is the LIGHT_DATA_DIR setting, else the user's local application data folder.
 */
using System;
using System.IO;
using System.Linq;
using SQLite;

namespace Light.Shared.LocalStorage
{
	public static class Logic
	{
		static SQLiteConnection connection;
		static string databasePath;

		public static string DatabasePath
		{
			get
			{
				if (databasePath == null)
				{
					string folder = Environment.GetEnvironmentVariable("LIGHT_DATA_DIR");
					if (string.IsNullOrEmpty(folder))
						folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LightHouse");
					databasePath = Path.Combine(folder, "light.db");
				}
				return databasePath;
			}
			set
			{
				connection?.Close();
				connection = null;
				databasePath = value;
			}
		}

		public static SQLiteConnection Connection
		{
			get
			{
				if (connection == null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(DatabasePath));
					connection = new SQLiteConnection(DatabasePath);
					connection.CreateTable<Level>();
					connection.CreateTable<Attempt>();
					connection.CreateTable<Session>();
					connection.CreateTable<Identity>();
				}
				return connection;
			}
		}

		/// <summary>
		/// The level's row, made on the first ask.
		/// </summary>
		public static Level GetLevel(int levelIndex, int packIndex)
		{
			var level = Connection.Table<Level>().FirstOrDefault(x => x.Index == levelIndex && x.PackIndex == packIndex);
			if (level == null)
			{
				level = new Level { Index = levelIndex, PackIndex = packIndex };
				Connection.Insert(level);
			}
			return level;
		}

		public static bool IsLevelCompleted(int levelIndex, int packIndex)
		{
			return Connection.Table<Level>().Any(x => x.Index == levelIndex && x.PackIndex == packIndex && x.Completed);
		}

		public static Attempt StartEmptyAttempt(int sessionId, int levelId)
		{
			var attempt = new Attempt { SessionId = sessionId, LevelId = levelId, Result = AttemptResult.Fail, Started = DateTime.UtcNow };
			Connection.Insert(attempt);
			return attempt;
		}

		/// <summary>
		/// The game left the front during the attempt: its seconds so far are kept.
		/// </summary>
		public static void SuspendAttempt(int attemptId, int seconds)
		{
			EndAttempt(attemptId, seconds, AttemptResult.Fail);
		}

		public static void RestartLevel(int attemptId, int seconds)
		{
			EndAttempt(attemptId, seconds, AttemptResult.Fail);
		}

		public static void LevelCompleted(int attemptId, int seconds)
		{
			var attempt = EndAttempt(attemptId, seconds, AttemptResult.Completed);
			if (attempt == null)
				return;
			var level = Connection.Find<Level>(attempt.LevelId);
			if (level != null && !level.Completed)
			{
				level.Completed = true;
				Connection.Update(level);
			}
		}

		static Attempt EndAttempt(int attemptId, int seconds, AttemptResult result)
		{
			var attempt = Connection.Find<Attempt>(attemptId);
			if (attempt == null)
				return null;
			attempt.Seconds = seconds;
			attempt.Result = result;
			Connection.Update(attempt);
			return attempt;
		}

		/// <summary>
		/// The share of the pack's levels that are completed, from 0 to 1.
		/// </summary>
		public static float GetPackCompleteness(Pack pack)
		{
			if (pack.LevelPaths.Count == 0)
				return 0;
			int completed = Connection.Table<Level>().Count(x => x.PackIndex == pack.Index && x.Completed && x.Index < pack.LevelPaths.Count);
			return (float)completed / pack.LevelPaths.Count;
		}

		public static int GetCompletedLevelsCount()
		{
			return Connection.Table<Level>().Count(x => x.Completed);
		}

		/// <summary>
		/// Marks the level completed; true when it was not before.
		/// </summary>
		public static bool MarkLevelCompleted(int levelIndex, int packIndex)
		{
			var level = GetLevel(levelIndex, packIndex);
			if (level.Completed)
				return false;
			level.Completed = true;
			Connection.Update(level);
			return true;
		}

		public static string GetIdentity(IdentityType type)
		{
			return Connection.Find<Identity>(type)?.Value;
		}

		public static void SetIdentity(IdentityType type, string value)
		{
			Connection.InsertOrReplace(new Identity { Type = type, Value = value });
		}
	}
}
