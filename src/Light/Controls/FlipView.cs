/*
 * Lays game items out in columns and scrolls them sideways. When Items changes, every item is
 * placed top to bottom until the next one would pass MaxHeight, then a new column starts, and the
 * control's size is set from the result. Drags and wheel steps go through
 * UpdateChildrenContainerPosition, which clamps the offset and sets it on a Progress. Update
 * copies that value onto the container each frame, and Draw paints the items and a scroll bar
 * whose thumb tracks the offset. The drag fields move, current_move and motionControllerMove are
 * shared by the Down, Move, Up and wheel handlers.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Light.Controls
{
    public class FlipView : MotionController
    {
        /// <summary>
        /// Visible width in world units (Window.Width divided by InitialZoom), capped at Width,
        /// less the padding on both sides; e.g. a window of 1080 at zoom 1 with Width 2000 gives
        /// 1080 - 100 = 980.
        /// </summary>
        public int ScrollBarWidth => (int)Math.Min(Window.Width * (1f / CameraProperties.InitialZoom), Width) - scrollHorizontalPadding * 2;
        private int scroll_line_height = 2;
        private int scrollHorizontalPadding = 50;

        public float MaxWidth { get; set; }
        public float MaxHeight { get; set; }
        public float MinWidth { get; set; }
        public float MinHeight { get; set; }

        public Vector2 ItemsPadding { get; set; }

        DisplayObject childrenContainer;
        List<GraphicsObject> VisibleItems = new List<GraphicsObject>();
        /// <summary>
        /// Horizontal offset of the items; Update draws from its value, while the wheel builds its
        /// next step on newValue.
        /// </summary>
        Progress childrenContainerPositionX = new Progress(0.16f);

        public ObservableCollection<GraphicsObject> Items { get; private set; }

        private bool isScrollingEnabled;
        private bool manipulation;

        public int Columns { get; set; }

        public bool IsScrollingEnabled
        {
            get => isScrollingEnabled;
            set
            {
                // Returning on an unchanged value keeps the handlers from being attached twice,
                // which would apply each drag or wheel step twice.
                if (value == isScrollingEnabled)
                    return;

                isScrollingEnabled = value;

                if (isScrollingEnabled)
                {
                    InputController.Wheel += InputController_Wheel;
                    Move += MotionController_Move;
                    Up += MotionController_Up;
                    Down += MotionController_Down;
                }
                else
                {
                    // Resets the offset to 0, because once the handlers are detached no input can
                    // move it.
                    UpdateChildrenContainerPosition(0);

                    InputController.Wheel -= InputController_Wheel;
                    Move -= MotionController_Move;
                    Up -= MotionController_Up;
                    Down -= MotionController_Down;
                }
            }
        }

        public FlipView()
        {
            childrenContainer = new DisplayObject();
            AddChild(childrenContainer);

            MaxWidth = MaxHeight = float.MaxValue;
            MinWidth = MinHeight = 0;
            Items = new ObservableCollection<GraphicsObject>();
            Items.CollectionChanged += Items_CollectionChanged;
            // Set last, so the setter sees a change from false and attaches the input handlers.
            IsScrollingEnabled = true;
        }

        /// <summary>
        /// move holds the offset at the start of a drag; current_move is the current drag's
        /// distance from its start point.
        /// </summary>
        Vector2 move, current_move;

        private void MotionController_Up(MotionEventArgs eventArgs)
        {
            move -= current_move;
            current_move = default;

            // A release after any Move is marked handled, so a drag is not also taken as a tap.
            eventArgs.IsHandled = manipulation;
            manipulation = false;
        }

        Vector2 motionControllerMove;

        private void MotionController_Move(MotionEventArgs eventArgs)
        {
            // Screen pixels are scaled by ZoomInversed into world units.
            current_move = (eventArgs.CurrentPosition - eventArgs.StartPosition).ToVector2() * ScreenManager.CurrentScreen.Camera.ZoomInversed;

            // Offset is the start offset plus the drag, and any overshoot past the bounds is added
            // back so motionControllerMove stays in range; e.g. move 0 and a 30-unit drag right
            // give position 30, which clamps to 0 with remainder 30, so motionControllerMove.X
            // ends at 0.
            motionControllerMove = move - current_move;
            var newMove = UpdateChildrenContainerPosition(-motionControllerMove.X);
            motionControllerMove += new Vector2(newMove, 0);

            manipulation = true;
        }

        private void MotionController_Down(MotionEventArgs eventArgs)
        {
            // The next drag starts from the clamped offset left by the last Move or wheel step.
            move = motionControllerMove;
            manipulation = false;
        }

        private void InputController_Wheel(WheelEventArgs eventArgs)
        {
            // Wheel Down moves the content 100 units left (more negative offset); Up moves it 100
            // units right.
            float scroll_delta = 100 * (eventArgs.scrollType == ScrollType.Down ? -1 : 1);
            var newMove = UpdateChildrenContainerPosition(childrenContainerPositionX.newValue + scroll_delta);

            // Keeps the drag state in step with the wheel; e.g. newValue -50 plus 100 is 50,
            // clamped to 0 with remainder 50, so motionControllerMove.X = -50 + 50 = 0, matching
            // offset 0.
            motionControllerMove.X = -(childrenContainerPositionX.newValue + scroll_delta) + newMove;
        }

        /// <summary>
        /// Обновление позиции трансформера элементов, и возврат - остатков от позиции, если она выходит за пределы статического объекта.
        /// </summary>
        private float UpdateChildrenContainerPosition(float position)
        {
            // Valid offsets run from 0 down to -(Width - visible width), and the return is how far
            // position lies outside that range; e.g. Width 2000 and visible 1080 give a span of
            // 920, so position -1000 sets -920 and returns -80.
            if (position >= 0)
            {
                childrenContainerPositionX.Set(0);
                return position;
            }
            else if (position < (-(Width - Window.Width * (1 / CameraProperties.InitialZoom))))
            {
                childrenContainerPositionX.Set(-(Width - Window.Width * (1 / CameraProperties.InitialZoom)));

                return position + (Width - Window.Width * (1 / CameraProperties.InitialZoom));
            }
            else
            {
                childrenContainerPositionX.Set(position);
                return 0;
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            VisibleItems.Clear();

            // Added below the items to form the height, and the scroll bar is drawn at that bottom
            // edge.
            float ScrollableLineHeight = 10;
            float currentY = 0;
            float maxY = 0;
            float currentX = scrollHorizontalPadding;
            float currentColumnWidth = 0;
            GraphicsObject previousItem = null;

            // Places items column by column; e.g. with MaxHeight 300, item height 100 and padding
            // Y 10, items land at Y 0 and 110, and the third (220 + 100 + 10 = 330 > 300) starts a
            // new column at Y 0.
            foreach (var item in Items)
            {
                item.Position.X = currentX;
                item.Position.Y = currentY;

                if (previousItem == null)
                    currentColumnWidth = item.Width + ItemsPadding.X;
                else if (item.Position.Y + item.Height + ItemsPadding.Y > MaxHeight)
                {
                    // The new column starts right of the previous item, plus the horizontal
                    // padding.
                    currentX += previousItem.Width + ItemsPadding.X;
                    currentColumnWidth = item.Width + ItemsPadding.X;

                    if (currentY > maxY)
                    {
                        maxY = currentY;
                    }

                    currentY = 0;
                    item.Position.Y = 0;
                    item.Position.X = currentX;
                }

                currentY += item.Height + ItemsPadding.Y;

                childrenContainer.AddChild(item);
                previousItem = item;
            }

            // Sets the control's size from the finished layout, the last column included.
            if (currentY > maxY)
            {
                maxY = currentY;
            }

            AnimationData.Width = currentX + currentColumnWidth;
            AnimationData.Height = maxY + ScrollableLineHeight;
        }


        public override void Update()
        {
            // Advances the offset and applies it to the container before the items update.
            childrenContainerPositionX.Update();
            childrenContainer.Position.X = childrenContainerPositionX.value;

            foreach (var item in Items)
            {
                item.Update();
            }

            base.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            foreach (var item in Items)
            {
                item.Draw(spriteBatch);
            }

            if (IsScrollingEnabled)
                DrawScrollBar(spriteBatch);

            base.Draw(spriteBatch);
        }

        private void DrawScrollBar(SpriteBatch spriteBatch)
        {
            // Track: a 2-unit line along the bottom edge, inset by the padding on the left.
            Primitives2D.FillRectangle(spriteBatch, new Rectangle((int)Position.X + scrollHorizontalPadding, (int)(Position.Y + Height), ScrollBarWidth, scroll_line_height), Color.White * 0.5f);

            int scroll_height = 6;
            int scroll_width = 130;

            // Thumb offset is the scrolled fraction times the free track; e.g. value -460 of a 920
            // span is 0.5, times 980 - 130 = 850, giving 425.
            float diff_position_x = Math.Abs(childrenContainerPositionX.value / (Width - Window.Width * (1 / CameraProperties.InitialZoom)) * (ScrollBarWidth - scroll_width));
            // The 6-unit thumb is centred on the 2-unit line, so its top sits at Height - 3 + 1.
            Primitives2D.FillRectangle(spriteBatch, new Rectangle((int)(Position.X + diff_position_x) + scrollHorizontalPadding, (int)(Position.Y + Height - scroll_height / 2 + scroll_line_height / 2), scroll_width, scroll_height), Color.White);
        }
    }
}
