/*
 * A DrawingSprite built from a fixed identifier string, with no behaviour of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using VelraRio.Controls;

namespace Light.Drawing
{
	public class DrawingFloor : DrawingSprite
	{
		public DrawingFloor() : base("202cb962ac59075b964b07152d234b70")
		{
			
		}
	}
}
