/*
 * A program animation whose Update does nothing, for objects that stay still.
 */
namespace Light.Drawing.ProgramAnimations
{
    public class EmptyAnimation : IProgramAnimation
    {
        public EmptyAnimation()
        {

        }
                
        public void Update()
        {
            
        }
    }
}
