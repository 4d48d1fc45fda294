/*
 * Chooses whether an animation runs forward, Directly, or Back.
 */
namespace VelraRio
{
    public enum AnimationDirection
    {
        Directly,
        Back
    }
}
