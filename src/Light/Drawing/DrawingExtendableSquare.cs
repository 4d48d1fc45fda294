/*
 * An isometric square sprite tinted red.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class DrawingExtendableSquare : DrawingSprite
	{

		public DrawingExtendableSquare() : base(Animations.SquareIsometric)
		{
			Color = Color.Red;
		}
	}
}
