/*
 * One named animation record from the content data: its unscaled size, its frames, and how it
 * plays (loop mode and whether it starts at once). Graphics.Animations holds them by name.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace VelraRio
{
	public class AnimationData
	{
		public string Name { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public int Duration { get; set; }
		public bool Play { get; set; }
		public AnimationLoop AnimationLoop { get; set; }
		public List<Frame> Frames { get; set; } = new List<Frame>();

		/// <summary>
		/// Width and height together.
		/// </summary>
		public Vector2 Size
		{
			get { return new Vector2(Width, Height); }
			set
			{
				Width = value.X;
				Height = value.Y;
			}
		}
	}
}
