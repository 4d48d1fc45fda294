/*
 * Draws a single line of text with a SpriteFont. width and height hold the unscaled measured size.
 * real_scale is the object scale multiplied by Graphics.OptimalFontScale, and it feeds the scaled
 * Width and Height and the drawing call. RealWidth and RealHeight return the raw size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace VelraRio.Controls
{
	/// <summary>
	/// Simple text.
	/// </summary>
	public class SimpleText : GraphicsObject, IText
	{
		private string
			text = "",
			font;

		protected float
			width,
			height;

		private Vector2 real_scale = new Vector2 (Graphics.OptimalFontScale, Graphics.OptimalFontScale);

		public SpriteFont SpriteFont { get; private set; }

		public string Font {
			get {
				return font;
			}
			set {
				font = value;

				// Only the first font assignment measures "a", which gives empty text a line
				// height. Later font changes keep the old size until Text is set.
				if (SpriteFont == null)
					height = Graphics.Fonts[font].MeasureString ("a").Y;

				SpriteFont = Graphics.Fonts [font];
			}
		}

		public virtual string Text {
			get {
				return text;
			}
			set {
				text = value;

				var size = Vector2.Zero;

				// If measuring throws, the previous size is kept.
				try {
					size = SpriteFont.MeasureString (text);
				} catch {
					size = new Vector2(width, height);
				}

				width = size.X;
				height = size.Y;

				// Assigning Registration to itself runs its setter again with the new size.
				Registration = Registration;
			}
		}

		public SimpleText () : base ("202cb962ac59075b964b07152d234b70") {
			Font = Graphics.DefaultFont;
		}

		private void Redraw () {
		}

		public override float ScaleX {
			get {
				return base.ScaleX;
			}
			set {
				base.ScaleX = value;
				real_scale.X = value * Graphics.OptimalFontScale;
			}
		}

		public override float ScaleY {
			get {
				return base.ScaleY;
			}
			set {
				base.ScaleY = value;
				real_scale.Y = value * Graphics.OptimalFontScale;
			}
		}

		public override Vector2 Origin {
			get {
				// The base stores the origin divided by OptimalFontScale. Example: with a scale of
				// 0.5, setting (10,4) stores (20,8) and reading returns (10,4).
				return base.Origin * Graphics.OptimalFontScale;
			}
			set {
				base.Origin = value * 1f / Graphics.OptimalFontScale;
			}
		}
		
		/// <summary>
		/// Example: a measured width of 80, ScaleX 1 and OptimalFontScale 0.5 give 40.
		/// </summary>
		public override float Width {
			get {
				return width * real_scale.X;
			}
		}

		public override float Height {
			get {
				return height * real_scale.Y;
			}
		}

		public override float RealWidth {
			get {
				return width;
			}
		}

		public override float RealHeight {
			get {
				return height;
			}
		}

		public override void Update ()
		{
			base.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);

			// Nothing is drawn for empty text, a hidden object or a missing font.
			if (text == "" || !IsVisible || SpriteFont == null) {
				return;
			}
			
			spriteBatch.DrawString (
				SpriteFont, 
				text,
				ParentRealPosition + animated.Position, 
				Color * Alpha * animated.Alpha, 
				Rotation + animated.Rotation, 
				origin + animated.Origin, 
				real_scale * animated.Scale, 
				SpriteEffects.None, 1f);
		}
	}
}
