/*
 * Shows MovieClip items inside one container that a vertical drag moves. Additions to and removals
 * from Items are copied onto the container as they happen. Down records the container's position,
 * Move sets its Y from that start and the drag distance while a press is active, and Up ends the
 * press. Clicks on the control are captured through CaptureInput.
 */
using System.Collections.ObjectModel;
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Controls
{
    public class ListView : InteractiveObject
    {
        DisplayObject container;
        MotionController motionController;
        public ObservableCollection<MovieClip> Items { get; private set; } = new ObservableCollection<MovieClip>();
        public ListView() : base("202cb962ac59075b964b07152d234b70")
        {
            Items.CollectionChanged += Items_CollectionChanged;
            motionController = new MotionController();
            motionController.Down += ListView_Down;
            motionController.Move += ListView_Move;
            motionController.Up += ListView_Up;

            container = new DisplayObject();
            AddChild(container);

            ListenClick += ListView_ListenClick;
        }

        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the changed items are added or removed; the other children stay as they are.
            foreach (DisplayObject item in e.NewItemsNotNull())
                container.AddChild(item);
            foreach (DisplayObject item in e.OldItemsNotNull())
                container.RemoveChild(item);
        }

        bool manipulation_started;
        Vector2 move, current_move;

        private void ListView_Move(MotionEventArgs eventArgs)
        {
            if (manipulation_started)
            {
                current_move = (eventArgs.CurrentPosition - eventArgs.StartPosition).ToVector2();

                // Y moves against the drag distance; e.g. start Y 100 and a drag of +40 give 60.
                container.Position.Y = move.Y - current_move.Y;
            }
        }

        private void ListView_Up(MotionEventArgs eventArgs)
        {
            manipulation_started = false;
            move -= current_move;
            current_move = default;
        }

        private void ListView_Down(MotionEventArgs eventArgs)
        {
            manipulation_started = true;
            // The container's current position becomes the base for this drag.
            move = container.Position;
        }

        private void ListView_ListenClick(InputControllerEventArgs eventArgs)
        {
            CaptureInput(eventArgs);
        }

        public override void Update()
        {
            // The base updates first, then the motion controller, then the items, in the same
            // order that Draw uses.
            base.Update();

            motionController.Update();
            foreach (var item in Items)
                item.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            motionController.Draw(spriteBatch);
            foreach (var item in Items)
                item.Draw(spriteBatch);
        }
    }
}
