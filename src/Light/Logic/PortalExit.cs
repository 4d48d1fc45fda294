/*
 * Marks the far end of a Portal: its reflectors are always active, and a Portal links to them by
 * index through its Exit setter. Reflectors use a padding of (10, 6), and Entrance holds a
 * reference back to a Portal.
 */
using VelraRio.Controls;
using Light.Drawing;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{

    public class PortalExit : WorldObject
    {

        /// <summary>
        /// Not assigned by the Portal Exit setter.
        /// </summary>
        public Portal Entrance;

        public override Vector2 ReflectorsPadding
        {
            get
            {
                return new Vector2(10f, 6f);
            }
        }

        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return true;
            }
        }

        public PortalExit() : base()
        {
        }

        protected override DrawingSprite CreateSprite()
        {
            return new DrawingPortalExit();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void NextDraw(SpriteBatch spriteBatch)
        {
            base.NextDraw(spriteBatch);
        }

    }

}
