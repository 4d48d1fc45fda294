/*
 * A door sprite that plays its clip at double speed, holds a greeting popup above it and a tinted
 * colouring clip held on its last frame; Update advances the colouring clip and the popup after
 * the base, and Draw paints the popup after the base.
 */
using VelraRio;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
    public class DrawingDoor : DrawingSprite, IPopingUp
    {
        public override ClickAreaType ClickAreaType
        {
            get
            {
                return ClickAreaType.Isometric;
            }
        }

        public Popup Popup { get; set; }

        public DrawingDoor()
            : base(Animations.Door)
        {
            targetSprite.AnimationAcceleration = 2f;
            targetSprite.Width = WorldObject.SQUARE_WIDTH;

            Popup = new Popup();
            // RelativeTo reads targetSprite.Height and places the popup at -(door height) + 22 on
            // Y.
            Popup.RelativeTo(this);
            Popup.AnimateAlpha = true;
            // The greeting is picked once here, so a door keeps the same text for its whole
            // lifetime.
            Popup.Text = DoorGreeting.Get().Localized;
            AddChild(Popup);

            mc = new MovieClip(Animations.AccumulatorColoring);
            mc.Registration = Registration.CenterUp;
            // Holds the colouring clip on its final frame, with the fixed RGB tint set below.
            mc.CurrentFrame = mc.FrameCount - 1;
            mc.Color = new Color(238, 174, 50);
            mc.Alpha = 0.96f;

            AddChild(mc);

        }

        private MovieClip mc;

        public override void Update()
        {
            base.Update();

            mc.Update();

            Popup.Update();

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            Popup.Draw(spriteBatch);
        }
    }
}
