using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.RpcQueries.Commands.Util
{
    /// <summary>
    /// Extension methods for calling the VistA FileMan RPCs through the query service.
    /// </summary>
    public static class QuerySvcExtensions
    {
        /// <summary>
        /// Calls the VistA function for returning the lookup names for each matching field.
        /// </summary>
        /// <remarks>
        /// Examples of result values are:
        /// 1^Medicine^^1^PATIENT CARE^5^1^^^0^^^1^^^^ 
        /// 2^Cardiology^^1^PATIENT CARE^5^1^^^1541^^^1^2^^^ 
        /// 71^Medicine^^1^PATIENT CARE^5^1^^^0^^^1^^^71^ 
        /// 77^Cardiology^^1^PATIENT CARE^5^1^^^1541^^^1^77^^^ 
        /// </remarks>
        /// <param name="fileNumber">The VistA file number in format "###.0##" . Must always have six
        /// digits after the period</param>
        /// <param name="field">The VistA file field in format "#" or "#.b"</param>
        /// <param name="value">The string value of the [field] to search for.</param>
        /// <param name="iens">The sub-file entry</param>
        /// <param name="number">The maximum number of entries returned. The maximum number is 10,000. If you enter 0
        /// or nothing, the FIND^DIC default of 20 will be used.</param>
        /// <param name="index">An index that the program will use to find the entries.</param>
        /// <param name="screen">The way the input array is screened. “I” specifies an identifier, “S” a screen,
        /// and “P” just the file from which to perform the lookup. The default value of this subscript is “PI.”</param>
        /// <param name="flags">See ^DD("DIC","S","FLAGS","E",n). "" Ignore Xref Flag e The programmer has the option of specifying a particular
        ///     cross-reference to 'look up' against. This is accomplished by passing the name of the
        ///     cross-reference in the optional INDEX parameter. This name must correspond to an
        ///     entry in the Node 'NM' of the 'B' entry in the cross-references sub-dictionary.
        ///  Example: D FIND^DIC(60.1,"","","","RX #",.XRF,"C")
        /// </param>
        public static TaggedTextArray FIND_DIC(this QuerySvcSoap client, string fileNumber, string field, string value, 
            string iens = "", string number = "", string index = "", string screen = "", string flags = "")
        {
            // Arguments are sent in the RPC's fixed position order (file, iens, field, number,
            // value, index, screen, flags), which differs from this method's parameter order; all
            // eight go as literal strings with no encryption.
            return client.runRpc("DSIC DDR FINDER", 
                new[] { fileNumber, iens, field, number, value, index, screen, flags }, 
                new[] { 1, 1, 1, 1, 1, 1, 1, 1 },
                new[] { false, false, false, false, false, false, false, false });
        }

        /// <summary>
        /// Calls the VistA function LIST^DIC to find entries within the passed in file
        /// based on the search criteria.
        /// </summary>
        /// <remarks>
        /// Progammers should follow these guidelines:<list type="bullet">
        /// <item><description>Include (;) after the FILE# if calling the Global Reference format.</description></item>
        /// <item><description>Use (;) around iens to distinguish multiple entries.</description></item>
        /// <item><description>If the IENS are used, the QUERY ([2nd] C:V:S form) can NOT be used.</description></item>
        /// </list>
        /// </remarks>
        /// <example>
        ///     client.LIST_DIC("44;", "", "", "Q", "*", "", "", "", "", "S X=\"CLINIC\" I ^(0)?1\"C\".E.&$P(^(0),U,3)");
        ///     client.LIST_DIC("44.002;", "1E;549:", "", "A", "*", "");
        /// </example>
        public static TaggedTextArray LIST_DIC(this QuerySvcSoap client, string fileNumber, string iens = "", 
            string field = "", string flags = "", string number = "", string from = "", string partial = "", 
            string index = "", string screen = "", string identify = "")
        {
            // The ten arguments follow the order of this method's parameters, each passed as a
            // literal string without encryption; reordering them changes which RPC slot receives
            // each value.
            return client.runRpc("DSIC DDR LISTER",
                new[] {fileNumber, iens, field, flags, number, from, partial, index, screen, identify},
                new[] {1, 1, 1, 1, 1, 1, 1, 1, 1, 1},
                new[] { false, false, false, false, false, false, false, false, false, false });
        }

        /// <summary>
        /// Retrieves the raw data contained in the fields of a specific record from 
        /// the VistA server.
        /// </summary>
        /// <param name="client">Represents the connection to the server</param>
        /// <param name="fileNumber">The VistA file number in format "###.0##" . Must always have six
        /// digits after the period</param>
        /// <param name="iens">The internal entry number of the VistA record being retrieved.</param>
        /// <param name="field">The field list to retrieve. Each field is separated by a comma
        /// and can be in the form of "#" or "#,b" for multiple validation. "Example "#,1;.002"</param>
        /// <param name="flags">All other relevant flags not included with the field specification. (1 character)</param>
        public static TaggedTextArray GETS_DIQ(this QuerySvcSoap client, string fileNumber, string iens, string field,
            string flags = "")
        {
            // The four arguments go in file, iens, field, flags order as literal strings; flags
            // defaults to an empty string when not given.
            return client.runRpc("DSIC DDR GETS ENTRY DATA",
                new[] {fileNumber, iens, field, flags},
                new[] {1, 1, 1, 1},
                new[] { false, false, false, false });
        }
    }
}
