/*
 * A source whose Update does nothing.
 */
namespace Light.LightEngine.Shell
{
    public class Source : Light.LightEngine.Logic.CoreSource
    {
        public override void Update()
        {
            
        }
    }
}
