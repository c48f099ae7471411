using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.RenewableResources
{
    /// <summary>
    /// A resource that refills by one unit every RefreshPeriod seconds, up to Maximum.
    /// </summary>
    public class RenewableResourceReference : Reference
    {
        public RenewableResourceReference(string id, INode rawData) : base(id, rawData)
        {
            Maximum = rawData.GetInt("maximum");
            RefreshPeriod = rawData.GetInt("refresh_period");
        }

        public int Maximum { get; private set; }

        public int RefreshPeriod { get; private set; }
    }
}
