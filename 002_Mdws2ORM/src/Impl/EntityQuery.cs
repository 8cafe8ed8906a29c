using System;
using System.Collections;
using System.Collections.Generic;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Exceptions;
using Mdws2ORM.Maps;
using Mdws2ORM.Maps.BaseFields;
using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.Impl;

/// <summary>
/// A class for querying entities.
/// </summary>
public class EntityQuery : IEntityQuery
{
    /// <summary>
    /// If this is set to false, then when a child entity refers to a parent entity
    /// that does not exist it will not throw exceptions
    /// </summary>
    private bool throwExceptionWhenReferenceEntityNotFound;

    /// <summary>Gets the cache.</summary>
    /// <value>The cache.</value>
    public ICache Cache { get; private set; }

    /// <summary>
    /// 
    /// Gets or sets the query.
    /// </summary>
    /// <value>The query.</value>
    public IEntryQuery Query { get; private set; }
    /// <summary>
    /// 
    /// Gets or sets the vista site.
    /// </summary>
    /// <value>The vista site.</value>
    public VistASite VistaSite { get; private set; }
    
    /// <summary>
    /// 
    /// Initializes a new instance of the <see cref="EntityQuery" /> class.
    /// </summary>
    /// <param name="cache">The cache.</param>
    /// <param name="query">The query.</param>
    /// <param name="vistaSite">The vista site.</param>
    public EntityQuery( ICache cache, IEntryQuery query, VistASite vistaSite )
    {
        Cache = cache;
        Query = query;
        VistaSite = vistaSite;
    }

    /// <summary>
    /// Adds the multiple fields. If no mutiple fields defined in the map then method
    /// just returns.
    /// </summary>
    /// <typeparam name="T">The type of entity the fields are being added to.</typeparam>
    /// <param name="entityMap">The entity map.</param>
    /// <param name="parent">The parent being populated.</param>
    /// <param name="iens">Vista's iens for sub-entity queries.</param>
    private void AddMultipleFields<T>(BaseEntityMap<T> entityMap, T parent, string iens) where T : class
    {
        // Each multiple field issues its own query, so one entity can cost several RPCs.
        BaseMultipleFieldMap<T>[] multipleFieldsMap = entityMap.MultipleFieldsMap;
        for (int i = 0; i < multipleFieldsMap.Length; i++)
            multipleFieldsMap[i].Map(this, parent, iens);
    }

    /// <summary>
    /// Adds a "get" for list class where all its properties are documented as
    /// Fetch only fields.
    /// </summary>
    private void AddGetFetchOnlyFields<T>(BaseEntityMap<T> entityMap, T entity, string iens) where T : class
    {
        if (entityMap.GetForListFieldsMap.Length == 0)
            return;

        // The default GetParam is null until GetParamBuilder.DefaultFlags has been set.
        var getParam = GetParamBuilder.DefaultParam;
        Entry? entry = this.Query.Get(entityMap.GetForListQueryParam, getParam, this.VistaSite, iens);
        if (entry.HasValue)
        {
            Translator.PopulateFields(this, entity, entry.Value, (IFieldMap<T>[])entityMap.GetForListFieldsMap);
        }
    }

    #region IEntityQuery Members

    /// <summary>
    /// 
    /// Gets the specified entity map.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <param name="entityMap">The entity map.</param>
    /// <param name="getParam">The get param.</param>
    /// <param name="iens">The IENS or IEN.</param>
    /// <returns>The entity.</returns>
    /// <exception cref="Mdws2ORM.MdwsException"></exception>
    public T Get<T>(BaseEntityMap<T> entityMap, GetParam getParam, string iens) where T : class
    {
        try
        {
            // The cache is keyed by the whole IENS, so sub-entries of different parents that share
            // a sub-IEN are kept apart.
            var ien = Utilities.GetIen(iens);
            var key = iens.TrimEnd(',') + ",";
            if (this.Cache.Get<T>(key) is T entity)
                return entity;

            Entry? entry = this.Query.Get(entityMap.GetQueryParam, getParam, this.VistaSite, iens);
            if (!entry.HasValue)
                return null;

            entity = entityMap.NewEntity(ien);
            // Fields are mapped by field number, and an MdwsException of a field map (a missing
            // reference among them) passes up with its RpcStack.
            Translator.PopulateFields(this, entity, entry.Value, (IFieldMap<T>[])entityMap.GetFieldsMap);
            // Sub-file queries expect a leading comma in front of the parent IENS, so "12,"
            // becomes ",12,".
            this.AddMultipleFields(entityMap, entity, "," + iens);
            // The entity is cached only after its multiple fields have been filled, so any failure
            // before this point leaves nothing cached.
            this.Cache.Add<T>( key, entity);

            return entity;
        }
        catch (MdwsException exp)
        {
            // Each nesting level appends its own call, so RpcStack reads from the innermost call
            // outward.
            exp.AddGetRpc<T>(entityMap.GetQueryParam, getParam, iens);
            throw;
        }
        catch (Exception exp)
        {
            // Don't want to send along mapping info
            var exception = new MdwsException(exp);
            exception.AddGetRpc<T>(entityMap.GetQueryParam, getParam, iens);
            throw exception;
        }
    }

    public IList<Entry> GetEntries<T>(BaseEntityMap<T> entityMap, ListParam listParam, string iens) where T : class
    {
        try
        {
            return Query.List(entityMap.ListQueryParam, listParam, VistaSite, iens);
        }
        catch (MdwsException exp)
        {
            exp.AddListRpc<T>(entityMap.ListQueryParam, listParam, iens);
            throw;
        }
        catch (Exception exp)
        {
            // Don't want to send along mapping info
            var exception = new MdwsException(exp);
            exception.AddListRpc<T>(entityMap.ListQueryParam, listParam, iens);
            throw exception;
        }
    }

    /// <summary>
    /// A cached entity is returned as it is; list-field mapping, multiple fields and fetch-only
    /// fields run only the first time an IEN is seen.
    /// </summary>
    private T GetEntity<T>(Entry entry, BaseEntityMap<T> entityMap, ListParam listParam, string iens) where T : class
    {
        try
        {
            var key = Utilities.MakeGetIens(entry, iens);
            T entity = this.Cache.Get<T>( key);

            if (entity == null)
            {
                entity = entityMap.NewEntity(entry.Ien);
                Translator.PopulateFields(this, entity, entry, (IFieldMap<T>[])entityMap.ListFieldsMap);

                if (entityMap.MultipleFieldsMap.Length > 0)
                    AddMultipleFields(entityMap, entity, Utilities.MakeListIens(entry, iens));

                if (entityMap.GetForListFieldsMap.Length > 0)
                    AddGetFetchOnlyFields(entityMap, entity, Utilities.MakeGetIens(entry, iens));

                this.Cache.Add<T>(key, entity);
            }

            return entity;
        }
        catch (MdwsException exp)
        {
            exp.AddListRpc<T>(entityMap.ListQueryParam, listParam, iens);
            throw;
        }
        catch (Exception exp)
        {
            // Don't want to send along mapping info
            var mdwsException = new MdwsException(exp);
            mdwsException.AddListRpc<T>(entityMap.ListQueryParam, listParam, iens);
            throw mdwsException;
        }
    }

    /// <summary>
    /// 
    /// Lists the specified entity map.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <param name="entityMap">The entity map.</param>
    /// <param name="listParam">The list param.</param>
    /// <param name="iens">The iens or CSV of IENs.</param>
    /// <returns></returns>
    public IEnumerable<ListItem<T>> List<T>(BaseEntityMap<T> entityMap, ListParam listParam,
        string iens = "") where T : class
    {
        // This is an iterator, so no RPC is made until the caller enumerates. The list query then
        // runs once, and entities are built one at a time as items are pulled.
        var entries = GetEntries(entityMap, listParam, iens);
        foreach( var entry in entries )
        {
            T entity = this.GetEntity(entry, entityMap, listParam, iens);
            yield return new ListItem<T>(entity, entry);
        }
    }

    /// <summary>
    /// 
    /// Gets a value indicating whether [throw exception when reference entity not found].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [throw exception when reference entity not found]; otherwise, <c>false</c>.
    /// </value>
    public bool ThrowExceptionWhenReferenceEntityNotFound
    {
        get { return this.throwExceptionWhenReferenceEntityNotFound; }
        set { this.throwExceptionWhenReferenceEntityNotFound = value; }
    }

    /// <summary>
    /// 
    /// Gets the specified entity map, throwing an exception if the entry is not found.
    /// The ThrowExceptionWhenReferenceEntityNotFound property determines whether an exception
    /// is thrown if the entry is not found.
    /// </summary>
    /// <typeparam name="T">The type of entity.</typeparam>
    /// <param name="entityMap">The entity map.</param>
    /// <param name="getParam">The get param.</param>
    /// <param name="iens">The IENS.</param>
    /// <returns>The entity.</returns>
    /// <exception cref="Mdws2ORM.Exceptions.EntryNotFoundException">Not Found</exception>
    public T GetNotNull<T>(BaseEntityMap<T> entityMap, GetParam getParam, string iens = "") where T : class
    {
        T result = this.Get(entityMap, getParam, iens);
        // When the flag is false, a missing reference comes back as null instead of an exception.
        if (result == null && throwExceptionWhenReferenceEntityNotFound)
        {
            MdwsException exception = new EntryNotFoundException(
                entityMap.GetQueryParam.File,
                iens
            );

            exception.AddGetRpc<T>(entityMap.GetQueryParam, getParam, iens);
            throw exception;
        }
        return result;
    }
    #endregion
}
