/*
 * A text label with a LabelBackground behind it, sliding 5 pixels vertically when IsPopup changes
 * and optionally fading in step with the slide. Setting Text resizes and repositions the
 * background to fit the label. Update advances the slide and copies its value to the label's Y
 * and, when AnimateAlpha is on, to both alphas; Draw paints the background first and the label
 * over it.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Light.Drawing
{
    public class Popup : DisplayObject
    {
        private SimpleText Label;

        public string Text
        {
            get { return Label.Text; }
            set
            {
                Label.Text = value;

                // The background is a child of the label, so these coordinates follow the label:
                // it gets 10 extra pixels of height, and its X lines up with the left edge of the
                // centred, scaled label.
                Background.Width = Label.Width;
                Background.Height = Label.Height + 10;

                Background.Position.X = -(Label.Origin.X * Label.Scale.X);
                Background.Position.Y = -16;
            }
        }

        public LabelBackground Background { get; private set; }

        private bool isPopup;
        public bool IsPopup
        {
            get { return isPopup; }
            set
            {
                // Without this guard, setting the same value again would stack another 5-pixel
                // shift onto the target.
                if (isPopup == value)
                    return;

                isPopup = value;

                // Shifts the target up 5 when popping up and back down 5 when hiding, relative to
                // the current target rather than to a fixed spot.
                if (isPopup)
                    p.Set(p.newValue - 5);
                else
                    p.Set(p.newValue + 5);
            }
        }

        public bool IsVisible { get; set; } = true;

        public bool AnimateAlpha { get; set; }

        public bool ChangeHoverColor { get; set; }

        private Progress p = new Progress(0.16f);

        public Popup()
        {
            Label = new SimpleText();
            Label.Registration = Registration.Center;
            Label.ScaleX = Label.ScaleY = 0.8f;
            Label.Color = Color.White;

            Background = new LabelBackground
            {
                Padding = new Vector2(4, 0)
            };
            
            AddChild(Label);

            Label.AddChild(Background);
        }
                
        public void RelativeTo(DrawingSprite sprite)
        {
            // Places the popup at -(sprite height) + 22 on Y, i.e. 22 pixels short of the sprite's
            // full height above the origin.
            Position.Y = -sprite.targetSprite.Height + 22;
        }

        public void Update()
        {
            p.Update();

            Label.Position.Y = p.value;

            if (AnimateAlpha)
            {
                // Maps the slide to opacity: Y 0 gives alpha 0, -5 gives 1 and -2.5 gives 0.5.
                // This replaces the background's default alpha of 0.8.
                Label.Alpha = Background.Alpha = p.value / -5;
            }

            Label.Update();

            Background.Update();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // IsVisible only skips drawing; Update keeps running, so the slide carries on while
            // hidden.
            if (!IsVisible)
                return;

            Background.Draw(spriteBatch);
            
            Label.Draw(spriteBatch);
            
        }
    }
}
