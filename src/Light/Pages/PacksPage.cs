/*
 * Shows the pack-selection screen: one PackButton per pack inside a FlipView, under a title whose
 * child line reports completed levels out of the total. OnInitialized builds the buttons in pack
 * index order. OnNavigatedTo refreshes purchases, then recomputes each button's percentage and
 * lock state. UpdateLayout centers the view, or enables scrolling when the view is wider than the
 * visible area. A click opens LevelsPage for an unlocked pack, or under certain conditions leads
 * from a locked paid pack to FreePacksCompletedPage.
 */
using VelraRio;
using Light.Controls;
using Light.Shared.LocalStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Plugin.InAppBilling;
using System;
using System.Linq;
using VelraRio.Controls;

namespace Light.Pages
{
    public class PacksPage : Page
    {
        private FlipView view;
        private SimpleText title;
        private SimpleText subTitle;
        private PaidLevelsPanel paidLevelsPanel;

        public PacksPage()
        {
            IsLoaded = true;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            view = new FlipView();
            view.ItemsPadding = new Vector2(7, 6);
            // Height is capped at 340 or the window height minus 100, whichever is smaller; for
            // example, a 400-high window gives 300.
            view.MaxHeight = Math.Min(340, Window.Height - 100);

            // Buttons are added in ascending Index. OnNavigatedTo pairs view.Items[i] with
            // Packs[i], which matches only while the indices run 0, 1, 2 and so on in order.
            foreach (var item in LevelStructure.Packs.Values.OrderBy(x => x.Index))
            {
                PackButton packButton = new PackButton();
                packButton.CubeColor = item.Color;
                packButton.Title = LocalizedResources.Pack.Localized + " " + (item.Index + 1);
                // Tag holds the pack index as a boxed int; CubeButton_Click reads it back to pick
                // the pack.
                packButton.Tag = item.Index;
                packButton.Click += CubeButton_Click;
                view.Items.Add(packButton);
            }

            paidLevelsPanel = new PaidLevelsPanel();

            title = new SimpleText();
            title.ScaleX = title.ScaleY = 0.8f;
            title.Text = LocalizedResources.LevelsCompletedTitle.Localized;
            subTitle = new SimpleText();
            subTitle.Font = Fonts.OpenSans_Bold;
            // The subtitle starts 4 units above the title's bottom edge, so the two lines sit
            // tightly stacked.
            subTitle.Position.Y = title.Position.Y + title.Height - 4;
            title.Registration = subTitle.Registration = Registration.CenterUp;

            title.AddChild(subTitle);

            Camera.Zoom = CameraProperties.InitialZoom;
        }

        public override void Back()
        {
            ScreenManager.Navigate(typeof(MainPage));
        }

        public override void UpdateLayout()
        {         
            // Visible width in world units is the window width divided by the zoom; for example,
            // 800 px at zoom 2 gives 400. If the view is wider, scrolling is enabled and its left
            // edge is put at the left of the visible area, because the camera origin is the window
            // center.
            if (Window.Width * (1 / CameraProperties.InitialZoom) < view.Width)
            {
                view.IsScrollingEnabled = true;
                this.view.Position = new Vector2(-Window.Width * (1 / CameraProperties.InitialZoom), -view.Height) / 2f + new Vector2(0, 14);
            }
            else
            {
                view.IsScrollingEnabled = false;
                // Otherwise the view is centered on the origin, shifted 14 units down in both
                // cases.
                this.view.Position = new Vector2(-view.Width, -view.Height) / 2f + new Vector2(0, 14);
            }

            // Places the title block above the view's top edge, leaving room for both text lines
            // plus a 5-unit gap.
            title.Position.Y = -view.Height / 2 - title.Height - subTitle.Height - 5;

            Camera.Origin2 = new Vector2(Window.Width / 2, Window.Height / 2);
        }

        private void Help_Click(object sender, InputEventArgs eventArgs)
        {
            ScreenManager.Navigate(typeof(HelpPage));
        }

        public override async void OnNavigatedTo(Type navigatedFrom)
        {
            base.OnNavigatedTo(navigatedFrom);

            // Purchases are refreshed first, because the lock state of paid packs reads
            // IsPaidLevelsWasBought.
            await InAppPurchase.UpdatePurchases();

            // Starts at 1 so the first pack always passes the completeness threshold.
            float previousCompleteness = 1;
            for (int i = 0; i < LevelStructure.Packs.Count; i++)
            {
                Pack pack = LevelStructure.Packs[i];
                // Completeness is a 0–1 fraction and is shown as a rounded whole percent; for
                // example, 0.456 becomes 46.
                float levelCompleteness = Shared.LocalStorage.Logic.GetPackCompleteness(pack);
                ((PackButton)this.view.Items[i]).Percents = (float)Math.Round(levelCompleteness * 100);

                // A pack opens only if the previous pack is at least 60% complete, and a paid pack
                // also needs the purchase. For example, completeness 0.7 then 0.5 opens packs 0
                // and 1 but locks pack 2.
                if (pack.IsPaid)
                {
                    ((PackButton)this.view.Items[i]).IsPackOpened =  !(previousCompleteness >= 0.6) ? false : InAppPurchase.IsPaidLevelsWasBought ? true : false;
                }
                else
                {
                    ((PackButton)this.view.Items[i]).IsPackOpened = !(previousCompleteness >= 0.6) ? false : true;
                }

                previousCompleteness = levelCompleteness;
            }

            // The total is the number of level paths summed across all packs. The completed count
            // and the total are passed in that order to the localized format string.
            int levelCount = LevelStructure.Packs.Values.Sum(x => x.LevelPaths.Count);
            int completedLevelsCount = Shared.LocalStorage.Logic.GetCompletedLevelsCount();
            subTitle.Text = string.Format(LocalizedResources.LevelsCompletedSubTitle.Localized, completedLevelsCount, levelCount);
        }

        public override void Update()
        {
            base.Update();
            this.view.Update();
            this.paidLevelsPanel.Update();
            this.title.Update();
            this.subTitle.Update();           
        }

        public override void Predraw(SpriteBatch spriteBatch)
        {
            base.Predraw(spriteBatch);
        }

        private void CubeButton_Click(object sender, InputEventArgs eventArgs)
        {
            // Plays the click sound at volume 0.1 with no pitch or pan change.
            Graphics.Sound[Sound.Click].Play(0.1f, 0, 0);
            var button = (PackButton)sender;
            var index = (int)button.Tag;
            
            // A locked free pack ignores the click. A locked paid pack navigates only when the
            // pack at key 8 is at least 60% complete and the purchase is missing. An opened pack
            // navigates to LevelsPage and hands it the pack index from Tag.
            if (!((PackButton)sender).IsPackOpened)
            {
                if (LevelStructure.Packs[index].IsPaid)
                {
                    if (Shared.LocalStorage.Logic.GetPackCompleteness(LevelStructure.Packs[8]) >= 0.6 && !InAppPurchase.IsPaidLevelsWasBought)
                    {
                        ScreenManager.Navigate(typeof(FreePacksCompletedPage));
                    }
                }           
            }
            else
            {
               ((LevelsPage)ScreenManager.Navigate(typeof(LevelsPage))).PackIndex = (int)((PackButton)sender).Tag;
            }          
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            spriteBatch.End();
            // Restarts the batch with the camera transform for the centered content, then reopens
            // it plain below so the batch is left open untransformed.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, this.Camera.GetTransformation(Graphics.GraphicsDevice));

            this.view.Draw(spriteBatch);
            this.title.Draw(spriteBatch);
            this.subTitle.Draw(spriteBatch);

            spriteBatch.End();
            spriteBatch.Begin();
        }
    }
}
