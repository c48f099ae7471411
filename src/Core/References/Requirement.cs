/*
 * Base requirement built from a data node it ignores; subclasses override Check, as
 * RenewableResourceRequirement does by comparing the player's resource amount.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References
{
    /// <summary>
    /// Base requirement: always met.
    /// </summary>
    public class Requirement
    {
        public Requirement(INode referenceNode)
        {
        }

        public virtual bool Check(Player player)
        {
            return true;
        }
    }
}
