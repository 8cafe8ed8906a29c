using System.Collections.Generic;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.DdrQueries.Commands;
using Mdws2ORM.QuerySvcService;
using Mdws2ORM.RpcQueries;

namespace Mdws2ORM.DdrQueries
{
    /// <summary>
    /// Lists entries through the query service's ddrLister; there is no DDR get, so gets run the
    /// GETS RPC.
    /// </summary>
    public class DdrEntryQuery : RpcEntryQuery
    {
        public DdrEntryQuery(QuerySvcSoap client) : base(client)
        {
        }

        public override IList<Entry> List(QueryParam queryParam, ListParam listParam, VistASite vistaSite, string iens)
        {
            return DdrListerCommand.Execute(client, queryParam, listParam, vistaSite, iens);
        }
    }
}
