using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using System;
using System.Globalization;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A numeric field holding a whole number; an empty value is not mapped.
    /// </summary>
    public class NumericIntFieldMap<T> : BaseFieldMap<T> where T : class
    {
        private readonly Action<T, int> mapAction;

        public NumericIntFieldMap(string field, Action<T, int> mapAction)
            : base(field)
        {
            this.mapAction = mapAction;
        }

        public override void Map(IEntityQuery query, T entity, string value)
        {
            if (!string.IsNullOrEmpty(value))
                mapAction(entity, int.Parse(value, CultureInfo.InvariantCulture));
        }
    }
}
