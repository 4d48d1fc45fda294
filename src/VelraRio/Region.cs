/*
 * Locates one sprite in a texture atlas: the atlas name used as a key into Graphics.Atlases, and
 * the source rectangle passed to SpriteBatch.Draw.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace VelraRio
{
	/// <summary>
	/// A region stores information about its name, and the atlas it is from (currentAtlas) and the actual bounds of the sprite in the atlas.
	/// </summary>
	public class Region
	{
		public Rectangle bounds;
		public string currentAtlas;

		/// <summary>
		/// Initializes a new instance of the <see cref="VelraRio.Region"/> class.
		/// </summary>
		/// <param name="currentAtlas">Which atlas this region is from</param>
		/// <param name="bounds">The region within the texture atlas.</param>
		public Region(string currentAtlas, Rectangle bounds)
		{
			this.currentAtlas = currentAtlas;
			this.bounds = bounds;
		}
	}
}
