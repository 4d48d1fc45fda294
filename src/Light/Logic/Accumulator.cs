/*
 * Charge store wired to doors. When the inherited latch turns charged, every linked door is
 * toggled and the popup background turns green; when the latch clears, the doors toggle back. Each
 * Update leaks 0.05 of charge, the sprite blinks while charged at or below 30% of capacity, and
 * hovering opens the popups of the accumulator and all its doors together.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Light.LightEngine.Shell;
using Light.Drawing;
using VelraRio;
using Light.LightEngine.Logic;
using Light.Logic.Abstract;
using VelraRio.Controls;

namespace Light.Logic
{
    public class Accumulator : AbstractAccumulator
    {
        private List<Door> doors = new List<Door>();

        public List<Door> Doors
        {
            get
            {
                return doors;
            }
        }

        public Accumulator()
            : base()
        {
            
        }
        protected override DrawingSprite CreateSprite()
        {
            return new DrawingAccumulator()
                {
                    EnergyType = EnergyType.Orange
                };
        }
        public override Energy Accumulation
        {
            get
            {
                return base.Accumulation;
            }
            set
            {
                base.Accumulation = value;
                ((DrawingReceiver)this.sprite).IsBlink = Accumulation / MaxAccumulation <= 0.3f && IsCharged;
            }
        }

        /// <summary>
        /// Links both ways and syncs the door to the current charge, so a door added to a charged
        /// accumulator toggles at once; returns the same door.
        /// </summary>
        public Door AddDoor(Door door)
        {
            this.doors.Add(door);
            door.Accumulator = this;
            door.Toggled = this.IsCharged;

            ((IPopingUp)door.sprite).Popup.ChangeHoverColor = true;
            ((IPopingUp)this.sprite).Popup.ChangeHoverColor = true;

            return door;
        }
        public void RemoveDoor(Door door)
        {
            door.Accumulator = null;
            door.RemoveFromWorld();
            this.doors.Remove(door);
        }
        public void RemoveAllDoors()
        {
            foreach (var item in doors)
                item.RemoveFromWorld();

            doors.Clear();
        }

        public override bool IsCharged
        {
            get
            {
                return base.IsCharged;
            }
            protected set
            {
                // Early return keeps the doors and the colour untouched when the latch does not
                // actually change.
                if (IsCharged == value)
                    return;

                base.IsCharged = value;


                if (value)
                    ((IPopingUp)sprite).Popup.Background.Color = new Microsoft.Xna.Framework.Color(9, 173, 73);
                else
                    ((IPopingUp)sprite).Popup.Background.SetDefaultColor();


                foreach (var item in doors)
                {
                    item.Toggled = value;

                }
            }
        }


        protected override void Button_Over(object sender, InputEventArgs eventArgs)
        {
            base.Button_Over(sender, eventArgs);
            foreach (var door in doors)
                ((IPopingUp)door.sprite).Popup.IsPopup = true;
            ((IPopingUp)this.sprite).Popup.IsPopup = true;
        }

        protected override void Button_Out(object sender, InputEventArgs eventArgs)
        {
            base.Button_Out(sender, eventArgs);
            foreach (var door in doors)
                ((IPopingUp)door.sprite).Popup.IsPopup = false;
            ((IPopingUp)this.sprite).Popup.IsPopup = false;
        }

        public override void Update()
        {
            base.Update();

            // Passes through the setters, so charge never goes below zero and reaching zero clears
            // the latch. Since Value is rounded to six decimals, the 0.05 steps land exactly on
            // zero, e.g. 1.0 empties in 20 updates.
            Accumulation -= 0.05f;
        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {

            base.Draw(spriteBatch);
        }

    }
}
