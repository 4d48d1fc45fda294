/*
 * Draws a light bulb from a background plus colouring, glower, head and glow layers. FillColor
 * tints the colouring and the glow. AnimateGlow sets a step of plus or minus 0.1 that Update adds
 * to the glow's alpha, clamped to between 0 and 1, so a full fade takes 10 updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;

namespace Light.Drawing
{
	public class LightBulbAnimation : PropertyGiverMovieClip, IReceiverAnimation, IGlowingAnimation
	{
		public MovieClip lightbulb_coloring { get; private set; }
		public MovieClip lightbulb_glower { get; private set; }
		MovieClip lightbulb_head;
		float glow_alpha_increment;
		bool animateGlow;
		MovieClip glow { get; set; }
		Color fillColor;

		public bool AnimateGlow
		{
			get
			{
				return animateGlow;
			}
			set
			{
				animateGlow = value;
				// Only the direction is stored; the fade happens over later Update calls.
				glow_alpha_increment = animateGlow? 0.1f : -0.1f;
			}
		}

		public int PercentFramesStep
		{
			get
			{
				// Integer percentage per frame of the colouring clip, e.g. 11 frames gives 10.
				return 100 / (lightbulb_coloring.FrameCount - 1);
			}
		}

		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;

				lightbulb_coloring.Color = glow.Color = fillColor;
			}
		}

		public LightBulbAnimation() : base(Animations.LightbulbBackground)
		{
			lightbulb_coloring = new MovieClip(Animations.Lightbulb);
			lightbulb_glower = new MovieClip(Animations.LightbulbGlower);
			lightbulb_coloring.Alpha = 0.96f;

			lightbulb_head = new MovieClip(Animations.LightbulbHighLayer);

			glow = new MovieClip(Animations.LightbulbGlow);
			glow.Play();
			glow.AnimationLoop = AnimationLoop.Trigger;
			// Starts with the glow fading out until a pointer is over the bulb.
			AnimateGlow = false;


			Childs.Add(lightbulb_coloring);
			Childs.Add(lightbulb_glower);
			Childs.Add(lightbulb_head);
			Childs.Add(glow);
		}

		public override void Update()
		{
			base.Update();
			glow.Alpha += glow_alpha_increment;
			glow.Alpha = System.Math.Min(1, System.Math.Max(0, glow.Alpha));
		}
	}
}
