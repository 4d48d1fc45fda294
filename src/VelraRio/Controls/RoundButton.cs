/*
 * Makes a button whose hit area is a circle of Radius around ParentRealPosition instead of a
 * bounding rectangle. With the default Radius of 0, only that exact point hits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio.Controls
{
	public class RoundButton: SimpleButton
	{
		public float Radius;

		protected override bool IsIntersects (Point position)
		{
			return Vector2.Distance (position.ToVector2 (), this.ParentRealPosition) <= Radius;
		}
	}
}
