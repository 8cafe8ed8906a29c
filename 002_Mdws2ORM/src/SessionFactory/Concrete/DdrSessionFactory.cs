using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.DdrQueries;
using Mdws2ORM.QuerySvcService;
using Mdws2ORM.RpcQueries;

namespace Mdws2ORM.SessionFactory.Concrete
{
    /// <summary>
    /// Sessions that list through ddrLister (QueryMethods.DDR).
    /// </summary>
    public class DdrSessionFactory : MdwsSessionFactory
    {
        public override IFieldsParamFactory MakeFieldsParamFactory()
        {
            return new FieldsParamFactory();
        }

        public override IEntryQuery MakeEntryQuery(QuerySvcSoap client, VistASite vistaSite)
        {
            return new DdrEntryQuery(client);
        }
    }
}
