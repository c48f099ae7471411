/*
 * Single shared instance holding the reference storage and the player. Initialize must run before
 * either is read, because both stay null until then and CurrentGame reaches the player through
 * this instance.
 */
using Assets.Code.Core.References;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;

namespace Assets.Code.Core.Models
{
    public class World : Singleton<World>
    {
        public World() : base()
        {
        }

        public ModelReferencesStorage ReferencesStorage { get; private set; }

        public Player Player { get; set; }

        public void Initialize(INode serverNode)
        {
            ReferencesStorage = new ModelReferencesStorage();
            Player = new Player(ReferencesStorage, serverNode);
        }
    }
}
