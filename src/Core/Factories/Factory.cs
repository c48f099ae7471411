/*
 * Builds objects from a raw node by reading its "type" string and creating the class registered
 * under that string. When the string is missing or unregistered, it creates the default class
 * instead. Each created class gets the node as its only constructor argument.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core.RawData;

namespace Assets.Code.Core.Factories
{
    public class Factory
    {
        private Type _defaultType;
        private Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public Factory(Type defaultType)
        {
            _defaultType = defaultType;
        }

        public T Build<T>(INode node)
        {
            string typeString = node.GetString("type", string.Empty);
            if (_types.ContainsKey(typeString))
            {
                // Activator needs a public constructor taking the node, or it throws.
                return (T)Activator.CreateInstance(_types[typeString], node);
            }
            else
            {
                return (T)Activator.CreateInstance(_defaultType, node);
            }
        }

        public void Add(string typeString, Type type)
        {
            // Registering the same type string twice throws ArgumentException.
            _types.Add(typeString, type);
        }
    }
}
