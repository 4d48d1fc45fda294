/*
 * Holds an accumulated Energy and the receivers taking part in its transfer; AddObject allows
 * duplicates.
 */
using Light.Logic.Abstract;
using System.Collections.Generic;

namespace Light.Logic
{

    public class TowerEnergy
    {

        public Energy Accumulation;
        private List<IReceiver> involvedInTransfer = new List<IReceiver>();

        public bool IsInvolved(IReceiver obj)
        {
            return involvedInTransfer.Contains(obj);
        }

        public void AddObject(IReceiver obj)
        {
            involvedInTransfer.Add(obj);
        }

    }

}
