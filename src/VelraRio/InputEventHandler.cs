/*
 * Input event delegate, plus whether input came from a touch sensor or a mouse.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
    public delegate void InputEventHandler(InputControllerEventArgs eventArgs);

    public enum InputType
    {
        Sensor,
        Mouse
    }
}
