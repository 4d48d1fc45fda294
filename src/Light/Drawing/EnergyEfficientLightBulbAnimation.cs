/*
 * A bulb animation drawn over a background frame. A segments clip shows the fill level through its
 * frame, and a glow clip sits beside it; FillColor tints both. The glow fades in or out by 0.1 per
 * update, within 0 to 1, as AnimateGlow directs.
 */
using VelraRio;
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace Light.Drawing
{
    public class EnergyEfficientLightBulbAnimation : PropertyGiverMovieClip, IReceiverAnimation, IGlowingAnimation
    {
		private MovieClip segments;
		private MovieClip glow;
		private bool animateGlow;

        /// <summary>
        /// Stays zero until AnimateGlow is first set, so the glow alpha does not change before
        /// then.
        /// </summary>
        private float glow_alpha_increment;

        public bool AnimateGlow
        {
            get { return animateGlow; }
            set
            {
                animateGlow = value;
                glow_alpha_increment = animateGlow ? 0.1f : -0.1f;
            }
        }

        /// <summary>
        /// The integer percent covered by each segment frame: 11 frames give 10, and 8 frames give
        /// 100 / 7 = 14.
        /// </summary>
        public int PercentFramesStep { get { return 100 / (segments.FrameCount - 1); } }

        private Color fillColor;

        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;
                segments.Color = glow.Color = fillColor;
            }
        }

        public EnergyEfficientLightBulbAnimation() : base(Animations.EnergyEfficientLightbulbBackground)
        {
            segments = new MovieClip(Animations.EnergyEfficientLightbulb);
            glow = new MovieClip(Animations.EnergyEfficientLightbulbGlow);
			Childs.Add(segments);
			Childs.Add(glow);
		}

        public override void Update()
        {
            base.Update();
            glow.Alpha += glow_alpha_increment;
            glow.Alpha = Math.Min(1, Math.Max(0, glow.Alpha));
        }
    }
}
