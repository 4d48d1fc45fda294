/*
 * A share control made of a text button with an icon to its left; clicking either calls the
 * Facebook share with the current PackIndex and LevelsIndex. Update copies this control's Camera
 * onto both children before updating them, so a camera set after construction still reaches them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Shared;
using Light.Pages;

using Xml = System.Xml.Linq;

namespace Light.Controls
{
	public class Share : DisplayObject
	{

		TextButton share;
		Button icon;

		#region Camera
		public override Camera2d Camera { get { return base.Camera; } set { base.Camera = value; } }
		#endregion

		public int PackIndex { get; set; }
		public int? LevelsIndex { get; set; }

		public Share ()
		{
			share = new TextButton();
			icon = new Button (Animations.ShareIcon) { Width = 28 };

			share.Label.Scale = new Vector2 (0.78f);
			share.Label.Alpha = 0.75f;
			share.Label.Text = LocalizedResources.ShareOnFacebook.Localized;
			share.Padding = new Thickness (6, 4, 4, 4);
			// The button is updated first so that its Width is known for the layout below.
			share.Update ();

			// Shifts the button left by half its width, less 20.
			share.Position.X = -share.Width / 2 + 20;

			icon.Registration = Registration.Center;
			icon.Position.Y = share.Position.Y + share.Height / 2;
			// With center registration, the icon's center lies half an icon width left of the
			// button's left edge and level with the button's middle.
			icon.Position.X = share.Position.X - icon.Width / 2;

			AddChild (share);
			AddChild (icon);

			share.Click += Share_Click;
			icon.Click += Share_Click;
		}

		void Share_Click (object sender, InputEventArgs eventArgs)
		{
			// A null LevelsIndex is passed through unchanged.
			GameActivity.ShareFacebook (PackIndex, LevelsIndex);
		}

		public void Update()
		{
			share.Camera = icon.Camera = Camera;

			share.Update ();
			icon.Update ();
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			share.Draw (spriteBatch);
			icon.Draw (spriteBatch);
		}
	}
}
