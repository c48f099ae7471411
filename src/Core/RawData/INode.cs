using System.Collections.Generic;

namespace Assets.Code.Core.RawData
{
    /// <summary>
    /// Read access to one value of parsed data: a map of named values, a list or a scalar.
    /// </summary>
    public interface INode
    {
        string GetString(string key);

        string GetString(string key, string defaultValue);

        int GetInt(string key);

        int GetInt(string key, int defaultValue);

        INode GetNode(string key);

        bool ContainsKey(string key);

        IEnumerable<T> GetList<T>(string key);

        IEnumerable<float> GetFloatList();

        bool GetBool(string key);
    }
}
