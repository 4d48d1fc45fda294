/*
 * Base for objects in the core world. Each constructor takes the next value of a static counter as
 * its id, so ids start at 1 and grow in creation order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.LightEngine.Logic
{
	public abstract class CoreWorldObject : CoreDisplayObject
	{
		public static int CORE_WORLD_OBJECT_LAST_ID = 0;

		public readonly int id;
		public Vector2 anchor;

		public CoreWorldObject(){
			CORE_WORLD_OBJECT_LAST_ID++;
			id = CORE_WORLD_OBJECT_LAST_ID;
		}

		public bool IsActive = true;

		public abstract List<Vector2> verticles { get; }

		public abstract void SetVerticle (Vector2 value, int index);
	}
}
