/*
 * References storage filled at construction with the "candies_view", "regions_view" and
 * "levels_view" sections, while ReferencesJson supplies the base class with JSON text from the
 * ViewConfig singleton.
 */
using Assets.Code.Core.References;
using Assets.Code.Core.Utils;
using Assets.Code.Game.config;

namespace Assets.Code.Game.ViewReferences
{
	public class ViewReferencesStorage : ReferencesStorage
	{
		public ViewReferencesStorage()
		{
			var referencesObjects = GetReferencesObjects();
			Add<CandyViewReference>(referencesObjects, "candies_view");
            Add<RegionViewReference>(referencesObjects, "regions_view");
			Add<LevelViewReference>(referencesObjects, "levels_view");
		}

		protected override string ReferencesJson
		{
			get
			{
				return Singleton<ViewConfig>.Instance.ViewReferencesJson;
			}
		}
	}
}
