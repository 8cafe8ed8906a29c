using System;
using System.Collections.Generic;
using System.Linq;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Impl
{
    /// <summary>
    /// Session class for querying entityies
    /// </summary>
    public class Session : ISession
    {
        private readonly EntityQuery entityQuery;
        private InitMapMediator initMediator;
        /// <summary>The cache the querying targets</summary>
        private readonly ICache cache;
        /// <summary>the VistA login credentials for the query</summary>
        private readonly VistASite vistaSite;

        /// <summary>
        /// Initializes a new instance of the <see cref="Session"/> class.
        /// </summary>
        /// <param name="cache">The cache for storing queried entities.</param>
        /// <param name="entryQuery">Object that gets results from VISTA.</param>
        /// <param name="initMediator">Class for fetching entity maps.</param>
        /// <param name="vistaSite">The VISTA site.</param>
        public Session(ICache cache, IEntryQuery entryQuery, InitMapMediator initMediator, VistASite vistaSite)
        {
            // EntityQuery holds the cache and the reference-not-found flag. Session only forwards
            // to it.
            entityQuery = new EntityQuery(cache, entryQuery, vistaSite);
            this.initMediator = initMediator;
            this.vistaSite = vistaSite;
            // References are required by default; callers must set this to false to allow dangling
            // references.
            ThrowExceptionWhenReferenceEntityNotFound = true;
            // Every type known to the mediator starts with caching on. SetCacheForType can switch
            // caching off later.
            initMediator.GetTypes().ForEach(t => cache.AddCacheForType(t));
            this.cache = cache;
        }

        /// <summary>
        /// The default map is initialized again on every call, so each query picks up the
        /// mediator's current state.
        /// </summary>
        private BaseEntityMap<T> GetEntityMap<T>() where T : class
        {
            var entityMap = initMediator.GetBaseEntityMap<T>();
            entityMap.Initialize(initMediator);
            return entityMap;
        }
        #region Read methods for default maps
        //
        // Default Maps
        //

        /// <summary>
        /// Returns an enumeration of entity list items using the default map.
        /// </summary>
        /// <typeparam name="T">The type of entity, which must be a reference type.</typeparam>
        /// <param name="listParam">The parameters used for a list operation.</param>
        /// <param name="iens">The sub-file (nested) entry number for the entity type when querying sub-entities.
        /// For example, IENS =,IEN2,  for a class with parent type of T2 that has a two level deep nesting.
        /// To query the top level pass in empty string (i.e. IENS = ).</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">
        /// Null is not a valid value.
        /// or
        /// Null is not a valid value
        /// or
        /// Invalid iens value
        /// </exception>
        /// <exception cref="Mdws2ORM.Exceptions.DataException">List with IENS={0} Not found in record {1},{0}.
        ///                         Verify the data exists in VistA.</exception>
        /// <exception cref="Mdws2ORM.MdwsException"></exception>
        public IEnumerable<ListItem<T>> List<T>(ListParam listParam, string iens = "") where T : class
        {
            BaseEntityMap<T> entityMap = GetEntityMap<T>();
            return entityQuery.List<T>(entityMap, listParam, iens);
        }

        /// <summary>
        /// Gets the entity for the specified IEN or Null if not found.
        /// </summary>
        /// <typeparam name="T">The type of entity, which must be a reference type.</typeparam>
        /// <param name="getParam">The parameters used for a get operation.</param>
        /// <param name="iens">The entry's IENS or IEN value.</param>
        /// <returns>The entity or Null if not found</returns>
        /// <exception cref="System.ArgumentNullException">iens - Value cannot be null or whitespace.</exception>
        /// <exception cref="Mdws2ORM.MdwsException"></exception>
        public T Get<T>(GetParam getParam, string iens) where T : class
        {
            BaseEntityMap<T> entityMap = GetEntityMap<T>();
            return entityQuery.Get<T>(entityMap, getParam, iens);
        }

        /// <summary>
        /// Gets the sub-entities for the specified parent and returns an IEnumerable for them.
        /// </summary>
        /// <typeparam name="T">The type of sub-entity, which must be a reference type.</typeparam>
        /// <typeparam name="P">The type of the parent, which must be a reference type.</typeparam>
        /// <param name="param">The parameters used for a list operation.</param>
        /// <param name="parent">The parent object.</param>
        /// <param name="iens">The iens value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">entityMap - Value cannot be null.</exception>
        public IEnumerable<T> GetSubEntities<T, P>(ListParam param, P parent, string iens) where T : class where P : class
        {
            // If the registered map is not a SubEntityMapWithParent<T, P>, the cast gives null and
            // SubEntityQuery then fails with a NullReferenceException.
            var entityMap = GetEntityMap<T>() as SubEntityMapWithParent<T, P>;
            return SubEntityQuery.GetSubEntities(entityQuery, entityMap, param, parent, iens);
        }

        /// <summary>
        /// Lists every sub-entity of type T under every parent P, using the default maps for both
        /// types.
        /// </summary>
        public IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, string iens = "") where T : class where P : class
        {
            var childEntityMap = GetEntityMap<T>() as SubEntityMapWithParent<T, P>;
            var entityMap = GetEntityMap<P>();

            return SubEntityQuery.ListAllSubEntities(entityQuery, childEntityMap, entityMap, listParam, subListParam, iens);
        }
        #endregion

        #region Read methods for custom maps
        //
        // Custom Maps
        //

        /// <summary>
        /// Returns an enumeration of entity list items using a custom map.
        /// </summary>
        public IEnumerable<ListItem<T>> List<T>(ListParam listParam, BaseEntityMap<T> entityMap, string iens = "") where T : class
        {
            // Custom maps are initialized on every call as well, so the same map instance can be
            // passed in many times.
            entityMap.Initialize(initMediator);
            return entityQuery.List(entityMap, listParam, iens);
        }

        /// <summary>
        /// Gets the entity for the specified IEN using a custom map or Null if not found.
        /// </summary>
        public T Get<T>(GetParam getParam, string iens, BaseEntityMap<T> entityMap) where T : class
        {
            entityMap.Initialize(initMediator);
            return entityQuery.Get(entityMap, getParam, iens);
        }

        public IEnumerable<T> GetSubEntities<T, P>(ListParam param, P parent, string iens, SubEntityMapWithParent<T, P> subEntityMap) where T : class where P : class
        {
            subEntityMap.Initialize(initMediator);
            return SubEntityQuery.GetSubEntities(entityQuery, subEntityMap, param, parent, iens);
        }

        public IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, 
            SubEntityMapWithParent<T, P> subEntityMap, string iens = "") where T : class where P : class
        {
            subEntityMap.Initialize(initMediator);
            // The parent side always uses the default map for P, even though a custom map was
            // supplied for the child.
            var entityMap = GetEntityMap<P>();

            return SubEntityQuery.ListAllSubEntities(entityQuery, subEntityMap, entityMap, listParam, subListParam, iens);
        }

        public IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, 
            SubEntityMapWithParent<T, P> subEntityMap, BaseEntityMap<P> entityMap, string iens = "") where T : class where P : class
        {
            subEntityMap.Initialize(initMediator);
            entityMap.Initialize(initMediator);

            return SubEntityQuery.ListAllSubEntities(entityQuery, subEntityMap, entityMap, listParam, subListParam, iens);
        }
        #endregion


        /// <summary>
        /// During a Get query sets whether a reference entity is required (true) or optional (false).
        /// </summary>
        /// <remarks>
        /// Use this setting when it should be an error for one entity to refer to another but the
        /// target of the reference is not found.
        /// Example:
        /// You are iterating through the VA patients and the patients have attending physicians set.
        /// However some physicians, which are users, have been de-activated and so their information is
        /// no longer available. If you are asking for their attendings with this flag true you will get an
        /// exception when trying to find a de-activated doctor. If the flag is false it will not be an error.
        /// </remarks>
        public bool ThrowExceptionWhenReferenceEntityNotFound
        {
            get => entityQuery.ThrowExceptionWhenReferenceEntityNotFound;
            set => entityQuery.ThrowExceptionWhenReferenceEntityNotFound = value;
        }

        /// <summary>
        /// Only types registered with the mediator may have caching switched on or off; any other
        /// type throws InvalidOperationException.
        /// </summary>
        private Type GetType<T>()
        {
            Type type = typeof(T);
            if (!initMediator.GetTypes().Contains(type))
                throw new InvalidOperationException();
            return type;
        }

        public void ResetCacheForType<T>() where T : class
        {
            // Unlike SetCacheForType, this does not check that T is a registered type.
            this.cache.ResetCacheForType<T>();
        }

        /// <summary>
        /// Resturns all cached types to their default state
        /// </summary>
        /// <remarks>
        /// Action is immediate. If you intiate a caching result and immediatly reset the cache
        /// and its associated locks the caching data will be lost.
        /// </remarks>
        public void ResetCache()
        {
            this.cache.ResetCache();
        }

        public void SetCacheForType<T>(bool isEnabled) where T : class
        {
            Type type = GetType<T>();
            if (isEnabled)
                cache.AddCacheForType(type);
            else
                cache.RemoveCacheForType(type);
        }
    }
}
