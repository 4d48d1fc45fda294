/*
 * A floor tile that fades its own alpha by 0.05 per update, toward 0.2 while ShowPlatformSprite is
 * true and toward 0 otherwise, and carries an unavailable icon whose alpha stays at five times the
 * tile's, capped at 1.
 */
using VelraRio;
using Light.Drawing.ProgramAnimations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace Light.Drawing
{
    public class PlatformOnMove : DrawingFloor
    {
        MovieClip unavailable;

        public override float Alpha
        {
            get
            {
                return base.Alpha;
            }
            set
            {
                base.Alpha = value;

                // Tile alpha 0.2 makes the icon fully opaque; 0.1 gives 0.5 and 0.05 gives 0.25.
                unavailable.Alpha = Math.Min(value * 5, 1);
            }
        }

        public bool ShowPlatformSprite { get; set; }

        public PlatformOnMove()
        {
            unavailable = new MovieClip(Animations.UnavailableIcon);
            unavailable.ScaleX = unavailable.ScaleY = 0.8f;
            unavailable.Registration = Registration.Center;
            unavailable.Position = new Vector2(0, 5);

            AddChild(unavailable);
        }

        public override void Update()
        {
            base.Update();

            unavailable.Update();

            Alpha += ShowPlatformSprite ? 0.05f : -0.05f;

            // The clamp undoes an overshoot from the step above, e.g. 0.2 + 0.05 = 0.25 back to
            // 0.2; the setter runs again, so the icon ends at min(0.2 * 5, 1) = 1.
            Alpha = Math.Max(0f, Math.Min(0.2f, Alpha));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            unavailable.Draw(spriteBatch);
        }
    }
}
