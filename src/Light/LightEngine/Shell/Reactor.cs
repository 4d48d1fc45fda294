/*
 * Turns the isReacting flag into edge events: React fires once when the flag becomes true and
 * StopReact once when it turns false. The private reacted flag remembers the last state reported.
 */
namespace Light.LightEngine.Shell
{
    public class Reactor : Light.LightEngine.Logic.CoreReactor
    {
        public override void Update()
        {
            if (isReacting)
            {
                if (!reacted)
                {
                    reacted = true;
                    React?.Invoke(this);
                }
            }
            else
            {
                if (reacted)
                {
                    reacted = false;
                    StopReact?.Invoke(this);
                }
            }
        }

        private bool reacted = false;

        public event ReactHandler React = (a) => { };
        public event ReactHandler StopReact = (a) => { };
        public delegate void ReactHandler(Reactor sender);
    }
}
