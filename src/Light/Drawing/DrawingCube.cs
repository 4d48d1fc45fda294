/*
 * A DrawingCube is a CubeAnimation with nothing added.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using VelraRio.Controls;

namespace Light.Drawing
{
	public class DrawingCube : CubeAnimation
	{
		public DrawingCube()
		{
		}

	}
}
