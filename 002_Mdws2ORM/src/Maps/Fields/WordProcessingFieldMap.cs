/*
 * Delegate-based field map that always reports FetchGetOnly as true, overriding the base default
 * of false.
 */
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    public class WordProcessingFieldMap<T> : FieldMap<T> where T : class
    {
        public WordProcessingFieldMap(string field, Action<T, string> mapAction)
            : base(field, mapAction)
        {

        }

        public override bool FetchGetOnly
        {
            get { return true; }
        }
    }
}
