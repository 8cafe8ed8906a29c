using System.Collections.Generic;
using System.Linq;
using Mdws2ORM.Core;

namespace Mdws2ORM.Maps
{
    /// <summary>
    /// Maps the entries of a sub-file whose entities know their parent: the parent is handed to
    /// each sub-entity the map builds.
    /// </summary>
    public abstract class SubEntityMapWithParent<T, P> : SubEntityMap<T> where T : class where P : class
    {
        /// <summary>
        /// True when a list returns the full sub-entities; false when it serves only their IENs and
        /// each sub-entity is read by a get of its own.
        /// </summary>
        public virtual bool SubEntityIenInList { get { return true; } }

        protected abstract void SetParent(T entity, P parent);

        /// <summary>The sub-entities under the parent.</summary>
        /// <param name="iens">The IENS that lists the parent's sub-entries, for example ",12,".</param>
        public IEnumerable<ListItem<T>> ListItems(IEntityQuery query, ListParam listParam, P parent, string iens)
        {
            foreach (var item in query.List(this, listParam, iens))
            {
                SetParent(item.Entity, parent);
                yield return item;
            }
        }

        /// <summary>The sub-IENs under the parent.</summary>
        public IEnumerable<ListItem<string>> List(IEntityQuery query, ListParam listParam, string iens)
        {
            return query.GetEntries(this, listParam, iens).Select(entry => new ListItem<string>(entry.Ien, entry));
        }

        /// <summary>The sub-entity subIen under the parent, or null when it is not found.</summary>
        public T Get(IEntityQuery query, string subIen, P parent, string iens)
        {
            T entity = query.Get(this, GetParamBuilder.DefaultParam, subIen + "," + iens.TrimStart(','));
            if (entity != null)
                SetParent(entity, parent);
            return entity;
        }
    }
}
