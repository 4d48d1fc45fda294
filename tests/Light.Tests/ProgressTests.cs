/*
 * Tests the pack list and the progress that unlocks packs and levels, starting from storage that
 * the tests set up themselves. OpenPacks goes from the main menu through its play button, and
 * Cubes reads the pack buttons out of the list's private FlipView. Complete marks levels in local
 * storage, taking the pack first and passing each level ahead of it as storage expects. The tests
 * also check the FlipView layout on its own, the back button path and the attempt records in
 * storage.
 */
using System.Linq;
using Android.App;
using Light.Controls;
using Light.Pages;
using SQLite;
using VelraRio;
using VelraRio.Controls;
using Xunit;
using Storage = Light.Shared.LocalStorage.Logic;

namespace Light.Tests
{
	public class ProgressTests
	{
		static PacksPage OpenPacks()
		{
			ScreenManager.Navigate(typeof(MainPage));
			GameFixture.Frames(60);
			GameFixture.Tap(GameFixture.Field<Light.Pages.RoundButton>(ScreenManager.CurrentScreen, "play"));
			GameFixture.Frames(60);
			return Assert.IsType<PacksPage>(ScreenManager.CurrentScreen);
		}

		internal static PackButton[] Cubes(PacksPage page)
		{
			return GameFixture.Field<FlipView>(page, "view").Items.Cast<PackButton>().ToArray();
		}

		static void Complete(int pack, params int[] levels)
		{
			foreach (int level in levels)
				Storage.MarkLevelCompleted(level, pack);
		}

		[Fact]
		public void PackListSizesItselfFromItsColumns()
		{
			var game = GameFixture.Game;
			var view = new FlipView { ItemsPadding = new Microsoft.Xna.Framework.Vector2(7, 6) };
			view.Items.Add(new MovieClip(Animations.Cube));
			view.Items.Add(new MovieClip(Animations.Cube));
			// One column: the size counts it.
			Assert.Equal(50 + 100 + 7, view.Width);
			Assert.Equal(2 * (100 + 6) + 10, view.Height);

			// Items taller than the list: one column each, the first one too.
			view = new FlipView { MaxHeight = 50 };
			view.Items.Add(new MovieClip(Animations.Cube));
			view.Items.Add(new MovieClip(Animations.Cube));
			Assert.Equal(new[] { 50f, 150f }, view.Items.Select(x => x.Position.X));
		}

		[Fact]
		public void PlayOpensThePacksWithTheirProgress()
		{
			GameFixture.FreshStorage();
			Complete(0, 0);
			var cubes = Cubes(OpenPacks());

			Assert.Equal(LevelStructure.Packs.Count, cubes.Length);
			Assert.Equal("Pack 1", cubes[0].Title);
			Assert.Equal(new Microsoft.Xna.Framework.Color(0xF2, 0xB1, 0x34), cubes[0].CubeColor);
			// One of pack 0's three levels is done, which the cube shows as 33 percent.
			Assert.Equal(33f, cubes[0].Percents);
			Assert.True(cubes[0].IsPackOpened);
			// At 33 percent, pack 0 is below the threshold that opens pack 1.
			Assert.False(cubes[1].IsPackOpened);
			// One completed level out of 30 across all packs.
			Assert.Equal("1 of 30", GameFixture.Field<SimpleText>(ScreenManager.CurrentScreen, "subTitle").Text);
		}

		[Fact]
		public void PackOpensWhenThePackBeforeIsSixtyPercentComplete()
		{
			GameFixture.FreshStorage();
			// Two of three levels is 67 percent, which opens pack 1; pack 1 at 33 percent keeps
			// pack 2 locked.
			Complete(0, 0, 1);
			Complete(1, 0);
			var cubes = Cubes(OpenPacks());

			Assert.True(cubes[1].IsPackOpened);
			Assert.False(cubes[2].IsPackOpened);
		}

		[Fact]
		public void PaidPackStaysLockedWithoutThePurchase()
		{
			PurchaseTests.CompleteFreePacks();
			var cubes = Cubes(OpenPacks());

			Assert.True(cubes[8].IsPackOpened);
			Assert.False(cubes[9].IsPackOpened);
		}

		[Fact]
		public void OpenPackShowsItsLevelsWithTheUnlockedOnes()
		{
			GameFixture.FreshStorage();
			Complete(1, 0);
			Complete(0, 0, 1);
			var cubes = Cubes(OpenPacks());
			GameFixture.Tap(cubes[1]);

			var page = Assert.IsType<LevelsPage>(ScreenManager.CurrentScreen);
			// The private button list the page fills with one button per level of the pack.
			var buttons = GameFixture.Field<System.Collections.Generic.List<LightbulbButton>>(page, "buttons");
			Assert.Equal(3, buttons.Count);
			Assert.True(buttons[0].IsLevelCompleted);
			Assert.False(buttons[1].IsLevelCompleted);
			Assert.Equal(new[] { false, false, false }, buttons.Select(x => x.IsLevelLocked));

			GameFixture.FreshStorage();
			page.PackIndex = 1;
			// The same list is read again after the pack is set anew, so the page updates these
			// buttons in place; with nothing completed only the third level is locked.
			Assert.Equal(new[] { false, false, true }, buttons.Select(x => x.IsLevelLocked));
		}

		[Fact]
		public void BackGoesFromTheLevelsToThePacksAndFromThePacksToTheMenu()
		{
			GameFixture.FreshStorage();
			var activity = new GameActivity();
			GameFixture.Tap(Cubes(OpenPacks())[0]);
			Assert.IsType<LevelsPage>(ScreenManager.CurrentScreen);

			// Activity.Back plays the device's back button on the activity.
			Activity.Back(activity);
			Assert.IsType<PacksPage>(ScreenManager.CurrentScreen);
			Activity.Back(activity);
			Assert.IsType<MainPage>(ScreenManager.CurrentScreen);
		}

		[Fact]
		public void AttemptsKeepTheirResultAndTime()
		{
			GameFixture.FreshStorage();
			var level = Storage.GetLevel(2, 0);
			// Asking again for the same level returns the same stored row.
			Assert.Equal(level.Id, Storage.GetLevel(2, 0).Id);

			var suspended = Storage.StartEmptyAttempt(7, level.Id);
			Storage.SuspendAttempt(suspended.Id, 12);
			var restarted = Storage.StartEmptyAttempt(7, level.Id);
			Storage.RestartLevel(restarted.Id, 3);
			var completed = Storage.StartEmptyAttempt(7, level.Id);
			Storage.LevelCompleted(completed.Id, 40);

			var attempts = Storage.Connection.Table<Attempt>().OrderBy(x => x.Id).ToList();
			// Both a suspended and a restarted attempt are stored as Fail, each with its own
			// seconds.
			Assert.Equal(new[] { AttemptResult.Fail, AttemptResult.Fail, AttemptResult.Completed }, attempts.Select(x => x.Result));
			Assert.Equal(new[] { 12, 3, 40 }, attempts.Select(x => x.Seconds));
			Assert.True(Storage.IsLevelCompleted(2, 0));
			Assert.False(Storage.IsLevelCompleted(1, 0));
			// Level 2 of pack 0 is one of its three levels, so the pack is 1/3 complete, compared
			// to three decimals.
			Assert.Equal(1f / 3, Storage.GetPackCompleteness(LevelStructure.Packs[0]), 3);
			Assert.Equal(1, Storage.GetCompletedLevelsCount());
		}
	}
}
