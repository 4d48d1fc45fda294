/*
 * A light source in the core world: a point with an angle, a power and a refractive index. Its
 * traced path is stored as segment points, and sources spawned from it are linked as children. Its
 * only vertex is its coordinates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.LightEngine.Logic
{
	public class CoreSource : CoreWorldObject
	{
		public List<CoreSource> ChildSources = new List<CoreSource>();
		public CoreSource ParentSource;
		public List<LightSegment> segments = new List<LightSegment>();

		float angle;
		public float RefractiveIndex = 1;

		public float Angle {
			get { return angle; }
			set { angle = value; }
		}

		public virtual double Power{ get; set;}

		/// <summary>
		/// Wraps any angle into [0, 2π) by removing whole turns; e.g. 7 gives 7 − 2π ≈ 0.717, and
		/// −1 gives 2π − 1 ≈ 5.283.
		/// </summary>
		public static float GetNormalAngle(float angle){
			float N = (float)Math.Round(angle / ((float)Math.PI * 2));
			angle = angle - (float)Math.PI * 2 * N;
			if (angle < 0)
				angle = (float)Math.PI * 2 + angle;
			return angle;
		}

		public override List<Vector2> verticles {
			get { return new List<Vector2>(){coordinates}; }
		}

		public override void SetVerticle(Vector2 value, int index){
			if (index == 0)
				coordinates = value;
		}
	}
}
