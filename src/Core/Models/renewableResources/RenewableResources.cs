/*
 * Collection of RenewableResource models, one per resource reference, each built from its sub-node
 * of the server's "renewable_resources" data. Prices look up resources here by id, and the
 * collection serializes under that same Id.
 */
using Assets.Code.Core.References.RenewableResources;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.Models.renewableResources
{
    public class RenewableResources : ModelCollection<RenewableResource, RenewableResourceReference>
    {
        public RenewableResources(References.References<RenewableResourceReference> references, RawData.INode serverNode)
            : base(references, serverNode)
        {
        }

        public override string Id
        {
            get { return "renewable_resources"; }
        }

        protected override RenewableResource CreateModel(RenewableResourceReference reference, RawData.INode serverNode)
        {
            return new RenewableResource(reference, serverNode);
        }
    }
}
