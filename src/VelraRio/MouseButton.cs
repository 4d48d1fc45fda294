/*
 * Mouse buttons that input handling tells apart: left and right.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace VelraRio
{
    public enum MouseButton
    {
        Left,
        Right
    }
}
