/*
 * Syncs the player's progress through the game's web service under the signed-in Google Play
 * Games player: sends this install's statistics, then marks completed every level that the
 * reply lists as completed.
 */
using System;
using System.Threading.Tasks;
using GooglePlay.Services.Helpers;
using Light.API;
using Light.DataServices;
using Storage = Light.Shared.LocalStorage.Logic;

namespace Light
{
	public static class DataSynchronization
	{
		public static async Task<SyncStatus> TrySync(GameHelper helper)
		{
			try
			{
				if (string.IsNullOrEmpty(helper.PlayerId))
					return SyncStatus.Error;

				var identity = await AppIdentification.GetIdentity();
				await Server.SendStatistics(identity, Statistics.BuildDocument());
				var reply = await Server.TrySync(identity, helper.PlayerId);

				bool changed = false;
				foreach (var level in reply.Root.Element("Levels").Elements("Level"))
					changed |= Storage.MarkLevelCompleted((int)level.Attribute("Index"), (int)level.Attribute("Pack"));
				return changed ? SyncStatus.Synced : SyncStatus.UpToDate;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Sync failed: " + ex.Message);
				return SyncStatus.Error;
			}
		}
	}
}
