/*
 * Switch that relocates a world object between two grid positions. Each time one of its reflectors
 * stops reflecting, IsToggled flips and the world is asked to move the object between
 * UnToggledIndex and ToggledIndex, with animation and sound. Hovering previews both cells by
 * lifting their objects, and a timer reset to 400 and advanced by 1 each Update puts them back.
 * Reset returns the switch to untoggled.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Light.LightEngine.Shell;
using VelraRio;
using Light.Logic.Abstract;
using Light.Drawing;
using VelraRio.Controls;
using Light.Serialization;

namespace Light.Logic
{
    public class Toggle : WorldObject
    {
        private Timer visualizingTimer = new Timer();
        /// <summary>
        /// Blocks a new preview until the timer has restored the previous one.
        /// </summary>
        private bool visualization_completed = true;
        [Serializable]
        [Deserializable]
        public Index ToggledIndex { get; set; }
        [Serializable]
        [Deserializable]
        public Index UnToggledIndex { get; set; }

        bool isToggled;
        public bool IsToggled
        {
            get
            {
                return isToggled;
            }
            set
            {
                // Early return so the object is only moved on a real change.
                if (isToggled == value)
                    return;

                isToggled = value;
                if (isToggled)
                {
                    this.world.MoveObject(this.UnToggledIndex, ToggledIndex);
                    ((ToggleAnimation)this.sprite.targetSprite).Play();
                    ((ToggleAnimation)this.sprite.targetSprite).AnimationDirection = AnimationDirection.Directly;
                }
                else
                {

                    this.world.MoveObject(this.ToggledIndex, UnToggledIndex);
                    ((ToggleAnimation)this.sprite.targetSprite).Play();
                    ((ToggleAnimation)this.sprite.targetSprite).AnimationDirection = AnimationDirection.Back;
                }

                ((DrawingToggle)this.sprite).PlaySound();
            }
        }
        public override void Reset()
        {
            base.Reset();

            // Goes through the setter, so a toggled switch moves the object back while an
            // untoggled one does nothing.
            this.IsToggled = false;
        }

        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return true;
            }
        }

        protected override DrawingSprite CreateSprite()
        {
            this.visualizingTimer.TimeIsUp += T_TimeIsUp;

            return new DrawingToggle();

        }


        protected override void Reflector_StopReflect(Reflector sender)
        {
            base.Reflector_StopReflect(sender);

            // Flips on every stop, so each time light leaves a reflector the object moves the
            // other way.
            IsToggled = !IsToggled;
        }

        protected override void Button_Over(object sender, InputEventArgs eventArgs)
        {
            base.Button_Over(sender, eventArgs);

            if (!this.visualization_completed)
                return;

            this.visualization_completed = false;
            ((IPopingUp)this.sprite).Popup.IsPopup = true;

            var list = new List<WorldObject>();

            list.Add(world.GetObject(UnToggledIndex));
            list.Add(world.GetObject(ToggledIndex));

            foreach (var item in list)
            {
                // Empty cells return null and are skipped.
                if (item == null)
                    continue;

                // Subtracts 14 from the Y target of each object's progress; T_TimeIsUp later
                // resets progress to the object's position.
                item.progress.Y.Set(item.progress.Y.newValue - 14);
            }


          

            Graphics.Sound[Sound.switch_hover].Play(0.1f, 0.5f, 0);

            // Restarted with 400 on each preview; Update advances it by 1f per call.
            this.visualizingTimer.Reset(400);
        }
        protected override void Button_Out(object sender, InputEventArgs eventArgs)
        {
            base.Button_Out(sender, eventArgs);
            ((IPopingUp)this.sprite).Popup.IsPopup = false;
        }


        /// <summary>
        /// Looks the cells up again, so the objects currently at those indices are restored even if
        /// they changed during the preview.
        /// </summary>
        void T_TimeIsUp(VelraRio.Timer sender)
        {
            this.visualization_completed = true;

            var list = new List<WorldObject>();

            list.Add(world.GetObject(UnToggledIndex));
            list.Add(world.GetObject(ToggledIndex));

            foreach (var item in list)
            {
                if (item == null)
                    continue;
                item.progress.Set(item.position);
            }

            Graphics.Sound[Sound.switch_out].Play(0.1f, 0.5f, 0);



        }

        public override void Update()
        {
            base.Update();

            this.visualizingTimer.Update(1f);

        }
    }
}
