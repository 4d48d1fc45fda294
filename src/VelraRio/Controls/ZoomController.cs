/*
 * Provides pinch and mouse-wheel zoom. Two Finger objects each capture one touch, and each lists
 * the other so they never take the same id. When both are down, the controller records their
 * distance. Each move then sets Ratio to lastRatio times the current distance over the start
 * distance, clamped to [MinZoom, MaxZoom], and raises Zoom. A wheel step multiplies or divides
 * Ratio by ZoomK and defers its event to Update, which must be called every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio.Controls
{
	public class ZoomEventArgs
	{
		/// <summary>
		/// Zoom is the absolute ratio. Delta is its change since the previous event built by the
		/// controller.
		/// </summary>
		public float Zoom;
		public float Delta;
		public ZoomType ZoomType;
		public Point Position;

		public ZoomEventArgs (ZoomType zoomType, Point position, float value, float delta)
		{
			this.ZoomType = zoomType;
			this.Position = position;
			Zoom = value;
			Delta = delta;
		}
	}

	public class FingerEventArgs
	{
		private InputControllerEventArgs eventArgs;

		/// <summary>
		/// Reads and writes IsHandled on the wrapped input args.
		/// </summary>
		public bool IsHandled {
			get {
				return eventArgs.IsHandled;
			} set {
				eventArgs.IsHandled = value;
			}
		}

		public FingerEventArgs (InputControllerEventArgs eventArgs)
		{
			this.eventArgs = eventArgs;
		}
	}

	public class Finger : InteractiveObject
	{
		public delegate void FingerEventHandler (Finger sender, InputControllerEventArgs eventArgs);

		public bool IsCaptured { get; private set; }

		public Point CapturedPosition;
		public System.Collections.Generic.List<Finger> Fingers { get; private set; }

		public event FingerEventHandler Down = (a, b) => {};
		public event FingerEventHandler Up = (a, b) => {};
		public event FingerEventHandler Move = (a, b) => {};

		public Finger () : base ("202cb962ac59075b964b07152d234b70") {
			ListenDown += new InputEventHandler (Finger_ListenDown);
			ListenUp += new InputEventHandler (Finger_ListenUp);
			ListenMove += new InputEventHandler (Finger_ListenMove);

			Fingers = new System.Collections.Generic.List<Finger> ();

			IsCaptured = false;
		}

		private void Finger_ListenMove (InputControllerEventArgs eventArgs)
		{
			// A finger moves only while it holds a captured touch.
			if (!IsCaptured || !CaptureInput (eventArgs)) {
				return;
			}
			
			CapturedPosition = eventArgs.Position;
			Move.Invoke (this, eventArgs);
		}

		private void Finger_ListenUp (InputControllerEventArgs eventArgs)
		{
			if (!CaptureInput (eventArgs)) {
				return;
			}

			IsCaptured = false;
			CapturedPosition = eventArgs.Position;
			Up.Invoke (this, eventArgs);
		}

		private void Finger_ListenDown (InputControllerEventArgs eventArgs)
		{
			// The Down is refused when the id belongs to the sibling finger.
			if (IsIdCaptured (eventArgs.Id) || !CaptureInput (eventArgs)) {
				return;
			}
			
			IsCaptured = true;
			CapturedPosition = eventArgs.Position;
			Down.Invoke (this, eventArgs);
		}

		private bool IsIdCaptured (int id)
		{
			// An id of 0 counts as captured, so such input never starts a finger.
			if (id == 0) {
				return true;
			}
			
			foreach (Finger finger in Fingers) {
				if (finger.CapturedId == id) {
					return true;
				}
			}
			
			return false;
		}
	}

	public class ZoomController
	{
		public delegate void ZoomEventHandler (ZoomEventArgs eventArgs);

		private Finger finger1, finger2;
		private float distance = -1;
		public readonly float MaxZoom, MinZoom;
		private float lastDistance = -1;
		private float r = 1;

		public bool IsManipulationActive { get; private set; }

		private float Ratio {
			get {
				return r;
			}
			set {
				// Example: with the default MaxZoom of 2.55, assigning 3 stores 2.55.
				if (value > MaxZoom) {
					value = MaxZoom;
				} else if (value < MinZoom) {
					value = MinZoom;
				}
				r = value;
			}
		}

		/// <summary>
		/// ZoomK starts at 0 unless a caller sets it. With 0, Up clamps Ratio to MinZoom, and Down
		/// divides to infinity and clamps to MaxZoom. Example: a ZoomK of 1.25 at Ratio 1 gives
		/// 1.25 on Up and 0.8 on Down.
		/// </summary>
		public float ZoomK {
			get;set;
		}

		private float previousValue = 1;
		private float lastRatio = 1;
		public event ZoomEventHandler Zoom = a => {};
		
		public ZoomController (float maxZoom = 2.55f, float minZoom = 0.008999277f) {
			MaxZoom = maxZoom;
			MinZoom = minZoom;
			IsManipulationActive = false;
			
			finger1 = new Finger();
			finger2 = new Finger();
			
			// Each finger lists the other so IsIdCaptured rejects an id the sibling already holds.
			finger1.Fingers.Add (finger2);
			finger2.Fingers.Add (finger1);
			
			finger1.Down += new Finger.FingerEventHandler (ZoomController_ListenDown);
			finger1.Up += new Finger.FingerEventHandler (ZoomController_ListenUp);
			finger1.Move += new Finger.FingerEventHandler (ZoomController_ListenMove);
			
			finger2.Down += new Finger.FingerEventHandler (ZoomController_ListenDown);
			finger2.Up += new Finger.FingerEventHandler (ZoomController_ListenUp);
			finger2.Move += new Finger.FingerEventHandler (ZoomController_ListenMove);

			InputController.Wheel += new WheelEventHandler (InputController_Wheel);
		}

		public float GetZoom () {
			return Ratio;
		}

		public void AddZoom (float value, bool avakeEvent = true) {
			// Multiplies the current ratio and then clamps the result. Example: a Ratio of 2 with
			// AddZoom(2) gives 4, clamped to 2.55.
			Ratio *= value;
			AvakeEvent (avakeEvent);
		}

		public void SetZoom (float value, bool avakeEvent = true) {
			Ratio = value;
			AvakeEvent (avakeEvent);
		}

		private void AvakeEvent (bool avakeEvent) {
			if (!avakeEvent) {
				return;
			}
			
			// Programmatic zoom reports the window centre as its position.
			Zoom.Invoke (CreateNewZoomEventArgs (ZoomType.Mouse, new Point((int)(Window.Width/2f), (int)(Window.Height/2f)), Ratio));
		}

		private ZoomEventArgs CreateNewZoomEventArgs (ZoomType zoomType, Point position, float value) {
			// previousValue is shared by wheel, pinch and programmatic events. Example: a previous
			// value of 1 and a new value of 1.5 give a Delta of 0.5.
			var args = new ZoomEventArgs (zoomType, position, value, value - previousValue);
			previousValue = value;

			return args;
		}

		private void InputController_Wheel (WheelEventArgs eventArgs)
		{
			switch (eventArgs.scrollType) {
			case ScrollType.Down:
				Ratio /= ZoomK;
				break;
			case ScrollType.Up:
				Ratio *= ZoomK;
				break;
			}

			// Only a flag is set here. Several scrolls within one frame collapse into one Zoom
			// event in Update. lastRatio is saved so a later pinch starts from the wheel ratio.
			IsWheelEventInvoked = false;
			lastRatio = Ratio;
		}

		private bool IsWheelEventInvoked = true;

		private void ZoomController_ListenMove (Finger sender, InputControllerEventArgs eventArgs)
		{
			if (!IsManipulationActive) {
				return;
			}

			var distance = Vector2.Distance (finger1.CapturedPosition.ToVector2(), finger2.CapturedPosition.ToVector2());
			// Example: a lastRatio of 1, a start distance of 100 and a current distance of 150
			// give 1.5. Ratio changes even when the check below suppresses the event.
			Ratio = lastRatio * (distance / this.distance);

			// No event invoke optimization.
			if (Math.Round(distance, 1) == Math.Round(lastDistance, 1) || Ratio == 0) {
				return;
			}

			eventArgs.IsHandled = true;
			Zoom.Invoke (CreateNewZoomEventArgs (ZoomType.Sensor, finger1.CapturedPosition, Ratio));
			lastDistance = distance;
		}

		private void ZoomController_ListenUp (Finger sender, InputControllerEventArgs eventArgs)
		{
			// Lifting either finger ends the pinch. The input is marked handled only once both are
			// up. lastRatio keeps the zoom so the next pinch continues from it.
			if (!finger1.IsCaptured || !finger2.IsCaptured) {
				if (IsManipulationActive) {
					eventArgs.IsHandled = !finger1.IsCaptured && !finger2.IsCaptured;
					IsManipulationActive = false;
					lastRatio = Ratio;
				}
			}
		}

		private void ZoomController_ListenDown (Finger sender, InputControllerEventArgs eventArgs)
		{
			// A pinch begins only when the second finger lands, and the start distance is taken at
			// that moment.
			if (finger1.IsCaptured && finger2.IsCaptured) {
				eventArgs.IsHandled = true;
				distance = Vector2.Distance (finger1.CapturedPosition.ToVector2 (), finger2.CapturedPosition.ToVector2 ());
				IsManipulationActive = true;
			}
		}

		public void Update () {
			finger1.Update ();
			finger2.Update ();

			// Raises the deferred wheel event once, at Point.Zero.
			if (!IsWheelEventInvoked) {
				IsWheelEventInvoked = true;

				var args = CreateNewZoomEventArgs (ZoomType.Mouse, Point.Zero, Ratio);
				Zoom.Invoke (args);
			}
		}

		public void Draw (SpriteBatch spriteBatch) {
			finger1.Draw (spriteBatch);
			finger2.Draw (spriteBatch);
		}
	}
}
