/*
 * Turns stored energy into an emitted beam. Pressing the sprite creates an EnergyPiece placed just
 * past the first reflector and aimed in one of four directions chosen by WorldObjectType. While
 * the press lasts, each Update moves stored energy into that piece's power, and releasing
 * activates the piece and lets go of it. Changing the grid index or the direction re-syncs the
 * sprite position, launch angle and arrow index.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Light.LightEngine.Shell;
using Light.Drawing;
using VelraRio;
using Light.LightEngine.Logic;
using VelraRio.Controls;
using Light.Serialization;
using Light.LightEngine;

namespace Light.Logic.Abstract
{
    public abstract class Illuminant : Receiver
    {
        /// <summary>
        /// Launch direction in radians for new pieces, derived from WorldObjectType in its setter.
        /// </summary>
        private float Angle;
        /// <summary>
        /// Highest direction index; IncrementWorldObjectType wraps past it back to 0.
        /// </summary>
        public const int MAX_WORLD_OBJECT_TYPE = 3;


        public override Vector2 ReflectorsPadding
        {
            get
            {
                return new Vector2(10, 6);
            }
        }

        public override int i
        {
            get
            {
                return base.i;
            }
            set
            {
                base.i = value;
                UpdateSpritePosition();
            }
        }

        public override int j
        {
            get
            {
                return base.j;
            }
            set
            {
                base.j = value;
                UpdateSpritePosition();
            }
        }

        /// <summary>
        /// Reassigning WorldObjectType to itself reruns its setter, recomputing Angle and the arrow
        /// index for the moved sprite.
        /// </summary>
        void UpdateSpritePosition()
        {
            sprite.Position = position;
            this.WorldObjectType = this.WorldObjectType;
        }



        [Serializable]
        [Deserializable]
        public int WorldObjectType
        {
            get
            {
                return worldObjectType;
            }
            set
            {
                worldObjectType = value;
               

                // Directions 0 to 3 map to 30, 150, 210 and 330 degrees; any other value keeps the
                // previous Angle but is still passed to the sprite as the arrow index.
                switch (worldObjectType)
                {
                    case 0: Angle = MathHelper.Pi / 6; break;
                    case 1: Angle = MathHelper.Pi * 5 / 6; break;
                    case 2: Angle = MathHelper.Pi * 7 / 6; break;
                    case 3: Angle = MathHelper.Pi * 11 / 6; break;
                }

                ((DrawingIlluminant)this.sprite).ArrowIndex = this.worldObjectType;
            }
        }



        public void IncrementWorldObjectType()
        {
            // Writes the field directly, then the self-assignment below runs the setter once with
            // the wrapped value, e.g. 3 becomes 4, which exceeds 3 and wraps to 0.
            worldObjectType++;

            if (worldObjectType > MAX_WORLD_OBJECT_TYPE)
                worldObjectType = 0;


            WorldObjectType = WorldObjectType;
        }







        #region [Поля]
        /// <summary>
        /// Amount drained from storage into the held piece per Update.
        /// </summary>
        double energyAccumulationSpeed = 3;



        int worldObjectType;
        /// <summary>
        /// True from press until release; Update drains only while it is set.
        /// </summary>
        bool is_illumination;
        #endregion
        #region [Методы]

        public Illuminant()
            : base()
        {
            
        }

  
        protected override void Sprite_Up(object sender, VelraRio.Controls.InputEventArgs eventArgs)
        {
            base.Sprite_Up(sender, eventArgs);

            // Activating the piece and clearing the reference makes the next press build a new
            // piece instead of feeding this one.
            if (this.TempEnergy != null)
            {
                this.TempEnergy.IsActive = true;
                TempEnergy = null;
            }

            this.is_illumination = false;
        }

        protected override void Sprite_Down(object sender, VelraRio.Controls.InputEventArgs eventArgs)
        {
            base.Sprite_Down(sender, eventArgs );

            this.is_illumination = true;
            // An empty illuminant still enters the pressed state, but with no piece Update has
            // nothing to feed.
            if (Accumulation > 0)
            {

                CreateEnergy();
            }


        }
        protected override void Sprite_Click(object sender, InputEventArgs eventArgs)
        {
            base.Sprite_Click(sender, eventArgs);
        }

        protected override void Button_Over(object sender, InputEventArgs eventArgs)
        {
            base.Button_Over(sender, eventArgs);

            ((IPopingUp)this.sprite).Popup.IsPopup = true;
        }

        protected override void Button_Out(object sender, InputEventArgs eventArgs)
        {
            base.Button_Out(sender, eventArgs);

            ((IPopingUp)this.sprite).Popup.IsPopup = false;
        }


        protected EnergyPiece TempEnergy { get; private set; }
        
        /// <summary>
        /// Virtual so subclasses can supply their own piece; the piece takes the type of the stored
        /// energy.
        /// </summary>
        protected virtual EnergyPiece CreateEnergyInstance()
        {
            return new EnergyPiece(world, this)
            {
                EnergyType = Accumulation.EnergyType
            };
        }

        /// <summary>
        /// Requires at least one reflector, since the start point is measured from the midpoint of
        /// the first one.
        /// </summary>
        void CreateEnergy()
        {
            TempEnergy = CreateEnergyInstance();
            TempEnergy.Angle = this.Angle;
            world.AddEnergy(TempEnergy);
            Vector2 coordinates = UnitConverter.ToCoordinates(position + new Vector2(0, SQUARE_HEIGHT / 2f));
            Vector2 reflectorCoordinates = VelraRio.Tools.Vector2Utils.Midpoint(
                reflectors[0].startCoordinates,
                reflectors[0].endCoordinates
                );
            // Example: if that midpoint lies 2 units from the cell point, the piece starts 3 units
            // away along Angle.
            float distance = 1/*radius*/ + (float)Vector2.Distance(coordinates, reflectorCoordinates);

            TempEnergy.coordinates = coordinates + distance * new Vector2(
                    (float)System.Math.Cos(TempEnergy.Angle),
                    (float)System.Math.Sin(TempEnergy.Angle)
                );
        }

        public override void AddInWorld(World world)
        {

            base.AddInWorld(world);
        }
        public override void RemoveFromWorld()
        {
            base.RemoveFromWorld();
        }

        public override Vector2 Center
        {
            get
            {
                return position + new Vector2(sprite.Width / 2f, sprite.Height / 2f);
            }
        }

        #endregion
        public override void Update()
        {
            base.Update();


            if (this.is_illumination)
            {
                if (TempEnergy != null)
                {
                    // With speed 3 and 7 stored, successive updates move 3, 3 and then the
                    // remaining 1 into the piece, leaving 0.
                    if (this.Accumulation >= this.energyAccumulationSpeed)
                    {
                        this.TempEnergy.Power += UnitConverter.ToPower(this.energyAccumulationSpeed);
                        this.Accumulation -= this.energyAccumulationSpeed;
                    }
                    else if (this.Accumulation > 0)
                    {
                        this.TempEnergy.Power += UnitConverter.ToPower(this.Accumulation).Value;
                        // SaveType keeps the current energy type; the Receiver setter copies the
                        // incoming type onto the stored energy, so new Energy(0) would switch it
                        // to Orange.
                        this.Accumulation = Energy.SaveType(0, this.Accumulation);
                    }
                }
            }

        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {


            base.Draw(spriteBatch);
        }

    }
}
