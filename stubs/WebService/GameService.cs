// Stand-in for the game's web service, which these machines cannot reach: an HTTP server on
// 127.0.0.1 that answers the four methods the app calls (getAppId, updateStatistics, dataSync,
// createTicket) with the XML replies the app reads. It keeps everything in memory and prints what
// it stores. A request whose hash does not match, whose token is not its app id's, or that lacks a
// field gets a Status other than ok and a Message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WebService
{
	public class GameService
	{
		const string Salt = "light";

		readonly HttpListener listener = new HttpListener();
		int lastAppId;

		/// <summary>Token of each registered app id.</summary>
		public readonly ConcurrentDictionary<int, string> Tokens = new ConcurrentDictionary<int, string>();
		/// <summary>The last statistics document of each app id.</summary>
		public readonly ConcurrentDictionary<int, XDocument> Statistics = new ConcurrentDictionary<int, XDocument>();
		/// <summary>The Google Play player each app id was synced under.</summary>
		public readonly ConcurrentDictionary<int, string> Players = new ConcurrentDictionary<int, string>();
		public readonly ConcurrentQueue<Dictionary<string, string>> Tickets = new ConcurrentQueue<Dictionary<string, string>>();

		public void Start(int port)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(Listen);
		}

		public void Stop()
		{
			listener.Close();
		}

		async Task Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }

				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				var fields = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split('=', 2))
					.ToDictionary(x => WebUtility.UrlDecode(x[0]), x => x.Length > 1 ? WebUtility.UrlDecode(x[1]) : "");
				var reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), fields);

				byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public XDocument Answer(string method, Dictionary<string, string> fields)
		{
			try
			{
				switch (method)
				{
					case "getAppId":
						Require(fields, "hash", "time", "os", "display", "version_info");
						CheckHash(fields, "");
						int appId = System.Threading.Interlocked.Increment(ref lastAppId);
						string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
						Tokens[appId] = token;
						Console.WriteLine("[service] app " + appId + " registered: " + fields["os"] + ", " + fields["display"] + ", " + fields["version_info"]);
						return Ok(new XElement("AppId", appId), new XElement("Token", token));
					case "updateStatistics":
						Require(fields, "hash", "time", "app_id", "token", "data");
						CheckHash(fields, fields["data"]);
						int statsId = CheckToken(fields);
						var document = XDocument.Parse(fields["data"]);
						Statistics[statsId] = document;
						Console.WriteLine("[service] app " + statsId + " statistics: " + string.Join(", ",
							document.Root.Elements().Select(x => x.Elements().Count() + " " + x.Name.LocalName.ToLowerInvariant())));
						return Ok();
					case "dataSync":
						Require(fields, "hash", "time", "app_id", "token", "google_id");
						CheckHash(fields, fields["google_id"]);
						int syncId = CheckToken(fields);
						string player = Encoding.UTF8.GetString(Convert.FromBase64String(fields["google_id"]));
						Players[syncId] = player;
						var levels = Players.Where(x => x.Value == player && Statistics.ContainsKey(x.Key))
							.SelectMany(x => Statistics[x.Key].Root.Element("Levels").Elements("Level"))
							.Select(x => ((int)x.Attribute("Pack"), (int)x.Attribute("Index"))).Distinct().OrderBy(x => x).ToList();
						Console.WriteLine("[service] app " + syncId + " synced as " + player + ": " + levels.Count + " completed levels");
						return Ok(new XElement("Levels", levels.Select(x => new XElement("Level", new XAttribute("Pack", x.Item1), new XAttribute("Index", x.Item2)))));
					case "createTicket":
						Require(fields, "app_id", "contacts", "content", "version_info");
						Tickets.Enqueue(fields);
						Console.WriteLine("[service] ticket from app " + fields["app_id"] + " (" + fields["version_info"] + "), contacts " + fields["contacts"] + ":\n" + fields["content"]);
						return Ok();
					default:
						throw new InvalidDataException("Unknown method " + method);
				}
			}
			catch (InvalidDataException ex)
			{
				Console.WriteLine("[service] " + method + " refused: " + ex.Message);
				return new XDocument(new XElement("Response", new XElement("Status", "error"), new XElement("Message", ex.Message)));
			}
		}

		static XDocument Ok(params XElement[] content)
		{
			return new XDocument(new XElement("Response", new XElement("Status", "ok"), content));
		}

		static void Require(Dictionary<string, string> fields, params string[] names)
		{
			var missing = names.Where(x => !fields.ContainsKey(x)).ToList();
			if (missing.Count > 0)
				throw new InvalidDataException("Missing fields: " + string.Join(", ", missing));
		}

		/// <summary>
		/// The app signs the data with its time: MD5 of the MD5 of data, time and salt, in hex.
		/// </summary>
		static void CheckHash(Dictionary<string, string> fields, string data)
		{
			if (fields["hash"] != Md5(Md5(data + fields["time"] + Salt)))
				throw new InvalidDataException("Wrong hash");
		}

		int CheckToken(Dictionary<string, string> fields)
		{
			if (!int.TryParse(fields["app_id"], out int appId) || !Tokens.TryGetValue(appId, out string token) || token != fields["token"])
				throw new InvalidDataException("Wrong token");
			return appId;
		}

		static string Md5(string text)
		{
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
		}
	}
}
