/*
 * Requirement that is met once the level named by the "level" field has at least one star.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.Levels
{
    public class LevelRequirement : Requirement
    {
        private string _level;

        public LevelRequirement(INode referenceNode) : base(referenceNode)
        {
            _level = referenceNode.GetString("level");
        }

        public override bool Check(Player player)
        {
            // An id that is not among the player's levels throws KeyNotFoundException.
            var level = player.Levels[_level];
            return level.Stars > 0;
        }
    }
}
