/*
 * A receiver drawing shown as a lighthouse animation whose sprite set follows the energy type.
 */
using VelraRio;
using Light.Logic;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Light.Serialization;

namespace Light.Drawing
{
	public class DrawingLightHouse : DrawingReceiver
	{
		public override EnergyType EnergyType
		{
			get
			{
				return base.EnergyType;
			}
			set
			{
				// The base setter retargets the fill colour first. Blue picks the blue sprites and
				// every other type picks the orange ones. The cast relies on the sprite made by
				// CreateTargetSprite below.
				base.EnergyType = value;
				if (value == EnergyType.Blue)
					((LightHouseAnimation)targetSprite).UseBlueSprites();
				else
					((LightHouseAnimation)targetSprite).UseOrangeSprites();
			}
		}

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new LightHouseAnimation() { Width = 66, Registration = Registration.CenterDown };
		}
	}
}
