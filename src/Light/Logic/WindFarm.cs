/*
 * Transformer whose intake counts double: any increase in Accumulation is doubled before it is
 * stored, while decreases, such as the drain while emitting, pass through unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VelraRio;
using Light.Logic.Abstract;
using Light.LightEngine.Shell;
using Light.Drawing;

namespace Light.Logic
{
    public class WindFarm: Transformer
    {
        public override Energy Accumulation
        {
            get
            {
                return base.Accumulation;
            }
            set
            {
                if (base.Accumulation < value)
                {
                    var delta = value - base.Accumulation;
                    

                    // Example: from 4, setting 7 gives a delta of 3 and stores 10; the sum takes
                    // the delta's type, which the subtraction took from the incoming value.
                    base.Accumulation = base.Accumulation + delta * 2;
                }
                else base.Accumulation = value;
            }
        }
  
      

        protected override DrawingSprite CreateSprite()
        {
            return new DrawingWindFarm(this);
        }

        public WindFarm()
            : base()
        {
            
        }

        public override void Update()
        {




            base.Update();
        }



        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
