/*
 * Counts game time in milliseconds, one frame (1/60 s) times the step on each Update, and raises
 * TimeIsUp once when the delay has run out. It then stops until Start or Reset.
 */
using System;

namespace VelraRio
{
	public class Timer
	{
		public const float FrameMilliseconds = 1000f / 60f;

		float delay;
		float elapsed;
		bool running;

		public event Action<Timer> TimeIsUp;

		public Timer() : this(0) { }

		public Timer(float delay)
		{
			this.delay = delay;
		}

		public void Start()
		{
			running = true;
		}

		public void Stop()
		{
			running = false;
		}

		/// <summary>
		/// Starts counting the new delay from zero.
		/// </summary>
		public void Reset(float delay)
		{
			this.delay = delay;
			elapsed = 0;
			running = true;
		}

		public void Update()
		{
			Update(1f);
		}

		public void Update(float step)
		{
			if (!running)
				return;

			elapsed += FrameMilliseconds * step;
			if (elapsed < delay)
				return;

			running = false;
			elapsed = 0;
			TimeIsUp?.Invoke(this);
		}
	}
}
