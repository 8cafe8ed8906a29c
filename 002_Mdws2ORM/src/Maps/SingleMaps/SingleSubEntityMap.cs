/*
 * Lets a file or subfile whose entries carry one value of interest be mapped as a plain value
 * type. Container holds an entry's ien and its single mapped value. SingleSubEntityMap builds a
 * Container per ien and registers exactly the one field map it was given. SingleMapFactory
 * supplies field maps whose action stores the parsed value into Container.Item, with field .01 as
 * the default.
 */
using System;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.Maps.Fields;

namespace Mdws2ORM.Maps.SingleMaps
{
	public class Container<V>
	{
		public Container(string ien)
		{
			Ien = ien;
		}

		public string Ien { get; private set; }
		/// <summary>
		/// Set by the field map's action after the Container is created; until then it keeps its
		/// default value.
		/// </summary>
		public V Item { get; set; }
	}

	/// <summary>
	/// Maps one field per entry of a subfile; each entity is a Container&lt;V&gt; created from its ien.
	/// </summary>
	public class SingleSubEntityMap<V> : SubEntityMap<Container<V>>
	{
		private readonly string file;

		private readonly BaseFieldMap<Container<V>> fieldMap;

		public SingleSubEntityMap(BaseFieldMap<Container<V>> fieldMap, string file)
		{
			this.file = file;
			this.fieldMap = fieldMap;
		}

		public override string File { get { return file; } }

		/// <summary>
		/// Registers only the supplied field map, so each Container receives one value.
		/// </summary>
		protected override void MapFields() { Map(fieldMap); }

		public override Container<V> NewEntity(string ien) { return new Container<V>(ien); }
	}

	public static class SingleMapFactory
	{
		/// <summary>
		/// Returns an action that stores the mapped value in the Container, for building custom
		/// single-field maps.
		/// </summary>
		public static Action<Container<V>, V> GetMapAction<V>()
		{
			return (c, e) => c.Item = e;
		}

		public static SingleEntityMap<V> MakeEntityMap<V>(BaseFieldMap<Container<V>> fieldMap, string file, string location)
		{
			return new SingleEntityMap<V>(fieldMap, file, location);
		}

		public static SingleSubEntityMap<V> MakeSubEntityMap<V>(BaseFieldMap<Container<V>> fieldMap, string file)
		{
			return new SingleSubEntityMap<V>(fieldMap, file);
		}

		/// <summary>
		/// For example, MakeStringEntityMap(file, location) maps field .01 as free text into
		/// Container&lt;string&gt;.Item.
		/// </summary>
		public static SingleEntityMap<string> MakeStringEntityMap(string file, string location, string field = ".01")
		{
			Action<Container<string>, string> action = (c, e) => c.Item = e;
			var fieldMap = new FreeTextFieldMap<Container<string>>(field, action);
			return MakeEntityMap(fieldMap, file, location);
		}

		public static SingleEntityMap<DateTime> MakeDateTimeEntityMap(string file, string location, string field = ".01")
		{
			Action<Container<DateTime>, DateTime> action = (c, e) => c.Item = e;
			var fieldMap = new DateTimeFieldMap<Container<DateTime>>(field, action);
			return MakeEntityMap(fieldMap, file, location);
		}

		public static SingleSubEntityMap<string> MakeStringSubEntityMap(string file, string field = ".01")
		{
			Action<Container<string>, string> action = (c, e) => c.Item = e;
			var fieldMap = new FreeTextFieldMap<Container<string>>(field, action);
			return MakeSubEntityMap(fieldMap, file);
		}

		public static SingleSubEntityMap<DateTime> MakeDateTimeSubEntityMap(string file, string field = ".01")
		{
			Action<Container<DateTime>, DateTime> action = (c, e) => c.Item = e;
			var fieldMap = new DateTimeFieldMap<Container<DateTime>>(field, action);
			return MakeSubEntityMap(fieldMap, file);
		}
	}
}
