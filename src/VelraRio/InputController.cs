/*
 * Polls TouchPanel and Mouse once per Update and turns the states into Down, Move, Click and Up
 * events, plus wheel events. inputStates records whether each input id is pressed. touchIds keeps
 * each id's last position, which suppresses Moves without motion and fills LastPosition. Mouse
 * input always uses id 0, and touch input uses TouchLocation.Id. Initialize must run before any
 * subscription or Update, because both index the per-type lists in Delegates.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio
{
	/// <summary>
	/// This class subscribe input from the game window and notify the subscribers that show input events.
	/// </summary>
	public static class InputController
	{
		private static int scrollValue;

		/// <summary>
		/// Subscribe to this event to track down input clicks (Down and Up in same position)
		/// </summary>
		public static event InputEventHandler Click {
			// Before Initialize, Delegates has no keys, so subscribing throws
			// KeyNotFoundException.
			add { Delegates[EventType.Click].Add(value); }
			remove { Delegates[EventType.Click].Remove(value); }
		}

		/// <summary>
		/// Subscribe to this event to track down input down
		/// </summary>
		public static event InputEventHandler Down {
			add { Delegates[EventType.Down].Add(value); }
			remove { Delegates[EventType.Down].Remove(value); }
		}

		/// <summary>
		/// Subscribe to this event to track down input up
		/// </summary>
		public static event InputEventHandler Up {
			add { Delegates[EventType.Up].Add(value); }
			remove { Delegates[EventType.Up].Remove(value); }
		}

		/// <summary>
		/// Subscribe to track the input movement
		/// </summary>
		public static event InputEventHandler Move {
			add { Delegates[EventType.Move].Add(value); }
			remove { Delegates[EventType.Move].Remove(value); }
		}

		/// <summary>
		/// Subscribe to wheel, mouse
		/// </summary>
		public static event WheelEventHandler Wheel = (a) => { };

		private static Dictionary<EventType, List<InputEventHandler>> Delegates = new Dictionary<EventType, List<InputEventHandler>>();

		private static MouseState prevMouseState;
		private static MouseState currentState;
		private static bool touchPanelConnected;
		public static bool down = false;
		/// <summary>
		/// Overwritten with the position of each new press, from any input id.
		/// </summary>
		public static Point downPosition = new Point(0,0);
		/// <summary>
		/// Starts at 0, so a nonzero wheel value on the first poll is reported as a scroll.
		/// </summary>
		private static int lastScrollValue = 0;


		/// <summary>
		/// Call in the BananaGame Constructor
		/// </summary>
		public static void Initialize()
		{
			// Always set to true, so touch input is polled every Update alongside the mouse.
			touchPanelConnected = true;
			// Creates one handler list per EventType value. Calling Initialize twice throws on the
			// duplicate keys.
			foreach (EventType type in Enum.GetValues(typeof(EventType)))
				Delegates.Add(type, new List<InputEventHandler>());
		}

		public static bool IsTouchPanelConnected()
		{
			return touchPanelConnected; 
		}

		/// <summary>
		/// Clear event that was added in input
		/// </summary>
		public static void ClearEvents()
		{
			// Clears only the pressed flags. A later release of those ids is then ignored, and
			// their next press raises Down again.
			inputStates.Clear();
		}

		public static bool IsExistInputId(int id)
		{
			// Id 0 is the mouse id, and it always counts as present.
			if (id == 0)
				return true;

			// Searches the collection from the most recent Update, so a finger released this frame
			// is still found until the next poll.
			foreach (TouchLocation location in touchCollection)
			{
				if (location.Id == id)
				{
					return true;
				}
			}
			return false;
		}

		public static Vector2 GetInputPositonById(int id)
		{
			// An id that is not tracked returns Vector2.Zero rather than throwing.
			if (!touchIds.ContainsKey(id))
				return Vector2.Zero;
			return touchIds[id];
		}

		/// <summary>
		/// Update the keyboard or touchscreen, sensor every update.
		/// Call in the LightGame or in the Game Update method
		/// </summary>
		public static void Update()
		{

			if (touchPanelConnected)
			{
				// Moved maps to LISTEN, Pressed to DOWN and Released to UP. Other states raise
				// nothing.
				touchCollection = TouchPanel.GetState();

				foreach (TouchLocation location in touchCollection)
				{
					switch (location.State)
					{
						case TouchLocationState.Moved:
							LISTEN(InputType.Sensor, location.Position.ToPoint(), location.Id);
							break;
						case TouchLocationState.Pressed:
							DOWN(InputType.Sensor, location.Position.ToPoint(), location.Id);
							break;
						case TouchLocationState.Released:
							UP(InputType.Sensor, location.Position.ToPoint(), location.Id);
							break;
					}
				}
			}

			currentState = Mouse.GetState();
			scrollValue = currentState.ScrollWheelValue;
			if (lastScrollValue != scrollValue)
			{
				// Only the sign of the change matters. A change from 0 to 120 raises one Up
				// scroll, however large the step is.
				if (scrollValue - lastScrollValue > 0)
				{
					Wheel(
						new WheelEventArgs(
								ScrollType.Up,
								GetMousePosition()
							)
					);
				}
				else
				{
					Wheel(
						new WheelEventArgs(
								ScrollType.Down,
								GetMousePosition()
							)
					);
				}
				lastScrollValue = scrollValue;
			}


			// Runs every frame. DOWN raises only on the first pressed frame, and UP raises Click
			// and Up only on the first released frame after a press.
			if (currentState.LeftButton == ButtonState.Pressed)
			{
				DOWN(InputType.Mouse, GetMousePosition(), 0);
			}
			else if (currentState.LeftButton == ButtonState.Released)
			{
				UP(InputType.Mouse, GetMousePosition(), 0);
			}
			// Also runs when the button is up. UP has re-added id 0 as not pressed, so hovering
			// raises Move with IsDown false whenever the cursor moves.
			LISTEN(InputType.Mouse, GetMousePosition(), 0);

			prevMouseState = currentState;
		}

		/// <summary>
		/// Holds the touch state from the last poll. IsExistInputId and every event's ActiveInputs
		/// read it.
		/// </summary>
		static TouchCollection touchCollection;

		/// <summary>
		/// Gets the position of the mouce cursor
		/// </summary>
		/// <returns>The mouse position.</returns>
		public static Point GetMousePosition()
		{
			return new Point(currentState.Position.X, currentState.Position.Y);
		}


		// from screen to this object
		public static Dictionary<int, bool> inputStates = new Dictionary<int, bool>();

		/// <summary>
		/// The (-1,-1) placeholder makes the first LISTEN for a new id differ from any on-screen
		/// position.
		/// </summary>
		private static Dictionary<int, Vector2> touchIds = new Dictionary<int, Vector2>();

		private static void DOWN(InputType inputType, Point position, int id)
		{
			CheckState(id);

			// Repeated DOWN calls for a held id do nothing. The stored press position becomes
			// LastPosition for the first Move.
			if (!inputStates[id])
			{
				if (!touchIds.ContainsKey(id))
					touchIds.Add(id, new Vector2(-1, -1));

				touchIds[id] = position.ToVector2();
				downPosition = position;
				AwakeEventHandlers(
					new InputControllerEventArgs(
						EventType.Down,
						inputType,
						true,
						position,
						position,
						id,
						touchCollection.Count
						)
					);
				inputStates[id] = true;
			}


		}

		private static void UP(InputType inputType, Point position, int id)
		{
			CheckState(id);
			if (inputStates[id])
			{
				// Click and Up are raised together on every release of a pressed id, Click first,
				// with the same position in both.
				InputControllerEventArgs click = new InputControllerEventArgs(
						EventType.Click,
						inputType,
						false,
						position,
						position,
						id,
						touchCollection.Count
						);


				InputControllerEventArgs up = new InputControllerEventArgs(
						EventType.Up,
						inputType,
						false,
						position,
						position,
						id,
						touchCollection.Count
						);

				AwakeEventHandlers(click); AwakeEventHandlers(up);

				// Removing both entries resets the id, so a reused touch id starts over as a fresh
				// press.
				inputStates.Remove(id); touchIds.Remove(id);
			}
		}

		private static void LISTEN(InputType inputType, Point position, int id)
		{

			if (!touchIds.ContainsKey(id))
				touchIds.Add(id, new Vector2(-1, -1));
			// A Move is raised only when the position changed since the last press or Move of this
			// id.
			if (touchIds[id] == position.ToVector2())
				return;
			
			// it was down?
			if (!inputStates.ContainsKey(id))
				return;
						
			InputControllerEventArgs move = new InputControllerEventArgs(
						EventType.Move,
						inputType,
						inputStates[id],
						position,
						touchIds[id].ToPoint(),
						id,
						touchCollection.Count
						);
			
			// Stored before dispatch, so the next Move's LastPosition is this position, even if a
			// handler throws.
			touchIds[id] = position.ToVector2();
						
			AwakeEventHandlers(move);
		}

		private static void AwakeEventHandlers(InputControllerEventArgs eventArgs)
		{
			// A copy, so a handler may subscribe or unsubscribe while the event is dispatched.
			foreach (var inputDelegate in Delegates[eventArgs.EventType].ToArray())
			{
				// Checked before each handler, so the handler that set IsHandled finishes and only
				// later handlers are skipped. Every Up handler still runs.
				if (eventArgs.IsHandled && eventArgs.EventType != EventType.Up)
					return;
				inputDelegate.Invoke(eventArgs);
			}
		}

		private static void CheckState(int id)
		{
			// Adds a not-pressed entry the first time an id is seen, so the pressed-flag lookups
			// in DOWN and UP never miss.
			if (inputStates.ContainsKey(id))
				return;
			inputStates.Add(id, false);
		}
	}
}
