/*
 * A model exposes a string Id and a dictionary of named values.
 */
using System.Collections.Generic;

namespace Assets.Code.Core.Models
{
    public interface IModel
    {
        string Id { get; }

        Dictionary<string, object> GetNode();
    }
}
