/*
 * Base for objects that collect the energy their reflectors lose: each reflecting pass adds the
 * summed lost energy to Accumulation. The Accumulation setter floors at zero, caps at
 * MaxAccumulation once a maximum has been assigned, and maintains IsFull. It also pushes the ratio
 * text, fill volume and an occasional sound to the receiver sprite.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Light.LightEngine.Shell;
using Light.Drawing;
using VelraRio;
using Light.LightEngine.Logic;
using VelraRio.Controls;
using Light.Serialization;
using Light.Extensions;

namespace Light.Logic.Abstract
{
    public abstract class Receiver : WorldObject, IReceiver
    {
        /// <summary>
        /// Stays false until MaxAccumulation is assigned; until then there is no upper cap and
        /// IsFull is not updated.
        /// </summary>
        private bool IsMaxAccumulationSetted;

        public Receiver()
            : base()
        {
           

            
        }

  

        [Serializable]
        [Deserializable]
        public virtual Energy MaxAccumulation
        {
            get { return maxAccumulation; }
            set
            {
                IsMaxAccumulationSetted = true;

                if (value < 0)
                    value.Value = 0;

                // Energy equality compares only Value, so an equal amount returns here without
                // refreshing the sprite.
                if (this.maxAccumulation == value)
                    return;



                this.maxAccumulation = value;

                UpdateSpriteData();
            }
        }



        [Deserializable]
        public virtual Energy Accumulation
        {
            get { return accumulation; }
            set
            {
                // The incoming type is copied onto both stored values before the equality test, so
                // a type change takes effect even when the amount is unchanged.
                this.maxAccumulation.EnergyType = this.accumulation.EnergyType =
                    value.EnergyType;

                ((DrawingReceiver)this.sprite).EnergyType = this.Accumulation.EnergyType;

                if (value < 0)
                    value.Value = 0;

                if (this.accumulation == value)
                    return;
                this.accumulation = value;

                if (IsMaxAccumulationSetted)
                {
                    if (Accumulation >= MaxAccumulation)
                    {
                        // Re-enters through the virtual setter, and any override, with the cap;
                        // e.g. with max 10, a value of 12 stores 10 and sets IsFull.
                        Accumulation = MaxAccumulation;
                        IsFull = true;
                    }
                    else IsFull = false;
                }

                UpdateSpriteData();
            }
        }
        void UpdateSpriteData()
        {
            ((DrawingReceiver)this.sprite).Ratio = (int)Accumulation + "/" + (int)MaxAccumulation;
            // Volume is the fill ratio, e.g. 3 of 10 gives 0.3 and shows 30; a zero maximum gives
            // an infinite or NaN ratio that fails the range test below.
            double volume = Accumulation / MaxAccumulation;
            ((DrawingReceiver)this.sprite).Volume = volume * 100;

            if (IsUpdated)
            {
                // Plays once per newly reached multiple of 5, e.g. at 5, 10 and 15, and remembers
                // the value so it does not replay.
                if (Accumulation != prev_accumulation && Accumulation % 5 == 0 && volume <= 1 && volume >= 0)
                {
                    Graphics.Sound[Sound.up].Play(0.3f, (float)volume, 0);

                    prev_accumulation = (float)Accumulation;
                }
            }
        }

        
        public bool IsFull { get; private set; }



        Energy maxAccumulation = new Energy(1);
        float prev_accumulation = -1;
        Energy accumulation;



        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return true;
            }
        }


        protected override void Reflector_Reflecting(Reflector sender, List<LightEngine.Logic.CoreSource> sources, List<Energy> lostEnergies)
        {
            base.Reflector_Reflecting(sender, sources, lostEnergies);

            // Energy's + takes its right operand's type, so the stored energy adopts the type of
            // what arrived.
            this.Accumulation += lostEnergies.Sum();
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
