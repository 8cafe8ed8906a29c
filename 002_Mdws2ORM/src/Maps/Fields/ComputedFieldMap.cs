/*
 * Delegate-based field map whose FetchGetOnly flag is set per instance through the constructor. It
 * defaults to false, matching the base.
 */
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    public class ComputedFieldMap<T> : FieldMap<T> where T:class
    {
        private readonly bool fetchGetOnly;

        public ComputedFieldMap(string field, Action<T, string> mapAction, bool fetchGetOnly = false)
            : base(field, mapAction)
        {
            this.fetchGetOnly = fetchGetOnly;
        }

        public override bool FetchGetOnly { get { return fetchGetOnly; } }
    }
}
