/*
 * A switch animation whose FillColor is only stored and whose PercentFramesStep is always 1.
 */
using VelraRio;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class ToggleAnimation : MovieClip, IReceiverAnimation
	{
		public Microsoft.Xna.Framework.Color FillColor { get; set; }

		public int PercentFramesStep
		{
			get
			{
				return 1;
			}
		}

		public ToggleAnimation() : base(Animations.Switch)
		{
		}
	}
}
