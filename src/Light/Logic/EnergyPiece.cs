/*
 * A light source that is also a world object. It shows its rounded power on a label and each
 * update moves along its own traced path. Once marked for removal, it fades out and drifts down.
 * Setting Power refreshes the label and the step speed. UpdateLogic steps toward the current
 * segment point and jumps onto a child source's path at a port. It flags removal when it enters an
 * empty grid cell or when its path length disagrees with its power. Draw paints the path with a
 * shadow, tinted by energy type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelraRio;
using VelraRio.Controls;
using Light.Drawing;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{
	public class EnergyPiece : LightEngine.Logic.CoreSource, IWorldObject
	{
		World world;
		int currentSegment = 0;
		double SPEED = 0;
		const float PADDING = 3;
		/// <summary>
		/// Starting at (-1,-1) means the first update always checks the grid cell.
		/// </summary>
		Index last_index = new Index { i = -1, j = -1 };
		SimpleText label;
		LabelBackground labelBackground;
		public readonly Illuminant Parent;
		float rotation;

		public bool NeedRemove { get; private set; }
		public bool FinallyRemove { get; set; }

		public bool IsActive { get; set;}

		public Color color { get; set;}

		EnergyType energyType;

		public EnergyType EnergyType { 
			get { return energyType; }
			set { energyType = value; color = GetColor(energyType); }
		}

		static Color GetColor(EnergyType type) { 
			return (type == EnergyType.Orange ? Color.OrangeRed: new Color(0,166,255)) * 0.72f; 
		}

		public static float stroke { get; set; } = 2.5f;

		/// <summary>
		/// Removal is flagged when the power does not rise and its accumulation rounds to 0. Speed
		/// is half the power, capped at ToPower(3).
		/// </summary>
		public override double Power{
			get {
				return base.Power;
			}
			set {
				double currentIntegerPower = UnitConverter.ToAccumulation (value);
				double lastIntegerPower = Math.Round(currentIntegerPower);
				if(value <= base.Power && lastIntegerPower == 0) {
					NeedRemove = true;
				}
				base.Power = value;
				label.Text = lastIntegerPower.ToString();
				labelBackground.Width = label.Width;
				labelBackground.Height = label.Height;
				// Shifts the background so it sits behind the label's origin at the label's scale.
				labelBackground.Position = -label.Origin * label.Scale;
				const double MAX_POWER = 3.0000;
				if (value <= UnitConverter.ToPower (MAX_POWER)) {
					SPEED = value/2;
				} else {
					SPEED = UnitConverter.ToPower (MAX_POWER);
				}
			}
		}

		float visibility = 1;

		/// <summary>
		/// Registers with the world stored by the constructor.
		/// </summary>
		public void AddInWorld(World world){
			this.world.AddSource (this);
		}

		public void RemoveFromWorld(){
			world.RemoveObject (this);
		}

		public EnergyPiece(World world, Illuminant parent):base(){
			label = new SimpleText ();
			label.Registration = VelraRio.Registration.CenterDown;
			label.ScaleX = label.ScaleY = 0.6f;
			label.Color = Color.White;
			labelBackground = new LabelBackground ();
			labelBackground.Padding = new Vector2(PADDING, 0);
			label.AddChild (labelBackground);
			this.world = world;
			Parent = parent;
			// Set last, so the color is derived through the EnergyType setter.
			EnergyType = EnergyType.Orange;
		}

		public override void Update(){
			UpdateLogic ();
		}

		private void UpdateLogic(){
			base.Update ();
			label.Position = UnitConverter.ToPosition(coordinates) - new Vector2 (0, 10);
			label.Update ();
			labelBackground.Update ();
			// Visibility drops by 0.1 per update, and the piece sinks by 1 − visibility each time
			// (0.1, 0.2, …) until it is fully removed at 0.
			if (NeedRemove) {
				visibility -= 0.1f;
				label.Alpha = visibility = Math.Max (0, visibility);
				if (visibility == 0) {
					FinallyRemove = true;
				}

				coordinates += UnitConverter.ToCoordinates(new Vector2 (0, 1 - visibility));
			}
			// Inactive pieces still fade but do not move.
			if (!IsActive)
				return;
			Index currentIndex = WorldObject.GetIndex (UnitConverter.ToPosition (coordinates));
			// The cell is checked only when it changes; an empty cell means the piece left the
			// board.
			if (last_index != currentIndex) {
				last_index = currentIndex;
				if (world.GetObject (currentIndex) == null) {
					NeedRemove = true;
					return;
				}
			}
			List<LightSegment> segments = this.segments;

			// Near the last path point: after a port it jumps to the child path's start, nudged
			// one unit along Angle. Otherwise the rounded path length must equal Power, e.g.
			// (0,0),(3,4),(3,10) gives 5 + 6 = 11.
			if (Vector2.Distance(coordinates, segments[segments.Count - 1].point) <= SPEED + PADDING && segments.Count > 1 ) {
				if (ChildSources.Count >= 1) {
					coordinates = ChildSources [0].segments [0].point + new Vector2 (1f * (float)Math.Cos (Angle), 1f * (float)Math.Sin (Angle));
					currentSegment = 0;
					return;
				}
				float pow = 0f;
				for (int i = 1; i < segments.Count; i++) {
					pow += Vector2.Distance (segments [i - 1].point, segments [i].point);
				}
				pow = (float)Math.Round (pow);
				if (pow != Power) {
					NeedRemove = true;
					return;
				}
			} 

			// Wraps the target in case the path got shorter after retracing.
			if(currentSegment >= segments.Count)
				currentSegment = 0;
			// Snaps onto a point once within one step plus padding, then targets the next one.
			if (Vector2.Distance(coordinates, segments[currentSegment].point) <= SPEED + PADDING) {
				coordinates = segments [currentSegment].point;
				currentSegment += 1;
				if (currentSegment >= segments.Count) {
					currentSegment = 0;
				}
			}
			float angle = (float)Math.Atan2 (segments [currentSegment].point.Y - coordinates.Y, segments [currentSegment].point.X - coordinates.X);
			Vector2 startCoords = coordinates;
			coordinates = new Vector2((float)(startCoords.X + SPEED * Math.Cos(angle)), (float)(startCoords.Y + SPEED * Math.Sin(angle)));

			// A nonzero heading is stored as Angle and the target resets to point 1; a heading of
			// exactly 0 advances the target instead.
			if (angle != 0) {
				Angle = angle;
				currentSegment = 1;
			} else {
				currentSegment += 1;
			}
		}

		/// <summary>
		/// Each of three passes draws a black shadow 10 px lower at 1.6× width, then the colored
		/// line, whose end drops by 14·(1 − visibility) while fading. Without a piece it uses
		/// orange at full visibility.
		/// </summary>
		public static void DrawSources(SpriteBatch spriteBatch, List<LightSegment> segments, EnergyPiece energy = null){
			Vector2 padding = new Vector2 (0, 10);
			Color color = (energy == null ? GetColor(EnergyType.Orange) : energy.color);
			float visibility = energy == null ? 1 : energy.visibility;
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < segments.Count - 1; j++) {
					Primitives2D.DrawLine (spriteBatch, UnitConverter.ToPosition (segments [j].point) + padding, UnitConverter.ToPosition (segments [j + 1].point) + padding, Color.Black * 0.05f * visibility, stroke * 1.6f);
				}
				for (int j = 0; j < segments.Count - 1; j++) {
					Primitives2D.DrawLine (spriteBatch, UnitConverter.ToPosition (segments [j].point), UnitConverter.ToPosition (segments [j + 1].point) + new Vector2 (0, 14 * (1- visibility)), color * visibility, stroke);
				}
			}
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);

			DrawSources (spriteBatch, segments, this);

			labelBackground.Draw (spriteBatch);
			label.Draw (spriteBatch);
		}
	}
}
