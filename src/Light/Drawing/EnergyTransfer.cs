/*
 * Builds an animated wavy line between start and end as a list of points, then draws it as
 * connected line segments in a tinted colour. Update must run before Draw, because it rebuilds the
 * points from the current endpoints and advances the wave phase each call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using System;

namespace Light.Drawing
{
	public class EnergyTransfer
	{
		List<Vector2> points = new List<Vector2>();


		public Vector2 start, end;

		public float offset_step = 0.12f;
		float offset;

		/// <summary>
		/// Update clamps alpha to between MIN_WAVE_ALPHA and 1 and amp to between 3 and 16, so
		/// values set outside these ranges take effect only within them.
		/// </summary>
		public float alpha = 0.01f;
		public float amp = 16;
		public float MIN_WAVE_ALPHA = 0.25f;
		public Color color = Color.Yellow;
		public float step = 0.017f;
		public float stroke = 2;

		public void Update()
		{
			points.Clear();

			alpha = Math.Min(Math.Max(MIN_WAVE_ALPHA, alpha), 1);
			amp = Math.Min(Math.Max(3, amp), 16);

			// Samples are taken once per unit of length along the start-to-end direction; start
			// equal to end gives no points and nothing is drawn.
			float rotation = (float)Math.Atan2(end.Y - start.Y, end.X - start.X);
			float distance = Vector2.Distance(start, end);

			offset += offset_step;

			float a = 0f;


			int j = 0;
			for(float i = 0; i < distance; i++)
			{
				a += step;
				Vector2 p = new Vector2();

				float cos = (float)Math.Cos(rotation);
				float sin = (float)Math.Sin(rotation);

				// A fast wave at 20 times the rate, scaled by a slower wave of height amp; both
				// shift with offset, so the line ripples over time.
				float sinA = (float)Math.Sin(a * 20 + offset);

				float val = amp * (float)Math.Sin(a + offset);

				p.X = start.X + i * cos;
				// The wave moves points only along screen Y, whatever the line's angle.
				p.Y = start.Y + i * sin + sinA * val;

		

				// Keeps every second sample, e.g. a distance of 100 gives 100 samples, 50 points
				// and a final a of 1.7.
				if(j % 2 == 0)
				{
					points.Add(p);
				}
				j++;
			}
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			// The first segment starts at start; the last point lies within one sample of end.
			Vector2 pos = start;
			foreach(Vector2 v2 in points)
			{
				Primitives2D.DrawLine(spriteBatch, pos, v2, color * alpha, stroke);
				pos = v2;
			}
		}

	}
}
