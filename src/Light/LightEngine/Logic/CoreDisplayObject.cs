/*
 * Holds a position as two overridable floats, also read and written as one Vector2, with empty
 * Update and Draw hooks for subclasses to override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.LightEngine.Logic
{
    public class CoreDisplayObject
    {
        public virtual float coordinateX { get; set; }
        public virtual float coordinateY { get; set; }
        public Vector2 coordinates
        {
            get
            {
                return new Vector2(coordinateX, coordinateY);
            }

            // Writes through the virtual setters, so overrides such as the reactor's rectangle
            // update also run.
            set
            {
                coordinateX = value.X;
                coordinateY = value.Y;
            }
        }

        public virtual void Update()
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {

        }
    }
}
