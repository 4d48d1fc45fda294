/*
 * A page that congratulates the player, states how many paid levels exist, and offers a buy button
 * and a back-to-menu button, with a wind farm and a tower drawn on either side of the text.
 * OnInitialized builds every element and lays it out around the origin, and UpdateLayout moves the
 * origin of both cameras to the window centre. Update refreshes each element and keeps the
 * wind-farm camera 15% more zoomed than the page camera. Draw ends the caller's sprite batch,
 * draws the scene under the wind-farm camera and the text and buttons under the page camera, then
 * reopens a plain batch. A purchase either navigates to the packs page or reports the failure.
 */
using VelraRio;
using VelraRio.Controls;
using HttpClients;
using Light.Controls;
using Light.Drawing;
using Light.Logic;
using Light.NativeUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Linq;

namespace Light.Pages
{
    public class FreePacksCompletedPage : Page
    {
        VelraRio.Controls.TextBlock title;
        VelraRio.Controls.TextBlock subTitle;
        VelraRio.Controls.TextBlock mainText_FirstLine;
        VelraRio.Controls.TextBlock mainText_SecondLine;
        VelraRio.Controls.TextBlock footer;
        StyledButton buy;
        TextButton menu;

        DrawingWindFarm windFarm;
        DrawingTower tower;

        Camera2d windFarmCamera = new Camera2d();

        public FreePacksCompletedPage()
        {
            
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();

            // Counts levels across paid packs: two paid packs with 20 and 30 level paths give 50,
            // which replaces %PAID_LEVELS_COUNT% below.
            int paidCounter = LevelStructure.Packs.Where(x => x.Value.IsPaid)
                .Sum(x => x.Value.LevelPaths.Count);

            mainText_FirstLine = new VelraRio.Controls.TextBlock();
            mainText_FirstLine.ScaleX = mainText_FirstLine.ScaleY = 0.9f;
            mainText_FirstLine.Registration = Registration.Center;
            mainText_FirstLine.Text = LocalizedResources.BuyText_FirstLine.Localized;
            mainText_FirstLine.Position = new Vector2(0, -54);

            mainText_SecondLine = new VelraRio.Controls.TextBlock();
            mainText_SecondLine.ScaleX = mainText_SecondLine.ScaleY = 0.9f;
            mainText_SecondLine.Registration = Registration.Center;
            mainText_SecondLine.Text = LocalizedResources.BuyText_SecondLine.Localized
                .Replace("%PAID_LEVELS_COUNT%", paidCounter.ToString());
            mainText_SecondLine.Position = new Vector2(0, -34);

            footer = new VelraRio.Controls.TextBlock();
            footer.Scale = new Vector2(0.7f);
            footer.Alpha = 0.8f;
            footer.Registration = Registration.Center;
            // The footer's Y is the second line's height, not an offset from that line's position.
            footer.Position = new Vector2(0, mainText_SecondLine.Height);
            footer.Text = LocalizedResources.BuyFooter.Localized;            

            title = new VelraRio.Controls.TextBlock();
            title.ScaleX = title.ScaleY = 1.1f;
            title.Text = LocalizedResources.Congratulations.Localized;
            title.Font = Fonts.OpenSans_Bold;
            title.Registration = Registration.Center;
            title.Position = new Vector2(0, 
                mainText_FirstLine.Position.Y - mainText_FirstLine.Height / 2 - 64);

            subTitle = new VelraRio.Controls.TextBlock();
            subTitle.Scale = new Vector2(0.7f);
            subTitle.Alpha = 0.8f;
            subTitle.Registration = Registration.Center;
            subTitle.Text = LocalizedResources.BuySubTitle.Localized;
            subTitle.Position = new Vector2(0, title.Position.Y + title.Height - 4);

            windFarm = new DrawingWindFarm(new WindFarm()) { MinAnimationAcceleration = 1.2f };
            // The wind farm and the tower sit 2 pixels beyond each end of the first line's width
            // and share windFarmCamera.
            windFarm.Position = new Vector2(-mainText_FirstLine.Width / 2 - 2, 
                25);
            windFarm.Camera = windFarmCamera;
            
            tower = new DrawingTower();
            tower.Position = new Vector2(mainText_FirstLine.Width / 2 + 2, 
                25);
            tower.Camera = windFarmCamera;

            buy = new StyledButton();
            buy.AnimationData.Width = 210;
            buy.AnimationData.Height = 54;
            buy.Registration = Registration.Center;
            buy.Content.Text = LocalizedResources.Buy.Localized;
            buy.Content.Scale = new Vector2(1f,1f);
            buy.Click += Buy_Click;
            // Puts the buy button below the footer's bottom edge, lower by its own height plus 15.
            buy.Position.Y = footer.Position.Y + footer.Height / 2 + buy.Height + 15;

            menu = new TextButton();
            menu.Label.Text = LocalizedResources.BackToMenu.Localized;
            menu.Label.Alpha = 0.8f;
            menu.Label.Scale = new Vector2(0.7f, 0.7f);
            // Thickness(3, 3) pads 3 on top and bottom and 3 on right and left.
            menu.Padding = new Thickness(3,3);
            menu.Click += Menu_Click;
            // Width is read right after this update to centre the button with -Width / 2, since
            // its registration is not set to Center like the other elements.
            menu.Update();
            
            menu.Position = new Vector2(-menu.Width / 2, buy.Position.Y + buy.Height / 2 + 10);

            BackButton.IsVisible = false;

            IsLoaded = true;
        }     
        
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // Both cameras take the window centre as origin, so content laid out around (0, 0)
            // appears centred.
            windFarmCamera.Origin2 = Camera.Origin2 = Window.Center;
        }

        /// <summary>
        /// On success it navigates to the packs page, and a failure with no exception shows
        /// nothing. Any other failure builds an error dialog, sends a feedback request, and shows
        /// the dialog only after that request completes.
        /// </summary>
        private async void Buy_Click(object sender, InputEventArgs eventArgs)
        {
            var result = await InAppPurchase.BuyPaidLevels();

            if (result.IsSuccess)
            {
                ScreenManager.Navigate(typeof(PacksPage));
            }
            else if (result.Exception != null)
            {
                var alert = new Android.Support.V7.App.AlertDialog.Builder(GameActivity.MainActivity);
                alert.SetTitle(LocalizedResources.ErrorOnPurchaseTitle.Localized);

                // For billing purchase errors the report begins with the PurchaseError name, and
                // the dialog gets only the title, no message.
                if (result.Exception is InAppBillingPurchaseException)
                {
                    await FeedbackRequest.Request(AppIdentification.GetAppId().ToString(), 
                        ((InAppBillingPurchaseException)result.Exception).PurchaseError.ToString()
                        + "\n" + result.Exception.ToString());
                }
                else
                {
                    alert.SetMessage(LocalizedResources.ErrorOnPurchaseContent.Localized);
                    await FeedbackRequest.Request(AppIdentification.GetAppId().ToString(), 
                        result.Exception.ToString());
                }
                
                alert.Show();
            }
        }

        private void Menu_Click(object sender, InputEventArgs eventArgs)
        {
            ScreenManager.Navigate(typeof(PacksPage));
        }

        public override void Update()
        {
            base.Update();

            // Recomputed on every update, so the wind farm stays 15% larger than the page even
            // when Camera.Zoom changes.
            windFarmCamera.Zoom = Camera.Zoom * 1.15f;

            windFarm.Update();
            tower.Update();
            title.Update();
            subTitle.Update();
            mainText_FirstLine.Update();
            mainText_SecondLine.Update();
            footer.Update();
            buy.Update();
            menu.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // The caller's batch is ended first because a sprite batch cannot be begun twice, and
            // each pass below needs its own transform.
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, // render the windfarm first
                transformMatrix: windFarmCamera.GetTransformation(Graphics.GraphicsDevice));

            // Deferred mode keeps submission order within a pass, so the tower paints over the
            // wind farm.
            windFarm.Draw(spriteBatch);
            tower.Draw(spriteBatch);

            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend,
                transformMatrix: Camera.GetTransformation(Graphics.GraphicsDevice)); // render the rest


            title.Draw(spriteBatch);
            subTitle.Draw(spriteBatch);
            footer.Draw(spriteBatch);
            mainText_FirstLine.Draw(spriteBatch);
            mainText_SecondLine.Draw(spriteBatch);
            buy.Draw(spriteBatch);
            menu.Draw(spriteBatch);


            spriteBatch.End();

            // Reopened with no transform so that the caller's closing End still has a batch to
            // end.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
        }
    }
}
