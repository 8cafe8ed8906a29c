using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A string field: the value goes to the action as it is.
    /// </summary>
    public class StringFieldMap<T> : FieldMap<T> where T : class
    {
        public StringFieldMap(string field, Action<T, string> mapAction)
            : base(field, mapAction)
        {
        }
    }
}
