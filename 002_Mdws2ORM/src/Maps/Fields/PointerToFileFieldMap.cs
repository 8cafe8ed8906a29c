using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A pointer to a file: the IEN it holds goes to the action as it is.
    /// </summary>
    public class PointerToFileFieldMap<T> : FieldMap<T> where T : class
    {
        public PointerToFileFieldMap(string field, Action<T, string> mapAction)
            : base(field, mapAction)
        {
        }
    }

    /// <summary>
    /// A pointer to a file whose entry is fetched through its map (the registered map of V when
    /// none is given). A pointer to an entry that is not there throws EntryNotFoundException, or
    /// maps nothing when ThrowExceptionWhenReferenceEntityNotFound is off.
    /// </summary>
    public class PointerToFileFieldMap<T, V> : BaseFieldMap<T> where T : class where V : class
    {
        private readonly Action<T, string> mapAction;
        private readonly Action<T, V> mapPointerAction;
        private BaseEntityMap<V> entityMap;

        public PointerToFileFieldMap(string field, Action<T, string> mapAction, Action<T, V> mapPointerAction,
            BaseEntityMap<V> entityMap = null)
            : base(field)
        {
            this.mapAction = mapAction;
            this.mapPointerAction = mapPointerAction;
            this.entityMap = entityMap;
        }

        public override void Init(InitMapMediator initMediator)
        {
            if (entityMap == null)
                entityMap = initMediator.GetBaseEntityMap<V>();
            entityMap.Initialize(initMediator);
        }

        public override void Map(IEntityQuery query, T entity, string value)
        {
            mapAction?.Invoke(entity, value);
            if (string.IsNullOrEmpty(value))
                return;

            V pointed = query.GetNotNull(entityMap, GetParamBuilder.DefaultParam, value);
            if (pointed != null)
                mapPointerAction(entity, pointed);
        }
    }
}
