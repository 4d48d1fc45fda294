/*
 * Defines a receiver animation that stores FillColor without applying it and reports a
 * PercentFramesStep of 0. Also defines a non-clickable DrawingIlluminant that hides its popup and
 * uses a Transformer clip 70 wide, at position (100, 100), instead of the light bulb.
 */
using VelraRio;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class InfinityReceiverAnimation : MovieClip, IReceiverAnimation
	{
		/// <summary>
		/// Returns 0, while the other receiver animations divide 100 by frame count.
		/// </summary>
		public int PercentFramesStep
		{
			get
			{
				return 0;
			}
		}

		public Microsoft.Xna.Framework.Color FillColor { get; set; }

		public InfinityReceiverAnimation(string currentGraphicContainer) : base(currentGraphicContainer)
		{
		}
	}

	public class DrawingTransformer : DrawingIlluminant
	{
		public override bool IsClickable
		{
			get
			{
				return false;
			}
		}

		public DrawingTransformer()
		{
			// Popup comes from a base type and is hidden in this constructor.
			Popup.IsVisible = false;
		}


		/// <summary>
		/// Only the body changes; the base CreateTargetSprite still attaches the blinking arrow to
		/// it.
		/// </summary>
		protected override MovieClip CreateTargetAnimation()
		{
			return new InfinityReceiverAnimation(Animations.Transformer) { Width = 70, Position = new Microsoft.Xna.Framework.Vector2(100, 100) };
		}

	}
}
