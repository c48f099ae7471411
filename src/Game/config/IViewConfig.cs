/*
 * Empty marker interface for view configuration; it declares no members.
 */
namespace Assets.Code.Game.config
{
	public interface IViewConfig
	{
	}
}
