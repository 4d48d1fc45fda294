/*
 * Per-frame component contract: an IsLoaded flag plus Update, Predraw and Draw passes, the two
 * draw passes taking a SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace VelraRio.Controls
{
    public interface IGameComponent
    {
        bool IsLoaded { get; set; }

        void Update();

        void Predraw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);

        void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch);
    }
}
