/*
 * Checks whether a VistA site answers through the query service client by disconnecting, then
 * logging in as a visitor whose details come from app settings. IsAlive traces the check,
 * disconnects, calls VisitSite and reads the returned fault to decide. VisitSite retries the login
 * while TryAgain recognises the fault, and TryConnect waits before each retry.
 */
using BMS.Utils;
using BMS.VistaIntegration.Data;
using Mdws2ORM.QuerySvcService;
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace Mdws2ORM.DdrQueries.Commands
{
    public class Utils
    {
        public static bool IsAlive(QuerySvcSoap _client, VistASite _vistaSite)
        {
            try
            {
                Tracer.TraceMessage(_vistaSite.Name + " - Utils.IsAlive");

                // Disconnecting first makes the visit below start a new login. A connection that
                // is still open shows up as an "already connected" fault, which the check treats
                // as alive.
                _client.disconnect();

                var userTo = VisitSite(_client, _vistaSite);

                if (userTo.fault == null)
                    return true;
                else
                    return userTo.fault.message.Contains("already connected");
            }
            catch (Exception ex)
            {
                Tracer.TraceMessage(_vistaSite.Name + " - Utils.IsAlive exception");

                Tracer.TraceException(ex);

                // Any exception from the client, or the configuration error rethrown by VisitSite,
                // counts as not alive.
                return false;
            }
        }

        private static UserTO VisitSite(QuerySvcSoap _client, VistASite _vistaSite)
        {
            try
            {
                var userPwd = ConfigurationManager.AppSettings["visitorAppPwd"];
                var userSiteCode = ConfigurationManager.AppSettings["visitorUserSiteCode"];
                var userName = ConfigurationManager.AppSettings["visitorUserName"];
                var userDuz = ConfigurationManager.AppSettings["visitorUserDuz"];
                var userSsn = ConfigurationManager.AppSettings["visitorUserSsn"];
                var userContext = ConfigurationManager.AppSettings["visitorContext"];

                var userTo = _client.visitSite(userPwd, _vistaSite.Number, userSiteCode, userName, userDuz, userSsn, userContext);

                // Up to three retries follow the first call, waiting 1, 5 and then 10 seconds, so
                // the worst case is four visitSite calls and 16 seconds of waiting.
                if (TryAgain(userTo.fault)) userTo = TryConnect(_client, userPwd, _vistaSite.Number, userSiteCode, userName, userDuz, userSsn, userContext, 1);

                if (TryAgain(userTo.fault)) userTo = TryConnect(_client, userPwd, _vistaSite.Number, userSiteCode, userName, userDuz, userSsn, userContext, 5);

                if (TryAgain(userTo.fault)) userTo = TryConnect(_client, userPwd, _vistaSite.Number, userSiteCode, userName, userDuz, userSsn, userContext, 10);

                return userTo;
            }
            catch
            {
                // Every exception in the block, including a failed client call, is replaced by
                // this message and the original exception is dropped.
                throw new Exception("Default config parameters are incorrect!");
            }
        }

        /// <summary>
        /// Retries only on these two exact fault messages. A null fault, or any other message,
        /// stops the retries.
        /// </summary>
        private static bool TryAgain(FaultTO fault)
        {
            if (fault == null)
                return false;

            if (fault.message.Equals("The remote procedure XUS INTRO MSG is not registered to the option XUS SIGNON."))
                return true;

            if (fault.message.Equals("Object synchronization method was called from an unsynchronized block of code."))
                return true;

            return false;
        }

        private static UserTO TryConnect(QuerySvcSoap _client, string userPwd, string number, string userSiteCode, string userName, string userDuz, string userSsn, string userContext, int seconds)
        {
            // Blocks the calling thread for the whole wait.
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
            return _client.visitSite(userPwd, number, userSiteCode, userName, userDuz, userSsn, userContext);
        }
    }
}
