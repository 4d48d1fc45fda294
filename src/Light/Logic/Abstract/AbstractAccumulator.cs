/*
 * Adds a latched charged state to a receiver: IsCharged turns on once the stored energy reaches
 * the maximum and stays on until the stored energy falls back to exactly zero.
 */
using Microsoft.Xna.Framework;
using Light.LightEngine.Shell;
using Light.Drawing;
using VelraRio;
using Light.LightEngine.Logic;
using VelraRio.Controls;
using Light.Serialization;

namespace Light.Logic.Abstract
{
    public abstract class AbstractAccumulator : Receiver
    {
        [Deserializable]
        [Serializable]
        public float ChargeAccumulation { get; set; }
        public virtual bool IsCharged { get; protected set; }
        public override Energy Accumulation
        {
            get
            {
                return base.Accumulation;
            }
            set
            {
                // Set first so the checks below read the value left after the base setter's
                // clamping.
                base.Accumulation = value;
                // With max 10, reaching 10 latches charged, falling to 3 keeps it, and only
                // exactly 0 clears it.
                if (!IsCharged)
                {
                    if (Accumulation >= MaxAccumulation)
                    {
                        IsCharged = true;
                    }
                }
                else if (Accumulation == 0)
                {
                    IsCharged = false;
                }
            }
        }
    }
}
