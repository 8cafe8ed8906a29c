using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.Maps;
using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.SessionFactory
{
    /// <summary>
    /// Holds the entity maps and makes sessions that query VistA through them.
    /// </summary>
    public interface ISessionFactory
    {
        IFieldsParamFactory MakeFieldsParamFactory();

        IEntryQuery MakeEntryQuery(QuerySvcSoap client, VistASite vistaSite);

        void Add<T>(BaseEntityMap<T> entityMap) where T : class;

        void Initialize();

        ISession CreateSession(QuerySvcSoap client, VistASite vistaSite);
    }
}
