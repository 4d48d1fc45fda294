/*
 * Plain data records for keyframe animation. Properity is one transform state: position, rotation,
 * origin, scale and alpha, plus a frame index and an atlas region name. Item pairs a region name
 * with the initial and final Properity that MovieClip interpolates between. Scale has no
 * initializer, so it starts at zero, while Alpha starts at 1.
 */
using System;
using Microsoft.Xna.Framework;

namespace VelraRio
{
	/// <summary>
	/// Sets the position, rotation, origin, scale, regionName and alpha of the frame
	/// </summary>
	public class Properity
	{
		/// <summary>
		/// Index of the frame
		/// </summary>
		public int Index;

		/// <summary>
		/// Region name 
		/// </summary>
		public string RegionName = string.Empty;

		/// <summary>
		/// Position of the frame
		/// </summary>
		public Vector2 Position = Vector2.Zero;

		/// <summary>
		/// Rotation of the frame
		/// </summary>
		public float Rotation;

		/// <summary>
		/// Origin of the frame
		/// </summary>
		public Vector2 Origin = Vector2.Zero;

		/// <summary>
		/// Scale of the frame
		/// </summary>
		public Vector2 Scale;

		/// <summary>
		/// Alpha of the frame
		/// </summary>
		public float Alpha = 1f;
	}

	/// <summary>
	/// A SpriteSheet is contain it own name and initial/final properity
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Name.
		/// </summary>
		public string Name = string.Empty;

		/// <summary>
		/// The Initial properity.
		/// </summary>
		public Properity Initial;

		/// <summary>
		/// The Final properity.
		/// </summary>
		public Properity Final;


		/// <summary>
		/// Initializes a new instance of the <see cref="VelraRio.Item"/> class.
		/// </summary>
		/// <param name="Name">Name.</param>
		/// <param name="Initial">Initial.</param>
		/// <param name="Final">Final.</param>
		public Item(string Name, Properity Initial, Properity Final)
		{
			// Stores the given references as they are. Both keyframe Index values decide the
			// interpolation range in MovieClip.
			this.Name = Name;
			this.Initial = Initial;
			this.Final = Final;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VelraRio.Item"/> class.
		/// </summary>
		public Item()
		{
		}
	}
}
