/*
 * A lighthouse clip with a Clouds layer drawn partly behind it and partly in front, so the
 * lighthouse appears among the clouds.
 */
using VelraRio;
using VelraRio.Tools;
using Light.Drawing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Pages
{
    public class LightHouse : PropertyGiverMovieClip
    {
        private Clouds clouds;

        public LightHouse()
            :base(Animations.MainMenu_Lighthouse)
        {
            clouds = new Clouds();
            clouds.CloudMinScale = 0.3f;
            clouds.CloudMaxScale = 0.7f;
            clouds.CloudsMinSpeed = 0.6f;
            clouds.CloudsMaxSpeed = 1.2f;
            clouds.CloudAnimationName = Animations.MainMenu_Cloud;
            clouds.Position = new Vector2(0, -Height + 490);

            // Attached with AddChild rather than through Childs, so the property copying of
            // PropertyGiverMovieClip does not reach the clouds.
            AddChild(clouds);
        }

        public override void Update()
        {
            base.Update();

            clouds.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Back clouds go first, then the lighthouse, then the front clouds over it.
            clouds.DrawBack(spriteBatch);

            base.Draw(spriteBatch);
            
            clouds.DrawFront(spriteBatch);
        }
    }
}
