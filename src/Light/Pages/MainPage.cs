/*
 * Builds the main menu. The logo, lighthouse and play button are drawn under the page camera. The
 * help and authors text buttons sit at the bottom-right through a second camera. The sound toggle
 * is drawn in plain screen space. OnInitialized creates and wires the controls and sets both zooms
 * before the first layout pass. Update reruns UpdateLayout every frame so positions follow the
 * window size, then copies the page camera's zoom onto the second camera. Draw restarts the sprite
 * batch once for each of these coordinate spaces.
 */
namespace Light.Pages
{
    using VelraRio;
    using VelraRio.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;


    public class MainPage : Page
    {
        private LightHouse lightHouse;
        private MovieClip logo;        
        private RoundButton play;
        private TextButton help;
        private TextButton about;
        private Button soundController;       

        /// <summary>
        /// Second camera whose origin is set to the window's bottom-right corner, so controls
        /// placed at negative coordinates sit against that corner.
        /// </summary>
        private Camera2d RightButtonsCamera = new Camera2d();

        public MainPage()
        {
            this.logo = new MovieClip(Animations.MainMenu_Logo, 1f) { Registration = Registration.Center, ScaleX = 0.4f, ScaleY = 0.4f };

            this.lightHouse = new LightHouse() { Registration = Registration.CenterDown, ScaleX = 0.6f, ScaleY = 0.6f };

            IsLoaded = true;
        }    

        public override void OnInitialized()
        {
            base.OnInitialized();

            this.soundController = new Button(Animations.SoundOnButton) { Width = 70 };
            this.play = new RoundButton();
            this.play.Label.Text = LocalizedResources.Play.Localized;
            this.play.Padding = new Thickness(13, 34);
            this.play.Label.Scale = new Vector2(1.15f);

            this.play.OutColor = Color.White;
            this.play.OverColor = Color.Yellow;
            this.play.OverColor = Color.LightYellow;
            // One update here computes the button's size from its label plus padding, so
            // UpdateLayout can center it using play.Width.
            play.Update();

            help = new TextButton();
            help.Label.Text = LocalizedResources.Help.Localized;
            about = new TextButton();
            about.Label.Text = LocalizedResources.Authors.Localized;
            help.Padding = about.Padding = new Thickness(5, 9);
            help.Label.Scale = about.Label.Scale = new Vector2(0.85f);

            // The compound assignment multiplies ScaleY by the initial zoom first, then copies
            // that same result into ScaleX.
            this.soundController.ScaleX = this.soundController.ScaleY *= CameraProperties.InitialZoom;
            this.soundController.Camera = Camera2d.DefaultCamera;

            help.Camera = about.Camera = RightButtonsCamera;

            this.play.Click += this.Play_Click;
            help.Click += this.Help_Click;
            about.Click += this.About_Click;
            soundController.Click += this.SoundController_Click;

            // Both cameras start at the same zoom; Update keeps them equal afterwards so the
            // corner buttons scale with the rest of the page.
            RightButtonsCamera.Zoom = Camera.Zoom = CameraProperties.InitialZoom;

            UpdateLayout();
        }
     
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            this.soundController.Position = new Vector2(0, Window.Height - soundController.Height);
            this.logo.Position = new Vector2(0, - 100);
            // The lighthouse sits one logo width left of the logo's center and below the logo. Its
            // CenterDown registration means the Y value places its bottom edge.
            this.lightHouse.Position = new Vector2(this.logo.Position.X - logo.Width, lightHouse.Height / 2 + 100);
            // Subtracting half the play width centers it under the logo, whose registration is
            // Center; its top is 20 units below the logo's bottom edge.
            this.play.Position = new Vector2(this.logo.Position.X - this.play.Width / 2, this.logo.Position.Y + logo.Height / 2 + 20);
            // Negative offsets from the bottom-right origin put help's right edge 5 units and its
            // bottom 4 units inside the corner.
            help.Position = new Vector2(-help.Width - 5, -help.Height - 4);
            // The authors button is placed to the left of help, separated by one extra unit.
            about.Position = new Vector2(-about.Width - help.Width - 6, -about.Height - 4);
            // With the origin at the window center, world position (0,0) for the logo maps to the
            // middle of the screen.
            Camera.Origin2 = Window.Center;
            RightButtonsCamera.Origin2 = new Vector2(Window.Width, Window.Height);
        }

        private void SoundController_Click(object sender, InputEventArgs eventArgs)
        {
            // The current state is read back from the button's animation name, so each click flips
            // between the two graphics. SoundEffect.MasterVolume is global to all sound effects.
            if (((Button)sender).AnimationData.Name == Animations.SoundOnButton)
            {
                ((Button)sender).SetGraphicsContainer(Animations.SoundOffButton);
                SoundEffect.MasterVolume = 0;
            }
            else
            {
                ((Button)sender).SetGraphicsContainer(Animations.SoundOnButton);
                SoundEffect.MasterVolume = 1;
            }
        }

        private async void Help_Click(object sender, InputEventArgs eventArgs)
        {
            GameActivity.StartFeedbackActivity();
        }

        private void About_Click(object sender, InputEventArgs eventArgs)
        {
        }

        private void Play_Click(object sender, InputEventArgs eventArgs)
        {
            ScreenManager.Navigate(typeof(PacksPage));
        }      

        public override void Update()
        {
            base.Update();
            this.UpdateLayout();
            this.soundController.Update();
            this.lightHouse.Update();
            this.logo.Update();
            this.play.Update();
            this.help.Update();   
            
            // Copied after the page update so the corner buttons follow any zoom change made to
            // the page camera in this frame.
            RightButtonsCamera.Zoom = Camera.Zoom;
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // The batch left open by base.Draw is ended and restarted with the page camera's
            // transform, so the centered content scales and moves with that camera.
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, this.Camera.GetTransformation(Graphics.GraphicsDevice));

            this.lightHouse.Draw(spriteBatch);
            this.logo.Draw(spriteBatch);
            this.play.Draw(spriteBatch);          

            spriteBatch.End();
            // Help is drawn under the corner camera so its negative coordinates resolve relative
            // to the bottom-right of the window.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, RightButtonsCamera.GetTransformation(Graphics.GraphicsDevice));

            help.Draw(spriteBatch);

            spriteBatch.End();       
            // Reopened with no transform for the sound toggle, whose position is in raw window
            // pixels; the batch is left open after this method returns.
            spriteBatch.Begin();

            soundController.Draw(spriteBatch);
        }
    }
}
