/*
 * Provides the base class for anything placed on a screen. Each instance gets a sequential Id and
 * binds to whichever screen is current when it is built, along with that screen's camera. A
 * component built while no screen is current uses the shared default camera instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VelraRio.Controls;

namespace VelraRio
{
    public abstract class GameScreenComponent
    {
        public object Tag;

        private static int CURRENT_ID;
        public readonly int Id;
        public GameScreen GameScreen;

        public virtual Camera2d Camera { get; set; }

        public GameScreenComponent()
        {
            // The counter is static and only ever goes up, so Ids are unique across all component
            // types for the life of the process.
            this.Id = CURRENT_ID++;
            // The screen is read at construction time, so a component must be created while its
            // intended screen is current.
            this.GameScreen = ScreenManager.CurrentScreen;
            
            if (this.GameScreen == null)
            {
                this.Camera = Camera2d.DefaultCamera;
            }
            else
            {
                this.Camera = this.GameScreen.Camera;
            }
        }
    }

}
