using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.RenewableResources
{
    /// <summary>
    /// Met while the player holds at least Amount of the named resource.
    /// </summary>
    public class RenewableResourceRequirement : Requirement
    {
        public RenewableResourceRequirement(INode referenceNode) : base(referenceNode)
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
    }
}
