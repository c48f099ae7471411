/*
 * Reference entry for a level's map view, reading its display name and its icon anchor.
 */
using Assets.Code.Core.RawData;
using Assets.Code.Core.References;
using Assets.Code.Game.Service;
using UnityEngine;

namespace Assets.Code.Game.ViewReferences
{
    public class LevelViewReference : Reference
    {
        public LevelViewReference(string id, INode rawData)
            : base(id, rawData)
        {
			// The "icon_anchor" node is a float list of two or three values, and the third
			// defaults to 0.
			IconAnchor = Utils.GetVector3(rawData.GetNode("icon_anchor"));
            Name = rawData.GetString("name");
        }

        public Vector3 IconAnchor { get; private set; }
        public string Name { get; private set; }
    }
}
