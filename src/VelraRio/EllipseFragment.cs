/*
 * One fragment of an ellipse effect: its position and alpha.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
    internal struct EllipseFragment
    {
        public Vector2 position;
        public float alpha;
    }
}
