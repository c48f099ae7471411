/*
 * Reference for a candy, holding only its id and raw data.
 */
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.References.Candies
{
    public class CandyReference : Reference
    {
        public CandyReference(string id, INode rawData) : base(id, rawData)
        {
        }
    }
}
