/*
 * Lists a pack's levels as numbered buttons in rows inside a vertical centered grid, and clicking
 * one opens GameActionScreen on that level. Setting PackIndex or resizing the window rebuilds the
 * buttons. UpdateViews runs after each rebuild and on navigation; it marks completed levels and
 * unlocks the completed count plus two. Draw switches the batch to the page camera transform and
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Shared;
using LocalStorage = Light.Shared.LocalStorage;

using Light.Controls;

using Xml = System.Xml.Linq;

using SQLite;

namespace Light.Pages
{
	public class LevelsPage : Page
	{
		/// <summary>
		/// How many levels are open beyond the number already completed.
		/// </summary>
		const int MAX_AVAILIBLE_LEVELS = 2;

		CenteredGridLine gridLine = new CenteredGridLine() { VerticalPadding = 20, Orientation = Orientation.Vertical};

		List<LightbulbButton> buttons = new List<LightbulbButton>();

		int packIndex;
		/// <summary>
		/// The setter rebuilds the grid at once, so the value must index an existing pack.
		/// </summary>
		public int PackIndex { get { return packIndex;} set {
				packIndex = value;
				UpdateButtons ();
			} }

		public LevelsPage()
		{
			IsLoaded = true;
		}

		public override void OnInitialized ()
		{
			base.OnInitialized ();
		}
		
		public override void Back()
		{
			ScreenManager.Navigate(typeof(PacksPage));
		}

		protected override void Window_WindowsSizeChanged (Rectangle bounds)
		{
			base.Window_WindowsSizeChanged (bounds);

			Camera.Origin2 = Window.Center;
			UpdateButtons ();
		}

		public override void OnNavigatedTo (Type navigatedFrom)
		{
			base.OnNavigatedTo (navigatedFrom);

			Camera.Origin2 = Window.Center;
			UpdateViews ();
		}

		void UpdateViews ()
		{
			int completedLevelsCount = 0;
			// Every button is locked first, then a leading run is unlocked. Because the run
			// depends on how many levels are completed and not on which ones, with 10 levels where
			// indices 0 and 5 are completed, indices 0 to 3 are unlocked, and level 5 shows as
			// completed but locked.
			for (int i = 0; i < buttons.Count; i++) {
				bool completed = LocalStorage.Logic.IsLevelCompleted (i, packIndex);
				buttons [i].IsLevelCompleted = completed;
				buttons [i].IsLevelLocked = true;
				if (completed) {
					completedLevelsCount++;
				}
			}

			int currentLevelsIndex = Math.Min (completedLevelsCount + MAX_AVAILIBLE_LEVELS, buttons.Count);
			for (int i = 0; i < currentLevelsIndex; i++) {
				buttons [i].IsLevelLocked = false;
			}
		}

		void UpdateButtons ()
		{
			gridLine.Items.Clear ();
			buttons.Clear ();

			var rows = new List<CenteredGridLine>();

			// 120 units divided by the zoom; at zoom 0.5 this is 240.
			var padding = 120.0f * (1f / CameraProperties.InitialZoom);

			var counter = 0;
			var rowIndex = -1;

			// Columns are the width in unzoomed units, minus padding on both sides, divided by the
			// cube width and truncated, with at least 3. With width 1280, zoom 1 and a cube 100
			// wide, (1280 - 240) / 100 = 10.4 gives 10.
			var spaces = (int)(((Window.Width * (1/CameraProperties.InitialZoom)) - ((padding * 2))) / Graphics.Animations[Animations.Cube].Width);
			var columns = Math.Max(3, spaces);

			foreach(var l in LevelStructure.Packs[packIndex].LevelPaths)
			{
				var button = new LightbulbButton();
				button.Content.Text = (counter + 1).ToString();
				button.Content.Font = Fonts.OpenSans_Bold;
				// The Tag holds the zero-based level index, while the label shows it one-based.
				button.Tag = counter;
				button.Click += CubeButton_Click;

				// A new row begins at each multiple of the column count; with 3 columns, levels 0,
				// 3 and 6 start rows.
				if (counter % columns == 0) {
					rowIndex++;
					rows.Add (new CenteredGridLine (){ HorizontalPadding=20 }); 
				}

				rows[rowIndex].Items.Add (button);
				buttons.Add (button);
				
				counter++;
			}

			foreach (var r in rows) {
				gridLine.Items.Add (r);
			}

			UpdateViews ();
		}

		void CubeButton_Click(object sender, InputEventArgs eventArgs)
		{
			Graphics.Sound[Sound.Click].Play(0.1f, 0f, 0f);

			// The Tag is unboxed back to the level index set in UpdateButtons.
			var button_tag = (int)(sender as LightbulbButton).Tag;

			var page = ScreenManager.Navigate(typeof(GameActionScreen)) as GameActionScreen;
			page.Load(packIndex, button_tag);
		}

		public override void Update()
		{
			base.Update();

			gridLine.Update ();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			spriteBatch.End ();
			spriteBatch.Begin(SpriteSortMode.Deferred,
				BlendState.AlphaBlend,
				null,
				null,
				null,
				null,
				Camera.GetTransformation(Graphics.GraphicsDevice));

			gridLine.Draw (spriteBatch);

			spriteBatch.End ();
			// Reopens the batch with default settings.
			spriteBatch.Begin();
		}
	}
}
