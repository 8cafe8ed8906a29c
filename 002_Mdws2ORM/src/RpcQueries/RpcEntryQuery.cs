/*
 * Serves a session's entry reads. Each get goes to GetsEntryDataCommand and each list to
 * ListerCommand, and both pass along the one query-service client given at construction.
 */
using System.Collections.Generic;
using BMS.VistaIntegration.Data;
using Mdws2ORM.Core;
using Mdws2ORM.QuerySvcService;
using Mdws2ORM.RpcQueries.Commands;

namespace Mdws2ORM.RpcQueries
{
    /// <summary>
    /// Reads entries by running the FileMan RPCs through the query service's runRpc.
    /// </summary>
    public class RpcEntryQuery : IEntryQuery
    {
        protected readonly QuerySvcSoap client;

        public RpcEntryQuery(QuerySvcSoap client)
        {
            this.client = client;
        }

        public Entry? Get(QueryParam queryParam, GetParam getParam, VistASite vistaSite, string iens)
        {
            return GetsEntryDataCommand.Execute(client, queryParam, getParam, vistaSite, iens);
        }

        /// <summary>
        /// This is virtual, unlike Get, so a subclass can change how lists are fetched while
        /// keeping this get path and the shared protected client.
        /// </summary>
        public virtual IList<Entry> List(QueryParam queryParam, ListParam listParam, VistASite vistaSite, string iens)
        {
            return ListerCommand.Execute(client, queryParam, listParam, vistaSite, iens);
        }
    }
}
