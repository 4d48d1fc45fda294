/*
 * Wheel direction; FlipView turns Down into a step of -100 and Up into +100.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
    public enum ScrollType
    {
        Down,
        Up
    }
}
