using System;
using System.Collections.Generic;
using Mdws2ORM.Maps;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// What maps need while they initialize: the registered maps and the fields parameters.
    /// </summary>
    public class InitMapMediator
    {
        private readonly EntityMapRepository entityMapRepository;
        private readonly IFieldsParamFactory fieldsParamFactory;

        public InitMapMediator(EntityMapRepository entityMapRepository, IFieldsParamFactory fieldsParamFactory)
        {
            this.entityMapRepository = entityMapRepository;
            this.fieldsParamFactory = fieldsParamFactory;
        }

        /// <summary>The entity types that have a registered map.</summary>
        public IEnumerable<Type> GetTypes()
        {
            return entityMapRepository.Types;
        }

        public BaseEntityMap<T> GetBaseEntityMap<T>() where T : class
        {
            return entityMapRepository.Get<T>();
        }

        public string MakeGetFieldsParam(string[] fields)
        {
            return fieldsParamFactory.MakeGetFieldsParam(fields);
        }

        public string MakeListFieldsParam(string[] fields)
        {
            return fieldsParamFactory.MakeListFieldsParam(fields);
        }
    }
}
