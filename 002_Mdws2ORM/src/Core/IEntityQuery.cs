using System.Collections.Generic;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// Reads entities through their maps.
    /// </summary>
    public interface IEntityQuery
    {
        bool ThrowExceptionWhenReferenceEntityNotFound { get; set; }

        T Get<T>(BaseEntityMap<T> entityMap, GetParam getParam, string iens) where T : class;

        T GetNotNull<T>(BaseEntityMap<T> entityMap, GetParam getParam, string iens = "") where T : class;

        IEnumerable<ListItem<T>> List<T>(BaseEntityMap<T> entityMap, ListParam listParam, string iens = "") where T : class;

        /// <summary>The raw entries a list of the map's file returns.</summary>
        IList<Entry> GetEntries<T>(BaseEntityMap<T> entityMap, ListParam listParam, string iens) where T : class;
    }
}
