/*
 * An eased value: each Update moves value toward newValue by Speed times the distance left, and
 * raises Complete once when it arrives.
 */
using System;

namespace VelraRio
{
	public class Progress
	{
		/// <summary>
		/// Closer than this, the value counts as arrived and snaps to its target.
		/// </summary>
		const float Epsilon = 0.01f;

		public float value;
		public float newValue;
		bool moving;

		public float Speed { get; set; }

		public event Action<Progress> Complete;

		public Progress(float speed)
		{
			Speed = speed;
		}

		/// <summary>
		/// Jumps to the value at once, with nothing left to move.
		/// </summary>
		public void Reset(float value)
		{
			this.value = newValue = value;
			moving = false;
		}

		public void Set(float newValue)
		{
			this.newValue = newValue;
			moving = true;
		}

		public void Update()
		{
			if (Math.Abs(newValue - value) > Epsilon)
			{
				value += (newValue - value) * Speed;
				return;
			}

			value = newValue;
			if (moving)
			{
				moving = false;
				Complete?.Invoke(this);
			}
		}
	}
}
