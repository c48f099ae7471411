/*
 * Any reference type exposes only a read-only string Id.
 */
namespace Assets.Code.Core.References
{
    public interface IReference
    {
        string Id { get; }
    }
}
