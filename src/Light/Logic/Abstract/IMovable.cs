/*
 * Tells whether an object can move against a given swap object, and whether it has a movable
 * element.
 */
namespace Light.Logic.Abstract
{
    public interface IMovable
    {
        bool CanMove(WorldObject swapObject);

        bool HasMovableElement { get; }
    }
}
