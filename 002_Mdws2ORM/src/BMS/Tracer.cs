using System;
using System.Diagnostics;

namespace BMS.Utils
{
    /// <summary>
    /// Writes trace messages and exceptions to the configured trace listeners.
    /// </summary>
    public static class Tracer
    {
        public static void TraceMessage(string message)
        {
            Trace.TraceInformation(message);
        }

        public static void TraceException(Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }
    }
}
