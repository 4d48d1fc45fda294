/*
 * Marks a world object's member that a level file stores.
 */
using System;

namespace Light.Serialization
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class SerializableAttribute : Attribute
	{
	}
}
