/*
 * A plain value pair of start and end points for a line segment.
 */
using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
	public struct Segment
	{
		public Vector2 start;
		public Vector2 end;
		public Segment(Vector2 start, Vector2 end){
			this.start = start;
			this.end = end;
		}
	}
}
