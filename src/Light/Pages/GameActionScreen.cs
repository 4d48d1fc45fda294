/*
 * Runs one level with pause and restart buttons, a Level that raises Loaded and Completed, and at
 * most one interrupt panel at a time (notice, pause or level completed), whose actions all go
 * through InterruptPanel_OnAction. A stopwatch times each attempt: it restarts when a level loads,
 * stops on pause, suspend and completion, and its elapsed seconds are stored through
 * LocalStorage.Logic. Load(pack, level) records the indices and builds the level file path. While
 * a panel exists it receives updates in place of the buttons. The level stops updating only while
 * paused, which only the pause button sets.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Shared;
using LocalStorage = Light.Shared.LocalStorage;
using Light.Controls;
using Light.DataServices;

using Xml = System.Xml.Linq;

namespace Light.Pages
{
	public class GameActionScreen : GameScreen
	{
		#region Level

		Level level;

		#endregion

		//========

		#region Logic

		InterruptPanel interruptPanel;

		public bool IsPaused { get { return paused; } }
		bool paused;

		Button restart;
		Button pause;

		/// <summary>
		/// Stays true until Level_Loaded reads the stored completion; it decides whether finishing
		/// a pack's last level shows PackCompletedPage or moves straight on to the next pack.
		/// </summary>
		bool IsLevelWasNotCompletedEarly = true;

		Stopwatch swatch = new Stopwatch(); 
		int AttemptId { get; set;}
		int LevelIndex { get; set;}
		int PackIndex { get; set;}
		#endregion

		public GameActionScreen()
		{
			BackgroundMusicController.Initialize();
		}

		public override void OnInitialized ()
		{
			base.OnInitialized ();

			pause = new Button(Animations.PauseButton){ Width = 74 };
			restart = new Button(Animations.RestartButton){ Width = 74 };
			restart.Camera = pause.Camera = Camera2d.DefaultCamera;
			// All four scale values come from pause.ScaleY times the initial zoom, through one
			// chained assignment.
			pause.ScaleX = restart.ScaleX = pause.ScaleY = restart.ScaleY = pause.ScaleY * CameraProperties.InitialZoom;

			level = new Level();
			level.Loaded += Level_Loaded;
			level.Completed += Level_Completed;

			pause.Click += Pause_Click;
			restart.Click += Restart_Click;

			UpdateButtonsPositions ();

			Statistics.SessionResumed += Statistics_SessionResumed;
			Statistics.SessionSuspended += Statistics_SessionSuspended;

			Camera.Origin2 = Window.Center;
			pause.Update ();
			restart.Update ();
		}

		protected override void Window_WindowsSizeChanged (Rectangle bounds)
		{
			base.Window_WindowsSizeChanged (bounds);

			Camera.Origin2 = Window.Center;
			UpdateButtonsPositions ();
		}

		void UpdateButtonsPositions ()
		{
			// Pause sits at the right edge, and restart sits one button width to its left.
			pause.Position.X = Window.Width - pause.Width;
			restart.Position.X = pause.Position.X - pause.Width;
		}

		void Statistics_SessionSuspended ()
		{
			swatch.Stop ();
			// The int cast truncates the seconds, so 12.9 seconds is stored as 12.
			LocalStorage.Logic.SuspendAttempt (AttemptId, (int)swatch.Elapsed.TotalSeconds);
		}

		void Statistics_SessionResumed ()
		{
			// The clock stays stopped if the game was paused before the session was suspended.
			if (!paused) {
				swatch.Start ();
			}
		}

		void Restart_Click(object sender, InputEventArgs eventArgs)
		{
			// Uses the panel's Restart path, so the attempt is recorded the same way.
			InterruptPanel_OnAction (null,InterruptPanelAction.Restart);
		}

		public void Pause_Click(object sender, InputEventArgs eventArgs)
		{
			swatch.Stop();
			paused = true;

			// Replaces any panel already shown; paused stays true until an action clears it.
			interruptPanel = new PausePanel ();
			interruptPanel.OnAction += InterruptPanel_OnAction;
		}

		void Level_Loaded (Level sender)
		{
			if (sender.NoticeData != null) {
				interruptPanel = new NoticeView() { Text = sender.NoticeData.Localized };
				interruptPanel.OnAction += InterruptPanel_OnAction;
			}

			// Reads LevelIndex and PackIndex, which Load sets before calling level.Load.
			var level = LocalStorage.Logic.GetLevel (LevelIndex, PackIndex);
			IsLevelWasNotCompletedEarly = !level.Completed;

			// Stop followed by Restart resets the clock to zero for the new attempt.
			swatch.Stop ();
			var attempt = LocalStorage.Logic.StartEmptyAttempt (Statistics.CurrentSession.Id, level.Id);
			AttemptId = attempt.Id;
			swatch.Restart ();
		}

		void Level_Completed (Level sender)
		{
			swatch.Stop ();
			LocalStorage.Logic.LevelCompleted (AttemptId, (int)swatch.Elapsed.TotalSeconds);

			interruptPanel = new LevelCompletedPanel (LevelIndex, PackIndex);
			interruptPanel.OnAction += InterruptPanel_OnAction;

			// The sync runs on a thread-pool task, and its result is not observed.
			Task.Run (async() => {
				return await GameActivity.TrySync ();
			});
		}

		void InterruptPanel_OnAction (object sender, InterruptPanelAction action)
		{
			// Every action first drops the panel and unpauses.
			interruptPanel = null;
			paused = false;

			switch (action) {
				case InterruptPanelAction.Menu:
					level.world.Dispose();
					var destination2 = ScreenManager.Navigate (typeof(LevelsPage)) as LevelsPage;
					destination2.PackIndex = PackIndex;
					break;
				case InterruptPanelAction.Next:
					LevelIndex++;
					// Example: in a pack of 10 levels, Next after index 9 makes LevelIndex 10, and
					// 10 <= 10 selects the end-of-pack handling.
					if (LevelStructure.Packs [PackIndex].LevelPaths.Count <= LevelIndex) {
						if (IsNextPackPaid() && ! InAppPurchase.IsPaidLevelsWasBought){
							ScreenManager.Navigate (typeof(FreePacksCompletedPage));
							break;
						}
						// On a first completion, PackCompletedPage is shown and its Continue calls
						// StartNextPack; on a replay, the next pack starts here.
						if (IsLevelWasNotCompletedEarly) {
							var destination = ScreenManager.Navigate (typeof(PackCompletedPage)) as PackCompletedPage;
							destination.Pack = PackIndex;
						} else {
							StartNextPack();
							break;
						}
					} else {
						Load (PackIndex, LevelIndex);
					}
					break;
				case InterruptPanelAction.Restart:
					// The current attempt is recorded with its elapsed time before reloading; a
					// fresh attempt begins when the reloaded level raises Loaded.
					LocalStorage.Logic.RestartLevel(AttemptId, (int)swatch.Elapsed.TotalSeconds);
					Load (PackIndex, LevelIndex);
					break;
				case InterruptPanelAction.Resume:
					// Start resumes the stopwatch without resetting it, so the paused time is
					// excluded.
					swatch.Start();
					break;
			}
		}

		public void StartNextPack(){
			// When no pack follows, this falls back to the Menu action.
			if (LevelStructure.Packs.Count <= PackIndex + 1) {
				InterruptPanel_OnAction (null, InterruptPanelAction.Menu);
				return;
			}

			PackIndex++;
			LevelIndex = 0;
			Load (PackIndex, LevelIndex);
		}

		public bool IsNextPackPaid(){
			if (LevelStructure.Packs.Count <= PackIndex + 1) {
				return false;
			}

			return LevelStructure.Packs [PackIndex + 1].IsPaid;
		}

		void Load(string level_name)
		{
			level.Load (level_name);

			IsLoaded = true;
		}

		public void Load(int pack_index, int level_index)
		{
			PackIndex = pack_index;
			LevelIndex = level_index;

			// The path is the pack's level path plus the level file extension; indices outside the
			// lists make the indexers throw.
			Load (LevelStructure.Packs [pack_index].LevelPaths [level_index] + Constants.LevelFileExstention);
		}

		public override async void OnNavigatedFrom (Type navigatedTo)
		{
			base.OnNavigatedFrom (navigatedTo);
		}

		public override async void OnNavigatedTo (Type navigatedFrom)
		{
			base.OnNavigatedTo (navigatedFrom);
		}

		public override void Update ()
		{
			base.Update ();

			if (!paused) {
				level.Update ();
			}

			if (interruptPanel != null) {
				interruptPanel.Update ();
			} else {
				pause.Update ();
				restart.Update ();
			}
		}
		
		public override void Predraw(SpriteBatch spriteBatch)
		{
			base.Predraw(spriteBatch);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			level.Predraw (spriteBatch);
			level.Draw (spriteBatch);

			pause.Draw (spriteBatch);
			restart.Draw (spriteBatch);

			if (interruptPanel != null)
				interruptPanel.Draw (spriteBatch);
		}
	}
}
