/*
 * Shows a text line with an animated icon as a child, and Update and Draw run the icon after the
 * base text.
 */
using VelraRio.Controls;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
namespace Light.Controls
{
	public class AttentionPanel : SimpleText
	{
		private MovieClip icon;

		public override string Text {
			get {
				return base.Text;
			}
			set {
				base.Text = value;
				// Keeps the icon at the text's left edge. With Position.X 300, origin.X 50 and
				// ScaleX 2, the icon lands at 200.
				this.icon.Position.X = this.Position.X - this.origin.X * this.ScaleX;
			}
		}

		public AttentionPanel ()
		{
			this.icon = new MovieClip (Animations.AttentionIcon) { Registration = Registration.Center };

			this.AddChild (this.icon);
		}

		public override void Update ()
		{
			base.Update ();
			this.icon.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
			this.icon.Draw (spriteBatch);
		}
	}
}
