using System;
using System.Diagnostics.CodeAnalysis;

namespace Mdws2ORM.Maps.Fields;

/// <summary>
/// Represents a pointer field which points to different defintions.
/// </summary>
/// <typeparam name="T">The type of object the mapping is for</typeparam>
public class VariablePointerFieldMap<T> where T : class
{
    public abstract class BaseItem
    {
        public string Location { get; private set; }

        public BaseItem(string location)
        {
            Location = location;
        }

        /// <summary>
        /// Identifies the item within its multiple field. Plain items use their location, and fetch
        /// items use the delegate type name.
        /// </summary>
        public abstract string Key { get; }
    }

    public class Item : BaseItem
    {
        public Action<T, string> MapAction { get; private set; }

        public Item(string location, Action<T, string> mapAction)
            : base(location)
        {
            MapAction = mapAction;
        }

        public override string Key
        {
            get { return Location; }
        }
    }

    [ExcludeFromCodeCoverage]
    public class ItemFetch<V> : BaseItem where V : class
    {
        public Action<T, string> MapAction { get; private set; }
        public Action<T, V> MapPointerAction { get; private set; }
        EntityMap<V> FetchMap { get; set; }

        public ItemFetch(Action<T, string> mapAction, Action<T, V> mapPointerAction, EntityMap<V> fetchMap)
            : base("0")
        {
            MapAction = mapAction;
            MapPointerAction = mapPointerAction;
            FetchMap = fetchMap;
        }

        public override string Key
        {
            // Two fetch items whose delegates have the same runtime type get the same key.
            get { return MapPointerAction.GetType().FullName; }
        }
    }
}
