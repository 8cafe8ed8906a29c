using System;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// Entities already read, per type and keyed by their IENS. A type whose cache is off neither
    /// keeps nor returns entities.
    /// </summary>
    public interface ICache
    {
        T Get<T>(string iens) where T : class;

        void Add<T>(string iens, T entity) where T : class;

        void AddCacheForType(Type type);

        void RemoveCacheForType(Type type);

        void ResetCacheForType<T>() where T : class;

        void ResetCache();
    }
}
