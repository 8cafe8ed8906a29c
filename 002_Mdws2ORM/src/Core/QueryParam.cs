using System;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// File and Field information used for building queries.
    /// A roll up container of the following
    /// <para>File - The MDWS file number
    /// </para>
    /// <para>Fields - The actual Fields to retrieve</para>
    /// <para>FieldParam - The comma delimited fields.
    ///
    ///
    /// </para>
    /// </summary>
    public struct QueryParam
    {
        /// <summary>The MDWS file number</summary>
        public readonly string File;

        /// <summary>Fields to retrieve w/o iens</summary>
        public readonly string[] Fields;

        /// <summary>Comma delimited fields to retrieve</summary>
        public readonly string FieldParam;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParam" /> struct.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="fieldParam">The field param.</param>
        /// <param name="fields">The fields.</param>
        public QueryParam(string file, string fieldParam, string[] fields)
        {
            // All three parts are required. Empty strings and empty arrays throw
            // ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(file))
                throw new ArgumentNullException();
            if (string.IsNullOrEmpty(fieldParam))
                throw new ArgumentNullException();
            if (fields.IsNullOrEmtpy())
                throw new ArgumentNullException();

            this.File = file;
            this.FieldParam = fieldParam;
            this.Fields = fields;
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only FieldParam is shown, not the parsed Fields array.
            return string.Format("File={0};Fields={1}", File, FieldParam);
        }
    }
}
