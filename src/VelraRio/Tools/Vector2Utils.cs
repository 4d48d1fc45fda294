/*
 * Returns the point halfway between two vectors by averaging X and Y.
 */
namespace VelraRio.Tools
{
    using Microsoft.Xna.Framework;

    public static class Vector2Utils
    {
        public static Vector2 Midpoint(Vector2 vector_1, Vector2 vector2) { return new Vector2((vector_1.X + vector2.X)/2, (vector_1.Y + vector2.Y)/2); }
    }
}
