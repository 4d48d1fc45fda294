// VelraRio's controls and input as the game's screens use them.
using System.Collections.Generic;
using System.Linq;
using Light.Controls;
using Light.Pages;
using Microsoft.Xna.Framework;
using VelraRio;
using VelraRio.Controls;
using Xunit;

namespace Light.Tests
{
	public class FrameworkTests
	{
		[Fact]
		public void DisabledButtonKeepsItsDisabledFrame()
		{
			// While disabled the pause button is expected to show frame 2, and frame 0 once
			// enabled again, each after two frames have run.
			var pause = GameFixture.Field<Button>(LevelTests.Open(1, 1), "pause");
			pause.IsEnabled = false;
			GameFixture.Frames(2);
			Assert.Equal(2, pause.CurrentFrame);
			pause.IsEnabled = true;
			GameFixture.Frames(2);
			Assert.Equal(0, pause.CurrentFrame);
		}

		[Fact]
		public void NoticeTextFillsEachLineUpToItsWidth()
		{
			var game = GameFixture.Game;
			var notice = new NoticeView { Text = string.Join(" ", Enumerable.Repeat("Light goes into a portal and out of its exit.", 6)) };
			var label = GameFixture.Field<TextBlock>(notice, "label");
			var lines = GameFixture.Field<List<TextLine>>(label, "lines");
			float scale = GameFixture.Field<Vector2>(label, "real_scale").X;
			// The width of a line is the sum of each word's measured width, leaving out the
			// spaces, scaled by the label's real_scale so it can be compared with MaxWidth.
			float Width(IEnumerable<string> words) => words.Sum(x => label.SpriteFont.MeasureString(x).X) * scale;
			Assert.True(lines.Count > 1);
			// Each line but the last must fit within MaxWidth, while adding the next line's first
			// word must not fit, so every line holds as many words as it can.
			for (int i = 0; i < lines.Count - 1; i++)
			{
				var words = lines[i].Text.Split(' ');
				Assert.True(Width(words) <= label.MaxWidth);
				Assert.True(Width(words.Append(lines[i + 1].Text.Split(' ')[0])) > label.MaxWidth, lines[i].Text);
			}
		}

		[Fact]
		public void NewAnimationPlaysOnlyWhenItsDataSaysSo()
		{
			var game = GameFixture.Game;
			var clip = new MovieClip(Animations.Portal);
			// Portal's data starts the clip playing, SoundOffButton's data stops it, and switching
			// back to Portal starts it again.
			Assert.True(clip.IsPlaying());
			clip.SetGraphicsContainer(Animations.SoundOffButton);
			Assert.False(clip.IsPlaying());
			clip.SetGraphicsContainer(Animations.Portal);
			Assert.True(clip.IsPlaying());
		}

		[Fact]
		public void InputHandlerMaySubscribeWhileInputIsDispatched()
		{
			ScreenManager.Navigate(typeof(MainPage));
			int seconds = 0;
			InputEventHandler second = e => seconds++;
			InputEventHandler first = null;
			// While Down is being raised, the first handler removes itself and adds the second;
			// two taps then give one count, so neither change takes effect during the tap that
			// made it.
			first = e =>
			{
				InputController.Down -= first;
				InputController.Down += second;
			};
			InputController.Down += first;
			try
			{
				GameFixture.Tap(new Vector2(1, 1));
				GameFixture.Tap(new Vector2(1, 1));
				Assert.Equal(1, seconds);
			}
			finally
			{
				InputController.Down -= first;
				InputController.Down -= second;
			}
		}
	}
}
