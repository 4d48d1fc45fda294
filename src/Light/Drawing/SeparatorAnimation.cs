/*
 * A separator animation: the receiver base clip plus a centred circle and a glow, with the glow
 * first tinted orange. Both children sit half the height above the anchor. Update and Draw run the
 * base first, then the glow, then the circle, so the circle draws on top.
 */
using VelraRio;
using Microsoft.Xna.Framework;

namespace Light.Drawing
{
    public class SeparatorAnimation : InfinityReceiverAnimation
    {
		public MovieClip glow;
		public MovieClip circle;

		public SeparatorAnimation() : base(Animations.Separator)
        {
            glow = new MovieClip(Animations.SeparatorGlow);
            glow.Registration = Registration.Center;
			glow.Color = new Color(238, 174, 50);
            circle = new MovieClip(Animations.SeparatorCircle);
            circle.Registration = Registration.Center;
			AddChild(circle);
			AddChild(glow);
        }

        public override float Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // The children are repositioned from the height read after the new width has been
                // applied.
                base.Width = value;
                glow.Position = new Vector2(0, -Height / 2);
                circle.Position = new Vector2(0, -Height / 2);
            }
        }

        public override float ScaleX
        {
            get { return base.ScaleX; }
            set
            {
                base.ScaleX = value;
                UpdateChildGeometry();
            }
        }
        
		public override float ScaleY
        {
            get { return base.ScaleY; }
            set
            {
                base.ScaleY = value;
                UpdateChildGeometry();
            }
        }

        /// <summary>
        /// Both ScaleX and ScaleY copy the scale to the circle only; the glow keeps its own scale.
        /// </summary>
        private void UpdateChildGeometry()
        {
			circle.Scale = Scale;
		}
        
        public override void Update()
        {
            base.Update();
            glow.Update();
            circle.Update();
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            glow.Draw(spriteBatch);
            circle.Draw(spriteBatch);
        }
    }
}
