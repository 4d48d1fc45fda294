/*
 * Pairs a star clip with the Progress that drives its horizontal position.
 */
using VelraRio;
using Microsoft.Xna.Framework;

namespace Light.Drawing
{
    public struct ReviewStar
    {
        public MovieClip Star;
        public Progress PositionX;
    }
}
