/*
 * Turns a SimpleButton into a labelled button: it owns a child SimpleText and picks the animation
 * frame from the enabled, pressed and hover state. Frame 0 is the resting frame and frame 1 the
 * pressed frame, while frame 2 serves hover or disabled when the animation has more than two
 * frames. Update sets the frame each tick, and Draw paints the label over the button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio.Controls
{
	public class Button: SimpleButton
	{
		/// <summary>
		/// Field initializers run before the base constructor, so Text already exists when
		/// SimpleButton's constructor calls Initialize, which sets IsEnabled and therefore touches
		/// Text.Alpha.
		/// </summary>
		public readonly SimpleText Text = new SimpleText();

		public override bool IsEnabled {
			get {
				return base.IsEnabled;
			}
			set {
				base.IsEnabled = value;

				if (value) {
					CurrentFrame = 0;
					this.Text.Alpha = this.Alpha = 1;
				} else {
					// An animation with exactly two frames has no spare frame for the disabled
					// look, so frame 0 is dimmed to 0.3 alpha instead. Any other frame count shows
					// frame 2.
					if (this.AnimationData.Frames.Count == 2) {
						CurrentFrame = 0;
						Alpha = 0.3f;
					} else {
						CurrentFrame = 2;
					}
				}
			}
		}

		public Button (string buttonAnimationName):base(buttonAnimationName) {
			AddChild (this.Text);
		}

		/// <summary>
		/// SimpleButton's constructor calls this virtually, so it runs before this class's
		/// constructor body.
		/// </summary>
		protected internal override void Initialize ()
		{
			base.Initialize ();

			Down += new InputEventHandler (Button_Down);
			Up += new InputEventHandler (Button_Up);
			Over += new InputEventHandler (Button_Over);
			Out += new InputEventHandler (Button_Out);
			Click += new InputEventHandler (Button_Click);
		}

		protected internal override void Uninitialize ()
		{
			base.Uninitialize ();

			Down -= new InputEventHandler (Button_Down);
			Up -= new InputEventHandler (Button_Up);
			Over -= new InputEventHandler (Button_Over);
			Out -= new InputEventHandler (Button_Out);
			Click -= new InputEventHandler (Button_Click);
		}

		/// <summary>
		/// These are empty hooks. Subclasses override them to react to the base events wired in
		/// Initialize.
		/// </summary>
		protected virtual void Button_Up (object sender, InputEventArgs eventArgs)
		{
		}

		protected virtual void Button_Down (object sender, InputEventArgs eventArgs)
		{
		}

		protected virtual void Button_Over (object sender, InputEventArgs eventArgs)
		{
		}

		protected virtual void Button_Out (object sender, InputEventArgs eventArgs)
		{
		}

		protected virtual void Button_Click (object sender, InputEventArgs eventArgs)
		{
		}

		public override void Update ()
		{
			base.Update ();
			Text.Update ();

			// A disabled button keeps the frame chosen by the IsEnabled setter.
			if (!IsEnabled) {
				return;
			}

			// Pressing while over the button outranks hover.
			if (IsDown && IsOver) {
				CurrentFrame = 1;
				return;
			}

			if (IsOver && this.AnimationData.Frames.Count > 2) {
				CurrentFrame = 2;
				return;
			}

			CurrentFrame = 0;
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
			Text.Draw (spriteBatch);
		}
	}
}
