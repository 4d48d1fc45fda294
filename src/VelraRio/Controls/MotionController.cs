/*
 * Tracks a single-pointer drag and reports it as Down, Move and Up events. It listens to the raw
 * ListenDown, ListenMove and ListenUp input of InteractiveObject, records the start point on Down,
 * and raises Move only after the pointer is MIN_MOVE away from that point. Every MotionEventArgs
 * measures from the Down position, so Delta is the total offset since the press. A second
 * simultaneous input cancels the drag.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace VelraRio.Controls
{
	public class MotionEventArgs
	{
		public InputType InputType { get; set; }

		/// <summary>
		/// Gets the start position.
		/// </summary>
		/// <value>The start position.</value>
		public Point StartPosition { get; set; }

		/// <summary>
		/// Gets the current position.
		/// </summary>
		/// <value>The current position.</value>
		public Point CurrentPosition { get; set; }

		public Vector2 Delta { get; set; }

		public int Id { get; set; }

		public bool IsHandled { get; set; }

		public MotionEventArgs (InputType inputType, Point startPosition, Point currentPosition, int id)
		{
			InputType = inputType;
			StartPosition = startPosition;
			CurrentPosition = currentPosition;

			// Example: a start of (10,20) and a current point of (40,60) give a Delta of (30,40).
			Delta = new Vector2 (currentPosition.X - startPosition.X, currentPosition.Y - startPosition.Y);
			Id = id;
		}
	}

	public class MotionController : InteractiveObject
	{
		/// <summary>
		/// (-1,-1) means no drag start is recorded. Clear and the end of ListenUp restore it.
		/// </summary>
		private Point startPosition = new Point (-1, -1);
		private float distance;
		public delegate void MotionControllerEventHandler (MotionEventArgs eventArgs);

		public bool IsManipulationActive {
			get;
			private set;
		}

		/// <summary>
		/// Each event starts with an empty handler, so Invoke never meets a null delegate.
		/// </summary>
		public event MotionControllerEventHandler Move = a => {};
		public event MotionControllerEventHandler Up = a => {};
		public event MotionControllerEventHandler Down = a => {};

		public MotionController () : base ("202cb962ac59075b964b07152d234b70")
		{
			Camera = Camera2d.DefaultCamera;

			ListenDown += new InputEventHandler (MotionController_ListenDown);
			ListenUp += new InputEventHandler (MotionController_ListenUp);
			ListenMove += new InputEventHandler (MotionController_ListenMove);
		}

		~MotionController ()
		{
			ListenDown -= new InputEventHandler (MotionController_ListenDown);
			ListenUp -= new InputEventHandler (MotionController_ListenUp);
			ListenMove -= new InputEventHandler (MotionController_ListenMove);
		}

		public void Clear ()
		{
			startPosition = new Point (-1, -1);
		}

		private void MotionController_ListenUp (InputControllerEventArgs eventArgs)
		{
			if (!IsManipulationActive) {
				return;
			}
			
			if (!CaptureInput (eventArgs)) {
				return;
			}

			IsManipulationActive = false;

			// A count of one means only the empty default handler is attached. In that case no
			// args are built and the incoming IsHandled is left unchanged.
			if (Up.GetInvocationList ().Count () != 1) {
				var args = new MotionEventArgs (eventArgs.InputType, startPosition, eventArgs.Position, eventArgs.Id);
				Up.Invoke (args);

				eventArgs.IsHandled = args.IsHandled;
			}

			startPosition.X = startPosition.Y = -1;
		}

		private void MotionController_ListenMove (InputControllerEventArgs eventArgs)
		{
			if (!IsManipulationActive) {
				return;
			}
			
			if (!CaptureInput (eventArgs)) {
				return;
			}

			// A second finger ends the drag. A synthesized Up carrying the same data is passed to
			// CaptureInput, and this controller's Up event is not raised.
			if (eventArgs.ActiveInputs > 1) {
				IsManipulationActive = false;
				CaptureInput (new InputControllerEventArgs (EventType.Up, eventArgs.InputType, eventArgs.IsDown, eventArgs.Position, eventArgs.LastPosition, eventArgs.Id, eventArgs.ActiveInputs));
				return;
			}

			// The distance is measured from the start point rather than the last move. Once the
			// pointer passes the threshold, every further move raises Move.
			if (Vector2.Distance (startPosition.ToVector2 (), eventArgs.Position.ToVector2 ()) < InputControllerEventArgs.MIN_MOVE) {
				return;
			}

			distance = Vector2.Distance (startPosition.ToVector2 (), eventArgs.Position.ToVector2 ());
			Move.Invoke (new MotionEventArgs (eventArgs.InputType, startPosition, eventArgs.Position, eventArgs.Id));
		}

		private void MotionController_ListenDown (InputControllerEventArgs eventArgs)
		{
			if (!CaptureInput (eventArgs)) {
				return;
			}

			// Every accepted Down starts a new drag from this point.
			startPosition = eventArgs.Position;
			IsManipulationActive = true;

			Down.Invoke (new MotionEventArgs (eventArgs.InputType, startPosition, eventArgs.Position, eventArgs.Id));
		}

		public override void Update ()
		{
			base.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
		}
	}
}
