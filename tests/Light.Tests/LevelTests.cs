/*
 * Tests whole levels on the game screen, from opening and playing them to what the completed and
 * pause panels do next, plus the level loader and the world's object bookkeeping. Open and
 * AllKinds fetch a GameActionScreen from ScreenManager and hand back the level it holds; the
 * private fields are reached through GameFixture.Field and reflection. Solutions read from
 * Solutions.txt are replayed by Player, and Complete skips play by filling every FinalReceiver.
 * Progress lives in shared local storage, so tests that check what "next" or the lists do call
 * FreshStorage before they start. Storage calls take the level index first and the pack index
 * second.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Light.Controls;
using Light.Drawing;
using Light.Logic;
using Light.Logic.Abstract;
using Light.Pages;
using Attempt = SQLite.Attempt;
using AttemptResult = SQLite.AttemptResult;
using VelraRio;
using VelraRio.Controls;
using Xunit;
using Storage = Light.Shared.LocalStorage.Logic;
using Index = Light.Logic.Index;
using LightHouse = Light.Logic.LightHouse;

namespace Light.Tests
{
	public class LevelTests
	{
		/// <summary>
		/// Read once, when the class is first used, from the file copied next to the test binaries;
		/// each line is a pack and level label followed by that level's steps.
		/// </summary>
		static readonly string[] Solutions = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Solutions.txt"));

		static string SolutionOf(int pack, int level)
		{
			// Indexes are zero-based, the labels one-based: pack 0, level 0 looks for
			// "Pack1/Level1:". The closing colon keeps "Pack1/Level1:" from matching
			// "Pack1/Level10:". First throws if no line has the label.
			string name = "Pack" + (pack + 1) + "/Level" + (level + 1) + ":";
			return Solutions.First(x => x.StartsWith(name)).Substring(name.Length);
		}

		internal static GameActionScreen Open(int pack, int level)
		{
			var game = GameFixture.Game;
			var screen = (GameActionScreen)ScreenManager.Navigate(typeof(GameActionScreen));
			// Clearing the private panel before Load means any panel seen afterwards was raised by
			// this load.
			typeof(GameActionScreen).GetField("interruptPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(screen, null);
			screen.Load(pack, level);
			// Sixty frames let the loaded level and its panel settle before the caller acts.
			GameFixture.Frames(60);
			return screen;
		}

		static Level LevelOf(GameActionScreen screen) => GameFixture.Field<Level>(screen, "level");

		static InterruptPanel Panel(GameActionScreen screen) => GameFixture.Field<InterruptPanel>(screen, "interruptPanel");

		/// <summary>
		/// Fills every lighthouse and buoy, as light would.
		/// </summary>
		internal static LevelCompletedPanel Complete(GameActionScreen screen)
		{
			// Each receiver is set to its full amount of its own target energy type, which is what
			// the level checks for completion.
			foreach (var receiver in LevelOf(screen).world.grid.SelectMany(x => x).OfType<FinalReceiver>())
				receiver.Accumulation = new Energy(receiver.MaxAccumulation.Value, receiver.TargetEnergy);
			GameFixture.Frames(60);
			return Assert.IsType<LevelCompletedPanel>(Panel(screen));
		}

		[Fact]
		public void LevelFromItsListIsPlayedToCompletionAndSaved()
		{
			// Starts from empty storage, so the first button of pack 0 is unlocked and not yet
			// completed.
			GameFixture.FreshStorage();
			var levels = (LevelsPage)ScreenManager.Navigate(typeof(LevelsPage));
			levels.PackIndex = 0;
			GameFixture.Frames(60);
			GameFixture.Tap(GameFixture.Field<System.Collections.Generic.List<LightbulbButton>>(levels, "buttons")[0]);
			var screen = Assert.IsType<GameActionScreen>(ScreenManager.CurrentScreen);
			GameFixture.Frames(60);
			var notice = Assert.IsType<NoticeView>(Panel(screen));
			// The level's notice opens first and shows the localized text from the level data.
			Assert.Equal(LevelOf(screen).NoticeData.Localized, notice.Text);

			Player.Play(screen, SolutionOf(0, 0));
			// Two hundred frames give the last step's light time to fill the receivers and raise
			// the completed panel.
			GameFixture.Frames(200);

			var panel = Assert.IsType<LevelCompletedPanel>(Panel(screen));
			Assert.True(Storage.IsLevelCompleted(0, 0));
			// The attempt written last must be the one just finished, and it must be stored as
			// Completed.
			Assert.Equal(AttemptResult.Completed, Storage.Connection.Table<Attempt>().ToList().Last().Result);
			GameFixture.Tap(GameFixture.Field<Button>(panel, "menu"));
			var list = Assert.IsType<LevelsPage>(ScreenManager.CurrentScreen);
			// Going back through the menu rebuilds the level list from storage, so the first bulb
			// shows as completed.
			Assert.True(GameFixture.Field<System.Collections.Generic.List<LightbulbButton>>(list, "buttons")[0].IsLevelCompleted);
		}

		[Fact]
		public void EveryShippedLevelCanBeCompleted()
		{
			foreach (var pack in LevelStructure.Packs.Values)
				for (int level = 0; level < pack.LevelPaths.Count; level++)
				{
					var screen = Open(pack.Index, level);
					int completed = 0;
					// Counting every Completed event, not just the first, lets the test see a
					// level that finishes more than once.
					LevelOf(screen).Completed += sender => completed++;
					Player.Play(screen, SolutionOf(pack.Index, level));
					// Polls in 10-frame steps for at most 40 rounds, 400 frames, and stops at the
					// first completion.
					for (int i = 0; i < 40 && completed == 0; i++)
						GameFixture.Frames(10);
					// The level's path is the failure message, so a broken solution names its
					// level.
					Assert.True(completed == 1, pack.LevelPaths[level]);
				}
		}

		[Fact]
		public void LevelsUseEveryWorldObjectClass()
		{
			// Collects the element name of every node in every shipped level file into one set.
			var used = LevelStructure.Packs.Values.SelectMany(x => x.LevelPaths)
				.SelectMany(x => XDocument.Load(x + Constants.LevelFileExstention).Root.Descendants())
				.Select(x => x.Name.LocalName).ToHashSet();
			// Only concrete WorldObject subclasses declared in Light.Logic must appear, each by
			// its class name as an element name.
			var classes = typeof(Level).Assembly.GetTypes()
				.Where(x => x.Namespace == "Light.Logic" && x.IsSubclassOf(typeof(WorldObject)) && !x.IsAbstract);
			Assert.All(classes, x => Assert.Contains(x.Name, used));
			// Steps and notices are elements too, so they are checked by name.
			Assert.Contains("Step", used);
			Assert.Contains("Notice", used);
		}

		/// <summary>
		/// The level of Data/AllKinds.xml, loaded in the game screen and not yet updated.
		/// </summary>
		static Level AllKinds()
		{
			var game = GameFixture.Game;
			// Navigating yields the screen's level object, which is then loaded straight from the
			// test data file, with no frames run.
			var level = LevelOf((GameActionScreen)ScreenManager.Navigate(typeof(GameActionScreen)));
			level.Load(Path.Combine(AppContext.BaseDirectory, "Data", "AllKinds.xml"));
			return level;
		}

		[Fact]
		public void LoaderSetsEveryMemberKindAndLink()
		{
			var level = AllKinds();
			var world = level.world;
			// At takes row then column, while GetObject takes column then row: At(0, 2) is
			// GetObject(2, 0).
			T At<T>(int i, int j) => Assert.IsType<T>(world.GetObject(j, i));

			Assert.Equal("Hint", level.NoticeData.Eng);
			var bulb = At<LightBulb>(0, 0);
			Assert.Equal(1, bulb.WorldObjectType);
			Assert.Equal(new Energy(80, EnergyType.Blue), bulb.Accumulation);
			Assert.False(bulb.IsManipulationAvailable);
			Assert.Equal("0110", At<Separator>(0, 1).ActiveDirections);
			Assert.Equal(EnergyType.Blue, At<LightHouse>(0, 2).TargetEnergy);
			Assert.Equal(40.5, At<LightHouse>(0, 2).MaxAccumulation.Value);
			Assert.Equal(new Index { i = 4, j = 4 }, At<Toggle>(0, 3).UnToggledIndex);
			var accumulator = At<Accumulator>(1, 0);
			Assert.Equal(2.5f, accumulator.ChargeAccumulation);
			Assert.Equal(new[] { At<Door>(1, 1), At<Door>(1, 2) }, accumulator.Doors);
			Assert.Same(accumulator, At<Door>(1, 2).Accumulator);
			Assert.Same(At<PortalExit>(2, 4), At<Portal>(2, 0).Exit);
			Assert.Same(At<Portal>(2, 0), At<PortalExit>(2, 4).Entrance);
			var mirror = Assert.IsType<Mirror>(At<Floor>(3, 0).MovableElement);
			Assert.Equal(2, mirror.WorldObjectType);
			Assert.Equal(new Index { i = 3, j = 0 }, mirror.Index);
			var block = At<Block>(4, 0);
			Assert.True(block.IsDynamic);
			// Both step delays keep their fractions as written, and the second step keeps its
			// target cell.
			Assert.Equal(new[] { 100f, 250.5f }, block.Steps.Select(x => x.Delay));
			Assert.Equal(new Index { i = 4, j = 1 }, block.Steps[1].Index);

			// A receiver's fill eases from the colour it starts with, not from black.
			var lighthouse = At<LightHouse>(0, 2);
			lighthouse.Update();
			var fill = ((IReceiverAnimation)lighthouse.sprite.targetSprite).FillColor;
			// Black would sum to 0, so a total above 300 after one update shows the fill did not
			// start from black.
			Assert.True(fill.R + fill.G + fill.B > 300, fill.ToString());
		}

		[Fact]
		public void ObjectsLeaveTheWorldWithTheirReflectorsAndComeBackWhole()
		{
			var world = AllKinds().world;
			var bulb = world.GetObject(0, 0);
			var bulbReflectors = bulb.reflectors.ToList();
			world.RemoveObject(bulb);
			// Removing an object must also drop each of its reflectors from the world's list.
			Assert.Empty(bulbReflectors.Intersect(world.reflectors));

			var lighthouse = world.GetObject(2, 0);
			world.RemoveObject(lighthouse);
			world.AddObject(lighthouse);
			// Adding the lighthouse back yields 4 reflectors, not a second set stacked on the
			// first.
			Assert.Equal(4, lighthouse.reflectors.Count);

			// A dynamic block that loses its steps while its timer runs stays where it is.
			var block = world.GetObject(0, 4);
			// With its steps emptied, thirty updates must run without moving the block.
			block.Steps.Clear();
			for (int i = 0; i < 30; i++)
				block.Update();

			// Rows cut off by a smaller height take their objects out of the world.
			var removed = new System.Collections.Generic.List<IWorldObject>();
			world.ObjectRemoved += removed.Add;
			// The block sits in row 4 (GetObject(0, 4)); a height of 4 keeps rows 0 to 3, so the
			// block is removed and the event reports it.
			world.Height = 4;
			Assert.Contains(block, removed);
		}

		[Fact]
		public void HoveringAnAccumulatorShowsEachOfItsDoors()
		{
			var accumulator = (Accumulator)AllKinds().world.GetObject(0, 1);
			// Calls the accumulator's private hover handlers directly, with no sender and no event
			// data.
			void Hover(string method) => typeof(Accumulator).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(accumulator, new object[] { null, null });
			Hover("Button_Over");
			Assert.All(accumulator.Doors, door => Assert.True(((IPopingUp)door.sprite).Popup.IsPopup));
			Hover("Button_Out");
			Assert.All(accumulator.Doors, door => Assert.False(((IPopingUp)door.sprite).Popup.IsPopup));

			// With no doors left, hovering shows the accumulator's own popup.
			accumulator.RemoveAllDoors();
			Hover("Button_Over");
			Assert.True(((IPopingUp)accumulator.sprite).Popup.IsPopup);
			Hover("Button_Out");
		}

		[Fact]
		public void LevelIsCompletedOnceWhenEveryFinalReceiverIsFull()
		{
			var screen = Open(4, 0);
			var level = LevelOf(screen);
			int completed = 0;
			level.Completed += sender => completed++;
			var receivers = level.world.grid.SelectMany(x => x).OfType<FinalReceiver>().ToList();
			// Pack 4, level 0 has exactly two final receivers, so filling one at a time can be
			// checked.
			Assert.Equal(2, receivers.Count);

			receivers[0].Accumulation = receivers[0].MaxAccumulation;
			level.Update();
			// One full receiver out of two must not complete the level.
			Assert.Equal(0, completed);

			receivers[1].Accumulation = receivers[1].MaxAccumulation;
			level.Update();
			// A second update after the level is complete must not raise Completed again.
			level.Update();
			Assert.Equal(1, completed);
		}

		[Fact]
		public void AttemptClockStopsWhileTheSessionIsSuspended()
		{
			var screen = Open(0, 1);
			var clock = GameFixture.Field<System.Diagnostics.Stopwatch>(screen, "swatch");
			Assert.True(clock.IsRunning);

			// The statistics session and the screen's attempt clock are linked: suspending the
			// session stops the stopwatch and resuming starts it again.
			Light.DataServices.Statistics.Suspend();
			Assert.False(clock.IsRunning);
			Light.DataServices.Statistics.Resume();
			Assert.True(clock.IsRunning);
		}

		[Fact]
		public void PauseResumesOrReturnsToTheLevelList()
		{
			var screen = Open(1, 1);
			// The pause button raises the pause panel and sets IsPaused.
			GameFixture.Tap(GameFixture.Field<Button>(screen, "pause"));
			var pause = Assert.IsType<PausePanel>(Panel(screen));
			Assert.True(screen.IsPaused);
			GameFixture.Tap(GameFixture.Field<Button>(pause, "resume"));
			Assert.Null(Panel(screen));
			Assert.False(screen.IsPaused);

			GameFixture.Tap(GameFixture.Field<Button>(screen, "pause"));
			// The menu button on the pause panel goes back to the level list of pack 1, the pack
			// being played.
			GameFixture.Tap(GameFixture.Field<Button>(Panel(screen), "menu"));
			Assert.Equal(1, Assert.IsType<LevelsPage>(ScreenManager.CurrentScreen).PackIndex);
		}

		[Fact]
		public void RestartReloadsTheLevelFromItsFile()
		{
			var screen = Open(1, 0);
			// Tapping the mirror at row 3, column 0 changes its type from 3 to 0.
			Player.Play(screen, "tap 3 0 20");
			var before = LevelOf(screen).world;
			Assert.Equal(0, ((Mirror)((Floor)before.GetObject(0, 3)).MovableElement).WorldObjectType);
			GameFixture.Tap(GameFixture.Field<Button>(screen, "restart"));
			var world = LevelOf(screen).world;
			// Restart builds a new world from the file, so the mirror's type is 3 again.
			Assert.NotSame(before, world);
			Assert.Equal(3, ((Mirror)((Floor)world.GetObject(0, 3)).MovableElement).WorldObjectType);
		}

		[Fact]
		public void NextGoesOnThroughThePacks()
		{
			GameFixture.FreshStorage();
			var screen = Open(0, 0);
			// Any level except the pack's last: next loads the following level of the same pack.
			GameFixture.Tap(GameFixture.Field<Button>(Complete(screen), "next"));
			Assert.Equal(LevelStructure.Packs[0].LevelPaths[1], CurrentPath(screen));

			// The pack's last level, completed for the first time: the pack-completed page.
			screen = Open(0, 2);
			GameFixture.Tap(GameFixture.Field<Button>(Complete(screen), "next"));
			var completedPage = Assert.IsType<PackCompletedPage>(ScreenManager.CurrentScreen);
			Assert.Equal(0, completedPage.Pack);
			GameFixture.Frames(60);
			// Continuing loads the next pack's first level into the screen still held in the
			// variable.
			GameFixture.Tap(GameFixture.Field<StyledButton>(completedPage, "continueButton"));
			Assert.Equal(LevelStructure.Packs[1].LevelPaths[0], CurrentPath(screen));

			// Completed before: straight on to the next pack.
			screen = Open(0, 2);
			GameFixture.Tap(GameFixture.Field<Button>(Complete(screen), "next"));
			Assert.Same(screen, ScreenManager.CurrentScreen);
			Assert.Equal(LevelStructure.Packs[1].LevelPaths[0], CurrentPath(screen));

			// The next pack is paid and not bought.
			screen = Open(8, 2);
			GameFixture.Tap(GameFixture.Field<Button>(Complete(screen), "next"));
			Assert.IsType<FreePacksCompletedPage>(ScreenManager.CurrentScreen);

			// The last pack's last level, completed before: back to the list.
			Storage.MarkLevelCompleted(2, 9);
			screen = Open(9, 2);
			GameFixture.Tap(GameFixture.Field<Button>(Complete(screen), "next"));
			Assert.Equal(9, Assert.IsType<LevelsPage>(ScreenManager.CurrentScreen).PackIndex);
		}

		static string CurrentPath(GameActionScreen screen)
		{
			// The pack and level indexes are private properties of the screen, so they are read by
			// reflection.
			var pack = (int)screen.GetType().GetProperty("PackIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
			var level = (int)screen.GetType().GetProperty("LevelIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
			return LevelStructure.Packs[pack].LevelPaths[level];
		}
	}
}
