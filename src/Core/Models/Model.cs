/*
 * Base for models that hold named child models and serialize themselves to nested dictionaries,
 * with each child stored under its own Id.
 */
using System.Collections.Generic;
using Assets.Code.Core.RawData;
using Assets.Code.Core.References;
using UnityEngine;

namespace Assets.Code.Core.Models
{
    public abstract class Model : IModel
    {
        private Dictionary<string, IModel> _children;

        public abstract string Id { get; }

        public Dictionary<string, IModel> Children
        {
            // Created on first use, so a model without children allocates nothing.
            get { return _children ?? (_children = new Dictionary<string, IModel>()); }
        }

        public void AddChild(IModel child)
        {
            // Children are keyed by Id, so adding two children with the same Id throws
            // ArgumentException.
            Children.Add(child.Id, child);
        }

        /// <summary>
        /// Subclasses override this to add their own fields on top of the children's nested nodes.
        /// </summary>
        public virtual Dictionary<string, object> GetNode()
        {
            Dictionary<string, object> node = new Dictionary<string, object>();
            foreach (KeyValuePair<string, IModel> i in Children)
            {
                node[i.Key] = i.Value.GetNode();
            }
            return node;
        }
    }
}
