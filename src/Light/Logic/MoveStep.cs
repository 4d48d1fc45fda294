/*
 * A serializable step of a move sequence: a grid index exposed through i and j for serialization,
 * plus a delay.
 */
using System;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Light.Serialization;
using SerializableAttribute = Light.Serialization.SerializableAttribute;
using Microsoft.Xna.Framework;

namespace Light.Logic
{
	public class MoveStep
	{
		public Index Index;
		[Serializable][Deserializable]
		public int i { get { return Index.i; }
			set { Index.i = value; }
		}
		[Serializable][Deserializable]
		public int j { get { return Index.j; } 
			set { Index.j = value; }
		}
		[Serializable][Deserializable]
		public float Delay = 0;
	}
}
