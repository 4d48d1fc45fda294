/*
 * A button with a centred bold caption. Draw adds a white 1.5-thick border, plus a white overlay
 * at 10% when hovered and 20% when pressed. The two overlays stack when both states hold.
 */
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using VelraRio;
using Microsoft.Xna.Framework.Graphics;
namespace Light.Controls
{
	public class StyledButton : SimpleButton
	{
		public readonly SimpleText Content = new SimpleText ();
		public StyledButton ()
		{
			this.Content.Registration = Registration.Center;
			this.Content.ScaleX = this.Content.ScaleY = 0.8f;
			this.Content.Font = VelraRio.Fonts.OpenSans_Bold;
			this.AddChild (this.Content);
		}

		public override void Update ()
		{
			base.Update ();
			this.Content.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);


			Primitives2D.DrawRectangle (
				spriteBatch,
				this.BoundingRectangle,
				Color.White,
				1.5f
			);

			if (this.IsOver) {
				spriteBatch.Draw (
					Graphics.EmptyTexture,
					this.BoundingRectangle,
					Color.White * 0.10f
				);
			}

			if (this.IsDown) {
				spriteBatch.Draw (
					Graphics.EmptyTexture,
					this.BoundingRectangle,
					Color.White * 0.20f
				);
			}

			// The caption is drawn last so the overlays do not tint it.
			Content.Draw (spriteBatch);
		}
	}
}
