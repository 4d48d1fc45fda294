/*
 * Carries the scroll direction and the mouse position from the poll in which InputController saw
 * the wheel value change.
 */
using Microsoft.Xna.Framework;

namespace VelraRio
{
	/// <summary>
	/// Information about a mouse wheel scroll.
	/// </summary>
	public class WheelEventArgs
	{
		public ScrollType scrollType;
		public Point position;

		public WheelEventArgs(ScrollType scrollType, Point position)
		{
			this.scrollType = scrollType;
			this.position = position;
		}
	}
}
