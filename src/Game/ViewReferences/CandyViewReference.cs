/*
 * Reference entry for a candy's view, adding the "image" string read from its raw data node.
 */
using Assets.Code.Core.RawData;
using Assets.Code.Core.References;

namespace Assets.Code.Game.ViewReferences
{
	class CandyViewReference : Reference
	{
		public CandyViewReference(string id, INode rawData) 
			: base(id, rawData) 
		{
			Image = rawData.GetString("image");
		}

		public string Image { get; private set; }
	}
}
