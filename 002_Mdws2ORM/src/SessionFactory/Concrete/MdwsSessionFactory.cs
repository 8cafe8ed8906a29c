/*
 * Base session factory that holds the registered entity maps and one mediator built from them and
 * from the subclass's fields-parameter factory. Callers add maps, call Initialize so each map
 * initialises through the shared mediator, and then create sessions. Each session gets a new Cache
 * and an entry query from the subclass, but all sessions share the mediator.
 */
using Mdws2ORM.QuerySvcService;
using System.ServiceModel;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Impl;
using Mdws2ORM.Maps;

namespace Mdws2ORM.SessionFactory.Concrete
{
    public abstract class MdwsSessionFactory : ISessionFactory
    {
        readonly EntityMapRepository entityMapRepository = new EntityMapRepository();
        readonly IFieldsParamFactory fieldsParamFactory;
        readonly InitMapMediator initMediator;

        static MdwsSessionFactory()
        {
            // Gets read internal values, as the field maps expect them.
            GetParamBuilder.DefaultFlags = "I";
        }

        public MdwsSessionFactory()
        {
            // This abstract call runs in the base constructor, before the subclass constructor
            // body, so an override must not rely on fields that body sets.
            fieldsParamFactory = MakeFieldsParamFactory();
            initMediator = new InitMapMediator(entityMapRepository, fieldsParamFactory);
        }
        public abstract IFieldsParamFactory MakeFieldsParamFactory();

        public abstract IEntryQuery MakeEntryQuery(QuerySvcSoap client, VistASite vistaSite);

        public void Add<T>(BaseEntityMap<T> entityMap) where T:class
        {
            entityMapRepository.Add(entityMap);
        }

        public void Initialize()
        {
            // Only maps added before this call are initialised. A map added later is not.
            Utilities.ForEach(entityMapRepository.EntityMaps, s => s.Initialize(initMediator));
        }

        private Session CreateSession(ICache cache, QuerySvcSoap client, VistASite vistaSite)
        {
            IEntryQuery entryQuery = MakeEntryQuery(client, vistaSite);

            return new Session(cache, entryQuery, initMediator, vistaSite);
        }

        public ISession CreateSession(QuerySvcSoap client, VistASite vistaSite)
        {
            return CreateSession(new Cache(), client, vistaSite);
        }
    }
}
