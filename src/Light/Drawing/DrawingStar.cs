/*
 * An isometric square sprite tinted orange.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class DrawingStar : DrawingSprite
	{
		public DrawingStar() : base(Animations.SquareIsometric)
		{
			Color = Color.Orange;
		}
	}
}
