/*
 * A text button that sizes itself from its label plus padding and draws a white underline. The
 * underline's opacity eases toward 0.95 while hovered and toward 0.2 otherwise.
 */
using System;
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Pages
{
    public class TextButton : SimpleButton
    {
        public Thickness Padding { get; set; }

        public SimpleText Label { get; private set; }

        /// <summary>
        /// Its value scales the underline color's opacity; the line itself always spans the
        /// button's full width.
        /// </summary>
        Progress underLineWidth = new Progress(0.16f);

        public TextButton()
        {
            this.Label = new SimpleText();
            this.Label.Font = Fonts.OpenSans_Light;
            this.Label.ScaleX = this.Label.ScaleY = 0.9f;
            AddChild(this.Label);
        }

        public override void Update()
        {
            base.Update();
            this.Label.Update();

            if (this.IsOver)
            {
                // The target is set only when it changes, so the ease is not restarted every frame
                // while the hover state holds.
                if (this.underLineWidth.newValue != 0.95f)
                {
                    this.underLineWidth.Set(0.95f);
                }
            }
            else
            {
                if (this.underLineWidth.newValue != 0.2f)
                {
                    this.underLineWidth.Set(0.2f);
                }
            }

            this.underLineWidth.Update();           

            this.AnimationData.Width = this.Label.Width + this.Padding.Right + this.Padding.Left;
            this.AnimationData.Height = this.Label.Height + this.Padding.Bottom + this.Padding.Top;
            this.Label.Position = new Vector2(this.Padding.Left, this.Padding.Top);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);            
            Label.Draw(spriteBatch);

            // The underline runs 4 units above the bottom edge, from the parent's real position
            // across the button's width.
            var startPos = this.ParentRealPosition + new Vector2(0, this.Height - 4);
            var endPos = this.ParentRealPosition + new Vector2(Width, Height - 4);
            Primitives2D.DrawLine(spriteBatch, startPos, endPos, Color.White * underLineWidth.value, 1f);
        }
    }
}
