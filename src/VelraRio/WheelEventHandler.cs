/*
 * Delegate shape for mouse-wheel handlers, such as FlipView's wheel scrolling.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
    public delegate void WheelEventHandler(WheelEventArgs eventArgs);
}
