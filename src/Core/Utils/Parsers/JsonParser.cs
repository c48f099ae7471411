/*
 * Parses JSON text with fastJSON; the cast throws unless the parser returns a Dictionary<string,
 * object>.
 */
using System.Collections.Generic;

namespace Assets.Code.Core.Utils.Parsers
{
    internal class JsonParser:IParser
    {
        public Dictionary<string, object> Parse(string text)
        {
            return (Dictionary<string, object>)fastJSON.JSON.Parse(text);
        }
    }
}
