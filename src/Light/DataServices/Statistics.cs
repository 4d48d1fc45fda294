/*
 * Play sessions and the statistics the game sends to its web service. A session row is made when
 * the game starts; it is suspended while the game window is not in front and resumed when it is.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Light.API;
using SQLite;
using Storage = Light.Shared.LocalStorage.Logic;

namespace Light.DataServices
{
	public static class Statistics
	{
		public static event Action SessionResumed;
		public static event Action SessionSuspended;

		static Session currentSession;
		static readonly Stopwatch sessionTime = new Stopwatch();

		public static Session CurrentSession
		{
			get
			{
				if (currentSession == null)
				{
					currentSession = new Session { Started = DateTime.UtcNow };
					Storage.Connection.Insert(currentSession);
					sessionTime.Start();
				}
				return currentSession;
			}
		}

		public static void Suspend()
		{
			sessionTime.Stop();
			CurrentSession.Seconds = (int)sessionTime.Elapsed.TotalSeconds;
			Storage.Connection.Update(CurrentSession);
			SessionSuspended?.Invoke();
		}

		public static void Resume()
		{
			sessionTime.Start();
			SessionResumed?.Invoke();
		}

		/// <summary>
		/// Sessions, attempts and completed levels from local storage.
		/// </summary>
		public static XDocument BuildDocument()
		{
			var db = Storage.Connection;
			return new XDocument(new XElement("Statistics",
				new XElement("Sessions", db.Table<Session>().ToList().Select(x => new XElement("Session",
					new XAttribute("Id", x.Id), new XAttribute("Started", x.Started), new XAttribute("Seconds", x.Seconds)))),
				new XElement("Attempts", db.Table<Attempt>().ToList().Select(x => new XElement("Attempt",
					new XAttribute("Id", x.Id), new XAttribute("SessionId", x.SessionId), new XAttribute("LevelId", x.LevelId),
					new XAttribute("Seconds", x.Seconds), new XAttribute("Result", x.Result)))),
				new XElement("Levels", db.Table<Level>().Where(x => x.Completed).ToList().Select(x => new XElement("Level",
					new XAttribute("Pack", x.PackIndex), new XAttribute("Index", x.Index))))));
		}

		/// <summary>
		/// Sends the statistics without waiting; a failure is dropped, and the game goes on.
		/// </summary>
		public static async void SendAndForget()
		{
			try
			{
				// Called as the game starts: this makes the session of the run.
				var session = CurrentSession;
				var identity = await AppIdentification.GetIdentity();
				await Server.SendStatistics(identity, BuildDocument());
			}
			catch (Exception ex)
			{
				Console.WriteLine("Statistics not sent: " + ex.Message);
			}
		}
	}
}
