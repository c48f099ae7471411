/*
 * Holds one Factory for each of the base types Requirement, Price and Reward, with subclasses
 * registered under type strings so reference data can name the subclass to build. Build<T> picks
 * the factory by T and hands it the node.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core.References;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils;

namespace Assets.Code.Core.Factories
{
    public class FactoryStorage : Singleton<FactoryStorage>
    {
        private Dictionary<Type, Factory> _factories = new Dictionary<Type, Factory>();

        public FactoryStorage()
        {
            Factory requirementFactory = new Factory(typeof(Requirement));
            // Example: a node {"type": "level", ...} builds LevelRequirement, and a node with no
            // "type" builds plain Requirement.
            requirementFactory.Add("level", typeof(References.Levels.LevelRequirement));
            requirementFactory.Add("renewable_resource", typeof(References.RenewableResources.RenewableResourceRequirement));
            _factories.Add(typeof(Requirement), requirementFactory);

            Factory priceFactory = new Factory(typeof(Price));
            priceFactory.Add("renewable_resource", typeof(References.RenewableResources.RenewableResourcePrice));
            _factories.Add(typeof(Price), priceFactory);

            Factory rewardFactory = new Factory(typeof(Reward));
            rewardFactory.Add("renewable_resource", typeof(References.RenewableResources.RenewableResourceReward));
            _factories.Add(typeof(Reward), rewardFactory);
        }

        public T Build<T>(INode node)
        {
            // Only Requirement, Price and Reward are registered, so any other T throws
            // KeyNotFoundException.
            Factory factory = _factories[typeof(T)];
            return factory.Build<T>(node);
        }
    }
}
