/*
 * Loads the reference manifest from the path in Config, then loads and registers the level, candy,
 * renewable resource and current game references. Each set is loaded from the file named under its
 * manifest key.
 */
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.References.CurrentGame;
using Assets.Code.Core.References.Levels;
using Assets.Code.Core.References.RenewableResources;
using Assets.Code.Core.Utils;
using Assets.Code.Core.Configs;
using Config = Assets.Code.Core.Configs.Config;

namespace Assets.Code.Core.References
{
    public class ModelReferencesStorage : ReferencesStorage
    {
        public ModelReferencesStorage() : base()
        {
            // Each key must be present in the manifest and hold a path string, and a missing key
            // throws KeyNotFoundException.
            var references = GetReferencesObjects();
            Add<LevelReference>(references, "levels");
            Add<CandyReference>(references, "candies");
            Add<RenewableResourceReference>(references, "renewable_resources");
            Add<CurrentGameReference>(references, "current_game");
        }

        protected override string ReferencesJson
        {
            get { return Singleton<Config>.Instance.ReferencesJson; }
        }
    }
}
