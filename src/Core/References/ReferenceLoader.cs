/*
 * Returns the text of a TextAsset loaded from Unity Resources by path.
 */
using UnityEngine;

namespace Assets.Code.Core.References
{
    class ReferenceLoader
    {
        public ReferenceLoader()
        {
        }

        public static string Load(string path)
        {
            var textAsset = Resources.Load<TextAsset>(path);
            return textAsset.ToString();
        }
    }
}
