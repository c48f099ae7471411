/*
 * Lazily created singleton that names the resource path of the view reference data.
 */
using Assets.Code.Core.Utils;

namespace Assets.Code.Game.config
{
	public class ViewConfig : Singleton<ViewConfig>, IViewConfig
	{
		public string ViewReferencesJson { get { return "Data/view_references"; } }
	}
}
