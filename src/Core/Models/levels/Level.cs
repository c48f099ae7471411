/*
 * Tracks the player's progress on one level by pairing the level reference with a star count read
 * from the server node, defaulting to 0 when absent. It writes that count back under "stars" when
 * serialized, and its Id is the reference's id.
 */
using System.Collections.Generic;
using Assets.Code.Core.References.Levels;
using Assets.Code.Core.RawData;
using UnityEngine;

namespace Assets.Code.Core.Models.levels
{
    public class Level : Model
    {
        public Level(LevelReference reference, RawData.INode serverNode) : base()
        {
            Reference = reference;

            Stars = serverNode.GetInt("stars", 0);
        }

        public LevelReference Reference { get; private set; }

        public int Stars { get; private set; }

        public override string Id
        {
            get { return Reference.Id; }
        }

        public void ChangeStars(int stars)
        {
            Stars = stars;
        }

        public override Dictionary<string, object> GetNode()
        {
            Dictionary<string, object> node = base.GetNode();
            node["stars"] = Stars;
            return node;
        }
    }
}
