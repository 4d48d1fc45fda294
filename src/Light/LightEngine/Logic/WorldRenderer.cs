/*
 * Holds a world and a picked-out object. The static DrawSources draws each source's traced path as
 * lines between consecutive segment points, converted to screen positions, at 0.8 alpha.
 */
using System.Collections.Generic;
using VelraRio;
using Light.LightEngine.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.LightEngine.Logic
{
	public class WorldRenderer
	{
		World world;

		const float PICKOUT_COUNT = 2f;
		const float PICKOUT_INCREMENT = 0.2f;

		public WorldRenderer(World world){
			this.world = world;
		}

		CoreWorldObject pickedOutObject;

		public void PickOut(CoreWorldObject obj){
			pickedOutObject = obj;
		}

		public void StopPickOut(){
			pickedOutObject = null;
		}

		public void Draw(SpriteBatch spriteBatch){
		}

		static float GetAlpha(CoreWorldObject worldObject, float currentAlpha){
			return currentAlpha;
		}

		public static void DrawSources(SpriteBatch spriteBatch, List<CoreSource> sources, Color color){
			foreach (var source in sources) {
				float alpha = GetAlpha (source, 0.8f);
				// It needs at least two points, so a source with zero or one segment draws
				// nothing.
				for (int i = 0; i < source.segments.Count - 1; i++) {
					Primitives2D.DrawLine (spriteBatch, UnitConverter.ToPosition (source.segments [i].point), UnitConverter.ToPosition (source.segments [i + 1].point), color * alpha, 2.5f);
				}
			}
		}
	}
}
