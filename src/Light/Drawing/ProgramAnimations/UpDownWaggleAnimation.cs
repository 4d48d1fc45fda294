/*
 * Moves a sprite around a small ellipse by adding sine and cosine steps to its position on each
 * update, starting from a random phase, and passes each step to a callback.
 */
using VelraRio;
using VelraRio.Tools;
using System;

namespace Light.Drawing.ProgramAnimations
{
    public class UpDownWaggleAnimation : IProgramAnimation
    {
        public float MaxYDelta { get; set; } = 1.5f;

        public float y_delta { get; private set; }

        public float x_delta { get; private set; }

        /// <summary>
        /// A random starting phase, so separate instances do not move in unison.
        /// </summary>
        float angle = Rand.Get(0f, (float)Math.PI * 2);

        DisplayObject sprite;

        Action<float, float> onUpdate;

        public UpDownWaggleAnimation(DisplayObject sprite, Action<float, float> onUpdate)
        {
            this.sprite = sprite;
            this.onUpdate = onUpdate;
        }

        public void Update()
        {
            // With no sprite the update does nothing and the callback is not called.
            if (sprite == null)
                return;

            // 0.04 rad per update completes one cycle in about 157 updates.
            angle += 0.04f;

            y_delta = MaxYDelta * (float)Math.Sin(angle);
            x_delta = (float)Math.Cos(angle);

            // The deltas are added rather than assigned, so the position swings about its start
            // over a range of roughly 2 * MaxYDelta / 0.04 = 75 on Y and 2 / 0.04 = 50 on X.
            sprite.Position.Y += y_delta;
            sprite.Position.X += x_delta;

            onUpdate(x_delta, y_delta);
        }
    }
}
