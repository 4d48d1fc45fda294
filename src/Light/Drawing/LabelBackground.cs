/*
 * Draws a translucent box with a small downward pointer in the middle of its bottom edge, plus a
 * white outline. Setting Width, Height or Padding rebuilds the outline segments in local
 * coordinates, each time from the current values of all three. Draw fills the padded box, fills
 * the pointer with a rotated square, then strokes every segment offset from the padded top-left
 * corner.
 */
using VelraRio;
using Light.LightEngine.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Light.Drawing
{
    public class LabelBackground : DisplayObject
    {
        /// <summary>
        /// Outline pieces relative to the padded top-left corner; empty until Width, Height or
        /// Padding is first set, because the constructor does not build them.
        /// </summary>
        private List<Segment> segments = new List<Segment>();

        private float width;
        public float Width
        {
            get { return width; }
            set
            {
                width = value;
                UpdateView();
            }
        }

        private float height;
        public float Height
        {
            get { return height; }
            set
            {
                height = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Line thickness used both for drawing and for the corner offsets in UpdateView.
        /// </summary>
        private float stroke = 1.5f;

        /// <summary>
        /// Traces clockwise from the top-left: top edge, right edge, right half of the bottom, both
        /// sides of a 5-pixel-deep pointer, left half of the bottom, left edge. For Width 40,
        /// Height 20 and Padding (4, 0), size is (48, 20) and the pointer tip sits at (24, 25).
        /// </summary>
        private void UpdateView()
        {
            segments.Clear();

            Vector2 size = new Vector2(Width + Padding.X * 2,
                            Height + Padding.Y * 2);

            segments.Add(new Segment(Vector2.Zero, new Vector2(size.X, 0)));
            
            // The side edges start at y = stroke and the bottom pieces stop stroke/2 short of the
            // corners, so they meet the neighbouring lines without running over them.
            segments.Add(new Segment(new Vector2(size.X, stroke), new Vector2(size.X, size.Y)));
            segments.Add(new Segment(new Vector2(size.X - stroke/2, size.Y), new Vector2((size.X)/2 + 5, size.Y)));

            // The pointer sides start one pixel further out (±6 from centre) than the bottom
            // pieces end (±5).
            segments.Add(new Segment(new Vector2((size.X)/2 + 5 + 1, size.Y), new Vector2((size.X) / 2, size.Y + 5)));
            segments.Add(new Segment(new Vector2((size.X) / 2, size.Y + 5), new Vector2((size.X) / 2 - 5 - 1, size.Y)));

            segments.Add(new Segment(new Vector2((size.X) / 2 - 5, size.Y), new Vector2(0 + stroke/2, size.Y)));

            segments.Add(new Segment(new Vector2(0, size.Y), new Vector2(0, stroke)));
            
        }

        private Vector2 padding;
        public Vector2 Padding
        {
            get { return padding; }
            set
            {
                padding = value;
                UpdateView();
            }
        }

        public Color Color { get; set; }

        public float Alpha { get; set; }

        public float FillAlpha { get; set; }

        public LabelBackground()
        {
            Alpha = 0.8f;

            FillAlpha = 1f;

            SetDefaultColor();
        }

        /// <summary>
        /// Resets Color to the shared background colour; the constructor uses it for the initial
        /// value.
        /// </summary>
        public void SetDefaultColor()
        {
            Color = Constants.BackgroundColor;
        }

        public void Update()
        {

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Subtracting Padding shifts the box up and left, so the content at RealPosition sits
            // inside the padding.
            Vector2 r = RealPosition() - Padding;

            Vector2 size = new Vector2(Width + Padding.X * 2,
                            Height + Padding.Y * 2);

            // The fill uses Color * Alpha * FillAlpha; with the defaults that is the background
            // colour at 0.8.
            spriteBatch.Draw(Graphics.EmptyTexture, r, null,
                color: Color * Alpha * FillAlpha,
                rotation: 0f,
                origin: Vector2.Zero,
                scale: size,
                effects: SpriteEffects.None,
                layerDepth: 0F
                );

            // A square scaled by 8 and turned by 0.785 rad, placed at the middle of the bottom
            // edge, fills the pointer that the outline traces.
            spriteBatch.Draw(Graphics.EmptyTexture, r + new Vector2(size.X/2, size.Y), null,
                color: Color * Alpha * FillAlpha,
                origin: new Vector2(0.5f,0.5f),
                scale: new Vector2(8, 8),
                effects: SpriteEffects.None,
                layerDepth: 0F,
                rotation : 0.785f // 45
                );
            



            // Outline opacity ignores FillAlpha, so FillAlpha 0 leaves only the white outline at
            // 0.9 * Alpha.
            float alpha = 0.9f * Alpha;

            foreach (var s in segments)
            {
                spriteBatch.DrawLine(r + s.start, r + s.end,
                    Color.White * alpha, stroke);
            }

        }
    }
}
