/*
 * Collects a subclass's field mappings and, on first initialization, turns them into ordered field
 * arrays and the query parameters used to fetch an entity. A subclass registers mappings in
 * MapFields through the Map helpers. Initialize calls it once and sorts the registered fields by
 * numeric field number. It then splits them into the fields read by a single get, those read by a
 * list, and the get-only fields fetched separately for list items. Multiple-valued fields are kept
 * apart and initialized on their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.Maps.Fields;
using Mdws2ORM.Maps.SingleMaps;

namespace Mdws2ORM.Maps
{
	//Base Entity MAp
	public abstract class BaseEntityMap<T> : IEntityMap where T : class
	{
		/// <summary>
		/// Guards Initialize so that mapping and parameter building happen only once per instance.
		/// </summary>
		private bool isInit = false;

		/// <summary>
		/// Holds the mappings registered before Initialize, and is set to null once the arrays are
		/// built.
		/// </summary>
		private Input input = new Input();

		private class Input
		{
			public readonly List<BaseFieldMap<T>> Fields = new List<BaseFieldMap<T>>();
			public readonly List<BaseMultipleFieldMap<T>> Multiples = new List<BaseMultipleFieldMap<T>>();
		}

		public BaseFieldMap<T>[] GetFieldsMap;
		public BaseFieldMap<T>[] ListFieldsMap;
		public BaseFieldMap<T>[] GetForListFieldsMap;
		public BaseMultipleFieldMap<T>[] MultipleFieldsMap;

		//	Descendants must have default constructor
		protected BaseEntityMap() { }

		//	ien - internal entry number
		public abstract T NewEntity(string ien);

		//	Required
		public abstract string File
		{
			get;
		}

		protected abstract void MapFields();

		public QueryParam GetQueryParam { get; private set; }
		public QueryParam ListQueryParam { get; private set; }
		public QueryParam GetForListQueryParam { get; private set; }


		/// <summary>
		/// A field number may be registered only once across plain and multiple mappings; a
		/// duplicate makes Map throw ArgumentException.
		/// </summary>
		private bool IsFieldUnique(string field)
		{
			if(input.Fields.Exists(e => e.Field == field)) return false;
			if(input.Multiples.Exists(e => e.Field == field)) return false;

			return true;
		}

		/// <summary>
		///		Maps major FileMan data types
		/// </summary>
		public void Map(BaseFieldMap<T> fieldMap)
		{
			if(!IsFieldUnique(fieldMap.Field)) throw new ArgumentException();
			input.Fields.Add(fieldMap);
		}

		public void Map(BaseMultipleFieldMap<T> fieldMap)
		{
			if(!IsFieldUnique(fieldMap.Field)) throw new ArgumentException();
			input.Multiples.Add(fieldMap);
		}

		public virtual void Initialize(InitMapMediator initMediator)
		{
			// The flag is set before MapFields runs, so a repeated or nested call returns at once.
			if(isInit) return;
			isInit = true;

			MapFields();

			// Only GetFieldsMap and MultipleFieldsMap have Init called on their items. The list
			// and get-for-list arrays hold the same field map objects as GetFieldsMap, so they are
			// covered by this step.
			InitGetFields(initMediator);
			InitGetForListFields(initMediator);
			InitListFields(initMediator);

			InitMultipleFields(initMediator);

			// Any Map call after this point dereferences the null input and fails, so mappings
			// must be added only inside MapFields.
			input = null;
		}

		private void InitGetFields(InitMapMediator initMediator)
		{
			// Sorting parses each field number as a double, so ".01" comes before "1" and "1"
			// before "2.5"; a field number that is not numeric throws FormatException here.
			GetFieldsMap = input.Fields
				.OrderBy(s => double.Parse(s.Field))
				.ToArray();

			Utilities.ForEach(GetFieldsMap, s => s.Init(initMediator));

			var fields = GetFieldsMap.Select(s => s.Field).ToArray();
			var param = initMediator.MakeGetFieldsParam(fields);
			GetQueryParam = new QueryParam(File, param, fields);
		}

		/*	Returning all fields values for ListFields items.
		 *	Actually it excludes fields defined with MapComputed(..getFetchOnly: true)
		 */

		private void InitListFields(InitMapMediator initMediator)
		{
			ListFieldsMap = input.Fields
				.Where(s => !s.FetchGetOnly)
				.OrderBy(s => double.Parse(s.Field))
				.ToArray();

			var fields = ListFieldsMap.Select(s => s.Field).ToArray();
			var param = initMediator.MakeListFieldsParam(fields);
			ListQueryParam = new QueryParam(File, param, fields);
		}

		/*	When defining Computed field and setting "getFetchOnly = true" save-write effect is achieved.
		 *	The field is returned upon GetOne(..) operation and it's value is written to entity instance
		 *	for further save operation. To avoid saving value of the field it is not returned upon GetList().
		 *	To achieve the effect fields are separated into two independent lists: GetFields and ListFields.
		 */
		private void InitGetForListFields(InitMapMediator initMediator)
		{
			GetForListFieldsMap = input.Fields
				.Where(s => s.FetchGetOnly)
				.OrderBy(s => double.Parse(s.Field))
				.ToArray();

			// With no get-only fields the method returns early and GetForListQueryParam stays
			// null, so callers must check it before use.
			if(!GetForListFieldsMap.Any()) return;

			var fields = GetForListFieldsMap.Select(s => s.Field).ToArray();
			var param = initMediator.MakeGetFieldsParam(fields);
			GetForListQueryParam = new QueryParam(File, param, fields);
		}

		private void InitMultipleFields(InitMapMediator initMediator)
		{
			MultipleFieldsMap = input.Multiples
				.OrderBy(s => double.Parse(s.Field))
				.ToArray();

			Utilities.ForEach(MultipleFieldsMap, s => s.Init(initMediator));
		}

		#region Mapping functions

		public void MapFreeText(string field, Action<T, string> mapAction)
		{
			var fieldMap = new FreeTextFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapDateTime(string field, Action<T, DateTime> mapAction)
		{
			var fieldMap = new DateTimeFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapBoolean(string field, Action<T, bool> mapAction)
		{
			var fieldMap = new BooleanFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapSetOfCodes(string field, Action<T, char> mapAction)
		{
			var fieldMap = new SetOfCodesFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapNumericInt(string field, Action<T, int> mapAction)
		{
			var fieldMap = new NumericIntFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapMultiple<V>(string field,
			Action<T, IEnumerable<V>> actionMap,
			SubEntityMap<V> subEntityMap = null)
			where V : class
		{
			var fieldMap = new MultipleFieldMap<T, V>(field, actionMap, subEntityMap);
			Map(fieldMap);
		}
	
		public void MapMultipleSingle<V>(string field,
			Action<T, IEnumerable<V>> actionMap,
			SubEntityMap<Container<V>> subEntityMap)
		{
			// The wrapper below reads Item from each Container, so a sub-entity map that builds
			// Containers is required, and a null map is rejected up front.
			if(subEntityMap == null) throw new ArgumentNullException("subEntityMap");

			// The caller's action receives the unwrapped items, so Containers holding "A" and "B"
			// reach it as the sequence "A", "B".
			var fieldMap = new MultipleFieldMap<T, Container<V>>(field,
				(t, v) => actionMap.Invoke(t, v.Select(s => s.Item)),
				subEntityMap);

			Map(fieldMap);
		}
	
		public void MapPointerToFile<V>(string field,
			Action<T, string> mapAction,
			Action<T, V> mapPointerAction,
			EntityMap<V> entityMap = null)
			where V : class
		{
			var fieldMap = new PointerToFileFieldMap<T, V>(field, mapAction, mapPointerAction, entityMap);
			Map(fieldMap);
		}

		public void MapPointerToFileSingle<V>(string field,
			Action<T, string> mapAction,
			Action<T, V> mapPointerAction,
			EntityMap<Container<V>> entityMap)
		{
			// Unlike MapPointerToFile<V>, this method rejects a null entity map. The pointer
			// action is wrapped so that it receives the Container's Item rather than the Container
			// itself.
			if(entityMap == null) throw new ArgumentNullException("entityMap");

			var fieldMap = new PointerToFileFieldMap<T, Container<V>>(field,
				mapAction,
				(t, v) => mapPointerAction.Invoke(t, v.Item),
				entityMap);

			Map(fieldMap);
		}

		public void MapPointerToFile(string field, Action<T, string> mapAction)
		{
			var fieldMap = new PointerToFileFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		public void MapVariablePointer(string field, VariablePointerItemsBuilder<T> builder)
		{
			// The builder's current items are copied into an array, so items added to the builder
			// afterwards are not part of this mapping.
			var fieldMap = new VariablePointerFieldMap<T>(field,
				builder.Items.ToArray());
			Map(fieldMap);
		}

		public void MapVariablePointer(string field, params VariablePointerFieldMap<T>.BaseItem[] items)
		{
			var fieldMap = new VariablePointerFieldMap<T>(field, items);
			Map(fieldMap);
		}

		public void MapWordProcessing(string field, Action<T, string> mapAction)
		{
			var fieldMap = new WordProcessingFieldMap<T>(field, mapAction);
			Map(fieldMap);
		}

		/// <summary>
		/// With getFetchOnly true, the field is read by a single get but left out of list reads.
		/// </summary>
		public void MapComputed(string field, Action<T, string> mapAction, bool getFetchOnly = false)
		{
			var fieldMap = new ComputedFieldMap<T>(field, mapAction, getFetchOnly);
			Map(fieldMap);
		}

		#endregion

		public VariablePointerItemsBuilder<T> MakeVariablePointerItems()
		{
			return new VariablePointerItemsBuilder<T>();
		}
	}
}
