/*
 * Draws lines, rectangles, circles, ellipses, orbits and arcs as SpriteBatch extensions by
 * stretching and rotating one atlas region. Every outline overload ends in the length-and-angle
 * DrawLine. The shape builders return point lists placed around the origin, each point carrying an
 * alpha, and DrawPoints joins neighbouring points with lines shifted by a center. Initialize must
 * run before any draw call, because the texture and region fields stay unset until then.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio
{
    /// <summary>
    /// Provides a set of drawing functions for creating primitive shapes using a generic <see cref="SpriteBatch"/> object.
    /// </summary>
    public static class Primitives2D
    {
        
        #region Members

        // These are used for various methods.
        static Texture2D pixelTexture;
        /// <summary>
        /// Source region for every draw; its bounds width also sets how far a line is stretched.
        /// </summary>
        static Region pixel;
        private static readonly Dictionary<string, List<Vector2>> circleCache = new Dictionary<string, List<Vector2>>();
        /// <summary>
        /// Reference squared radius for GetStep: an ellipse whose mean semi-axis is 100 gets the
        /// base step of 0.14 radians.
        /// </summary>
        const double DEFAULT_RADIUS_SQUARED = 100;
       
        #endregion

        

        #region Initialization Methods

        /// <summary>
        /// Looks up the region named CircleBlurredBrush and the texture of its atlas. A later call
        /// assigns both fields again.
        /// </summary>
        internal static void Initialize()
        {
            pixel = Graphics.Regions["CircleBlurredBrush"];
            // Only on the first call, while pixelTexture is still null, the region is narrowed by
            // one pixel on each side, so stretched lines sample away from its outer columns;
            // bounds X 10, width 20 become X 11, width 18.
            if (pixelTexture == null)
            {
                pixel.bounds.X = pixel.bounds.X + 1;
                pixel.bounds.Width = pixel.bounds.Width - 2;
            }
            pixelTexture = Graphics.Atlases[pixel.currentAtlas];
        }

        #endregion

        public static double c = 0;
        #region Drawing Methods

        /// <summary>
        /// Draws a line between each pair of neighbouring points, shifted by position, so n points
        /// give n-1 segments. Each segment's colour is scaled by its start point's alpha, so the
        /// last point's alpha is never used. Fewer than two points draw nothing.
        /// </summary>
        private static void DrawPoints(this SpriteBatch spriteBatch, Vector2 position, List<EllipseFragment> points, Color color, float thickness)
        {
            if (points.Count < 2) { return; }
            for (var i = 1; i < points.Count; i++)
            {
                spriteBatch.DrawLine(points[i - 1].position + position, points[i].position + position, (color * points[i - 1].alpha), thickness);

            }
        }

       

        // For drawing a circle.
        private static List<EllipseFragment> CreateCircle(double radius, int sides)
        {
            // Points are spaced 2π/sides apart from angle 0; with sides 4 they fall at 0, π/2, π
            // and 3π/2. With sides 0 the step is infinite and only the angle-0 point is added.
            const double max = 2.0 * Math.PI;
            var step = max / sides;

            var points = new List<EllipseFragment>();
            for (var theta = 0.0; theta < max; theta += step)
            { 
                points.Add(new EllipseFragment()
                {
                    position = new Vector2((float)(radius * (Math.Cos(theta))), (float)(radius * (Math.Sin(theta)))),
                    alpha = 1
                });
            }
            // Repeats the angle-0 point so the last segment closes the outline; sides 4 gives 5
            // points and 4 segments.
            points.Add(new EllipseFragment()
            {
                position = new Vector2((float)(radius * (Math.Cos(0))), (float)(radius * (Math.Sin(0)))),
                alpha = 1
            });
            return points;
            
        }

        /// <summary>
        /// The step shrinks with the square root of the mean semi-axis, so larger ellipses get more
        /// points: a and b both 100 give 0.14 radians, about 45 points per turn, and both 25 give
        /// 0.28. A zero sum makes the step infinite, which leaves only the start and end points.
        /// </summary>
        static double GetStep(double a, double b)
        {
            return 0.14*Math.Sqrt(DEFAULT_RADIUS_SQUARED / ((a + b) / 2)); ;
        }

        /// <summary>
        /// Scratch values shared by CreateEllipse and CreateOrbit: a·cos θ and b·sin θ for the
        /// point being built, before rotation.
        /// </summary>
        static float OrbitAZoomCosCurrent;
        static float OrbitBZoomSinCurrent;
        /// <summary>
        /// Origin for every line, in region pixels: x 0 starts the line exactly at its point, and y
        /// 1.25 puts the point 1.25 source pixels below the region's top, a distance that scales
        /// with thickness.
        /// </summary>
        static Vector2 offset = new Vector2(0, 1.25f);
        
        // For drawing an ellipse.
        private static List<EllipseFragment> CreateEllipse(Vector2 center, double a, double b, double rotation, double start, double end)
        {
            // Each point (a·cos θ, b·sin θ) is turned by rotation using the standard 2D rotation,
            // so positions stay around the origin until DrawPoints adds the center.
            var cosOfOurRotation = (float)Math.Cos(rotation);
            var sinOfOurRotation = (float)Math.Sin(rotation);

            var step = GetStep(a, b); 

            var points = new List<EllipseFragment>();
            // Steps from start towards end by GetStep; if start is not below end, this loop adds
            // nothing, and the single end point alone draws nothing.
            for (double theta = start; theta < end; theta += step)
            {
                OrbitAZoomCosCurrent = (float)(a * Math.Cos(theta));
                OrbitBZoomSinCurrent = (float)(b * Math.Sin(theta));
                points.Add(new EllipseFragment()
                {
                    position = new Vector2(OrbitAZoomCosCurrent * cosOfOurRotation - OrbitBZoomSinCurrent * sinOfOurRotation,
                        OrbitAZoomCosCurrent * sinOfOurRotation + OrbitBZoomSinCurrent * cosOfOurRotation),
                    alpha = 1
                });
            }
            // Adds the exact end point, because the loop stops at the last step below end and the
            // arc would otherwise fall short.
            OrbitAZoomCosCurrent = (float)(a * Math.Cos(end));
            OrbitBZoomSinCurrent = (float)(b * Math.Sin(end));
            points.Add(new EllipseFragment()
            {
                position = new Vector2(OrbitAZoomCosCurrent * cosOfOurRotation - OrbitBZoomSinCurrent * sinOfOurRotation,
                    OrbitAZoomCosCurrent * sinOfOurRotation + OrbitBZoomSinCurrent * cosOfOurRotation),
                alpha = 1
            });
            return points;
        }

        // For drawing an elliptical orbit.
        private static List<EllipseFragment> CreateOrbit(Vector2 center, double a, double b, double rotation, double start, double end, float positivePlanetRotation, float direction)
        {
            
            var cosOfOurRotation = (float)Math.Cos(rotation);
            var sinOfOurRotation = (float)Math.Sin(rotation);

            var step = GetStep(a,b);

            float angle;

            var points = new List<EllipseFragment>();
            for (double theta = start; theta < end; theta += step)
            {
                OrbitAZoomCosCurrent = (float)(a * Math.Cos(theta));
                OrbitBZoomSinCurrent = (float)(b * Math.Sin(theta));

                // angle is how far the point lies past positivePlanetRotation, wrapped once into 0
                // to 2π; one wrap covers only differences smaller than 2π.
                angle = (float)theta - positivePlanetRotation;

                if (angle < 0)
                    angle = angle + MathHelper.TwoPi;

                

                // Alpha fades with that distance: direction below zero gives angle/2π, otherwise 1
                // - angle/2π; with planet rotation 1 and theta 1.5, angle is 0.5 and alpha is
                // about 0.08 or 0.92.
                points.Add(new EllipseFragment()
                {
                    position = new Vector2(OrbitAZoomCosCurrent * cosOfOurRotation - OrbitBZoomSinCurrent * sinOfOurRotation,
                        OrbitAZoomCosCurrent * sinOfOurRotation + OrbitBZoomSinCurrent * cosOfOurRotation),
                    alpha = direction < 0 ? (angle / MathHelper.TwoPi):1-(angle / MathHelper.TwoPi)
                });
            }

            

            OrbitAZoomCosCurrent = (float)(a * Math.Cos(end));
            OrbitBZoomSinCurrent = (float)(b * Math.Sin(end));

            angle = (float)end - positivePlanetRotation;

            if (angle < 0)
                angle = angle + MathHelper.TwoPi;

            // The end point always takes the 1 - angle/2π form, whatever the direction, but as the
            // last point its alpha is never read by DrawPoints.
            points.Add(new EllipseFragment()
            {
                position = new Vector2(OrbitAZoomCosCurrent * cosOfOurRotation - OrbitBZoomSinCurrent * sinOfOurRotation,
                    OrbitAZoomCosCurrent * sinOfOurRotation + OrbitBZoomSinCurrent * cosOfOurRotation),
                alpha = (MathHelper.TwoPi - angle) / MathHelper.TwoPi
            });
            return points;
        }

        // For drawing an arc
        private static List<EllipseFragment> CreateArc(float radius, int sides, float startingAngle, float radians)
        {
            var points = new List<EllipseFragment>();
            
            // Starts from a full circle and drops its closing duplicate, leaving sides points at
            // multiples of 2π/sides.
            points.AddRange(CreateCircle(radius, sides));
            points.RemoveAt(points.Count - 1);

            // Since we are not rotating all of the points, we need to make it appear like we are.
            // This is done by shifting the zero angle point to match our start.
            var currentStartingAngle = 0.0;
            var stepSize = MathHelper.TwoPi / sides;
            // Rotates the list left until its first point is the grid angle nearest startingAngle;
            // a start exactly halfway keeps the lower point. With sides 8 and startingAngle 1.0,
            // one shift makes the list start at π/4 ≈ 0.785.
            while ((currentStartingAngle + (stepSize / 2)) < startingAngle)
            {
                currentStartingAngle += stepSize;
                points.Add(points[0]);
                points.RemoveAt(0);
            }
            // Appends the new first point again, so a span of a full turn can close the circle.
            points.Add(points[0]);

            // Remove the unnecessary step size.
            var pointRemoval = (int)((radians / stepSize) + 0.5);
            points.RemoveRange(pointRemoval + 1, points.Count - pointRemoval - 1);
            return points;
        }

        #endregion

        #region Public Methods

        public static void FillRectangle(this SpriteBatch spriteBatch, Rectangle rect, Color color)
        {
            // Stretches the region over rect, so rect is in screen pixels.
            spriteBatch.Draw(pixelTexture, rect, pixel.bounds, color);
        }

        public static void FillRectangle(this SpriteBatch spriteBatch, Rectangle rect, Color color, float angle)
        {
            spriteBatch.Draw(pixelTexture, rect, pixel.bounds, color, angle, Vector2.Zero, SpriteEffects.None, 0f);
        }

        public static void FillRectangle(this SpriteBatch spriteBatch, Vector2 location, Vector2 size, Color color)
        {
            spriteBatch.FillRectangle(location, size, color, 0.0f);
        }

        public static void FillRectangle(this SpriteBatch spriteBatch, Vector2 location, Vector2 size, Color color, float angle)
        {
            // size is passed as the scale argument, so the drawn size is size times the region's
            // width and height, not pixels; size (2, 3) on an 18 by 20 region covers 36 by 60.
            spriteBatch.Draw(pixelTexture, location, pixel.bounds, color, angle, Vector2.Zero, size, SpriteEffects.None, 0f);
        }

        public static void FillRectangle(this SpriteBatch spriteBatch, float x, float y, float w, float h, Color color)
        {
            spriteBatch.FillRectangle(new Vector2(x, y), new Vector2(w, h), color, 0.0f);
        }

        public static void FillRectangle(this SpriteBatch spriteBatch, float x, float y, float w, float h, Color color, float angle)
        {
            spriteBatch.FillRectangle(new Vector2(x, y), new Vector2(w, h), color, angle);
        }


        public static void DrawRectangle(this SpriteBatch spriteBatch, Rectangle rect, Color color)
        {
            spriteBatch.DrawRectangle(rect, color, 1f);
        }

        public static void DrawRectangle(this SpriteBatch spriteBatch, Rectangle rect, Color color, float thickness)
        {
            // Top and bottom edges run from X to Right; the vertical edges sit one pixel right of
            // X and of Right and reach thickness past Bottom to meet the bottom band.
            spriteBatch.DrawLine(new Vector2(rect.X, rect.Y), new Vector2(rect.Right, rect.Y), color, thickness);
            spriteBatch.DrawLine(new Vector2(rect.X + 1, rect.Y), new Vector2(rect.X + 1, rect.Bottom + thickness), color, thickness);

            spriteBatch.DrawLine(new Vector2(rect.X, rect.Bottom), new Vector2(rect.Right, rect.Bottom), color, thickness);
            spriteBatch.DrawLine(new Vector2(rect.Right + 1, rect.Y), new Vector2(rect.Right + 1, rect.Bottom + thickness), color, thickness);
        }

        public static void DrawRectangle(this SpriteBatch spriteBatch, Vector2 location, Vector2 size, Color color)
        {
            // Location and size are cut to whole pixels, so (2.9, 3.9) becomes (2, 3).
            spriteBatch.DrawRectangle(new Rectangle((int)location.X, (int)location.Y, (int)size.X, (int)size.Y), color, 1f);
        }

        public static void DrawRectangle(this SpriteBatch spriteBatch, Vector2 location, Vector2 size, Color color, float thickness)
        {
            spriteBatch.DrawRectangle(new Rectangle((int)location.X, (int)location.Y, (int)size.X, (int)size.Y), color, thickness);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, float x1, float y1, float x2, float y2, Color color)
        {
            spriteBatch.DrawLine(new Vector2(x1, y1), new Vector2(x2, y2), color, 1f);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, float x1, float y1, float x2, float y2, Color color, float thickness)
        {
            spriteBatch.DrawLine(new Vector2(x1, y1), new Vector2(x2, y2), color, thickness);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, Vector2 point1, Vector2 point2, Color color)
        {
            spriteBatch.DrawLine(point1, point2, color, 1f);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, Vector2 point1, Vector2 point2, Color color, float thickness)
        {
            // Turns two points into a length and an angle; (0,0) to (3,4) gives length 5 and angle
            // atan2(4, 3) ≈ 0.927 radians.
            var distance = Vector2.Distance(point1, point2);
            var angle = (float)Math.Atan2(point2.Y - point1.Y, point2.X - point1.X);
            spriteBatch.DrawLine(point1, distance, angle, color, thickness);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, Vector2 point, float length, float angle, Color color)
        {
            spriteBatch.DrawLine(point, length, angle, color, 1f);
        }

        public static void DrawLine(this SpriteBatch spriteBatch, Vector2 point, float length, float angle, Color color, float thickness)
        {
            // Horizontal scale length / region width makes the region span exactly length pixels;
            // vertical scale thickness / 3 draws thickness 3 at the region's own height and 6 at
            // double.
            spriteBatch.Draw(pixelTexture, point, pixel.bounds, color, angle, offset, new Vector2(length / pixel.bounds.Width, thickness / 3f), SpriteEffects.None, 0);
        }

        public static void PutPixel(this SpriteBatch spriteBatch, float x, float y, Color color)
        {
            spriteBatch.PutPixel(new Vector2(x, y), color);
        }

        public static void PutPixel(this SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            // Draws the whole region unscaled, so the mark is the size of the region, not a single
            // pixel.
            spriteBatch.Draw(pixelTexture, position, pixel.bounds, color);
        }

        public static void DrawCircle(this SpriteBatch spriteBatch, Vector2 center, float radius, int sides, Color color)
        {
            
            spriteBatch.DrawPoints(center, CreateCircle(radius, sides), color, 1f);
            
        }

        public static void DrawCircle(this SpriteBatch spriteBatch, Vector2 center, float radius, int sides, Color color, float thickness)
        {
            spriteBatch.DrawPoints(center, CreateCircle(radius, sides), color, thickness);
            
        }

        public static void DrawCircle(this SpriteBatch spriteBatch, float x, float y, float radius, int sides, Color color)
        {
            spriteBatch.DrawPoints(new Vector2(x, y), CreateCircle(radius, sides), color, 1f);
            
        }

        public static void DrawCircle(this SpriteBatch spriteBatch, float x, float y, float radius, int sides, Color color, float thickness)
        {
            spriteBatch.DrawPoints(new Vector2(x, y), CreateCircle(radius, sides), color, thickness);
            
        }

        public static void DrawEllipse(this SpriteBatch spriteBatch, Vector2 center, float a, float b, float rotation,float start, float end, Color color, float thickness)
        {
            // start and end are angles in radians, measured before rotation is applied.
            spriteBatch.DrawPoints(center, CreateEllipse(center, a,  b, rotation,start, end), color, thickness);
        }

        public static void DrawOrbit(this SpriteBatch spriteBatch, float direction, float positivePlanetRotation, Vector2 center, float a, float b, float rotation, float start, float end, Color color, float thickness)
        {
          
                // direction and positivePlanetRotation change only each segment's alpha, not where
                // it is drawn.
                spriteBatch.DrawPoints(center, CreateOrbit(center, a, b, rotation, start, end, positivePlanetRotation, direction), color, thickness);
           
        }

        public static void DrawArc(this SpriteBatch spriteBatch, Vector2 center, float radius, int sides, float startingAngle, float radians, Color color)
        {
            spriteBatch.DrawArc(center, radius, sides, startingAngle, radians, color, 1f);
        }

        public static void DrawArc(this SpriteBatch spriteBatch, Vector2 center, float radius, int sides, float startingAngle, float radians, Color color, float thickness)
        {
            // The arc snaps to the circle's grid of 2π/sides, so startingAngle and radians are
            // precise only to one step.
            var points = CreateArc(radius, sides, startingAngle, radians);
            spriteBatch.DrawPoints(center, points, color, thickness);
        }



        #endregion
    }
}
