using System.Collections.Generic;
using Mdws2ORM.Maps;

namespace Mdws2ORM
{
    /// <summary>
    /// Query the VistA HeathSystem
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets or sets a value indicating whether [throw exception when reference entity not found].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [throw exception when reference entity not found]; otherwise, <c>false</c>.
        /// </value>
        bool ThrowExceptionWhenReferenceEntityNotFound { get; set; }

        /// <summary>
        /// Resets the cache for a type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        void ResetCacheForType<T>() where T : class;

        /// <summary>
        /// Resets the cache.
        /// </summary>
        void ResetCache();

        /// <summary>
        /// Sets the cache for type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        void SetCacheForType<T>(bool isEnabled) where T : class;

        /// <summary>
        /// Returns an enumeration of entity list items using the default map.
        /// </summary>
        IEnumerable<ListItem<T>> List<T>(ListParam listParam, string iens = "") where T : class;

        /// <summary>
        /// Gets the entity for the specified IEN of Null if not found.
        /// </summary>
        T Get<T>(GetParam getParam, string iens) where T : class;

        /// <summary>
        /// Gets the sub-entities for the specified parent and returns an IEnumerable for them.
        /// </summary>
        IEnumerable<T> GetSubEntities<T, P>(ListParam param, P parent, string iens) where T : class where P : class;

        /// <summary>
        /// Returns an enumeration of both the IEN and Name for each sub entity in 
        /// all entities for the specified type.
        /// </summary>
        /// <typeparam name="T">The type of sub-entity, which must be a reference type.</typeparam>
        /// <typeparam name="P">The type of the parent, which must be a reference type.</typeparam>
        /// <param name="listParam">The parameters used for a list operation.</param>
        /// <param name="subListParam">The parameters used for subentitty operations.</param>
        /// <param name="iens">The IENS or CSV of IENs.</param>
        /// <returns>The items</returns>
        IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, string iens = "") where T : class where P : class;
    
        /// <summary>
        /// Returns an enumeration of entity list items using a custom map
        /// </summary>
        IEnumerable<ListItem<T>> List<T>(ListParam listParam, BaseEntityMap<T> entityMap, string iens = "") where T : class;

        /// <summary>
        /// Gets the entity for the specified IEN using a custom map or Null if not found.
        /// </summary>
        T Get<T>(GetParam getParam, string iens, BaseEntityMap<T> entityMap) where T : class;

        /// <summary>
        /// Gets the sub-entities for the specified parent and returns an IEnumerable for them using
        /// the custom map.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="P"></typeparam>
        /// <param name="param">The parameters used for a list operation.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="iens">The IENS or CSV of IENs.</param>
        /// <param name="subEntityMap">The custom entity map.</param>
        /// <returns></returns>
        IEnumerable<T> GetSubEntities<T, P>(ListParam param, P parent, string iens, SubEntityMapWithParent<T, P> subEntityMap) where T : class where P : class;

        /// <summary>
        /// Returns an enumeration of sub-entity list items using the custom sub-entity map.
        /// </summary>
        IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, 
            SubEntityMapWithParent<T, P> subEntityMap, string iens = "") where T : class where P : class;
    
        /// <summary>
        /// Returns an enumeration of sub-entity list items using the custom maps.
        /// </summary>
        IEnumerable<ListItem<T>> ListAllSubEntities<T, P>(ListParam listParam, ListParam subListParam, 
            SubEntityMapWithParent<T, P> subEntityMap, BaseEntityMap<P> entityMap, string iens = "") where T : class where P : class;
    }
}
