/*
 * A reward built from a data node; neither it nor Reward reads that node.
 */
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.RenewableResources
{
    public class RenewableResourceReward : Reward
    {
        public RenewableResourceReward(INode referenceNode) : base(referenceNode)
        {
        }
    }
}
