/*
 * Loop modes for an animation: Circle, Trigger or None.
 */
namespace VelraRio
{
    public enum AnimationLoop
    {
        Circle,
        Trigger,
        None
    }
}
