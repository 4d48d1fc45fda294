/*
 * The packs of levels, keyed by pack index, read from the pack list that ships with the content
 * (Content/Levels/Packs.xml): each pack's colour, whether it is paid, and its level paths.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Light
{
	public class Pack
	{
		public int Index { get; set; }
		public bool IsPaid { get; set; }
		public Color Color { get; set; }
		public List<string> LevelPaths { get; set; } = new List<string>();
	}

	public static class LevelStructure
	{
		public static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Content", "Levels");

		public static Dictionary<int, Pack> Packs = Load(Path.Combine(Folder, "Packs.xml"));

		public static Dictionary<int, Pack> Load(string path)
		{
			return XDocument.Load(path).Root.Elements("Pack").Select((x, index) => new Pack
			{
				Index = index,
				IsPaid = (bool?)x.Attribute("Paid") ?? false,
				Color = new Color(BinaryPrimitives.ReverseEndianness(uint.Parse(((string)x.Attribute("Color")).TrimStart('#'), NumberStyles.HexNumber) << 8) | 0xFF000000),
				LevelPaths = x.Elements("Level").Select(l => Path.Combine(Folder, (string)l.Attribute("Path"))).ToList()
			}).ToDictionary(x => x.Index);
		}
	}
}
