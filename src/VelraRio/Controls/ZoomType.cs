/*
 * Tells apart zoom driven by a mouse from zoom driven by a touch sensor.
 */
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio.Controls
{
    public enum ZoomType
    {
        Mouse,
        Sensor
    }
}
