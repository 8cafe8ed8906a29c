using System.Collections.Generic;
using BMS.VistaIntegration.Data;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// Reads raw entries from VistA: one entry by its IENS, or a list of a file's entries.
    /// </summary>
    public interface IEntryQuery
    {
        /// <summary>The entry, or null when it is not found.</summary>
        Entry? Get(QueryParam queryParam, GetParam getParam, VistASite vistaSite, string iens);

        IList<Entry> List(QueryParam queryParam, ListParam listParam, VistASite vistaSite, string iens);
    }
}
