using System;
using BMS.Utils;
using Mdws2ORM.Core;
using Mdws2ORM.Exceptions;
using Mdws2ORM.Maps.BaseFields;

namespace Mdws2ORM.Impl
{
    public static partial class Translator
    {
        /// <summary>
        /// Populates the fields of the specified Entry object with non-empty values from the provided entity, using the specified field map.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="query">The entity query object.</param>
        /// <param name="entity">The entity object containing the values to populate the fields with.</param>
        /// <param name="entry">The Entry object to populate.</param>
        /// <param name="fieldsMap">The field map that maps between entity properties and Entry fields.</param>
        public static void PopulateFields<T>(IEntityQuery query, T entity, Entry entry, BaseFieldMap<T>[] fieldsMap)
            where T : class
        {
            try
            {
                
                // Any of these early returns leaves the entity unchanged and logs nothing,
                // including when the counts differ.
                if (entry.Fields == null || entry.Fields.Length == 0) return;
                if (fieldsMap == null || fieldsMap.Length == 0) return;
                if (entry.Fields.Length!=fieldsMap.Length) return;

                for (int index = 0; index < fieldsMap.Length; index++)
                {
                    Entry.Field entryField = entry.Fields[index];
                    BaseFieldMap<T> baseField = fieldsMap[index];
                    // Fields are matched by position, so entry fields must be in the same order as
                    // fieldsMap.
                    if (entryField.FieldIen != baseField.Field)
                        throw new DataException(String.Format(
                            "Invalid input. Field ien {0} expected, but found {1}",
                            baseField.Field, entryField.FieldIen));

                    String fieldValue = entryField.Value;
                    // Empty values are never mapped, so the entity keeps whatever that member held
                    // before.
                    if (!String.IsNullOrEmpty(fieldValue))
                        baseField.Map(query, entity, fieldValue);
                }

            }
            catch (Exception ex)
            {
                Tracer.TraceMessage("Exception on Impl.Translator.PopulateFields - entry.File: " + entry.File + " - entry.Ien: " + entry.Ien + " T type:"+typeof(T).ToString());
                Tracer.TraceException(ex);
                throw;
            }

        }
    }
}
