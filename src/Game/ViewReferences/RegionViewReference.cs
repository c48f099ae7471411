/*
 * Reference entry for a map region's view, read from its raw data node: its name, two background
 * names, its "levels" strings and whether it shows clouds.
 */
using System.Collections.Generic;
using Assets.Code.Core.RawData;
using Assets.Code.Core.References;

namespace Assets.Code.Game.ViewReferences
{
	public class RegionViewReference : Reference
	{
		public RegionViewReference(string id, INode rawData) : base(id, rawData)
		{
			Name = rawData.GetString("name");
			Background = rawData.GetString("background");
			UpperBackground = rawData.GetString("upper_background");
			Levels = rawData.GetList<string>("levels");
			HasClouds = rawData.GetBool("has_clouds");
		}

		public string Name { get; private set; }
		public string Background { get; private set; }

		public string UpperBackground { get; private set; }
		public IEnumerable<string> Levels { get; private set; }
		public bool HasClouds { get; private set; }
	}
}
