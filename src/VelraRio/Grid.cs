/*
 * Turns the four input events its base exposes into public events of its own: the constructor
 * subscribes a handler to each, and every handler stores the event position before raising the
 * matching event. The events start as empty delegates, so raising them needs no null check when
 * nobody subscribes.
 */
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio
{
    public class Grid :InteractiveObject
    {
        /// <summary>
        /// Last position from any of the four events; nothing else writes it.
        /// </summary>
        Microsoft.Xna.Framework.Point captured_position;
        public event InputEventHandler Click = delegate { };
        public event InputEventHandler Down = delegate { };
        public event InputEventHandler Up = delegate { };
        public event InputEventHandler Move = delegate { };

        public Grid() : base("202cb962ac59075b964b07152d234b70")
        {
            this.ListenClick += new InputEventHandler(inputController_Click);
            this.ListenMove += new InputEventHandler(inputController_Move);
            this.ListenDown += new InputEventHandler(inputController_Down);
            this.ListenUp += new InputEventHandler(inputController_Up);
        }
       

        private void inputController_Move(InputControllerEventArgs eventArgs)
        {
            captured_position = eventArgs.Position;
            this.Move(eventArgs);
        }

        private void inputController_Up(InputControllerEventArgs eventArgs)
        {
            captured_position = eventArgs.Position;
            this.Up(eventArgs);
        }

        /// <summary>
        /// Only this handler is virtual; an override replaces both the position update and the Down
        /// event unless it calls base.
        /// </summary>
        protected virtual void inputController_Down(InputControllerEventArgs eventArgs)
        {
            captured_position = eventArgs.Position;
            this.Down(eventArgs);
        }

        private void inputController_Click(InputControllerEventArgs eventArgs)
        {
            captured_position = eventArgs.Position;
            this.Click(eventArgs);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
