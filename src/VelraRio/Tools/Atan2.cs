/*
 * Returns the angle in radians, from -π to π, of the vector from b to a.
 */
using System;
using Microsoft.Xna.Framework;

namespace VelraRio.Tools
{
    public static class Atan2
    {
        public static double Get (Vector2 a, Vector2 b)
        {
            return Math.Atan2(a.Y-b.Y, a.X-b.X);
        }
    }
}
