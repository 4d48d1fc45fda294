/*
 * Relay that spreads energy from light hitting it to nearby receivers. Each Update rebuilds the
 * list of lighthouses, buoys, other towers and transformers within three cells in both i and j,
 * keeping one EnergyTransfer visual per receiver. When its reflectors lose energy, SendEnergy
 * splits it evenly among receivers that are not full, hands it on through towers not yet involved,
 * and repeats with the remainder. The tower stores nothing: Accumulation reads 0, MaxAccumulation
 * reads 1, and both setters throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Light.Drawing;
using Light.Logic.Abstract;
using Light.LightEngine.Logic;
using Light.Extensions;
using VelraRio;
using Light.LightEngine.Shell;

namespace Light.Logic
{
    public class Tower : WorldObject, IReceiver
    {
        private const int TRANSFER_DISTANCE = 3;

        public bool IsAnotherTowerConnected { get; set; }

        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return true;
            }
        }

        public Energy Accumulation
        {
            get
            {
                // Reading 0 against a maximum of 1 means towers always count as not full in
                // SendEnergy.
                return new Energy(0);

            }
            set
            {
                throw new System.InvalidOperationException();
            }
        }
        public Energy MaxAccumulation
        {
            get
            {
                return new Energy(1);

            }
            set
            {
                throw new System.InvalidOperationException();
            }
        }

        private List<IReceiver> reciviers = new List<IReceiver>();

        public Tower()
        {
            

            
        }
        protected override DrawingSprite CreateSprite()
        {
            return new DrawingTower();
        }

        protected override void Reflector_Reflecting(Reflector sender, List<LightEngine.Logic.CoreSource> sources, List<Energy> lostEnergies)
        {
            base.Reflector_Reflecting(sender, sources, lostEnergies);

            this.SendEnergy(new TowerEnergy()
            {
                Accumulation = lostEnergies.Sum()
            });

        }

        protected List<WorldObject> GetTransferObjects()
        {
            List<WorldObject> result = new List<WorldObject>();

            result.AddRange(world.Lighthouses);
            result.AddRange(world.Buoys);
            result.AddRange(world.Towers.Where(x=>x!=this));
            result.AddRange(world.Transformers);

            return result;
        }

        List<Drawing.EnergyTransfer> energyTransfers = new List<Drawing.EnergyTransfer>();

        private void FindNearObjects()
        {
            int prevReceiverCount = reciviers.Count;
            this.reciviers.Clear();
            Func<WorldObject, bool> actionWorldObject = (WorldObject obj) =>
            {
                // Covers a 7 by 7 block centred on the tower; each object found must implement
                // IReceiver for the cast.
                if (System.Math.Abs(obj.i - this.i) <= TRANSFER_DISTANCE && System.Math.Abs(obj.j - this.j) <= TRANSFER_DISTANCE)
                {
                    this.reciviers.Add((IReceiver)obj);
             
                }

                return true;
            };
            foreach (var item in GetTransferObjects())
            {
                actionWorldObject(item);

                
            }

            if (reciviers.Count != prevReceiverCount)
            {
                // Visuals are kept in step with the receiver count: growing from 2 to 5 appends 3,
                // and shrinking from 5 to 2 removes 3 from the front.
                int sign = Math.Sign( (reciviers.Count - prevReceiverCount));
                if (sign > 0)
                {
                    for (int i = prevReceiverCount; i != reciviers.Count; i += sign)
                    {
                        this.energyTransfers.Add(new Drawing.EnergyTransfer()
                        {
                            MIN_WAVE_ALPHA = 0,
                            color = Microsoft.Xna.Framework.Color.Yellow,
                            alpha = IsAnotherTowerConnected ? 0 : 0.8f,
                            stroke = 1.6f,
                            offset_step = 0.09f,
                            step = 0.01f
                        });
                    }
                }
                else
                {
                    for (int i = prevReceiverCount; i != reciviers.Count; i += sign)
                    {
                        this.energyTransfers.RemoveAt(0);
                        
                    }
                }
            }

        }

        void SendEnergy(TowerEnergy energy)
        {
            // Zero energy ends the recursion.
            if (energy.Accumulation == 0)
                return;
            bool isTransfered = false;
            // Registers this tower on the energy; towers for which IsInvolved reports true are
            // skipped below.
            energy.AddObject(this);
            List<IReceiver> owners = this.reciviers.Where(x => x.Accumulation < x.MaxAccumulation).ToList();
            // Example: 9 units over three non-tower receivers with room 2, 5 and 10 gives shares
            // of 3, deltas of 2, 3 and 3, and 1 unit left for the next round. With no non-full
            // receivers the share is infinite, but the loop does not run.
            var e = energy.Accumulation / (float)owners.Count;

            

            for (int i = 0; i < owners.Count; i++)
            {
                var obj = owners[i];
                // Each non-tower takes the smaller of its free room and the share.
                var delta = new Energy(System.Math.Min((float)(obj.MaxAccumulation.Value - obj.Accumulation.Value), e.Value),e.EnergyType);
 
                if (obj is Tower)
                {
                    // A tower is handed the whole energy object rather than a share.
                    if (!energy.IsInvolved(obj))
                    {
                        (obj as Tower).SendEnergy(energy);
                        isTransfered = true;
                    }
                    else
                        continue;
                }
                else
                {
                    obj.Accumulation += delta;
                    energy.Accumulation -= delta;

                    // isTransfered is overwritten per receiver, so after the loop it reflects the
                    // last receiver that set it.
                    isTransfered = delta > 0;
                }

                if (isTransfered)
                {
                    // energyTransfers lines up by position with reciviers, so the receiver's list
                    // index picks its visual; amp 9 and offset_step 0.22 mark a pulse.
                    this.energyTransfers[this.reciviers.IndexOf(obj)].amp = 9;
                    this.energyTransfers[this.reciviers.IndexOf(obj)].offset_step = 0.22f;
                }
            }

            // Another round spreads what is left over the receivers that still have room.
            if (isTransfered)
                this.SendEnergy(energy);


        }

        public override void Update()
        {
            base.Update();

            FindNearObjects();

            for (int i = 0; i < this.energyTransfers.Count; i++)
            {
                // Pulses decay by 1/1.05 per Update: offset_step falls from 0.22 to its 0.05 floor
                // in about 31 updates, and amp 9 drops to about 1 after 45.
                this.energyTransfers[i].amp /= 1.05f;
                this.energyTransfers[i].offset_step /= 1.05f;

                this.energyTransfers[i].offset_step = System.Math.Max(0.05f, this.energyTransfers[i].offset_step);

                // Each endpoint is the sprite position raised by how much the drawn target sprite
                // is taller than the cell sprite.
                this.energyTransfers[i].end = this.sprite.Position - new Microsoft.Xna.Framework.Vector2(0, sprite.targetSprite.Height - sprite.Height);
                this.energyTransfers[i].start = ((WorldObject)this.reciviers[i]).sprite.Position - new Microsoft.Xna.Framework.Vector2(0, ((WorldObject)this.reciviers[i]).sprite.targetSprite.Height - ((WorldObject)this.reciviers[i]).sprite.Height);
                this.energyTransfers[i].Update();
            }
        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            foreach (var item in energyTransfers)
                item.Draw(spriteBatch);
        }



    }
}
