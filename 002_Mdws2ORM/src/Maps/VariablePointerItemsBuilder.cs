/*
 * Collects the items of a variable pointer field through chained Add and AddFetch calls, each
 * returning the builder; EntityMap.MapMultipleItemsField reads the finished list from Items.
 */
using System;
using System.Collections.Generic;
using Mdws2ORM.Maps.Fields;

namespace Mdws2ORM.Maps
{
    public class VariablePointerItemsBuilder<T> where T : class
    {
        private List<VariablePointerFieldMap<T>.BaseItem> items = new List<VariablePointerFieldMap<T>.BaseItem>();

        public IEnumerable<VariablePointerFieldMap<T>.BaseItem> Items
        {
            get
            {
                return items;
            }
        }

        public VariablePointerItemsBuilder<T> Add(string location, Action<T, string> mapAction)
        {
            items.Add(new VariablePointerFieldMap<T>.Item(location, mapAction));
            return this;
        }

        /// <summary>
        /// A null entityMap is left for ItemFetch.Init to replace with the map registered for V,
        /// and the item's root then comes from that map's location.
        /// </summary>
        public VariablePointerItemsBuilder<T> AddFetch<V>(Action<T, string> mapAction,
            Action<T, V> mapPointerAction, EntityMap<V> entityMap = null) where V : class
        {
            items.Add(new VariablePointerFieldMap<T>.ItemFetch<V>(mapAction, mapPointerAction, entityMap));
            return this;
        }
    }
}
