/*
 * A StringFieldMap under another type name; it passes field and action straight through.
 */
using System;

namespace Mdws2ORM.Maps.Fields
{
	public class StringModeEnumFieldMap<T> : StringFieldMap<T> where T : class
    {
        public StringModeEnumFieldMap(string fieldName, Action<T, string> mapMode)
			: base(fieldName, mapMode)
        {}
	}
}
