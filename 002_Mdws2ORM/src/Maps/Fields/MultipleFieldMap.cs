using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A multiple field: the entries of its sub-file (the sub map's File) under the parent, mapped
    /// through the sub map (the registered map of V when none is given).
    /// </summary>
    public class MultipleFieldMap<T, V> : BaseMultipleFieldMap<T> where T : class where V : class
    {
        private readonly Action<T, IEnumerable<V>> actionMap;
        private BaseEntityMap<V> subEntityMap;

        public MultipleFieldMap(string field, Action<T, IEnumerable<V>> actionMap, SubEntityMap<V> subEntityMap = null)
            : base(field)
        {
            this.actionMap = actionMap;
            this.subEntityMap = subEntityMap;
        }

        public override void Init(InitMapMediator initMediator)
        {
            if (subEntityMap == null)
                subEntityMap = initMediator.GetBaseEntityMap<V>();
            subEntityMap.Initialize(initMediator);
        }

        public override void Map(IEntityQuery query, T parent, string iens)
        {
            actionMap(parent, query.List(subEntityMap, new ListParam(), iens).Select(s => s.Entity).ToList());
        }
    }
}
