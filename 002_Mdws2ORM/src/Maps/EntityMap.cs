using System;
using System.Collections.Generic;
using Mdws2ORM.AtomicQueries;
using Mdws2ORM.Core;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.Maps.Fields;

namespace Mdws2ORM.Maps
{
    /// <summary>
    /// This class provides a base for building and configuring maps between
    /// VistA entities and their object oriented counterparts. The class is declared abstract
    /// because the <see cref="NewEntity"/> method must be implemented. This is usually acheved
    /// by using the sub-class <see cref="SingleFieldEntityMap&lt;T&gt;"/>.
    /// <para>An entity map consists of the following methods and properties:</para>
    /// <para>GetQueryParam : QueryParam - how to read a entity from VistA</para>
    /// <para>SetFieldsMap : FieldMap[] - how to write an entity to VistA</para>
    /// <para>SetMultipleFieldsMap : MultipleFieldMap[] - multiple fields are handled different in VistA</para>
    /// <para>GetForListQueryParam : QueryParam - get extra fields when doing a list</para>
    /// <para>ListQueryParam : QueryParam - how to read a list of entities from VistA</para>
    /// <para>Initialize : void - method to initialize the mapping</para>
    /// <para>NewEntity : T - constructor for the entity</para>
    /// </summary>
    /// <typeparam name="T">The type of entity being mapped</typeparam>
    public abstract partial class EntityMap<T> : BaseEntityMap<T> where T : class
    {
        /// <summary>
        /// Left for a subclass to set; the queries themselves use the base map's query params.
        /// </summary>
        protected QueryParam getQueryParam;
        protected QueryParam getForListQueryParam;
        protected QueryParam listQueryParam;

        protected FieldMap<T>[] getFieldsMap;

        protected FieldMap<T>[] getForListFieldsMap = new FieldMap<T>[0];
        protected FieldMap<T>[] listFieldsMap;

        protected BaseMultipleFieldMap<T>[] multipleFieldsMap = new BaseMultipleFieldMap<T>[0];
        /// <summary>
        /// Never initialized here, so MapAction throws a NullReferenceException unless a subclass
        /// assigns the list first.
        /// </summary>
        protected List<Action<T, string>> postMapActions;

        /// <summary>
        /// The key to use for finding GetQueryParam.File in config file
        /// </summary>
        public abstract string DefaultConfigKey { get; }

        public QueryParam GetQueryParam { get { return getQueryParam; } }
        public FieldMap<T>[] GetFieldsMap { get { return getFieldsMap; } }

        public BaseMultipleFieldMap<T>[] MultipleFieldsMap { get { return multipleFieldsMap; } }

        public QueryParam GetForListQueryParam { get { return getForListQueryParam; } }
        public FieldMap<T>[] GetForListFieldsMap { get { return getForListFieldsMap; } }

        public QueryParam ListQueryParam { get { return listQueryParam; } }
        public FieldMap<T>[] ListFieldsMap { get { return listFieldsMap; } }

        /// <summary>Maps a file entity attribute to a property or attribute of the object.</summary>
        /// <param name="fieldNo">The file attribut number.</param>
        /// <param name="setValue">Sets the property value to the FileMan string.</param>
        /// <exception cref="ArgumentNullException">setValue is null.</exception>
        protected void MapField(string fieldNo, Action<T, string> setValue)
        {
            setValue.ThrowIfNull("setValue");
            MakeStringField(fieldNo, setValue);
        }

        /// <summary>Maps a FileMan entity attribute to a more complex data field.</summary>
        /// <typeparam name="V">The data type of the FileMan attribute.</typeparam>
        /// <param name="fieldNo">The FileMan field number.</param>
        /// <param name="setValue">Set the property value to the value of the FileMan field.</param>
        /// <exception cref="ArgumentNullException">setValue is null.</exception>
        protected void MapField<V>(string fieldNo, Action<T, V> setValue)
        {
            setValue.ThrowIfNull("setValue");
            MakeValueField(fieldNo, setValue);
        }

        protected void MapAction(Action<T, string> action)
        {
            postMapActions.Add(action);
        }


        protected void MapMode<V>(string field, Action<T, V> action) where V : IConvertible
        {
            MakeModeField(field, action);
        }

        /// <summary>Maps a VistA entity attribute to a object attribute for a 'get list' operation.</summary>
        /// <param name="fieldNo">The file attribut field number.</param>
        /// <param name="setValue">Sets the property value to the FileMan string.</param>
        /// <exception cref="ArgumentNullException">setValue is null.</exception>
        protected void MapFetchOnlyField(string fieldNo, Action<T, string> setValue)
        {
            setValue.ThrowIfNull("setValue");
            MakeFetchOnlyField(fieldNo, setValue);
        }

        protected void MapMultipleValuesField<V>(string fieldNo, Action<T, V> mapPointer) where V : class
        {
            MulitpleValuesFieldMap<T, V> mapping = new MulitpleValuesFieldMap<T, V>(fieldNo, mapPointer);
            // Array.Add returns a new array, so the result must be assigned back to the field.
            multipleFieldsMap = multipleFieldsMap.Add(mapping);
            Map(mapping);
        }
        
        /// <summary>
        /// Maps a multiple field whose items are described by the builder.
        /// </summary>
        /// <remarks>
        /// Items that break across lines are not handled at the present time.
        /// </remarks>
        /// <typeparam name="V">The type of the items.</typeparam>
        /// <param name="fieldNo">The field number.</param>
        /// <param name="builder">The builder holding the items.</param>
        protected void MapMultipleItemsField<V>(string fieldNo, VariablePointerItemsBuilder<T> builder) where V : class
        {
            var mapping = new MultipleItemsFieldMap<T>(fieldNo, builder.Items);
            multipleFieldsMap = multipleFieldsMap.Add(mapping);
            Map(mapping);
        }
        
        protected static string ConfigFileKey { get; set; }
        protected static string ConfigListKey { get; set; }

        public override void Initialize(InitMapMediator mediator)
        {
            base.Initialize(mediator);
            if (postMapActions != null && getFieldsMap == null)
            {
                // Runs the post-map actions through a fetch-only field, registered on the first
                // Initialize only, before the list-field arrays are built.
                MapFetchOnlyField("9999999", (o, v) => postMapActions.ForEach(a => a(o, v)));
            }
            // Must run after every MapField call. Maps registered afterwards are not included
            // until Initialize is called again.
            getFieldsMap = fieldList.ToArray();
            // When there are no fetch-only fields, list results are mapped with the same fields as
            // a get.
            listFieldsMap = (listFieldList.Count == 0) ? getFieldsMap : listFieldList.ToArray();
        }
        
        /// <summary>
        /// Overriding method should simply call the default construtor i.e.
        /// return new T();
        /// </summary>
        /// <returns></returns>
        public abstract override T NewEntity(string ien);

        /// <summary>
        /// Provides a zero arg constructing interface for classes like SingleFieldEntityMap<T>
        /// </summary>
        /// <param name="methodConfig">The method config.</param>
        protected static void SetConfig(QueryParam methodConfig)
        {
            ConfigFileKey = methodConfig.File;
            ConfigListKey = methodConfig.File;
        }

        protected static void SetConfig(QueryParam fileConfig, QueryParam listConfig)
        {
            ConfigFileKey = fileConfig.File;
            ConfigListKey = listConfig.File;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This method cannot be abstract because it would break design symmetery with
        /// classes like SubEntityMap so they would not have to implement it.
        /// </remarks>
        protected static QueryParam GetDefaultGetQueryParam()
        {
            // need to create a factory for values or else this will break because it
            // must be called at instance constructor time so the ConfigFile value will
            // not have been initialized.
            throw new NotSupportedException(
                "Sub-class must override this method by referencing a static ConfigFile property");
        }

        protected static QueryParam GetDefaultGetForListQueryParam()
        {
            throw new NotSupportedException(
                "Sub-class must override this method by referencing a static ConfigFile property");
        }

        protected static QueryParam GetDefaultListQueryParam()
        {
            throw new NotSupportedException(
                "Sub-class must override this method by referencing a static ConfigFile property");

        }

        private List<FieldMap<T>> fieldList = new List<FieldMap<T>>();
        private List<FieldMap<T>> listFieldList = new List<FieldMap<T>>();
        
        private void MakeStringField(string name, Action<T, string> action)
        {
            fieldList.Add(new StringFieldMap<T>(name, action));
            Map(fieldList[fieldList.Count - 1]);
        }

        private void MakeValueField<V>(string name, Action<T, V> action)
        {
            // Prepares conversion for type V before a value map of V is created.
            Castle<V>.Initialize();
            fieldList.Add(new ValueFieldMap<T, V>(name, action));
            Map(fieldList[fieldList.Count - 1]);
        }

        private void MakeModeField<V>(string name, Action<T, V> action) 
            where V : IConvertible
        {
            // The field string is converted to V through IConvertible, and a value that fails to
            // convert throws from ChangeType.
            fieldList.Add(new StringModeEnumFieldMap<T>(name, (o, v) => action(o, (V)Convert.ChangeType(v, typeof(V)))));
            Map(fieldList[fieldList.Count - 1]);
        }

        private void MakeFetchOnlyField(string name, Action<T, string> action)
        {
            listFieldList.Add(new StringFieldMap<T>(name, action));
        }
    }
}
