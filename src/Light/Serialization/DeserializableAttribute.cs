/*
 * Marks a world object's member that the level loader sets from a level file.
 */
using System;

namespace Light.Serialization
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class DeserializableAttribute : Attribute
	{
	}
}
