/*
 * Spawns cloud clips on a random timer and drifts each one along a fixed diagonal, fading it in
 * while it is between startX and endX and fading it out beyond them. A cloud is removed once its
 * alpha has dropped to zero. Each cloud is also put in a back or front list, so a host can draw
 * DrawBack, then its own art, then DrawFront to layer clouds around it. The host must call Update
 * to drive the timer, the movement and the removal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using System.Collections.Generic;
using System;

namespace Light.Drawing
{
	
	/// <summary>
	/// One drifting cloud: its clip, a signed per-update speed and the alpha it fades up to.
	/// </summary>
	public class Cloud
	{
		public MovieClip movieClip;
		public float speed;
		public float max_alpha;
	}

	public class Clouds : DisplayObject
	{
		Timer clouds_timer;

		public float endX { get; set; } = 20;
        public float endY { get; set; } = -100;
        public float startX { get; set; } = -20;
        public float startY { get; set; } = -160;

		/// <summary>
		/// front and back decide draw order only; clouds holds every live cloud and drives the
		/// updates.
		/// </summary>
		List<Cloud> front = new List<Cloud>();
		List<Cloud> back = new List<Cloud>();
		List<Cloud> clouds = new List<Cloud>();

		/// <summary>
		/// Direction of travel, pi/6 (30 degrees): each update moves a cloud by speed times cos 30°
		/// (about 0.866) in X and speed times 0.5 in Y.
		/// </summary>
		float angle = (float)(Math.PI / 6);

		public float CloudMinScale { get; set; } = 0.2f;
        public float CloudMaxScale { get; set; } = 0.5f;

		public float CloudsMinSpeed { get; set; } = 0.3f;
        public float CloudsMaxSpeed { get; set; } = 0.8f;

        public string CloudAnimationName { get; set; } = Animations.Cloud;

		public Clouds()
		{
			// The timer is created with a random first delay from GetTimerDealy; TimeIsUp then
			// resets it with a new delay for every spawn.
			clouds_timer = new Timer(GetTimerDealy());
			clouds_timer.Start();
			clouds_timer.TimeIsUp += Clouds_timer_TimeIsUp;
		}

		void Clouds_timer_TimeIsUp(Timer sender)
		{
			// The timer is rearmed first so the next spawn is scheduled no matter what this
			// handler does.
			clouds_timer.Reset(GetTimerDealy());

			Cloud c = new Cloud();

			c.movieClip = new MovieClip(CloudAnimationName);
			// New clouds start invisible and fade in through Update.
			c.movieClip.Alpha = 0f;
			c.max_alpha = VelraRio.Tools.Rand.Get(0.7f, 0.8f);
			c.movieClip.ScaleX = c.movieClip.ScaleY = VelraRio.Tools.Rand.Get(CloudMinScale, CloudMaxScale);
			c.speed = VelraRio.Tools.Rand.Get(CloudsMinSpeed, CloudsMaxSpeed);

			// When the draw is 0 the cloud starts at the start point moving forward; otherwise it
			// starts at the end point with its speed negated, so it drifts back along the same
			// line.
			if(VelraRio.Tools.Rand.Get(0, 2) == 0)
			{
				c.movieClip.Position.X = startX;
				c.movieClip.Position.Y = startY;
				c.speed *= 1;
			}
			else
			{
				c.movieClip.Position.X = endX;
                c.movieClip.Position.Y = endY;
				c.speed *= -1;
			}

			// Jitters the starting height by up to 35 units either way.
			c.movieClip.Position.Y += VelraRio.Tools.Rand.Get(-35, 35);
			if(VelraRio.Tools.Rand.Get(0, 2) == 0)
			{
				back.Add(c);
			}
			else
			{
				front.Add(c);
			}
			clouds.Add(c);

			AddChild(c.movieClip);
		}

		/// <summary>
		/// Random delay between spawns, drawn from 700 to 2000 in the Timer's units.
		/// </summary>
		int GetTimerDealy()
		{
			return VelraRio.Tools.Rand.Get(700, 2000);
		}

		public void Update()
		{
			clouds_timer.Update();

			foreach(Cloud c in clouds)
			{
				c.movieClip.Update();

				// Example: speed 0.5 moves a cloud about 0.433 in X and 0.25 in Y per update; a
				// negative speed reverses both.
				c.movieClip.Position.X += c.speed * (float)Math.Cos(angle);
				c.movieClip.Position.Y += c.speed * (float)Math.Sin(angle);

				// Outside the X range the cloud fades out by 0.01 per update, and inside it fades
				// in. Alpha is clamped to between 0 and max_alpha, so a cloud at 0.8 needs 80
				// updates to reach zero.
				if(c.movieClip.Position.X > endX || c.movieClip.Position.X < startX)
				{
					c.movieClip.Alpha -= 0.01f;
				}
				else
				{
					c.movieClip.Alpha += 0.01f;
				}
				c.movieClip.Alpha = Math.Min(c.max_alpha, Math.Max(0, c.movieClip.Alpha));
			}

			// i is stepped back after RemoveAt so the element that shifts into slot i is not
			// skipped. A cloud still fading in never has alpha exactly 0 here, because it gains
			// 0.01 before this check.
			for(int i = 0; i < clouds.Count; i++)
			{
				if(clouds[i].movieClip.Alpha == 0)
				{
					back.Remove(clouds[i]);
					front.Remove(clouds[i]);
					clouds.RemoveAt(i);
					i--;
				}
			}
		}

		public void DrawBack(SpriteBatch spriteBatch)
		{
			foreach(Cloud c in back)
			{
				c.movieClip.Draw(spriteBatch);
			}
		}

		public void DrawFront(SpriteBatch spriteBatch)
		{
			foreach(Cloud c in front)
			{
				c.movieClip.Draw(spriteBatch);
			}
		}
	}
}
