/*
 * Empty marker interface for configuration types; it declares no members.
 */
namespace Assets.Code.Core.Configs
{
    public interface IConfig
    {
    }
}
