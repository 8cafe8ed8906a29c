/*
 * Maps a FileMan date/time field through Translator.GetFMDT and calls the action only when that
 * yields a value, so an empty value leaves the entity's member as it was.
 */
using Mdws2ORM.Core;
using Mdws2ORM.Impl;
using Mdws2ORM.Maps.BaseFields;
using System;

namespace Mdws2ORM.Maps.Fields
{
    /// <summary>
    /// A FileMan date/time field; an empty value is not mapped.
    /// </summary>
    public class DateTimeFieldMap<T> : BaseFieldMap<T> where T : class
    {
        private readonly Action<T, DateTime> mapAction;

        public DateTimeFieldMap(string field, Action<T, DateTime> mapAction)
            : base(field)
        {
            this.mapAction = mapAction;
        }

        public override void Map(IEntityQuery query, T entity, string value)
        {
            DateTime? dateTime = Translator.GetFMDT(value);
            if (dateTime.HasValue)
                mapAction(entity, dateTime.Value);
        }
    }
}
