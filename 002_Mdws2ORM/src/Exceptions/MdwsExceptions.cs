using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.Exceptions
{
    /// <summary>
    /// The data VistA returned does not fit the query or the map.
    /// </summary>
    public class DataException : MdwsException
    {
        public DataException(string message) : base(message) { }
    }

    /// <summary>
    /// An entry that had to exist was not found.
    /// </summary>
    public class EntryNotFoundException : MdwsException
    {
        public EntryNotFoundException(string file, string iens)
            : base(string.Format("Entry not found: File={0};IENS={1}", file, iens)) { }
    }

    /// <summary>
    /// The RPC answered with a fault.
    /// </summary>
    public class RpcErrorException : MdwsException
    {
        public RpcErrorException(string message) : base(message) { }
    }

    /// <summary>
    /// The query service answered with a fault.
    /// </summary>
    public class QueryFaultException : MdwsException
    {
        public QueryFaultException(FaultTO fault) : base(fault.message) { }
    }
}
