using Mdws2ORM.Exceptions;
using Mdws2ORM.QuerySvcService;

namespace Mdws2ORM.RpcQueries.Commands.Util
{
    public static class RpcUtilities
    {
        /// <summary>
        /// if the TaggedTextArray has a fault then throws a rpc exception.
        /// </summary>
        /// <param name="results">VISTA RPC results.</param>
        // {"<FAULT><FAULTCODE>Client</FAULTCODE><FAULTSTRING>The XML document supplied does not match the XML schema for the command.Element '{}RUN' has incomplete content. List of possible elements expected: '{}P3'.</FAULTSTRING><DETAIL>The XML document supplied does not match the XML schema for the command.Element '{}RUN' has incomplete content. List of possible elements expected: '{}P3'.</DETAIL></FAULT>"}
        public static void CheckForFault(TaggedTextArray results)
        {
            // A non-null fault always throws, and its faultstring becomes the exception message.
            if (results.fault != null)
                throw new RpcErrorException(results.fault.faultstring);
        }
        /// <summary>
        /// Null results, null text and empty text all count as empty.
        /// </summary>
        public static bool IsResultEmpty(TaggedText result)
        {
            return result == null
                || result.text == null
                || result.text.Length == 0;
        }
    }
}
