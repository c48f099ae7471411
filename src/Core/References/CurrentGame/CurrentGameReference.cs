/*
 * Game-session settings: builds the start requirement and lose price through the factory storage
 * from the "start_requirement" and "lose_price" sub-nodes. A missing sub-node gives an empty node,
 * which builds plain Requirement and Price.
 */
using Assets.Code.Core.Factories;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;

namespace Assets.Code.Core.References.CurrentGame
{
    public class CurrentGameReference : Reference
    {
        public CurrentGameReference(string id, INode rawData) : base(id, rawData)
        {
            StartRequirement = Singleton<FactoryStorage>.Instance.Build<Requirement>(rawData.GetNode("start_requirement"));
            LosePrice = Singleton<FactoryStorage>.Instance.Build<Price>(rawData.GetNode("lose_price"));
        }

        public Requirement StartRequirement { get; private set; }

        public Price LosePrice { get; private set; }
    }
}
