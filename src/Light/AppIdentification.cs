/*
 * The app's identity at the game's web service: obtained once through Server.LoadAppId and kept
 * in local storage.
 */
using System;
using System.Threading.Tasks;
using Light.API;
using Light.Shared.LocalStorage;
using VelraRio;

namespace Light
{
	public static class AppIdentification
	{
		/// <summary>
		/// The stored app id, or 0 while the install is not registered.
		/// </summary>
		public static int GetAppId()
		{
			string id = Shared.LocalStorage.Logic.GetIdentity(IdentityType.AppId);
			return id == null ? 0 : int.Parse(id);
		}

		static readonly object sync = new object();
		static Task<AppIdentity> loading;

		/// <summary>
		/// The stored identity, or a new one from the web service, which is then stored. Callers
		/// that ask while it is on its way share the one request.
		/// </summary>
		public static Task<AppIdentity> GetIdentity()
		{
			lock (sync)
			{
				if (loading == null || loading.IsCompleted)
					loading = Load();
				return loading;
			}
		}

		static async Task<AppIdentity> Load()
		{
			string token = Shared.LocalStorage.Logic.GetIdentity(IdentityType.Token);
			if (token != null)
				return new AppIdentity { AppId = GetAppId(), Token = token };

			var identity = await Server.LoadAppId(Environment.OSVersion.ToString(), Window.Width + "x" + Window.Height, Strings.PLATFORM + ", " + Strings.APP_VERSION);
			Shared.LocalStorage.Logic.SetIdentity(IdentityType.AppId, identity.AppId.ToString());
			Shared.LocalStorage.Logic.SetIdentity(IdentityType.Token, identity.Token);
			return identity;
		}
	}
}
