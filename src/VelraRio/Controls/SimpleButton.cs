/*
 * Turns raw input callbacks (ListenDown, ListenMove, ListenUp, ListenClick) into button state:
 * IsDown, IsOver and a pending click. The input handlers only record state. Update later rebuilds
 * the bounding rectangle and raises the public Over, Out, Down, Up and Click events, using paired
 * *_invoked flags so each state change fires once. Over and Out fire whether or not the button is
 * enabled. Down, Up and Click are raised only while IsEnabled is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio.Controls
{
	public class SimpleButton : InteractiveObject
	{
		private Rectangle boundingRectangle;
		private Point captured_position;
		/// <summary>
		/// An *_invoked flag that is false marks an event still owed. Update raises it and flips
		/// the pair. Because out_invoked starts false, the first Update raises Out when the pointer
		/// is not over the button.
		/// </summary>
		private bool
			click = false,
			up_invoked = true,
			down_invoked = false,
			click_invoked = false,
			over_invoked = false,
			out_invoked = false;
		
		public delegate void InputEventHandler (object sender, InputEventArgs eventArgs);

		public Rectangle BoundingRectangle {
			get {
				return boundingRectangle;
			}
		}

		public bool IsDown {
			get;
			private set;
		}

		public bool IsOver {
			get;
			private set;
		}

		public event InputEventHandler Click = (a, b) => {};
		public event InputEventHandler Down = (a, b) => {};
		public event InputEventHandler Over = (a, b) => {};
		public event InputEventHandler Out = (a, b) => {};
		public event InputEventHandler Up = (a, b) => {};

		protected internal bool IsInitialized {
			get;
			set;
		}

		/// <summary>
		/// Both constructors call the virtual Initialize, so subclass overrides run before subclass
		/// constructor bodies.
		/// </summary>
		protected SimpleButton (string buttonAnimationName):base(buttonAnimationName) {
			Initialize ();
		}

		public SimpleButton () : base ("202cb962ac59075b964b07152d234b70") {
			Initialize ();
		}

		protected internal virtual void Initialize ()
		{
			// This guard makes repeated Initialize or Uninitialize calls do nothing here.
			if (IsInitialized) {
				return;
			}

			IsInitialized = true;
			IsEnabled = true;

			ListenClick += new VelraRio.InputEventHandler (inputController_Click);
			ListenMove += new VelraRio.InputEventHandler (inputController_Move);
			ListenDown += new VelraRio.InputEventHandler (inputController_Down);
			ListenUp += new VelraRio.InputEventHandler (inputController_Up);
		}

		protected internal virtual void Uninitialize ()
		{
			if (!IsInitialized) {
				return;
			}

			IsInitialized = false;

			ListenClick -= new VelraRio.InputEventHandler (inputController_Click);
			ListenMove -= new VelraRio.InputEventHandler (inputController_Move);
			ListenDown -= new VelraRio.InputEventHandler (inputController_Down);
			ListenUp -= new VelraRio.InputEventHandler (inputController_Up);
		}

		~SimpleButton() {
			Uninitialize ();
		}

		public virtual bool IsEnabled { get; set; }

		// Touch events
		private void inputController_Move (InputControllerEventArgs eventArgs)
		{
			if (!CaptureInput (eventArgs)) {
				return;
			}

			captured_position = eventArgs.Position;
			IsOver = IsIntersects (eventArgs.Position);
		}

		private void inputController_Up (InputControllerEventArgs eventArgs)
		{
			// A release only counts after a press that began on this button.
			if (!(IsDown && CaptureInput (eventArgs))) {
				return;
			}

			captured_position = eventArgs.Position;
			IsDown = false;
			// Setting up_invoked to false makes the next Update raise Up.
			down_invoked = true;
			up_invoked = false;

			// Releasing the mouse also clears hover. Leaving out_invoked false makes the next
			// Update raise Out.
			if (eventArgs.InputType == InputType.Mouse && IsOver) {
				over_invoked = true;
				out_invoked = false;
				IsOver = false;
			}
		}
		/// <summary>
		/// Hover is recomputed from the press point, so a press counts only inside the hit area.
		/// Setting down_invoked to false queues Down for the next Update.
		/// </summary>
		protected virtual void inputController_Down (InputControllerEventArgs eventArgs)
		{
			captured_position = eventArgs.Position;
			IsOver = IsIntersects (eventArgs.Position);

			if (IsOver && CaptureInput (eventArgs)) {
				eventArgs.IsHandled = true;
				IsDown = IsOver;

				up_invoked = true;
				down_invoked = false;
			}
		}

		private void inputController_Click (InputControllerEventArgs eventArgs)
		{
			IsOver = IsIntersects (eventArgs.Position);

			// A click requires the pointer to be over the button and an earlier press on it.
			if (IsOver && IsDown) {
				click = true;
				click_invoked = false;
				captured_position = eventArgs.Position;
				eventArgs.IsHandled = true;
			
				CaptureInput (eventArgs);
			}
		}

		protected virtual bool IsIntersects (Point position) {
			return boundingRectangle.Contains (position);
		}

		private void UpdateRealBoundingRectangle ()
		{
			Vector2 pos = RealPosition ();

			// Subtracts the scaled origin from the real position. Example: a position of (100,50),
			// an origin of (20,10) and a scale of 2 give X=60 and Y=30.
			boundingRectangle.X = (int)(pos.X - origin.X *ScaleX);
			boundingRectangle.Y = (int)(pos.Y - origin.Y *ScaleY);
			boundingRectangle.Width = (int)Width;
			boundingRectangle.Height = (int)Height;
		}

		/// <summary>
		/// Drops any pending press and click. Both Down and Up are marked as raised, so neither
		/// fires.
		/// </summary>
		internal override void ResetDownEvent ()
		{
			base.ResetDownEvent ();

			click = false;
			click_invoked = true;

			up_invoked = true;
			IsDown = false;
			down_invoked = false;
		}

		/// <summary>
		/// Events are dispatched in the order Over/Out, then Down/Up, then Click. Click listeners
		/// therefore run after Up in the same frame. Each event carries CapturedId and the last
		/// captured position.
		/// </summary>
		public override void Update ()
		{
			base.Update ();
			UpdateRealBoundingRectangle ();		

			/*
			 * Invoke events
			 */
			if (IsOver && !over_invoked) {
				Over.Invoke (this, new InputEventArgs () {
					Id = CapturedId, 
					IsDown = IsDown,
					Position = captured_position 
				});

				over_invoked = true;
				out_invoked = false;
			} else if (!IsOver && !out_invoked) {
				Out.Invoke (this, new InputEventArgs () {
					Id = CapturedId,
					IsDown = IsDown,
					Position = captured_position
				});

				over_invoked = false;
				out_invoked = true;
			}

			if (IsDown && !down_invoked) {
				// While the button is disabled the flags still flip, so the change is consumed and
				// is not raised later on enabling.
				if (IsEnabled) {
					Down.Invoke (this, new InputEventArgs () {
						Id = CapturedId, 
						IsDown = IsDown,
						Position = captured_position
					});
				}

				down_invoked = true;
				up_invoked = false;
			} else if (!IsDown && !up_invoked) {
				if (IsEnabled)
					Up.Invoke (this, new InputEventArgs () {
						Id = CapturedId, 
						IsDown = IsDown,
						Position = captured_position
					});

				up_invoked = true;
				down_invoked = false;
			}

			if (click && !click_invoked) {
				click = false;
				click_invoked = true;

				if (IsEnabled) {
					Click.Invoke (this, new InputEventArgs () {
						Id = CapturedId, 
						IsDown = IsDown,
						Position = captured_position
					});
				}
			}
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
		}
	}
}
