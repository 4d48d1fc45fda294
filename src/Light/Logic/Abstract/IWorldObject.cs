/*
 * Contract for objects that can be added to a World and removed again.
 */
using Light.LightEngine.Shell;

namespace Light.Logic.Abstract
{
    public interface IWorldObject
    {
        void AddInWorld(World world);
        void RemoveFromWorld();
    }
}
