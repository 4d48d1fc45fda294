/*
 * Checks the game's start state and main menu: the first screen, the play button's hover colour,
 * the sound toggle, and that loaded content covers every name the code lists. Each test first
 * reads GameFixture.Game, and the menu tests navigate to MainPage and reach its private controls
 * through GameFixture.Field or reflection.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Light.Pages;
using Microsoft.Xna.Framework.Audio;
using VelraRio;
using VelraRio.Controls;
using Xunit;

namespace Light.Tests
{
	public class StartTests
	{
		[Fact]
		public void GameStartsOnTheMainMenu()
		{
			// The unused local only reads GameFixture.Game, so its getter runs before the
			// assertions.
			var game = GameFixture.Game;
			var menu = Assert.IsType<MainPage>(GameFixture.FirstScreen);
			Assert.Equal("Play", GameFixture.Field<Light.Pages.RoundButton>(menu, "play").Label.Text);
		}

		[Fact]
		public void PlayButtonOutlineSettlesOnTheHoverColourAndBack()
		{
			var game = GameFixture.Game;
			var play = GameFixture.Field<Light.Pages.RoundButton>(ScreenManager.Navigate(typeof(MainPage)), "play");
			Color Outline(string handler)
			{
				// The private hover handler is called with no sender and no event data, then sixty
				// frames let the outline colour ease to its target.
				typeof(Light.Pages.RoundButton).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(play, new object[] { null, null });
				GameFixture.Frames(60);
				return (Color)typeof(Light.Pages.RoundButton).GetProperty("color", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
			}
			Assert.Equal(play.OutColor, Outline("RoundButton_Out"));
			Assert.Equal(play.OverColor, Outline("RoundButton_Over"));
			// Out, over and out again checks that the colour returns after hovering, not only that
			// it starts at the out colour.
			Assert.Equal(play.OutColor, Outline("RoundButton_Out"));
		}

		[Fact]
		public void ContentGivesEveryNameTheCodeAsks()
		{
			var game = GameFixture.Game;
			Assert.All(Animations.list, name => Assert.True(VelraRio.Graphics.Animations.ContainsKey(name), name));
			Assert.All(Atlases.list, name => Assert.True(VelraRio.Graphics.Atlases.ContainsKey(name), name));
			Assert.All(Fonts.list, name => Assert.True(VelraRio.Graphics.Fonts.ContainsKey(name), name));
			Assert.All(Sound.list, name => Assert.True(VelraRio.Graphics.Sound.ContainsKey(name), name));
			Assert.True(VelraRio.Graphics.Regions.ContainsKey("CircleBlurredBrush"));
			var items = VelraRio.Graphics.Animations.Values.SelectMany(x => x.Frames).SelectMany(x => x.Items).ToList();
			// Every region drawn by any animation frame must come from an atlas that is in the
			// listed atlases.
			Assert.All(items, item => Assert.Contains(VelraRio.Graphics.Regions[item.Name].currentAtlas, Atlases.list));
			// Cyrillic texts need their glyphs in the fonts.
			Assert.Contains('Ж', VelraRio.Graphics.Fonts[Fonts.OpenSans_Bold].Characters);
		}

		[Fact]
		public void SoundButtonTogglesMasterVolume()
		{
			var game = GameFixture.Game;
			ScreenManager.Navigate(typeof(MainPage));
			var sound = GameFixture.Field<Button>(ScreenManager.CurrentScreen, "soundController");

			// The first tap mutes: the button shows the off animation and the master volume drops
			// to 0.
			GameFixture.Tap(sound);
			Assert.Equal(Animations.SoundOffButton, sound.AnimationData.Name);
			Assert.Equal(0f, SoundEffect.MasterVolume);

			// The second tap restores the on animation and a master volume of 1.
			GameFixture.Tap(sound);
			Assert.Equal(Animations.SoundOnButton, sound.AnimationData.Name);
			Assert.Equal(1f, SoundEffect.MasterVolume);
		}
	}
}
