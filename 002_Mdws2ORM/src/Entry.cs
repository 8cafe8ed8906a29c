using System.Collections.Generic;

namespace Mdws2ORM
{
	/// <summary>
	/// One FileMan entry as a query returned it: its file, its IEN and its fields.
	/// </summary>
	public struct Entry
	{
		public readonly string File;
		public readonly string Ien;
		public readonly Field[] Fields;

		public Entry(string file, string ien, Field[] fields)
		{
			File = file;
			Ien = ien;
			Fields = fields;
		}

		/// <summary>
		/// Field number to value, as a copy; a field the query left unset is left out.
		/// </summary>
		public Dictionary<string, string> CopyFields()
		{
			var fields = new Dictionary<string, string>();
			foreach(var field in Fields)
				if(field.FieldIen != null)
					fields[field.FieldIen] = field.Value;
			return fields;
		}

		public struct Field
		{
			public readonly string FieldIen;
			public readonly string Value;

			public Field(string fieldIen, string value)
			{
				FieldIen = fieldIen;
				Value = value;
			}
		}
	}
}
