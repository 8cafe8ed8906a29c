using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.DdrQueries;
using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.SessionFactory.Concrete
{
    /// <summary>
    /// Sessions that list through ddrLister (QueryMethods.DDR); gets still run the GETS RPC.
    /// </summary>
    public class DdrSessionFactory : RpcSessionFactory
    {
        public override IEntryQuery MakeEntryQuery(QuerySvcSoap client, VistASite vistaSite)
        {
            return new DdrEntryQuery(client);
        }
    }
}
