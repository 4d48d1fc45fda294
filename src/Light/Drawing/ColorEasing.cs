/*
 * Eases a colour toward Target: each Update moves the stored RGB channels by Acceleration times
 * the distance still left, so the change slows as it nears Target. Target's alpha is not used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
    public class ColorEasing
    {
        public Color Current { get; private set; }

        public Color Target { get; set; }

        public float Acceleration = 0.2f;

		private float r, g, b, alpha_r, alpha_g, alpha_b;

        public ColorEasing()
        {
            Current = Color.White;
            r = g = b = 255;
        }

        public ColorEasing(Color initialColor)
        {
            Current = initialColor;
            r = initialColor.R;
            g = initialColor.G;
            b = initialColor.B;
        }

        public void Update()
        {
			// With Acceleration 0.2, a channel at 0 heading for 100 becomes 20, then 36, then
			// 48.8, and Current truncates each value to int.
			alpha_r = (Target.R - r) * Acceleration;
			alpha_g = (Target.G - g) * Acceleration;
			alpha_b = (Target.B - b) * Acceleration;

			r += alpha_r;
			g += alpha_g;
			b += alpha_b;
            
			Current = new Color((int)r, (int)g, (int)b);
        }
    }
}
