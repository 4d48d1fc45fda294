/*
 * Stacks a colouring clip and a key clip on a background clip; both go into Childs, so frame,
 * alpha, scale, rotation and registration set on the whole stay in step across all three layers.
 */
using VelraRio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
    public class AccumulatorAnimation : PropertyGiverMovieClip, IReceiverAnimation
    {
        private MovieClip lock_coloring;
        private MovieClip lock_key;

        /// <summary>
        /// Only the colouring layer takes this tint; the background and key keep their own colours.
        /// </summary>
        private Color fillColor;
        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;

                lock_coloring.Color = fillColor;
            }
        }

        /// <summary>
        /// Whole-number division of 100 by the number of frame steps: 11 frames give 100 / 10 = 10,
        /// and 7 frames give 100 / 6 = 16.
        /// </summary>
        public int PercentFramesStep
        {
            get { return 100 / (lock_coloring.FrameCount - 1); }
        }

        public AccumulatorAnimation() : base(Animations.AccumulatorBackground)
        {
            lock_coloring = new MovieClip(Animations.AccumulatorColoring);
            // A later Alpha set on this clip replaces this 0.96, because the Alpha override copies
            // the parent's value to every child.
            lock_coloring.Alpha = 0.96f;

            lock_key = new MovieClip(Animations.AccumulatorKey);

            Childs.Add(lock_coloring);
            Childs.Add(lock_key);

        }
        
    }
}
