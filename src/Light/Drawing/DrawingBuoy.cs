/*
 * A clickable receiver drawn as a BuoyAnimation 36 wide. Its Update rocks the sprite's rotation
 * and bobs a container that holds this object, both driven by a sine of a phase that starts at a
 * random angle and grows by a random step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using System;


namespace Light.Drawing
{

	public class DrawingBuoy : DrawingReceiver
	{
		DisplayObject container;
		float offset;

		public override bool IsClickable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The random starting phase keeps several buoys from bobbing in step.
		/// </summary>
		float offset_angle = VelraRio.Tools.Rand.Get(0f, 6.28f);
		float speed = VelraRio.Tools.Rand.Get(0.07f, 0.02f);


		public DrawingBuoy()
		{
			PlatformAlpha = 0;
			container = new DisplayObject();
			container.AddChild(this);
		}

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new BuoyAnimation(){Width = 36};
		}

		public override void Update()
		{
			base.Update();

			offset_angle += speed;
			// offset lies in [-1, 1], so rotation changes by at most 0.002 and height by at most
			// 1/30 per update; summing a sine makes both swing back and forth instead of drifting.
			offset = (float)Math.Sin(offset_angle);
			targetSprite.Rotation += offset / 500f;
			container.Position.Y += offset / 30f;
		}
	}
}
