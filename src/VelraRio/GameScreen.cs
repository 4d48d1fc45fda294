/*
 * Provides the base class for game screens: camera, navigation hooks and touch dispatch.
 * OnNavigatedTo subscribes the shared input and window-size events, and OnNavigatedFrom removes
 * them, with IsNavigated guarding both so that repeated calls neither subscribe twice nor remove
 * handlers that were never added. Interactive objects register through Drawn while they are drawn.
 * Input is then offered to them in reverse order, so the object registered last gets the first
 * chance to handle it. Each event position is converted into the coordinates of that object's
 * camera before its handler runs.
 */
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;

namespace VelraRio
{
    public abstract class GameScreen
    {
        public Camera2d Camera;
        public bool IsLoaded { get; set; }

        private List<InteractiveObject> subscribedObjects = new List<InteractiveObject>();
        /// <summary>
        /// Placed into the list by ClearSubscribers, where it sits at index 0 and is therefore
        /// checked last.
        /// </summary>
        private InteractiveObject stub = new SimpleButton();

        public GameScreen()
        {
            this.Camera = new Camera2d();
        }

        protected virtual void Window_WindowsSizeChanged(Rectangle bounds)
        {
            this.UpdateLayout();
        }

        public virtual void OnInitialized()
        {
        }

        public virtual void UpdateLayout()
        {
        }

        public Type PreviousPage { get; private set; }
        public Type NavigatedToPage { get; private set; }
        public bool IsNavigated { get; private set; }

        public virtual void Back()
        {
            ScreenManager.Navigate(PreviousPage);
        }

        public virtual void OnNavigatedTo(Type navigatedFrom)
        {
            if (IsNavigated)
                return;

            this.IsNavigated = true;

            InputController.Click += new InputEventHandler(InputController_Event);
            InputController.Move += new InputEventHandler(InputController_Event);
            InputController.Down += new InputEventHandler(InputController_Event);
            InputController.Up += new InputEventHandler(InputController_Event);

            // Keeps Back from bouncing between two screens. After A navigates to B,
            // A.NavigatedToPage is B. When B goes back to A, navigatedFrom equals B, so A keeps
            // its earlier PreviousPage instead of recording B.
            if (navigatedFrom != NavigatedToPage)
            {
                this.PreviousPage = navigatedFrom;
            }

            Window.WindowsSizeChanged += new Window.WindowsSizeChangedHandler(Window_WindowsSizeChanged);

            this.UpdateLayout();
        }

        public virtual void OnNavigatedFrom(Type navigatedTo)
        {
            if (!IsNavigated)
                return;

            this.IsNavigated = false;

            // A new delegate for the same instance method compares equal to the one that was
            // added, so these lines remove the earlier subscriptions.
            InputController.Click -= new InputEventHandler(InputController_Event);
            InputController.Move -= new InputEventHandler(InputController_Event);
            InputController.Down -= new InputEventHandler(InputController_Event);
            InputController.Up -= new InputEventHandler(InputController_Event);


            this.NavigatedToPage = navigatedTo;

            Window.WindowsSizeChanged -= new Window.WindowsSizeChangedHandler(Window_WindowsSizeChanged);
        }

        private void InputController_Event(InputControllerEventArgs eventArgs)
        {
            // The original screen position is kept because eventArgs.Position is overwritten for
            // each object as it is converted to that object's camera.
            var pos = eventArgs.Position;
            
            for (int i = subscribedObjects.Count - 1; i >= 0; i--)
            {
                // Checked at the start of each pass, so a handler that sets IsHandled stops
                // dispatch before any object further down the list.
                if (eventArgs.IsHandled)
                {
                    if (eventArgs.EventType == EventType.Up)
                    {
                        foreach (var iter in subscribedObjects)
                        {
                            // subscribedObjects[i+1] is the object from the previous pass, the one
                            // that handled the event. Every other object has its pending down
                            // state reset on Up.
                            if (iter != subscribedObjects[i+1])
                            {
                                iter.ResetDownEvent();
                            }
                        }
                    }
                    return;
                }
                  
                // Only objects that have been updated and that have a handler for this event type
                // receive it.
                if (subscribedObjects[i].IsUpdated == true && subscribedObjects[i].InternalEvents.ContainsKey(eventArgs.EventType))
                {
                    eventArgs.Position = ConvertRelativeCamera(pos.ToVector2(), subscribedObjects[i].Camera).ToPoint();
                    subscribedObjects[i].InternalEvents[eventArgs.EventType].Invoke(eventArgs);
                }
            }
        }

        public Vector2 ConvertRelativeCamera(Vector2 position, Camera2d Camera)
        {
            // Reverses GetTransformation: screen × (1/zoom) − origin/zoom + camera position. With
            // zoom 2, origin (400,240) and Position (100,50), the screen point (420,240) becomes
            // (210,120) − (200,120) + (100,50) = (110,50).
            return position * Camera.ZoomInversed - new Vector2(Camera.Origin2WithInversedZoom.X,  Camera.Origin2WithInversedZoom.Y) + Camera.Position;
        }

        public void AddComponent(GameScreenComponent component)
        {
            component.GameScreen = this;
        }

        public void RemoveComponent(GameScreenComponent component)
        {
            component.GameScreen = null;
        }

        /// <summary>
        /// Adding twice is ignored, so drawing an object on every frame keeps a single entry for
        /// it.
        /// </summary>
        public void Drawn(InteractiveObject interactive)
        {

            if (subscribedObjects.Contains(interactive))
                return;

            this.subscribedObjects.Add(interactive);

        }

        /// <summary>
        /// Resets the state of every registered object before clearing, so nothing keeps
        /// half-finished input once the list is emptied.
        /// </summary>
        public void ClearSubscribers()
        {
            foreach(var iter in this.subscribedObjects)
            {
                iter.ResetState();
            }
            this.subscribedObjects.Clear();
            this.subscribedObjects.Add(this.stub);
        }

        public virtual void Update()
        {
            Camera.Update();
        }

        public virtual void Predraw(SpriteBatch spriteBatch)
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
