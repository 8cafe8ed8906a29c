/*
 * Keeps entities for each type, keyed by IENS, but only for types switched on with
 * AddCacheForType. For any other type, Add drops the entity and Get returns null, just as for a
 * miss. Concurrent dictionaries at both levels let threads read and add at once. ResetCacheForType
 * and ResetCache empty caches but leave them on, while RemoveCacheForType turns a type's cache
 * off.
 */
using System;
using System.Collections.Concurrent;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// The cache of one session: a dictionary of entities for each type whose cache is on.
    /// </summary>
    public class Cache : ICache
    {
        private readonly ConcurrentDictionary<Type, ConcurrentDictionary<string, object>> caches =
            new ConcurrentDictionary<Type, ConcurrentDictionary<string, object>>();

        public T Get<T>(string iens) where T : class
        {
            ConcurrentDictionary<string, object> cache;
            object entity;
            if (caches.TryGetValue(typeof(T), out cache) && cache.TryGetValue(iens, out entity))
                return (T)entity;
            return null;
        }

        public void Add<T>(string iens, T entity) where T : class
        {
            ConcurrentDictionary<string, object> cache;
            if (caches.TryGetValue(typeof(T), out cache))
                cache[iens] = entity;
        }

        public void AddCacheForType(Type type)
        {
            // TryAdd leaves an existing cache and its entities in place when a type is added
            // twice.
            caches.TryAdd(type, new ConcurrentDictionary<string, object>());
        }

        public void RemoveCacheForType(Type type)
        {
            ConcurrentDictionary<string, object> cache;
            caches.TryRemove(type, out cache);
        }

        public void ResetCacheForType<T>() where T : class
        {
            ConcurrentDictionary<string, object> cache;
            if (caches.TryGetValue(typeof(T), out cache))
                cache.Clear();
        }

        public void ResetCache()
        {
            foreach (var cache in caches.Values)
                cache.Clear();
        }
    }
}
