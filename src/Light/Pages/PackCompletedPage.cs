/*
 * Shown after a pack is finished for the first time, with a title carrying the pack number, a
 * subtitle, animated stars, Continue and Review buttons, and a share control. OnInitialized
 * creates all these controls, and the Pack setter writes to share and title, so Pack can be set
 * only after initialization; GameActionScreen sets it on the page returned by navigation. Continue
 * returns to GameActionScreen and starts the next pack, while Review opens the store. Update
 * places the share control each frame, and Draw renders everything under the page camera.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Shared;

using Light.Controls;
using Light.Drawing;

using Xml = System.Xml.Linq;

namespace Light.Pages
{
	public class PackCompletedPage : Page
	{
		TextBlock title;
		TextBlock subTitle;
		ReviewStars stars;
		StyledButton rateButton;
		StyledButton continueButton;

		Share share;

		int pack;
		/// <summary>
		/// The title shows the pack one-based: Pack 0 puts "1" in place of %PACK_INDEX%.
		/// </summary>
		public int Pack { get { return pack; } set {
				pack = value;
				share.PackIndex = pack;
				title.Text = LocalizedResources.ReviewTheGameTitle.Localized.Replace ("%PACK_INDEX%", (pack + 1).ToString ());
			} }

		public PackCompletedPage ()
		{
		}

		public override void OnInitialized ()
		{
			base.OnInitialized ();

			BackButton.IsVisible = false;

			title = new TextBlock();
			title.ScaleX = title.ScaleY = 1.1f;
			// Placeholder text, replaced when Pack is set.
			title.Text = "STUB";
			title.Font = Fonts.OpenSans_Bold;
			title.Registration = Registration.Center;
			title.Position = new Vector2 (0, -120);

			subTitle = new TextBlock();
			subTitle.Text = LocalizedResources.ReviewTheGameSubTitle.Localized;
			subTitle.ScaleX = subTitle.ScaleY = 0.85f;
			subTitle.Registration = Registration.Center;
			// The subtitle sits 10 units below the title's bottom.
			subTitle.Position = new Vector2 (0, title.Position.Y + title.Height + 10);

			stars = new ReviewStars ();
			// Offsetting by half its size centers the stars on the origin.
			stars.Position = new Vector2 (-stars.Width / 2, -stars.Height / 2);

			continueButton = new StyledButton();
			continueButton.AnimationData.Width = 180;
			continueButton.AnimationData.Height = 45;
			continueButton.Registration = Registration.Center;
			continueButton.Content.Text = LocalizedResources.Continue.Localized;
			continueButton.Click += ContinueButton_Click;

			rateButton = new StyledButton();
			rateButton.AnimationData.Width = 180;
			rateButton.AnimationData.Height = 45;
			rateButton.Registration = Registration.Center;
			rateButton.Content.Text = LocalizedResources.Review.Localized;
			rateButton.Click += RateButton_Click;

			// The buttons share one row 64 units below the stars, 10 units either side of x = 0:
			// Review on the right, Continue on the left.
			rateButton.Position = new Vector2 (rateButton.Width / 2 + 10, stars.Position.Y + stars.Height + 64);
			continueButton.Position = new Vector2 (-continueButton.Width / 2 - 10, rateButton.Position.Y);

			share = new Share ();

			IsLoaded = true;
		}

		public override void UpdateLayout ()
		{
			base.UpdateLayout ();

			Camera.Origin2 = Window.Center;
		}

		void ContinueButton_Click(object sender, InputEventArgs eventArgs)
		{
			var page = ScreenManager.Navigate(typeof(GameActionScreen)) as GameActionScreen;
			// StartNextPack uses the screen's own PackIndex, not this page's Pack.
			page.StartNextPack ();
		}

		async void RateButton_Click(object sender, InputEventArgs eventArgs)
		{
			GameActivity.OpenStore ();
		}

		public override void OnNavigatedTo (Type navigatedFrom)
		{
			base.OnNavigatedTo (navigatedFrom);

			stars.RestartAnimation ();

			// Plays the completion sound each time the page is shown, as the stars restart.
			Graphics.Sound [Sound.WavLibraryNet_ExitTone31].Play (0.08f, 0.4f, 0f);
		}

		public override void Update()
		{
			base.Update();

			stars.Update ();
			continueButton.Update ();
			rateButton.Update ();
			title.Update ();
			subTitle.Update ();

			// The share control goes 4 units below Continue but no lower than 36 units above the
			// bottom of the view in unzoomed units; with height 720 at zoom 1, that limit is 324.
			share.Position.Y = Math.Min(continueButton.Position.Y + continueButton.Height + 4, Window.Height * (1 / CameraProperties.InitialZoom) / 2 - 36);
			share.Update ();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			spriteBatch.End ();
			spriteBatch.Begin(SpriteSortMode.Deferred,
				BlendState.AlphaBlend,
				null,
				null,
				null,
				null,
				Camera.GetTransformation(Graphics.GraphicsDevice));

			stars.Draw (spriteBatch);
			continueButton.Draw (spriteBatch);
			rateButton.Draw (spriteBatch);
			title.Draw (spriteBatch);
			subTitle.Draw (spriteBatch);

			share.Draw (spriteBatch);

			spriteBatch.End ();
			// Reopens the batch with default settings after the camera pass.
			spriteBatch.Begin ();
		}
	}
}
