/*
 * A reward built from a data node; the constructor ignores the node and stores nothing.
 */
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References
{
    public class Reward
    {
        public Reward(INode referenceNode)
        {
        }
    }
}
