/*
 * The game's background music: the LOOP sound, played over and over from the first game screen on.
 */
using VelraRio;
using VelraRio.Sounds;

namespace Light
{
	public static class BackgroundMusicController
	{
		static SoundClip clip;

		public static void Initialize()
		{
			if (clip != null)
				return;

			clip = new SoundClip(Sound.LOOP) { IsLooped = true };
			clip.Play();
		}

		/// <summary>
		/// Called every frame, so that the clip starts again when it ends.
		/// </summary>
		public static void Update()
		{
			clip?.Update();
		}
	}
}
