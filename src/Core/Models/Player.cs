/*
 * Root player model: it builds the levels, current game and renewable resources models from the
 * reference storage and the matching sub-nodes of the server data. It registers all three as
 * children, so GetNode serializes each under its Id.
 */
using Assets.Code.Core.Models.currentGame;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.Models.renewableResources;
using Assets.Code.Core.References;
using Assets.Code.Core.References.RenewableResources;
using Levels = Assets.Code.Core.Models.levels.Levels;
using EnergyCounter = Assets.Code.Core.Models.renewableResources.RenewableResources;

namespace Assets.Code.Core.Models
{
    public class Player : Model
    {
        public Player(ModelReferencesStorage referencesStorage, RawData.INode serverNode)
            : base()
        {
            Levels = new Levels(referencesStorage.Get<References.Levels.LevelReference>(), serverNode.GetNode("levels"));
            // The current game uses the game reference with id "0". It gets all candy references
            // so a session can pick candies by id.
            CurrentGame = new CurrentGame(referencesStorage.Get<References.Candies.CandyReference>(), referencesStorage.Get<References.CurrentGame.CurrentGameReference>()["0"], serverNode.GetNode("current_game"));
            RenewableResources = new EnergyCounter(referencesStorage.Get<RenewableResourceReference>(), serverNode.GetNode("renewable_resources"));

            AddChild(Levels);
            AddChild(CurrentGame);
            AddChild(RenewableResources);
        }

        public override string Id
        {
            get { return "player"; }
        }

        public Levels Levels { get; private set; }

        public CurrentGame CurrentGame { get; private set; }

        public EnergyCounter RenewableResources { get; private set; }

        /// <summary>
        /// The player counts as in tutorial until level "0" has at least one star. A missing level
        /// "0" throws KeyNotFoundException.
        /// </summary>
        public bool IsTutorial()
        {
            return Levels["0"].Stars <= 0;
        }
    }
}
