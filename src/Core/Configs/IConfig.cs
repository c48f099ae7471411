namespace Assets.Code.Core.Configs
{
    public interface IConfig
    {
        string ReferencesJson { get; }
    }
}
