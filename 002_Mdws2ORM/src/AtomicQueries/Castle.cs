using System;
using System.ComponentModel;
using Mdws2ORM.Impl;

namespace Mdws2ORM.AtomicQueries
{
    /// <summary>
    /// Converts a FileMan internal value to V: a FileMan date for DateTime, the type's own converter
    /// otherwise. Initialize readies the conversion before Convert is used.
    /// </summary>
    public static class Castle<V>
    {
        private static Func<string, object> convert;

        public static void Initialize()
        {
            if (convert != null)
                return;

            Type type = Nullable.GetUnderlyingType(typeof(V)) ?? typeof(V);
            if (type == typeof(DateTime))
            {
                convert = value => Translator.GetFMDT(value).Value;
            }
            else
            {
                TypeConverter converter = TypeDescriptor.GetConverter(type);
                convert = value => converter.ConvertFromInvariantString(value);
            }
        }

        public static V Convert(string value)
        {
            return (V)convert(value);
        }
    }
}
