/*
 * An illuminant whose target sprite is a red-tinted bulb clip, 64 wide and anchored at its bottom
 * centre, that carries the arrow.
 */
using VelraRio;
using Microsoft.Xna.Framework;

namespace Light.Drawing
{
    public class DrawingBurnedOutIlluminant : DrawingIlluminant
    {
        protected override MovieClip CreateTargetSprite(string sprite_name)
        {
            // The base result is not returned; the arrow is attached to the bulb clip built below,
            // and that clip is returned instead.
            base.CreateTargetSprite(sprite_name);

            var b = new LightBulbAnimation()
            {
                Width = 64,
                Registration = Registration.CenterDown
            };

            b.AddChild(arrow);

            b.Color = Color.Red;

            return b;
        }
    }
}
