/*
 * An animation driven by code, advanced through calls to Update.
 */
namespace Light.Drawing.ProgramAnimations
{
    public interface IProgramAnimation
    {
        void Update();
    }
}
