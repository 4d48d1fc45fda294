// Stand-in for MonoGame's Android backend: AndroidGameActivity (the activity a game runs in) and
// the game's view, which on the device passes the activity's life cycle and its back key. The game
// itself runs on MonoGame DesktopGL: the view starts the activity when the first frame runs, stops
// it when the game exits, and hands Escape in the game window to the activity in front as back.
using Android.App;
using Android.Views;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity { }

	public class AndroidGameView : View
	{
		readonly Game game;
		bool started;

		public AndroidGameView(Game game)
		{
			this.game = game;
			game.Window.KeyUp += (sender, e) =>
			{
				if (e.Key == Keys.Escape && Activity.Front != null)
					Activity.Back(Activity.Front);
			};
			game.Components.Add(new FrameHook(this));
		}

		/// <summary>The activity whose content this view is.</summary>
		public Activity Activity { get; internal set; }

		class FrameHook : GameComponent
		{
			readonly AndroidGameView view;

			public FrameHook(AndroidGameView view) : base(view.game) { this.view = view; }

			public override void Update(GameTime gameTime)
			{
				Activity.MainLooper.RunPending();
				if (view.started || view.Activity == null)
					return;
				view.started = true;
				Activity.Start(view.Activity);
				Game.Exiting += (sender, e) => Activity.Stop(view.Activity);
			}
		}
	}
}
