/*
 * A FlipView subclass that declares a render target field; its constructor adds nothing, and
 * Update and Draw only pass through to the base FlipView.
 */
using VelraRio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Light.Controls;

namespace Light.Pages
{
    public class BlurredFlipView : FlipView
    {
        RenderTarget2D renderTarget;

        public BlurredFlipView()
        {
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
