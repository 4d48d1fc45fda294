/*
 * Draws a cube layer at 0.8 alpha over a cube background. FillColor tints the cube directly, and
 * PercentFramesStep is 100 divided by the cube's frame count less one.
 */
using VelraRio;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class CubeAnimation : PropertyGiverMovieClip, IReceiverAnimation
	{
		MovieClip cube;

		public Microsoft.Xna.Framework.Color FillColor
		{
			get
			{
				return cube.Color;
			}
			set
			{
				cube.Color = value;
			}
		}
		public int PercentFramesStep
		{
			get
			{
				return 100 / (cube.FrameCount - 1);
			}
		}


		public CubeAnimation() : base(Animations.CubeBackground)
		{
			cube = new MovieClip(Animations.Cube){Alpha = 0.8f};

			Childs.Add(cube);
		}
	}
}
