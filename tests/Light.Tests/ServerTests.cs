/*
 * Tests how the game talks to its web service: registering the install, sending statistics, and
 * what happens on a bad request or with no service at all. Each test that needs the service runs a
 * local GameService on a free loopback port and points Server.HOST at it. Server.HOST is shared by
 * all later requests in the process, so every test that sends anything sets it first.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Light.API;
using Light.API.Exceptions;
using Light.DataServices;
using WebService;
using Xunit;
using Storage = Light.Shared.LocalStorage.Logic;

namespace Light.Tests
{
	public class ServerTests
	{
		public static int FreePort()
		{
			// Port 0 makes the system pick a free port, which is read back before the listener
			// closes.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// The web service stand-in, started for the test, with the game pointed at it.
		/// </summary>
		public static GameService StartService()
		{
			int port = FreePort();
			var service = new GameService();
			service.Start(port);
			// Server.HOST is static, so every later request in the process goes to this port.
			Server.HOST = "http://127.0.0.1:" + port + "/";
			return service;
		}

		[Fact]
		public void StartRegistersTheInstallOnceAndSendsItsStatistics()
		{
			GameFixture.FreshStorage();
			var service = StartService();
			try
			{
				// Sending runs on another thread, so the test waits until the service holds
				// statistics for app id 1.
				Task.Run(() => Statistics.SendAndForget());
				GameFixture.WaitFor(() => service.Statistics.ContainsKey(1));
				Assert.Equal(1, AppIdentification.GetAppId());

				var level = Storage.GetLevel(1, 0);
				// Stores one completed attempt for level 1 of pack 0 so that the second send
				// carries it.
				Storage.LevelCompleted(Storage.StartEmptyAttempt(Statistics.CurrentSession.Id, level.Id).Id, 30);
				service.Statistics.Clear();
				Task.Run(() => Statistics.SendAndForget());
				GameFixture.WaitFor(() => service.Statistics.ContainsKey(1));

				// A single token shows the install was registered only once across both sends.
				Assert.Single(service.Tokens);
				var stored = service.Statistics[1].Root;
				Assert.Single(stored.Element("Attempts").Elements());
				var completed = Assert.Single(stored.Element("Levels").Elements());
				Assert.Equal("0", (string)completed.Attribute("Pack"));
				Assert.Equal("1", (string)completed.Attribute("Index"));
			}
			finally
			{
				service.Stop();
			}
		}

		[Fact]
		public async Task WithoutTheServiceNothingIsSentAndNothingFails()
		{
			GameFixture.FreshStorage();
			// Nothing listens on this freshly picked port, so every request fails to connect.
			Server.HOST = "http://127.0.0.1:" + FreePort() + "/";

			// Sending without a service must return without throwing.
			Statistics.SendAndForget();
			var error = await Assert.ThrowsAsync<Exception>(() => Server.LoadAppId("os", "1x1", "v"));
			Assert.IsAssignableFrom<System.Net.Http.HttpRequestException>(error.InnerException);
			// The failed registration leaves the app id at 0.
			Assert.Equal(0, AppIdentification.GetAppId());
		}

		[Fact]
		public async Task ServiceErrorRaisesBadRequestWithItsMessage()
		{
			var service = StartService();
			try
			{
				var identity = await Server.LoadAppId("os", "1x1", "v");
				var wrongToken = new AppIdentity { AppId = identity.AppId, Token = "other" };

				// A token that does not match the registered one makes the service reject the
				// request, and its message becomes the exception's message.
				var error = await Assert.ThrowsAsync<BadRequestException>(() => Server.SendStatistics(wrongToken, new XDocument(new XElement("Statistics"))));
				Assert.Equal("Wrong token", error.Message);
				Assert.True(await Server.SendStatistics(identity, new XDocument(new XElement("Statistics"))));
			}
			finally
			{
				service.Stop();
			}
		}
	}
}
