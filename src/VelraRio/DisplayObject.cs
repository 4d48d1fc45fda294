/*
 * Adds a local position and an optional parent to a screen component, and works out the absolute
 * position by summing positions up the parent chain. AddChild and RemoveChild only set or clear
 * the child's Parent link; no list of children is kept here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using VelraRio.Controls;

namespace VelraRio
{
    public class DisplayObject : GameScreenComponent
    {
        public Vector2 Position = new Vector2(0, 0);

        public virtual DisplayObject Parent { get; private set; }

        public DisplayObject()
        {
        }

        /// <summary>
        /// Recursive sum up the chain: a parent at (10,5) with a child at (3,4) gives (13,9), and a
        /// grandchild at (1,1) gives (14,10).
        /// </summary>
        public virtual Vector2 RealPosition()
        {
            if(this.Parent == null)
            {
                return new Vector2(this.Position.X, this.Position.Y);
            }

            var pre = this.Parent.RealPosition();

            return new Vector2(this.Position.X + pre.X, this.Position.Y + pre.Y);
        }

        public virtual void AddChild(DisplayObject child)
        {
            child.Parent = this;
        }


        public virtual void RemoveChild(DisplayObject child)
        {
            child.Parent = null;
        }

    }
}
