/*
 * Segment intersection helpers that mark "no hit" with float.MinValue in X. The rectangle overload
 * tests all four edges and returns from zero to four hits, in top, left, bottom, right order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
	public static class Intersection
	{
		public const float NO_INTERSECTION = float.MinValue;

		public static List<Vector2> Get(Rectangle rectange, Vector2 p1, Vector2 p2){
			List<Vector2> inersections = new List<Vector2> ();
			Vector2 top = Get(p1,p2, new Vector2(rectange.X, rectange.Y),new Vector2(rectange.X + rectange.Width,rectange.Y));
			Vector2 left = Get(p1,p2, new Vector2(rectange.X, rectange.Y),new Vector2(rectange.X, rectange.Y + rectange.Height));
			Vector2 down = Get(p1,p2, new Vector2(rectange.X, rectange.Y + rectange.Height),new Vector2(rectange.X + rectange.Width, rectange.Y + rectange.Height));
			Vector2 right = Get(p1,p2, new Vector2(rectange.X + rectange.Width, rectange.Y),new Vector2(rectange.X + rectange.Width,rectange.Y + rectange.Height));
			if (top.X != NO_INTERSECTION)
				inersections.Add (top);
			if (left.X != NO_INTERSECTION)
				inersections.Add (left);
			if (down.X != NO_INTERSECTION)
				inersections.Add (down);
			if (right.X != NO_INTERSECTION)
				inersections.Add (right);
			return inersections;
		}

		/// <summary>
		/// AB and BB are the parameters along p1→p2 and p3→p4; both must lie in [0,1]. E.g.
		/// (0,0)-(2,0) against (1,−1)-(1,1) gives 2/4 = 0.5 each, so the point is (1,0). For
		/// parallel segments CB is 0, and the division yields infinity or NaN, which fails the
		/// range test.
		/// </summary>
		public static Vector2 Get(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4){
			Vector2 result = new Vector2();
			float AB, BB, CB;
			float x4_x3 = p4.X - p3.X;
			float y4_y3 = p4.Y - p3.Y;
			float x2_x1 = p2.X - p1.X;
			float y2_y1 = p2.Y - p1.Y;
			float x1_x3 = p1.X - p3.X;
			float y1_y3 = p1.Y - p3.Y;
			AB = x4_x3 * y1_y3 - y4_y3 * x1_x3;
			BB = x2_x1 * y1_y3 - y2_y1 * x1_x3;
			CB = y4_y3 * x2_x1 - x4_x3 * y2_y1;
			AB /= CB;
			BB /= CB;

			if (AB >= 0 && AB <= 1 && BB >= 0 && BB <= 1) {
				BB = p1.Y + AB * y2_y1;
				AB = p1.X + AB * x2_x1;	
				result.X = AB;
				result.Y = BB;
			} else {
				result.X = result.Y = NO_INTERSECTION;
			}
			return result;
		}
	}
}
