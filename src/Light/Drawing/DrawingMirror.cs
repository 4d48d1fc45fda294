/*
 * A movable mirror with an isometric click area and methods that play short sounds for border,
 * click and reflector events. The border and reflector sounds use the same clip with different
 * volume and second argument. Update and Draw defer to the base.
 */
using VelraRio;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class DrawingMirror : DrawingMovable
	{
		public override ClickAreaType ClickAreaType => ClickAreaType.Isometric;

		public void PlayBorderSound()
		{
			VelraRio.Graphics.Sound[VelraRio.Sound.SizzlerB_Intermed_540_hifi].Play(0.05f, -0.2f, 0f);
		}

		public void PlayClickSound()
		{
			VelraRio.Graphics.Sound[VelraRio.Sound.FPC_Ice_Crack].Play(0.1f, -0.1f, 0f);
		}

		public void PlayReflectorSound()
		{
			VelraRio.Graphics.Sound[VelraRio.Sound.SizzlerB_Intermed_540_hifi].Play(0.07f, 0.2f, 0f);
		}

		public void StopSound()
		{
		}

		public DrawingMirror() : base(Animations.Mirror_1)
		{

		}

		public override void Update()
		{
			base.Update();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
		}

	}
}
