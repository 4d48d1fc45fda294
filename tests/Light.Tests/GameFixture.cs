// The game running in the test process: started once through MainClass on a thread of its own
// (MonoGame draws from the thread that made the game), advanced frame by frame, with a database
// file of its own. Taps go through VelraRio's InputController as touches.
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Light;
using Microsoft.Xna.Framework;
using VelraRio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Light.Tests
{
	public static class GameFixture
	{
		static MainClass game;

		/// <summary>
		/// The screen the game showed after its first frame.
		/// </summary>
		public static GameScreen FirstScreen { get; private set; }

		public static MainClass Game
		{
			get
			{
				if (game == null)
				{
					Shared.LocalStorage.Logic.DatabasePath = Path.Combine(Path.GetTempPath(), "light-tests-" + Guid.NewGuid().ToString("N"), "light.db");
					// While no work is queued, the thread runs what MonoGame asked of its UI thread, as its
					// game loop would: a texture made on a test's thread waits for that.
					var runQueued = (Action)Delegate.CreateDelegate(typeof(Action), typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static));
					new Thread(() =>
					{
						while (true)
						{
							if (queue.TryTake(out var work, 5))
								work();
							else
								runQueued();
						}
					}) { IsBackground = true }.Start();
					OnGameThread(() =>
					{
						game = new MainClass();
						game.RunOneFrame();
						FirstScreen = ScreenManager.CurrentScreen;
					});
				}
				return game;
			}
		}

		/// <summary>
		/// A new, empty database file for the saved progress.
		/// </summary>
		public static void FreshStorage()
		{
			var game = Game;
			Shared.LocalStorage.Logic.DatabasePath = Path.Combine(Path.GetTempPath(), "light-tests-" + Guid.NewGuid().ToString("N"), "light.db");
		}

		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

		static void OnGameThread(Action action)
		{
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim())
			{
				queue.Add(() =>
				{
					try { action(); }
					catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
					finally { done.Set(); }
				});
				done.Wait();
			}
			error?.Throw();
		}

		public static void Frames(int count = 1)
		{
			var game = Game;
			OnGameThread(() =>
			{
				for (int i = 0; i < count; i++)
					game.RunOneFrame();
			});
		}

		/// <summary>
		/// Input reaches a screen's objects right after the screen's update, as in the game's frame.
		/// </summary>
		static void Input(string method, Point position)
		{
			ScreenManager.CurrentScreen.Update();
			typeof(InputController).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { InputType.Sensor, position, 7 });
		}

		/// <summary>
		/// A finger presses and lifts at a point of the window.
		/// </summary>
		public static void Tap(Vector2 position)
		{
			Input("DOWN", position.ToPoint());
			Frames();
			Input("UP", position.ToPoint());
			Frames(2);
		}

		/// <summary>
		/// A finger presses a point, stays for some frames, and lifts.
		/// </summary>
		public static void Hold(Vector2 position, int frames)
		{
			Input("DOWN", position.ToPoint());
			Frames(frames);
			Input("UP", position.ToPoint());
			Frames(2);
		}

		/// <summary>
		/// The middle of an object as the window shows it through the object's camera.
		/// </summary>
		public static Vector2 OnScreen(GraphicsObject target)
		{
			var box = target.Box;
			return Vector2.Transform(new Vector2(box.Center.X, box.Center.Y), target.Camera.GetTransformation(VelraRio.Graphics.GraphicsDevice));
		}

		public static void Tap(GraphicsObject target)
		{
			Tap(OnScreen(target));
		}

		/// <summary>
		/// Waits up to ten seconds for work that goes on off the test's thread.
		/// </summary>
		public static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
				Thread.Sleep(100);
			Assert.True(condition());
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}
	}
}
