using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A free text field: the value goes to the action as it is.
    /// </summary>
    public class FreeTextFieldMap<T> : FieldMap<T> where T : class
    {
        public FreeTextFieldMap(string field, Action<T, string> mapAction)
            : base(field, mapAction)
        {
        }
    }
}
