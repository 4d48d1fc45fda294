/*
 * A receiver drawing: its frame shows Volume, and its fill colour eases toward the colour of the
 * current energy type. A popup shows Ratio and can blink. The target sprite must implement
 * IReceiverAnimation, because both Volume and Update cast to it.
 */
using VelraRio;
using Light.Logic;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Light.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Light.Drawing
{
	public abstract class DrawingReceiver : DrawingSprite, IPopingUp
	{
		public double Volume
		{
			get { return volume; }
			set
			{
				volume = value;
				// The frame is the volume divided by the animation's percent per frame, truncated:
				// with a step of 10, volume 55 shows frame 5.
				int frame = (int)(volume / ((IReceiverAnimation)targetSprite).PercentFramesStep);
				targetSprite.CurrentFrame = frame;
				Popup.Background.Alpha = volume == 0 ? 0.4f : 0.9f;
			}
		}

		public string Ratio { get { return Popup.Text; } set { Popup.Text = value; } }

		public Popup Popup { get; set; }

		public override bool IsClickable => false;

		public bool IsBlink { get; set; }

		public static Dictionary<EnergyType, Color> FillColors = new Dictionary<EnergyType, Color>() {
			{ EnergyType.Orange, new Color(238, 174, 50) },
			{ EnergyType.Blue, new Color(74, 191, 255) },
			{ EnergyType.Photon, new Color(255, 244, 214) }
		};

		protected ColorEasing colorEasing;

		private double volume;
		private EnergyType energyType;

		public virtual EnergyType EnergyType
		{
			get { return energyType; }
			set
			{
				energyType = value;
				colorEasing.Target = FillColors[value];
			}
		}

		public DrawingReceiver() : base(Animations.SquareIsometric)
		{
			// The easing starts at the orange colour. Setting EnergyType only changes its target,
			// so the colour change plays out over later updates.
			colorEasing = new ColorEasing(FillColors[EnergyType.Orange]);
			Popup = new Popup();
			Popup.RelativeTo(this);
			AddChild(Popup);
			Volume = 0;
		}

		public override void Update()
		{
			base.Update();
			colorEasing.Update();
			((IReceiverAnimation)targetSprite).FillColor = colorEasing.Current;
			Popup.Update();
			if (IsBlink)
			{
				arg += 0.15f;
				// Fill alpha swings between 1/3 and 1, and the phase grows by 0.15 per update, so
				// one cycle takes about 42 updates. Turning blink off resets both the phase and
				// the alpha.
				Popup.Background.FillAlpha = (float)(Math.Cos(arg) + 1) / 3 + 0.33333334f;
			}
			else
			{
				arg = 0;
				Popup.Background.FillAlpha = 1;
			}
		}

		private float arg;

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			Popup.Draw(spriteBatch);
		}
	}
}
