using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A set of codes field: the internal code; an empty value is not mapped.
    /// </summary>
    public class SetOfCodesFieldMap<T> : BaseFieldMap<T> where T : class
    {
        private readonly Action<T, char> mapAction;

        public SetOfCodesFieldMap(string field, Action<T, char> mapAction)
            : base(field)
        {
            this.mapAction = mapAction;
        }

        public override void Map(IEntityQuery query, T entity, string value)
        {
            if (!string.IsNullOrEmpty(value))
                mapAction(entity, value[0]);
        }
    }
}
