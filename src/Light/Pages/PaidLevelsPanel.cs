/*
 * A MovieClip panel built from a fixed animation key. It holds an attention icon and an Unlock
 * round button, added as children. Update and Draw forward to the base clip first and then to the
 * button and the icon, so the icon is drawn over the button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio.Controls;
using VelraRio;

namespace Light.Pages
{
    public class PaidLevelsPanel : MovieClip
    {
        RoundButton unlockButton;
        MovieClip icon;

        SimpleText title;  

        public PaidLevelsPanel()
            :base("202cb962ac59075b964b07152d234b70", 1f)
        {
            unlockButton = new RoundButton();
            unlockButton.Label.Text = LocalizedResources.Unlock.Localized;
            unlockButton.Label.Font = Fonts.OpenSans_Bold;
            unlockButton.Padding = new Thickness(13, 34);
            // The label keeps its natural scale here; RoundButton's own constructor had set it to
            // 0.9.
            unlockButton.Label.Scale = new Vector2(1f);

            unlockButton.OutColor = Color.White;
            unlockButton.OverColor = Color.Yellow;
            unlockButton.OverColor = Color.LightYellow;

            icon = new MovieClip(Animations.AttentionIcon, 1f);
            icon.Registration = VelraRio.Registration.Center;

            AddChild(this.icon);
            AddChild(unlockButton);          
        }

        public override void Update()
        {
            base.Update();
            unlockButton.Update();
            icon.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            unlockButton.Draw(spriteBatch);
            icon.Draw(spriteBatch);
        }
    }
}
