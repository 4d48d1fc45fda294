/*
 * Keeps one process-wide list of game components behind static methods. Any code can add, remove
 * or look up components in it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace VelraRio.Controls
{
	/// <summary>
	/// Game components.
	/// </summary>
	public static class GameComponents
	{
		private static List<IGameComponent> components = new List<IGameComponent>();

		public static void Add (IGameComponent component)
		{
			components.Add (component);
		}

		public static void Remove (IGameComponent component)
		{
			components.Remove (component);
		}

		public static IGameComponent Get (int index)
		{
			return components [index];
		}

		public static IGameComponent Get (IGameComponent component)
		{
			// When the component is absent, IndexOf returns -1 and the indexer throws.
			return components [components.IndexOf (component)];
		}

		/// <summary>
		/// Returns the live list rather than a copy, so changes made by callers affect every user.
		/// </summary>
		public static List<IGameComponent> GetComponents ()
		{
			return components;
		}
	}
}
