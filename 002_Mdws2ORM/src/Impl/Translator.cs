using System;
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;

namespace Mdws2ORM.Impl;

/// <summary>
/// Populates entities from VistA entries
/// </summary>
public partial class Translator
{
    /// <summary>
    /// 
    /// Populates the entity with values from the Mdws2ORM.entry.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <param name="query">The query.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="entry">The entry.</param>
    /// <param name="fieldsmap">The field maps used to populate the entity.</param>
    /// <exception cref="Mdws2ORM.MdwsException">
    /// Error occured while mapping a field
    /// </exception>
    public static void PopulateFields<T>(IEntityQuery query, T entity, Entry entry,
        IFieldMap<T>[] fieldsmap)
    {
        // Works on a copy so that mapping cannot change the entry. Fields missing from the entry
        // are mapped with an empty string, not skipped.
        var fields = entry.CopyFields();
        // Holds the field being mapped, so the wrapped error can name it.
        string field = string.Empty;
        try
        {
            foreach (var fieldMap in fieldsmap)
            {
                field = fieldMap.Field;
                if (fields.ContainsKey(field))
                {
                    string value = fields[field];
                    fieldMap.MapVistAValueToObject(query, entity, value);
                }
                else
                {
                    fieldMap.MapVistAValueToObject(query, entity, string.Empty);
                }
            }
        }
        catch (MdwsException)
        {
            // Errors already wrapped are passed up unchanged so that they are not nested.
            throw;
        }
        catch (Exception exp)
        {
            string message = string.Format("Field='{0}'", field);
            throw new MdwsException(message, exp);
        }
    }

    /// <summary>
    /// 
    /// Converts string to the date time using VistA's FileMan dateandtime format.
    /// </summary>
    /// <param name="fmdt">The fmdt in VistA's FileMan dateandtime format. DT format.</param>
    /// <returns>The get fm date time.</returns>
    public static DateTime? GetFMDT(string fmdt)
    {
        try
        {
            return Utilities.FMDateToSDate(fmdt);
        }
        catch (FormatException exp)
        {
            throw new MdwsException("Invalid FileMan date format.", exp);
        }
        catch (Exception exp)
        {
            throw new MdwsException("Unaccounted for error converting date.", exp);
        }
    }
}
