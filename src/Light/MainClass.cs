/*
 * The game: sets up the graphics device and VelraRio's shared graphics, loads the content, keeps
 * VelraRio.Window in step with the game window, and each frame updates the current screen and
 * input and draws the screen. It starts on the main menu.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Views;
using Light.DataServices;
using Light.Pages;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;

namespace Light
{
	public class MainClass : Game
	{
		readonly GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;

		public MainClass()
		{
			// Locale keeps only the language part of the Java default locale, lowercased: en_US
			// gives en.
			ResourceReader.Locale = Java.Util.Locale.Default.ToString().Split('_')[0].ToLowerInvariant();

			graphics = new GraphicsDeviceManager(this)
			{
				PreferredBackBufferWidth = 1280,
				PreferredBackBufferHeight = 720,
				SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight
			};
			// VelraRio gets the manager and the preferred 1280 by 720 bounds now; LoadContent
			// later replaces the bounds with the actual viewport.
			VelraRio.Graphics.GraphicsDeviceManager = graphics;
			VelraRio.Window.SetBounds(new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight));
			Content.RootDirectory = "Content";
			IsMouseVisible = true;
			Window.AllowUserResizing = true;

			Services.AddService(typeof(View), new AndroidGameView(this));
		}

		protected override void LoadContent()
		{
			// VelraRio.Graphics gets the device before anything else, as VelraRio code such as
			// Level.Draw later reads it from there.
			VelraRio.Graphics.GraphicsDevice = GraphicsDevice;
			spriteBatch = new SpriteBatch(GraphicsDevice);

			string content = Path.Combine(AppContext.BaseDirectory, Content.RootDirectory);
			// Atlas textures are keyed by name, and Primitives2D.Initialize looks its texture up
			// by the atlas name its region holds.
			foreach (string name in Atlases.list)
				VelraRio.Graphics.Atlases[name] = Texture2D.FromFile(GraphicsDevice, Path.Combine(content, "Atlases", name + ".png"));
			LoadGraphics(Path.Combine(content, "Graphics.xml"));
			foreach (string name in Fonts.list)
				VelraRio.Graphics.Fonts[name] = Content.Load<SpriteFont>("Fonts/" + name);
			VelraRio.Graphics.DefaultFont = Fonts.OpenSans_Light;
			foreach (string name in Sound.list)
				VelraRio.Graphics.Sound[name] = SoundEffect.FromFile(Path.Combine(content, "Sounds", name + ".wav"));

			// Runs only after atlases and regions are loaded, since it reads the
			// CircleBlurredBrush region and its atlas texture.
			Primitives2D.Initialize();
			InputController.Initialize();

			// Bounds now come from the viewport and afterwards follow each client resize, always
			// with origin 0, 0.
			VelraRio.Window.SetBounds(GraphicsDevice.Viewport.Bounds);
			Window.ClientSizeChanged += (sender, e) => VelraRio.Window.SetBounds(new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height));
			// Session time counts only while the window is in front: Deactivated stops the
			// stopwatch and stores the seconds, Activated restarts it.
			Activated += (sender, e) => Statistics.Resume();
			Deactivated += (sender, e) => Statistics.Suspend();

			// Navigation comes last, once content, input and handlers are ready for the first
			// screen.
			ScreenManager.Navigate(typeof(MainPage));
		}

		/// <summary>
		/// Reads the regions and animations of the content data into VelraRio.Graphics.
		/// </summary>
		public static void LoadGraphics(string path)
		{
			// A missing X, Y, Width or Height on a Region, or Width, Height or Play on an
			// Animation, throws at the explicit cast; item attributes default to 0, Alpha to 1.
			var root = XDocument.Load(path).Root;
			foreach (var region in root.Elements("Region"))
				VelraRio.Graphics.Regions[(string)region.Attribute("Name")] = new Region((string)region.Attribute("Atlas"),
					new Rectangle((int)region.Attribute("X"), (int)region.Attribute("Y"), (int)region.Attribute("Width"), (int)region.Attribute("Height")));

			foreach (var animation in root.Elements("Animation"))
			{
				var data = new AnimationData
				{
					Name = (string)animation.Attribute("Name"),
					Width = (float)animation.Attribute("Width"),
					Height = (float)animation.Attribute("Height"),
					Play = (bool)animation.Attribute("Play"),
					AnimationLoop = (AnimationLoop)Enum.Parse(typeof(AnimationLoop), (string)animation.Attribute("Loop"))
				};
				foreach (var frame in animation.Elements("Frame"))
				{
					// Each frame's Index, and that of each of its items, is its position in the
					// list: the third Frame gets 2.
					int index = data.Frames.Count;
					data.Frames.Add(new Frame
					{
						Index = index,
						Items = frame.Elements("Item").Select(item =>
						{
							var keyframe = new Properity
							{
								Index = index,
								RegionName = (string)item.Attribute("Region"),
								Position = new Vector2((float?)item.Attribute("X") ?? 0, (float?)item.Attribute("Y") ?? 0),
								Rotation = (float?)item.Attribute("Rotation") ?? 0,
								Origin = new Vector2((float?)item.Attribute("OriginX") ?? 0, (float?)item.Attribute("OriginY") ?? 0),
								Scale = Vector2.One,
								Alpha = (float?)item.Attribute("Alpha") ?? 1
							};
							return new Item(keyframe.RegionName, keyframe, keyframe);
						}).ToList()
					});
				}
				// Duration counts frames, so four Frame elements give Duration 4.
				data.Duration = data.Frames.Count;
				VelraRio.Graphics.Animations[data.Name] = data;
			}
		}

		protected override void Update(GameTime gameTime)
		{
			ScreenManager.CurrentScreen.Update();
			InputController.Update();
			BackgroundMusicController.Update();

			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			var screen = ScreenManager.CurrentScreen;
			screen.Predraw(spriteBatch);

			GraphicsDevice.Clear(Constants.BackgroundColor);
			screen.ClearSubscribers();
			// Level.Draw ends this batch, draws with the camera transform, then begins a plain one
			// again, so the End below still has an open batch.
			spriteBatch.Begin();
			screen.Draw(spriteBatch);
			spriteBatch.End();

			base.Draw(gameTime);
		}
	}
}
