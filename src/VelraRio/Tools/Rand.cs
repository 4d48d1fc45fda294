/*
 * One shared Random serves every overload: integer results include min and exclude max, float
 * results run from min towards max, and Vector2 and Point use X as min and Y as max.
 */
using System;
using Microsoft.Xna.Framework;

namespace VelraRio.Tools
{
    public static class Rand
    {
        static Random r = new Random();

        public static int Get (int min, int max)
        {
            return r.Next(min, max);
        }

        public static float Get(float min, float max)
        {
            return (float)((max - min) * r.NextDouble() + min);
        }

        public static float Get(Vector2 a)
        {
            return (float)((a.Y - a.X) * r.NextDouble() + a.X);
        }


        public static int Get(Point a)
        {
            return r.Next(a.X, a.Y);
        }
    }
}
