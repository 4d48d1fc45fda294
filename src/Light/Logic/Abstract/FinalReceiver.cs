/*
 * Restricts a receiver to a single energy type: incoming energy of any other type is ignored, and
 * changing TargetEnergy recasts what is already stored to the new type.
 */
using Light.LightEngine.Shell;
using Light.LightEngine.Logic;
using Light.Extensions;
using Light.Serialization;

namespace Light.Logic.Abstract
{
    public abstract class FinalReceiver : Receiver
    {
        EnergyType targetEnergy;

        [Serializable]
        [Deserializable]
        public EnergyType TargetEnergy
        {
            get
            {
                return targetEnergy;
            }
            set
            {
                
                targetEnergy = value;
                // ChangeType returns a copy already carrying the new type, so it passes the type
                // check in the setter below instead of being dropped.
                Accumulation = Energy.ChangeType(Accumulation, targetEnergy);
            }
        }
    
        public override Energy Accumulation
        {
            get
            {
                return base.Accumulation;
            }
            set
            {
                // Mismatched energy is discarded without changing the stored amount.
                if (value.EnergyType != TargetEnergy)
                    return;

                value.EnergyType = targetEnergy;
                base.Accumulation = value;
            }
        }
    }

}
