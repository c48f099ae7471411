/*
 * Keeps one References set per reference type, each read from a JSON text asset. The manifest at
 * ReferencesJson maps names to file paths, and Add loads the named file, parses it and wraps it in
 * a Node.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;
using Assets.Code.Core.Utils.Parsers;

namespace Assets.Code.Core.References
{
    public abstract class ReferencesStorage
    {
        abstract protected string ReferencesJson { get; }

        private Dictionary<Type, References> _items = new Dictionary<Type, References>();

        private IParser _parser = new JsonParser();

        protected ReferencesStorage()
        {
        }

        public References<T> Get<T>() where T : IReference
        {
            // Throws KeyNotFoundException for a type that was never added.
            return (References<T>)_items[typeof(T)];
        }

        protected void Add<T>(Dictionary<string, object> references, string refName) where T : IReference
        {
            var refJson = (string)references[refName];
            // Adding the same type twice throws ArgumentException.
            _items.Add(typeof(T), new References<T>(new Node(Parse(GetString(refJson)))));
        }

        protected static string GetString(string path)
        {
            return ReferenceLoader.Load(path);
        }

        protected Dictionary<string, object> Parse(string text)
        {
            return _parser.Parse(text);
        }

        protected Dictionary<string, object> GetReferencesObjects()
        {
            return Parse(GetString(ReferencesJson));
        }
    }
}
