/*
 * Base of reference data: keeps the id and the raw node so subclasses can read further fields.
 */
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References
{
    public abstract class Reference : IReference
    {
        protected INode _rawData;

        public Reference(string id, INode rawData)
        {
            Id = id;
            _rawData = rawData;
        }

        public string Id { get; private set; }
    }
}
