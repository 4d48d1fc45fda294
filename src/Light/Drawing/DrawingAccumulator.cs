/*
 * A clickable receiver with an isometric click area whose target sprite is always a new
 * AccumulatorAnimation, whatever sprite name is passed in.
 */
using VelraRio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
    public class DrawingAccumulator : DrawingReceiver
    {
        public override bool IsClickable => true;

        public bool IsPickOut { get; set; }

        public override ClickAreaType ClickAreaType
        {
            get
            {
                return ClickAreaType.Isometric;
            }
        }

        protected override MovieClip CreateTargetSprite(string sprite_name)
        {
            return new AccumulatorAnimation();
        }
    }
}
