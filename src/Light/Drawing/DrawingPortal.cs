/*
 * A non-clickable sprite drawn as a Portal clip 90 wide, with a looping portal sound at volume
 * 0.6. PlaySound and StopSound control that sound, and Update must keep calling sound.Update.
 */
using VelraRio;
using VelraRio.Sounds;

namespace Light.Drawing
{
	public class DrawingPortal : DrawingSprite
	{
		SoundClip sound;

		public override bool IsClickable
		{
			get
			{
				return false;
			}
		}

		public void PlaySound()
		{
			sound.Play();
		}

		public void StopSound()
		{
			sound.Stop();
		}

		public DrawingPortal() : base("202cb962ac59075b964b07152d234b70")
		{
			sound = new SoundClip(VelraRio.Sound.portal);
			sound.Volume = 0.6f;
			sound.IsLooped = true;
		}

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(Animations.Portal) { Width = 90};
		}

		public override void Update()
		{
			base.Update();
			sound.Update();
		}
	}
}
