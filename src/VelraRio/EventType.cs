/*
 * Pointer event kinds: click, press down, release and move.
 */
namespace VelraRio
{
    public enum EventType
    {
        Click,
        Down,

        Up,
        Move
    }
}
