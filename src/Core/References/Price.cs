/*
 * Price that costs nothing: Check always passes and Pay changes nothing. It is built when price
 * data names no registered type.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References
{
    public class Price : IPrice
    {
        public Price(INode referenceNode)
        {
        }

        public virtual bool Check(Player player)
        {
            return true;
        }

        public virtual void Pay(Player player)
        {
        }
    }
}
