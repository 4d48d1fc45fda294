/*
 * A non-clickable sprite drawn as the same Portal clip 90 wide, with no sound.
 */
using VelraRio;

namespace Light.Drawing
{
	public class DrawingPortalExit : DrawingSprite
	{
		public override bool IsClickable
		{
			get
			{
				return false;
			}
		}

		public DrawingPortalExit() : base("202cb962ac59075b964b07152d234b70")
		{
			
		}
		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(Animations.Portal) { Width = 90 };
		}
	}
}
