/*
 * A full-window overlay that fades in a dimmed background and zooms its camera from half the
 * initial zoom up to the full initial zoom, then reports the chosen action through OnAction. It
 * subscribes to window resizes in its constructor to recenter itself and unsubscribes when an
 * action is raised, so after its first action it no longer follows resizes.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Drawing;

namespace Light.Controls
{
	public enum InterruptPanelAction : byte
	{
		Menu,
		Restart,
		Next,
		Resume
	}

	/// <summary>
	/// Панель выводится во время паузы, когда пройден уровень, и т.д.
	/// </summary>
	public class InterruptPanel : SimpleButton
	{
		public delegate void InterruptPanelEventHandler (object sender, InterruptPanelAction e);
		/// <summary>
		/// The empty default handler lets OnAction be raised with no subscribers.
		/// </summary>
		public event InterruptPanelEventHandler OnAction = ((a, b) => { });

		Texture2D background;
		float background_alpha;

		protected void InvokeOnAction (InterruptPanelAction e)
		{
			// A new delegate with the same target and method compares equal to the one added, so
			// this removes the constructor's subscription.
			Window.WindowsSizeChanged -= new Window.WindowsSizeChangedHandler (Window_WindowsSizeChanged);
			OnAction (this, e);
		}

		Progress camera_zoom = new Progress(0.16f);

		public InterruptPanel () : base ()
		{
			background = Graphics.EmptyTexture;

			Window.WindowsSizeChanged += new Window.WindowsSizeChangedHandler (Window_WindowsSizeChanged);

			Camera = new Camera2d();
			Camera.Zoom = CameraProperties.InitialZoom;
			Camera.Origin2 = Window.Center;

			// A start of 0.5x and a target of 1x the initial zoom produce the zoom-in when the
			// panel appears.
			camera_zoom.value = camera_zoom.newValue = (CameraProperties.InitialZoom * 0.5f);
			camera_zoom.Set (CameraProperties.InitialZoom);
		}

		protected virtual void Window_WindowsSizeChanged (Rectangle bounds)
		{
			Camera.Origin2 = Window.Center;
			Position = -Window.Center;
		}
		
		public override void Update()
		{
			base.Update();

			camera_zoom.Update ();
			Camera.Zoom = camera_zoom.value;

			AnimationData.Width = Window.Width;
			AnimationData.Height = Window.Height;

			// Alpha grows by 0.1 per Update and is capped at 0.94, which it reaches on the tenth
			// update.
			background_alpha = background_alpha + 0.1f;
			background_alpha = Math.Min (0.94f, background_alpha);
		}
		
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			// Drawn from -Window.Center across the window size, so the dimmed rectangle covers the
			// whole window around a centered origin.
			spriteBatch.Draw(background, -Window.Center, null, Constants.BackgroundColor * background_alpha, 0, Vector2.Zero, new Vector2(Window.Width, Window.Height), SpriteEffects.None, 1);
		}
	}
}
