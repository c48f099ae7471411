/*
 * Price paid in a renewable resource: reads the resource id and amount, checks that the player's
 * current, refreshed amount covers it, and pays by subtracting it.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.RenewableResources
{
    public class RenewableResourcePrice : Price
    {
        public RenewableResourcePrice(INode referenceNode) : base(referenceNode)
        {
            Resource = referenceNode.GetString("resource");
            Amount = referenceNode.GetInt("amount");
        }

        public string Resource { get; private set; }

        public int Amount { get; private set; }

        public override bool Check(Player player)
        {
            return player.RenewableResources[Resource].Amount >= Amount;
        }

        public override void Pay(Player player)
        {
            // Subtracts without checking the amount. Example: an amount of 5 and a price of 2
            // leave 3.
            player.RenewableResources[Resource].Increment(-Amount);
        }
    }
}
