/*
 * A tile drawing with a blue floor outline that fades in while IsBorderVisible is true and fades
 * out while it is false. Alpha changes by 0.1 per Update and is held between 0 and 1, so a full
 * fade takes ten updates.
 */
using VelraRio;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Light.Drawing
{
	public class DrawingMovable : DrawingSprite
	{
		private MovieClip border;
		/// <summary>
		/// Starts negative, so the outline fades out and stays hidden until the border is first
		/// shown.
		/// </summary>
		private float border_alpha_increment = -0.1f;

		public override bool IsBorderVisible
		{
			get { return base.IsBorderVisible; }
			set
			{
				base.IsBorderVisible = value;
				border_alpha_increment = 0.1f * (value ? 1 : -1);
			}
		}

		public DrawingMovable(string sprite_name = "202cb962ac59075b964b07152d234b70") : base(sprite_name)
        {
			border = new MovieClip(Animations.FloorBorder);
			border.Color = new Color(3, 124, 255) * 0.8f;
			// Places the outline at the bottom of the square, as for the target sprite, nudged by
			// a small offset.
			border.Position = new Vector2(0, WorldObject.SQUARE_HEIGHT) + new Vector2(1, 5);
			border.Registration = Registration.CenterDown;
            AddChild(border);
        }

        public override void Update()
        {
            base.Update();
			border.Update();
			border.Alpha += border_alpha_increment;
			border.Alpha = Math.Max(0, Math.Min(1, border.Alpha));
        }
        
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            border.Draw(spriteBatch);
        }
	}
}
