/*
 * Shows a gray banner with a localized text and a green check icon that slides into place, waits
 * for a timer, slides back out, then frees its background texture and raises Hidden. The
 * constructor builds the text and icon inside a container and starts a Progress at the banner
 * height with a target of zero. Update advances the timer by one per call and copies the Progress
 * value into the container's Y offset. When the timer expires, its handler retargets the Progress
 * to the height, and the completion of that slide sets IsHidden, after which Update and Draw
 * return at once.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using VelraRio;
using VelraRio.Controls;

namespace Light.Controls
{
	public class GameProgressSynced : MovieClip
	{
		/// <summary>
		/// Set when the slide-out finishes; Update and Draw test it first, so the disposed
		/// background texture is never drawn.
		/// </summary>
		public bool IsHidden;

		SimpleText text;
		MovieClip icon;

		Texture2D background;

		Progress move;

		DisplayObject container;

		/// <summary>
		/// The empty default handler lets Hidden be raised with no subscribers and no null check.
		/// </summary>
		public event EventHandler Hidden = ((a, b) => { });
		Timer timer;

		public GameProgressSynced () : base ("202cb962ac59075b964b07152d234b70")
		{
			var scale = 1.1f;

			container = new DisplayObject ();
			
			// The width is capped by the window; with scale 1.1 the banner is at most 550 wide and
			// 48.4 tall.
			AnimationData.Width = Math.Min(Window.Width, 500 * scale);
			AnimationData.Height = 44 * scale;

			// A 1x1 texture in a single gray, which Draw stretches to the banner size.
			background = new Texture2D(Graphics.GraphicsDevice, 1, 1);
			background.SetData(new[] { new Color(50, 50, 50) });

			text = new SimpleText();
			text.Text = LocalizedResources.GameProgressSynced.Localized;
			text.Registration = Registration.Center;
			text.Scale = new Vector2(0.72f * scale);
			text.Font = Fonts.OpenSans_Bold;
			text.Position = new Vector2(Width / 2, Height / 2);
			container.AddChild(text);

			icon = new MovieClip(Animations.CheckIcon);
			icon.Width = 30 * scale;
			icon.Registration = Registration.Center;
			// The icon center sits left of the centered text by half the text width, half the icon
			// width and 4 more units.
			icon.Position = new Vector2(text.Position.X - (text.Width/2) - (icon.Width/2) - 4, Height / 2);
			icon.Color = new Color (38, 181, 55);
			container.AddChild(icon);

			// The Progress starts at the full height and targets 0, so the content starts one
			// banner height away from its resting place and animates into it.
			move = new Progress(0.2f);
			move.value = move.newValue = Height;
			move.Set (0);
			
			AddChild(container);
			
			timer = new Timer(4800);
			timer.TimeIsUp += Timer_TimeIsUp;
			timer.Start();

			// Minus half the width and the full height put the local origin at the banner's bottom
			// center.
			Position = -(new Vector2(Width/2, Height));

			Camera = new Camera2d();

			Camera.Zoom = CameraProperties.InitialZoom;

			// One Update here positions the container before the first Draw.
			Update();
		}

		/// <summary>
		/// Raises Hidden last, so handlers already see IsHidden as true.
		/// </summary>
		void Move_Complete (Progress progress)
		{
			IsHidden = true;
			background.Dispose();
			Hidden(this, new EventArgs());
		}

		void Timer_TimeIsUp (Timer sender)
		{
			// The completion handler is attached only now, so finishing the slide-in does not hide
			// the banner.
			move.Complete += Move_Complete;
			move.Set (Height);
		}

		public override void Update() 
		{
			if (IsHidden) {
				return;
			}

			Camera.Origin2 = new Vector2(Window.Width / 2, Window.Height);

			base.Update();

			timer.Update(1);

			move.Update ();
			container.Position.Y = move.value;

			icon.Update();
			text.Update();
		}

		public override void Draw(SpriteBatch spriteBatch) 
		{
			if (IsHidden) {
				return;
			}

			// Ends the caller's batch and begins one with this camera's transform, then reopens a
			// BackToFront batch; a batch must already be open when Draw is called.
			spriteBatch.End();

			spriteBatch.Begin(SpriteSortMode.Deferred,
				BlendState.AlphaBlend,
				null,
				null,
				null,
				null,
				Camera.GetTransformation(Graphics.GraphicsDevice));

			base.Draw(spriteBatch);

			// In the Deferred batch, call order decides stacking, so the icon and text drawn next
			// appear above this background. Adding the container offset makes the background slide
			// with them.
			spriteBatch.Draw(background, ParentRealPosition + container.Position, null, Color.White * Alpha, 0, Vector2.Zero, new Vector2(Width, Height), SpriteEffects.None, 1);

			icon.Draw (spriteBatch);
			text.Draw (spriteBatch);

			spriteBatch.End ();
			spriteBatch.Begin (SpriteSortMode.BackToFront, BlendState.AlphaBlend);
		}
	}
}
