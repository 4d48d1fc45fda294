/*
 * A single instance is built per dispatch and handed to every handler in turn, so IsHandled set by
 * one handler is seen by the next. Position and LastPosition are equal for Down, Up and Click, and
 * differ only for Move.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
	/// <summary>
	/// Information about a single input event.
	/// </summary>
	public class InputControllerEventArgs
	{
		public readonly EventType EventType;
		public readonly InputType InputType;
		public Point Position;
		public Point LastPosition;
		public readonly bool IsDown;
		public readonly int Id;
		/// <summary>
		/// The touch count from the latest poll. Mouse events use it too, so it can be 0 for them.
		/// </summary>
		public readonly int ActiveInputs;

		public static float MIN_MOVE = 5f;

		/// <summary>
		/// If true, the following subscribers do not receive the event (except Up)
		/// </summary>
		public bool IsHandled { get; set; }

		public InputControllerEventArgs(EventType eventType, InputType inputType, bool down, Point position, Point lastPosition, int id, int activeInputs)
		{
			this.EventType = eventType;
			this.InputType = inputType;
			IsDown = down;
			Position = position;
			LastPosition = lastPosition;
			Id = id;
			ActiveInputs = activeInputs;
		}
	}
}
