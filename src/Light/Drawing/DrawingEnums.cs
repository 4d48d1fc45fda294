/*
 * Click area shapes, isometric or flat, plus three small contracts: an object that owns a Popup, a
 * receiver animation with a fill colour and frame step, and a glow switch.
 */
using Microsoft.Xna.Framework;

namespace Light.Drawing
{
    public enum ClickAreaType
    {
        Isometric,
        TwoDimensions
    }

    public interface IPopingUp
    {
        Popup Popup { get; set; }
    }

    public interface IReceiverAnimation
    {
        int PercentFramesStep { get; }
        Color FillColor { get; set; }
    }

    public interface IGlowingAnimation
    {
        bool AnimateGlow { get; set; }
    }
}
