/*
 * Wraps one playable instance of a sound looked up by name and adds a volume ceiling and repeat
 * handling. Update must be called regularly: when playback has stopped on its own, it restarts the
 * sound, plays it again while repeats remain, or raises Completed and stops.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace VelraRio.Sounds
{
    public class SoundClip
    {
        SoundEffectInstance sound;

        public bool IsLooped { get; set; }

        public int PlayTimes { get; set; }

        public float Pitch
        {
            get { return sound.Pitch; }
            set { sound.Pitch = value; }
        }

        public void Play()
        {
            sound.Play();
            isStopped = false;
        }

        public void Resume()
        {
            sound.Resume();
        }

        public void Stop()
        {
            sound.Stop();
            isStopped = true;
        }

        public float Volume
        {
            get { return sound.Volume; }
            // Volume is held between 0 and MaxVolume; with MaxVolume 0.5, setting 0.8 stores 0.5.
            set { sound.Volume = Math.Min(MaxVolume, Math.Max(0f, value)); }
        }

        float maxVolume = 1;
        public float MaxVolume
        {
            get { return maxVolume; }
            set { maxVolume = value; if (Volume > maxVolume) Volume = maxVolume; }
        }

        public delegate void SoundClipActionHandler(SoundClip sender);
        public event SoundClipActionHandler Completed = delegate { };
        public event SoundClipActionHandler PlayedOnce = delegate { };

        /// <summary>
        /// True before the first Play and after Stop, so Update leaves a clip stopped that way
        /// alone.
        /// </summary>
        bool isStopped;

        public SoundClip(string sound_name)
        {
            sound = Graphics.Sound[sound_name].CreateInstance();
            isStopped = true;
        }

        public void Update()
        {
            if(!isStopped && sound.State == SoundState.Stopped)
            {
                if (IsLooped)
                {
                    sound.Play();
                }
                else
                {
                    // PlayTimes counts total plays and is reduced before the test: with 3 the clip
                    // plays three times, PlayedOnce fires twice and Completed once, while 0 or 1
                    // give a single play.
                    PlayTimes--;

                    if (PlayTimes>0)
                    {
                        PlayedOnce(this);
                        sound.Play();
                    }
                    else
                    {
                        Completed(this);
                        Stop();
                    }
                }

            }
        }

    }
}
