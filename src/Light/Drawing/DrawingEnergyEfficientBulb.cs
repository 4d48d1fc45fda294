/*
 * An illuminant drawing shown as an energy-efficient bulb animation, 48 wide and anchored at its
 * bottom centre; Draw adds nothing to the base drawing.
 */
using Light.Logic;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Light.Serialization;
using VelraRio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class DrawingEnergyEfficientBulb : DrawingIlluminant
	{
		protected override MovieClip CreateTargetAnimation()
		{
			return new EnergyEfficientLightBulbAnimation() { Width = 48, Registration = Registration.CenterDown };
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
		}
	}
}
