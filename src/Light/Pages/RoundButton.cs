/*
 * A button drawn as a pill-shaped outline around a text label. Its outline color fades toward a
 * target chosen by hover, press and release events. Each event sets targetColor, and ChangeColor
 * records the per-channel distance left to travel. Draw then advances the color by a fixed
 * fraction per call and snaps to the target once close. Update sizes the button from the label
 * plus padding, and the outline takes its corner radius from that height.
 */
namespace Light.Pages
{
    using System;
    using VelraRio;
    using VelraRio.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class RoundButton : SimpleButton
    {
        /// <summary>
        /// Per-channel total change on a 0–255 scale, from the color shown when ChangeColor ran to
        /// targetColor; set back to zero once the target is reached.
        /// </summary>
        private float r;

        private float g;

        private float b;

        private float a;

        private Color targetColor { get; set; }

        private Color color { get; set; } = Color.Transparent;

        public Color OverColor { get; set; } = Color.White;

        public Color OutColor { get; set; } = Color.White * 0.1f;

        public Color DownColor { get; set; } = Color.Yellow;

        public SimpleText Label { get; private set; }

        public Thickness Padding { get; set; }

        public RoundButton()
        {
            this.Label = new SimpleText();
            this.Label.Font = Fonts.OpenSans_Light;
            this.Label.ScaleX = this.Label.ScaleY = 0.9f;
            AddChild(this.Label);

            this.Over += this.RoundButton_Over;
            this.Out += this.RoundButton_Out;
            this.Down += this.RoundButton_Down;
            this.Up += this.RoundButton_Up;
        }

        private void RoundButton_Up(object sender, InputEventArgs eventArgs)
        {
            // On release the color returns to the hover or idle color. If that is already the
            // target, the running fade is left alone instead of restarting.
            var newTargetColor = this.IsOver ? this.OverColor : this.OutColor;

            if (newTargetColor == this.targetColor)
            {
                return;
            }

            this.targetColor = newTargetColor;
            this.ChangeColor();
        }

        private void RoundButton_Down(object sender, InputEventArgs eventArgs)
        {
            this.targetColor = this.DownColor;
            this.ChangeColor();
        }

        private void RoundButton_Out(object sender, InputEventArgs eventArgs)
        {
            this.targetColor = this.OutColor;
            this.ChangeColor();
        }

        private void RoundButton_Over(object sender, InputEventArgs eventArgs)
        {
            this.targetColor = this.OverColor;
            this.ChangeColor();
        }

        /// <summary>
        /// Resets the float accumulators to the currently shown color, so a fade interrupted midway
        /// starts from what is on screen.
        /// </summary>
        private void ChangeColor()
        {
            this.r = this.targetColor.R - this.color.R;
            this.g = this.targetColor.G - this.color.G;
            this.b = this.targetColor.B - this.color.B;
            this.a = this.targetColor.A - this.color.A;

            this.R = this.color.R;
            this.G = this.color.G;
            this.B = this.color.B;
            this.A = this.color.A;
        }

        public override void Update()
        {
            base.Update();
            this.Label.Update();
            // Size is the label size plus padding on both sides; the outline radius in Draw
            // depends on this height.
            this.AnimationData.Width = this.Label.Width + this.Padding.Right + this.Padding.Left;
            this.AnimationData.Height = this.Label.Height + this.Padding.Bottom + this.Padding.Top;
            this.Label.Position = new Vector2(this.Padding.Left, this.Padding.Top);
        }

        /// <summary>
        /// Channel values kept as floats, so fractional steps are not lost to byte rounding between
        /// frames.
        /// </summary>
        float R, G, B, A;

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // Each Draw adds 20% of the full delta, so a fade takes about five draws; for example,
            // R going from 0 to 255 steps by 51. The fade speed therefore follows draw calls, not
            // elapsed time.
            float t = 0.2f;

            R += r * t;
            G += g * t;
            B += b * t;
            A += a * t;

            color = new Color((int)R, (int)G, (int)B);

            // Snaps to the target when the remaining distance is below one step length, so float
            // steps cannot overshoot or stop just short.
            if (Vector4.Distance(new Vector4(R, G, B, A), targetColor.ToVector4() * 255) < new Vector4(r, g, b, a).Length() * t)
            {
                color = new Color(targetColor.ToVector3());
                R = targetColor.R; G = targetColor.G; B = targetColor.B; A = targetColor.A;
                r = g = b = a = 0;
            }

            // The opaque RGB color is scaled by A/255, which scales all four components and gives
            // the fade its transparency.
            color *= A / 255f;

            // Half the height is used as the radius so both ends of the outline become
            // semicircles.
            float radius = this.Height / 2;
            int radius2 = (int)radius;

            float lineWidth = 2;

            // The top and bottom straight edges run between the arc centers; the bottom edge is
            // raised by the line width so it stays inside the bounds.
            Primitives2D.DrawLine(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(radius, 0),
            this.BoundingRectangle.Location.ToVector2() + new Vector2(this.BoundingRectangle.Width, 0) + new Vector2(-radius, 0), color, lineWidth);
            Primitives2D.DrawLine(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(radius, 0) + new Vector2(0, this.BoundingRectangle.Height - lineWidth + 0.5f),
            this.BoundingRectangle.Location.ToVector2() + new Vector2(this.BoundingRectangle.Width, 0) + new Vector2(-radius, 0) + new Vector2(0, this.BoundingRectangle.Height - lineWidth + 0.5f), color, lineWidth);
            // Four quarter arcs close the corners, each starting at the angle that faces outward
            // from its corner.
            Primitives2D.DrawArc(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(radius, radius), radius, radius2, MathHelper.Pi, MathHelper.PiOver2, color, lineWidth);
            Primitives2D.DrawArc(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(-radius, radius) + new Vector2(this.BoundingRectangle.Width, 0), radius, radius2, 3 * MathHelper.PiOver2, MathHelper.PiOver2, color, lineWidth);
            Primitives2D.DrawArc(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(-radius, -radius) + new Vector2(this.BoundingRectangle.Width, this.BoundingRectangle.Height), radius, radius2, 0, MathHelper.PiOver2, color, lineWidth);
            Primitives2D.DrawArc(spriteBatch, this.BoundingRectangle.Location.ToVector2() + new Vector2(radius, -radius) + new Vector2(0, this.BoundingRectangle.Height), radius, radius2, MathHelper.PiOver2, MathHelper.PiOver2, color, lineWidth);

            this.Label.Draw(spriteBatch);
        }
    }
}
