using System;
using System.Net;
using System.Text;

namespace BrileVo.Common.BL
{
    /// <summary>
    /// Base of the engines: keeps the event-log source and the debug switches that
    /// FunctionActivity reads.
    /// </summary>
    public class BaseEngine
    {
        internal readonly string sEventLog;
        internal readonly bool bVerboseDebug;

        public BaseEngine(string sEventLog, bool bIgnoreCertificate, bool bVerboseDebug)
        {
            this.sEventLog = sEventLog;
            this.bVerboseDebug = bVerboseDebug;
            if (bIgnoreCertificate)
                ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };
        }

        /// <summary>
        /// The messages of the exception and of each inner exception, in order, one a line.
        /// </summary>
        protected string GetRecursiveException(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
                sb.Append(e.Message + "\n");
            return sb.ToString();
        }
    }
}
