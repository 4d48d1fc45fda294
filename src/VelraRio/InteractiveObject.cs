/*
 * Adds input capture and gated dispatch on top of MovieClip frame animation. Each Listen* accessor
 * puts a marker entry in InternalEvents that points at InputController_Event, and adds the
 * subscriber to a per-type delegate chain that starts with a no-op handler. InputController_Event
 * forwards only while IsUpdated is true. Update sets IsUpdated from IsVisible each frame, and
 * ResetState clears it. CaptureInput ties the object to the input id that pressed it until that
 * id's Up, and Draw reports the object to GameScreen.Drawn after the base draw.
 */
using System.Collections.Generic;

namespace VelraRio
{
	/// <summary>
	/// Interactive object is animated object, that listen to input and draws to the screen 
	/// Interactive object can have childs, but depends on parent removing he can`t control input.
	/// That is means that only first fined childs will process input controll.
	/// </summary>
	public abstract class InteractiveObject : MovieClip
	{
		/// <summary>
		/// InputController uses id 0 for the mouse, and here 0 also means nothing is captured.
		/// IsExistInputId treats 0 as always present.
		/// </summary>
		internal const int DEFAULT_CAPTURED_ID = 0;

		/// <summary>
		/// Holds one key per event type, so Dictionary.Add throws if the same Listen event is
		/// subscribed a second time before it is removed.
		/// </summary>
		private Dictionary<EventType, InputEventHandler> internalEvents = new Dictionary<EventType, InputEventHandler>();
		/// <summary>
		/// Filled in the constructor for all four event types, so indexing it in
		/// InputController_Event always finds a key.
		/// </summary>
		private Dictionary<EventType, InputEventHandler> externalEvents;
		private int captured_id;

		/// <summary>
		/// No-op starting delegates keep each chain non-null, even after every subscriber has been
		/// removed with -=.
		/// </summary>
		private InputEventHandler _Click = (InputControllerEventArgs a) => {
			// ignore events
			return;
		};
		private InputEventHandler _Up = (InputControllerEventArgs a) => {
			// ignore events
			return;
		};
		private InputEventHandler _Down = (InputControllerEventArgs a) => {
			// ignore events
			return;
		};
		private InputEventHandler _Move = (InputControllerEventArgs a) => {
			// ignore events
			return;
		};

		private delegate void OnStartListenDelegate(InputEventHandler handler);

		/// <summary>
		/// Is current object can listen to input events
		/// </summary>
		public bool IsUpdated { get; internal set; }

		/// <summary>
		/// Passes the container name to MovieClip unchanged. The default name gives an empty
		/// container.
		/// </summary>
		public InteractiveObject(string currentGraphicContainer = "202cb962ac59075b964b07152d234b70") : base(currentGraphicContainer)
		{
			externalEvents = new Dictionary<EventType, InputEventHandler>
			{
				{EventType.Click,_Click },
				{EventType.Move,_Move },
				{EventType.Up,_Up },
				{EventType.Down,_Down }
			};
		}

		internal int CapturedId
		{
			get
			{
				return captured_id;
			}
		}

		/// <summary>
		/// If current object can listen to input events
		/// </summary>
		/// <returns>false if has depth priority</returns>
		protected bool CaptureInput(InputControllerEventArgs eventArgs)
		{
			switch (eventArgs.EventType)
			{
				case EventType.Down:
					if (captured_id != DEFAULT_CAPTURED_ID && InputController.IsExistInputId(captured_id))
					{
						return false;
					}
					captured_id = eventArgs.Id;
					break;
				case EventType.Move:
					if (captured_id != eventArgs.Id && InputController.IsExistInputId(captured_id))
					{
						return false;
					}
					break;
				case EventType.Up:
					if (captured_id != eventArgs.Id && InputController.IsExistInputId(captured_id))
					{
						return false;
					}
					captured_id = DEFAULT_CAPTURED_ID;
					break;
				case EventType.Click:
					if (captured_id != eventArgs.Id && InputController.IsExistInputId(captured_id))
					{
						return false;
					}
					break;
			}
			return true;
		}


		/// <summary>
		/// Until the next Update sets it again, InputController_Event ignores every event.
		/// </summary>
		internal virtual void ResetState()
		{
			IsUpdated = false;
		}
		/// <summary>
		/// Releases capture without waiting for an Up event.
		/// </summary>
		internal virtual void ResetDownEvent()
		{
			captured_id = DEFAULT_CAPTURED_ID;
		}

		/// <summary>
		/// Need for input controller
		/// </summary>
		public void InputController_Event(InputControllerEventArgs eventArgs)
		{
			// Objects that are hidden or not yet updated this frame drop events silently.
			if (!IsUpdated)
				return;

			externalEvents[eventArgs.EventType]
				.Invoke(eventArgs);
		}


		/// <summary>
		/// Gets the internal events.
		/// </summary>
		/// <value>The internal events.</value>
		public Dictionary<EventType, InputEventHandler> InternalEvents { get { return internalEvents; } }


		//---------------------------------------------------------------------------

		/// <summary>
		/// Event for subcribe to click input event.(Up + Down in a particular place)
		/// </summary>
		protected event InputEventHandler ListenClick
		{
			add
			{
				lock (this)
				{
					// The marker throws on a duplicate key before the subscriber is added, so a
					// failed second subscription leaves the chain unchanged.
					internalEvents.Add(EventType.Click, InputController_Event);

					externalEvents[EventType.Click] += value;
				}
			}
			remove
			{
				lock (this)
				{
					// Deletes the marker for the whole event type. Only one subscription per type
					// can exist, because of the Add above.
					InternalEvents.Remove(EventType.Click);
					externalEvents[EventType.Click] -= value;
				}
			}
		}

		/// <summary>
		/// Event for subcribe to Up input event.
		/// </summary>
		protected event InputEventHandler ListenUp
		{
			add
			{
				lock (this)
				{
					internalEvents.Add(EventType.Up, InputController_Event);

					externalEvents[EventType.Up] += value;
				}
			}
			remove
			{
				lock (this)
				{
					InternalEvents.Remove(EventType.Up);
					externalEvents[EventType.Up] -= value;
				}
			}
		}

		/// <summary>
		/// Event for subcribe to Down input event.
		/// </summary>
		protected event InputEventHandler ListenDown
		{
			add
			{
				lock (this)
				{
					internalEvents.Add(EventType.Down, InputController_Event);

					externalEvents[EventType.Down] += value;
				}
			}
			remove
			{
				lock (this)
				{
					InternalEvents.Remove(EventType.Down);
					externalEvents[EventType.Down] -= value;
				}
			}
		}

		/// <summary>
		/// Event for subcribe to Move input event. Only trigger when down equals true.
		/// </summary>
		protected event InputEventHandler ListenMove
		{
			add
			{
				lock (this)
				{
					internalEvents.Add(EventType.Move, InputController_Event);

					externalEvents[EventType.Move] += value;
				}
			}
			remove
			{
				lock (this)
				{
					InternalEvents.Remove(EventType.Move);
					externalEvents[EventType.Move] -= value;
				}
			}
		}
		//-----------------------------------------------


		/// <summary>
		/// The game logic must be declared in this method
		/// <para>
		/// The subclasses must call the base.Update() normaly in the first line
		/// </para>
		/// </summary>
		public override void Update()
		{
			base.Update();

			// Runs after base.Update, so input is accepted only for objects that are visible at
			// the time of their own update.
			this.IsUpdated = IsVisible;
		}

		/// <summary>
		/// The drawing process.
		/// <para>
		/// The subclasses must call the base.Draw() normaly in the first line
		/// </para>
		/// </summary>
		/// <param name="spriteBatch">SpriteBatch.</param>
		public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			// Only objects that reach Draw are reported to GameScreen.Drawn, after the base
			// drawing has finished.
			GameScreen.Drawn(this);
		}

	}
}
