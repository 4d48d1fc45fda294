/*
 * The base for menu pages. OnInitialized builds a back button, the next arrow rotated half a turn,
 * in the top-left corner on the default camera. Each navigation to the page restarts a zoom from
 * 0.9x to 1x the initial zoom. Update drives the button and the zoom, the button is drawn only
 * when a previous page exists, and clicking it calls Back, which LevelsPage overrides.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using VelraRio;
using VelraRio.Controls;

using Light.Drawing;

namespace Light.Pages
{
	public class Page : GameScreen
	{
		#region Controls

		public Button BackButton { get; private set; }

		#endregion

		Progress camera_zoom = new Progress(0.12f);

		public Page ()
		{
		}

		public override void OnInitialized ()
		{
			base.OnInitialized ();

			BackButton = new Button(Animations.NextButton){ Width = 74, Registration = Registration.Center, Rotation = -(float)Math.PI };
			// The button scale follows the initial zoom, as the game screen's buttons do.
			BackButton.ScaleX = BackButton.ScaleY = BackButton.ScaleY * CameraProperties.InitialZoom;
			// With center registration, half its size plus 10 puts the button's corner 10 units
			// from the window corner.
			BackButton.Position = new Vector2(BackButton.Width / 2 + 10, BackButton.Height / 2 + 10);
			BackButton.Camera = Camera2d.DefaultCamera;
			BackButton.Click += Back_Click;
		}

		public override void OnNavigatedTo (Type navigatedFrom)
		{
			base.OnNavigatedTo (navigatedFrom);

			// Setting value and newValue together restarts the zoom from 0.9x on every visit.
			camera_zoom.value = camera_zoom.newValue = (CameraProperties.InitialZoom * 0.9f);
			camera_zoom.Set (CameraProperties.InitialZoom);
		}
	
		void Back_Click(object sender, InputEventArgs eventArgs)
		{
			Back ();
		}

		public override void Update()
		{
			base.Update();

			BackButton.Update ();

			camera_zoom.Update ();
			Camera.Zoom = camera_zoom.value;
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			// Only the drawing is skipped; Update still processes the button even when no previous
			// page exists.
			if (PreviousPage != null)
				BackButton.Draw (spriteBatch);
		}
	}
}
