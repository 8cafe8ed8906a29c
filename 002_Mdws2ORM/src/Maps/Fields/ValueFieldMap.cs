using Mdws2ORM.AtomicQueries;
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A field whose value is converted to V by Castle&lt;V&gt;; an empty value is not mapped.
    /// </summary>
    public class ValueFieldMap<T, V> : FieldMap<T> where T : class
    {
        public ValueFieldMap(string field, Action<T, V> mapAction)
            : base(field, (entity, value) =>
            {
                if (!string.IsNullOrEmpty(value))
                    mapAction(entity, Castle<V>.Convert(value));
            })
        {
        }
    }
}
