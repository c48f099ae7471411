/*
 * Contract for turning text into a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace Assets.Code.Core.Utils.Parsers
{
    internal interface IParser
    {
        Dictionary<string, object> Parse(string text);
    }
}
