using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Core
{
    public class SubEntityQuery
    {
        /// <summary>
        ///  Gets an enumeration of the sub-entities by doing a list for the sub-entities
        ///  of the parent then getting them one by one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static IEnumerable<T> GetSubEntities<T, P>(IEntityQuery entityQuery, SubEntityMapWithParent<T, P> entityMap, ListParam param, P parent, string iens)
            where T : class where P : class
        {
            // When the list already holds the full sub-entity, it is used directly and no get call
            // is made per item.
            if (entityMap.SubEntityIenInList)
            {
                foreach (var item in entityMap.ListItems(entityQuery, param, parent, iens))
                    yield return item.Entity;
            }
            else
            {
                // Otherwise the list returns only sub-IENs, and each one costs a separate get.
                // Sub-entities that are not found are skipped.
                IEnumerable<ListItem<string>> subiens = entityMap.List(entityQuery, param, iens);
                foreach (var subien in subiens)
                {
                    T entity = entityMap.Get(entityQuery, subien.Entity, parent, iens);
                    if (entity != null)
                        yield return entity;
                }
            }
        }
        
        /// <summary>
        ///  Gets an enumeration of the sub-entities, both ien and name, by doing a list for the sub-entities
        ///  of the parents then getting them one by one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static IEnumerable<ListItem<IT>> ListAllSubEntities<IT, PT>(
            IEntityQuery entityQuery, 
            SubEntityMapWithParent<IT, PT> subEntityMap,
            BaseEntityMap<PT> entityMap, 
            ListParam listParam, 
            ListParam subListParam, 
            string iens)
            where IT : class where PT : class
        {
            // Lists every parent first. Each parent is then given a fresh, unpopulated entity
            // carrying only its IEN, which serves as the parent for the sub-list call.
            foreach (var entry in entityQuery.GetEntries(entityMap, listParam, iens))
            {
                IEnumerable<ListItem<IT>> items = 
                    subEntityMap.ListItems(
                        entityQuery, 
                        subListParam,
                        entityMap.NewEntity(entry.Ien),
                        Utilities.MakeIens(iens, entry)
                    );
                foreach (var item in items)
                    yield return item;
            }
        }
    }
}
