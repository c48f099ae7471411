/*
 * Builds one model per reference in a reference set and pairs each with the server sub-node stored
 * under the reference's id. It exposes these models as children, by id and by enumeration. The
 * models are created lazily on the first access to Children, so the reference and server data are
 * read then rather than in the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core.References;

namespace Assets.Code.Core.Models
{
    public abstract class ModelCollection<T, TReference> : IModel, IEnumerable<T> where T: IModel where TReference: IReference
    {
        private readonly References<TReference> _references;
        private readonly RawData.INode _serverNode;

        private Dictionary<string, IModel> _children;

        public abstract string Id { get; }

        /// <summary>
        /// Subclasses create their concrete model from a reference and its server sub-node.
        /// </summary>
        protected abstract T CreateModel(TReference reference, RawData.INode serverNode);

        protected ModelCollection(References<TReference> references, RawData.INode serverNode)
        {
            _references = references;
            _serverNode = serverNode;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Children.Select(i => i.Value).GetEnumerator();
        }

        public Dictionary<string, IModel> Children
        {
            get { return _children ?? (_children = InitializeChildren()); }
        }

        public Dictionary<string, object> GetNode()
        {
            var node = new Dictionary<string, object>();
            foreach (KeyValuePair<string, IModel> i in Children)
            {
                node[i.Key] = i.Value.GetNode();
            }
            return node;
        }

        private Dictionary<string, IModel> InitializeChildren()
        {
            Dictionary<string, T> children = new Dictionary<string, T>();

            foreach (TReference reference in _references)
            {
                // Enumerating the references creates each of them. With Node, an id absent from
                // the server data gets an empty node, so the model falls back to its defaults.
                children.Add(reference.Id, CreateModel(reference, _serverNode.GetNode(reference.Id)));
            }

            // Values are cast to IModel so the dictionary type matches Children.
            return children.ToDictionary(i => i.Key, i => (IModel)i.Value);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Children.Select(i => (T)i.Value).GetEnumerator();
        }

        public T this[string id]
        {
            // An unknown id throws KeyNotFoundException. The cast to T holds because each child
            // was made by CreateModel.
            get { return (T)Children[id]; }
        }
    }
}
