/*
 * Holds one map for each entity type, keyed by the map's type argument. Adding a second map for
 * the same type throws, and Get throws KeyNotFoundException for a type with no map.
 */
using System;
using System.Collections.Generic;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// The registered entity maps, one for each entity type.
    /// </summary>
    public class EntityMapRepository
    {
        private readonly Dictionary<Type, IEntityMap> entityMaps = new Dictionary<Type, IEntityMap>();

        public IEnumerable<IEntityMap> EntityMaps { get { return entityMaps.Values; } }

        public IEnumerable<Type> Types { get { return entityMaps.Keys; } }

        public void Add<T>(BaseEntityMap<T> entityMap) where T : class
        {
            entityMaps.Add(typeof(T), entityMap);
        }

        public BaseEntityMap<T> Get<T>() where T : class
        {
            return (BaseEntityMap<T>)entityMaps[typeof(T)];
        }
    }
}
