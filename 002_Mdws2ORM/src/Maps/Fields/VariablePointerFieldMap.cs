using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;

namespace Mdws2ORM.Maps.Fields;

/// <summary>
/// Represents a pointer field which points to different defintions.
/// </summary>
/// <typeparam name="T">The type of object the mapping is for</typeparam>
public class VariablePointerFieldMap<T> : BaseFieldMap<T> where T : class
{
    private readonly BaseItem[] items;

    public VariablePointerFieldMap(string field, BaseItem[] items)
        : base(field)
    {
        this.items = items;
    }

    public override void Init(InitMapMediator initMediator)
    {
        foreach (var item in items)
            item.Init(initMediator);
    }

    /// <summary>
    /// A value "ien;root" goes to the item whose location is root; a root that no item has is not
    /// mapped.
    /// </summary>
    public override void Map(IEntityQuery query, T entity, string value)
    {
        string[] pieces = value.Split(';');
        if (pieces.Length < 2)
            return;

        BaseItem item = items.FirstOrDefault(s => s.Root == pieces[1]);
        if (item != null)
            item.Map(query, entity, pieces[0]);
    }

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

        /// <summary>
        /// The global root that a pointer value to this item's file names after its ';'.
        /// </summary>
        public virtual string Root { get { return Location; } }

        public virtual void Init(InitMapMediator initMediator)
        {
        }

        public abstract void Map(IEntityQuery query, T entity, string ien);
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

        public override void Map(IEntityQuery query, T entity, string ien)
        {
            MapAction(entity, ien);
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

        /// <summary>
        /// The fetch map's location; the registered map of V when none is given.
        /// </summary>
        public override string Root
        {
            get { return FetchMap.Location; }
        }

        public override void Init(InitMapMediator initMediator)
        {
            if (FetchMap == null)
                FetchMap = (EntityMap<V>)initMediator.GetBaseEntityMap<V>();
            FetchMap.Initialize(initMediator);
        }

        public override void Map(IEntityQuery query, T entity, string ien)
        {
            MapAction?.Invoke(entity, ien);
            V pointed = query.GetNotNull(FetchMap, GetParamBuilder.DefaultParam, ien);
            if (pointed != null)
                MapPointerAction(entity, pointed);
        }
    }
}
