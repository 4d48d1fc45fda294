/*
 * Door opened and closed by an Accumulator. Setting Toggled deactivates every reflector while
 * toggled and reactivates them otherwise, and plays the door animation forward or backward to
 * match. Hovering opens the popups of the door and its accumulator together.
 */
using Light.LightEngine.Shell;
using Light.Drawing;
using VelraRio;
using Light.Logic.Abstract;
using VelraRio.Controls;
using Light.Serialization;

namespace Light.Logic
{
    public class Door : WorldObject
    {
        bool toggled;


        public Accumulator Accumulator { get; set; }

        public Door()
            : base()
        {

        }

        protected override DrawingSprite CreateSprite()
        {

            return new DrawingDoor();

        }

        public bool Toggled
        {
            get
            {
                return toggled;
            }
            set
            {
                // Early return so the animation only replays on a real change.
                if (toggled == value)
                    return;

                toggled = value;



                foreach (var reflector in reflectors)
                {
                    reflector.IsActive = !toggled;
                }

                if (toggled)
                {
                    ((DrawingDoor)this.sprite).targetSprite.AnimationDirection = AnimationDirection.Directly;
                }
                else
                {
                    ((DrawingDoor)this.sprite).targetSprite.AnimationDirection = AnimationDirection.Back;
                }

                ((DrawingDoor)this.sprite).targetSprite.Play();

              
            }
        }


        /// <summary>
        /// Reflectors count as permanently active only while the door is not toggled, matching the
        /// IsActive values set above.
        /// </summary>
        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return !Toggled;
            }
        }

        protected override void Button_Over(object sender, InputEventArgs eventArgs)
        {
            // Needs Accumulator set, as AddDoor does, before the pointer reaches the door; a null
            // Accumulator makes the line below throw NullReferenceException.
            base.Button_Over(sender, eventArgs);

            ((IPopingUp)Accumulator.sprite).Popup.IsPopup = true;
            ((IPopingUp)this.sprite).Popup.IsPopup = true;
        }

        protected override void Button_Out(object sender, InputEventArgs eventArgs)
        {
            base.Button_Out(sender, eventArgs);

            ((IPopingUp)Accumulator.sprite).Popup.IsPopup = false;
            ((IPopingUp)this.sprite).Popup.IsPopup = false;
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

    }
}
