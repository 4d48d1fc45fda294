/*
 * Converts between scales with one shared factor k: screen coordinates are k times grid positions,
 * and power is k times accumulation, for both doubles and Energy values.
 */
using Light.Logic;


using Microsoft.Xna.Framework;

namespace Light.LightEngine.Shell
{
    public static class UnitConverter
    {
        /// <summary>
        /// Public and mutable, so changing it rescales every conversion; e.g. at 10, coordinates
        /// (50,30) map to position (5,3).
        /// </summary>
        public static double k = 10.0;

        public static Vector2 ToPosition(this Vector2 coordinates)
        {
            return coordinates / (float)k;
        }

        public static Vector2 ToCoordinates(this Vector2 position)
        {
            return position * (float)k;
        }

#region Power/accumulation
        public static Light.Logic.Energy ToPower(this Light.Logic.Energy accumulation)
        {
            return accumulation * k;
        }
        public static Light.Logic.Energy ToAccumulation(this Light.Logic.Energy power)
        {
            return power / k;
        }
        public static double ToPower(this double accumulation)
        {
            return accumulation * k;
        }
        public static double ToAccumulation(this double power)
        {
            return power / k;
        }
#endregion
    }
}
