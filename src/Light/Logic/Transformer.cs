/*
 * Illuminant that fires by itself: Update simulates a press once it holds any energy and a release
 * once it is empty, so stored energy is emitted without input. Its maximum reads float.MaxValue
 * and ignores writes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Light.Logic.Abstract;
using Light.Drawing;

namespace Light.Logic
{
    public class Transformer : Illuminant
    {
        public override Energy MaxAccumulation
        {
            get
            {
                return new Energy(float.MaxValue);
            }
            // Ignoring writes means Receiver's MaxAccumulation setter never runs, so the upper cap
            // and IsFull stay inactive.
            set
            {
                
            }
        }


        protected override DrawingSprite CreateSprite()
        {
            return new DrawingTransformer();
        }

        public Transformer()
        {
            
        }

       public override void Update()
        {
            if (Accumulation > 0)
            {
                // down records the simulated press so Sprite_Down and Sprite_Up fire once per
                // transition rather than every frame.
                if (!down)
                {
                    down = true;
                    this.Sprite_Down(null, null);
                }
            }
            else
            {
                if (down)
                {
                    down = false;
                    this.Sprite_Up(null, null);
                }
            }

            // Runs after the press so a newly created piece is fed in the same Update.
            base.Update();
        }

        bool down = false;

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);



        }


    }
}
