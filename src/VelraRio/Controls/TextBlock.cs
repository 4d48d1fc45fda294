/*
 * Lays out word-wrapped, multi-line text. The Text setter splits the text into words, then
 * InsertLineBreaks packs them into lines that fit MaxWidth in scaled units, positions each line
 * for TextAlignment and records the size in AnimationData. Layout runs only when Text is assigned.
 * Scale, font, MaxWidth, alignment or LineHeight changed afterwards take effect only when Text is
 * set again. Draw paints each stored line at its offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace VelraRio.Controls
{
	public class TextLine
	{
		public string Text;
		public Vector2 Position;
	}

	public class TextBlock : GraphicsObject, IText
	{
		private string
			text = "",
			font;
		private Vector2 real_scale = new Vector2 (Graphics.OptimalFontScale, Graphics.OptimalFontScale);
		private List<TextLine> lines = new List<TextLine>();
		/// <summary>
		/// LineHeight is in unscaled units and is multiplied by the Y scale for each line.
		/// </summary>
		public float LineHeight = 25f;
		private List<string> words = new List<string> ();

		/// <summary>
		/// MaxWidth and MaxHeight default to float.MaxValue, which means no wrapping.
		/// </summary>
		public float MaxWidth { get; set; }
		public float MaxHeight { get; set; }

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

		public override float Height {
			get {
				return base.RealHeight * real_scale.Y * animated.Scale.Y;
			} set {
				base.Height = value;
			}
		}

		public SpriteFont SpriteFont { get; private set; }

		public string Font {
			get {
				return font;
			}
			set {
				font = value;

				SpriteFont = Graphics.Fonts [font];
			}
		}

		public string Text {
			get {
				return text;
			}
			set {
				text = value;
				words = GetWords (text);
				InsertLineBreaks ();
			}
		}

		public HorizontalAlignment TextAlignment { get; set; }

		private void InsertLineBreaks ()
		{
			lines.Clear();

			string line = "";
			float width = 0;
			float maxWidth = 0;

			AnimationData.Height = 0;

			Vector2 size = new Vector2();

			foreach (string word in words) {
				size = SpriteFont.MeasureString (word);

				float realWidth = size.X * real_scale.X * animated.Scale.X;
				// A word that would push the scaled line past MaxWidth starts a new line, and
				// spaces are not counted. Example: with MaxWidth 100 and scale 1, words 60 and 50
				// wide break because 60+50 > 100. If the first word alone is too wide, an empty
				// line is emitted first.
				if (width * real_scale.X * animated.Scale.X + realWidth > MaxWidth) {
					// The height grows by the measured height of the word that caused the break,
					// not by LineHeight.
					AnimationData.Height += size.Y;
					width = 0;
					// Drops the trailing space appended after each word.
					lines.Add (new TextLine () { Text = line.Length > 0 ? line.Substring (0, line.Length - 1) : line });
					line = "";
				}
				
				width += size.X;
				
				// maxWidth tracks the widest line in unscaled units, counting only word widths.
				if (width > maxWidth) {
					maxWidth = width;
				}
				
				line += word + " ";
			}
			
			lines.Add (new TextLine () { Text = line.Length > 0 ? line.Substring (0, line.Length - 1) : line });
			
			float height = 0;
			// Without a MaxWidth, lines align within the widest line.
			float alignWidth = MaxWidth == float.MaxValue ? maxWidth * real_scale.X * animated.Scale.X : MaxWidth;
			
			foreach (TextLine line1 in lines) {
				float width1 = SpriteFont.MeasureString (line1.Text).X;
				if (TextAlignment == HorizontalAlignment.Left) {
					line1.Position.X = 0;
				} else if (TextAlignment == HorizontalAlignment.Right) {
					// Example: an alignWidth of 200 and a line measuring 80 at scale 1 give an X
					// of 120 for right alignment and 60 for centering. The measurement includes
					// the inner spaces.
					line1.Position.X = (int)(alignWidth - width1 * (real_scale.X * animated.Scale.X));
				} else {
					line1.Position.X = (int)(alignWidth / 2 - width1 / 2 * (real_scale.X * animated.Scale.X));
				}
				line1.Position.Y = (int)height;
				height += LineHeight * real_scale.Y * animated.Scale.Y;
			}

			AnimationData.Width = maxWidth;
			// The last measured word's height is added for the final line. Empty text measures
			// nothing, so the added height is 0.
			AnimationData.Height += size.Y;

			// Self-assignments run the setters again so they use the new size.
			this.Registration = Registration;
			this.HorizontalAlignment = HorizontalAlignment;
			this.VerticalAlignment = VerticalAlignment;
		}

		/// <summary>
		/// Splits on single spaces only; tabs and newlines stay inside words. A leading space is
		/// prepended so every word follows one space. Runs of spaces are skipped and a trailing
		/// space ends the scan. Example: "a  b" becomes ["a","b"], while "" or null gives an empty
		/// list.
		/// </summary>
		private static List<string> GetWords (string source)
		{
			source = " " + source;
			var collection = new List<string> ();
			int index = 0;
			while (index < source.Length) {
				int opening = source.IndexOf (" ", index);
				if (opening == -1)
					break;
				var closing = -1;
				
				if (opening + 1 >= source.Length) {
					closing = source.Length-1;
					break;
				} else if (source [opening + 1].ToString () == " ") {
					index++;
					continue;
				} else {
					index = opening + 1;
				}
				
				closing = source.IndexOf (" ", index);
				if (closing == -1)
					closing = source.Length;
				closing--;
				index = closing + 1;
				collection.Add (source.Substring (opening + 1, closing - opening));
			}
			return collection;
		}

		/// <summary>
		/// Without a font, MeasureString in InsertLineBreaks would fail, so a default font is set.
		/// </summary>
		public TextBlock () : base ("202cb962ac59075b964b07152d234b70") {
			MaxWidth = MaxHeight = float.MaxValue;
			Font = Graphics.DefaultFont;
		}

		public override void Update ()
		{
			base.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);

			// Drawing is skipped for empty text, zero alpha or a hidden object. All lines share
			// the same colour, rotation, origin and scale.
			if (text == "" || Alpha == 0 || !IsVisible) {
				return;
			}
			
			foreach (TextLine line in lines) {
				spriteBatch.DrawString (
					SpriteFont, 
					line.Text, 
					ParentRealPosition + line.Position,
					Color * Alpha, 
					Rotation, 
					origin, real_scale * animated.Scale, 
					SpriteEffects.None, 
					1f);
			}
		}
	}
}
