/*
 * Collection of Level models, one per level reference, each built from its sub-node of the
 * server's "levels" data and serialized under the Id "levels".
 */
using Assets.Code.Core.References.Levels;

namespace Assets.Code.Core.Models.levels
{
    public class Levels : ModelCollection<Level, LevelReference>
    {
        public Levels(References.References<LevelReference> references, RawData.INode serverNode)
            : base(references, serverNode)
        {
        }

        public override string Id
        {
            get { return "levels"; }
        }

        protected override Level CreateModel(LevelReference reference, RawData.INode serverNode)
        {
            return new Level(reference, serverNode);
        }
    }
}
