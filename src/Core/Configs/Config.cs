/*
 * Supplies, as one shared instance, the Resources path of the reference manifest.
 */
using Assets.Code.Core.Utils;

namespace Assets.Code.Core.Configs
{
    public class Config: Singleton<Config>, IConfig
    {
        public string ReferencesJson
        {
            get { return "Data/references"; }
        }
    }
}
