/*
 * Static data of one level: the ids of its candies, read from "candies", and the requirement to
 * unlock it, built by the factory storage from "requirement".
 */
using System.Linq;
using Assets.Code.Core.Factories;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;

namespace Assets.Code.Core.References.Levels
{
    public class LevelReference : Reference
    {
        public LevelReference(string id, INode rawData)
            : base(id, rawData)
        {
            // A missing "candies" key throws KeyNotFoundException.
            Candies = rawData.GetList<string>("candies").ToArray();
            Requirement = Singleton<FactoryStorage>.Instance.Build<Requirement>(rawData.GetNode("requirement"));
        }

        public string[] Candies { get; private set; }

        public Requirement Requirement { get; private set; }
    }
}
