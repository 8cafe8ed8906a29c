using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A yes/no field: internal "1" or "Y..." is true, any other value false; an empty value is not
    /// mapped.
    /// </summary>
    public class BooleanFieldMap<T> : BaseFieldMap<T> where T : class
    {
        private readonly Action<T, bool> mapAction;

        public BooleanFieldMap(string field, Action<T, bool> mapAction)
            : base(field)
        {
            this.mapAction = mapAction;
        }

        public override void Map(IEntityQuery query, T entity, string value)
        {
            if (!string.IsNullOrEmpty(value))
                mapAction(entity, value == "1" || value.StartsWith("Y", StringComparison.OrdinalIgnoreCase));
        }
    }
}
