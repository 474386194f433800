/*
 * Appends one timestamped line per error to the file named by the ERROR_LOG_PATH setting, creating
 * its folder first; the exception overload reduces the error to text and delegates.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace FT
{
    /// <summary>
    /// Appends errors to the log file named by ERROR_LOG_PATH.
    /// </summary>
    public class ErrorLog
    {
        public static void WriteLog(string strPageName, string strMethodName, bool bStackTrace, Exception ex)
        {
            // With bStackTrace, ex.ToString() gives the exception type, message and stack trace;
            // otherwise only the message is written.
            WriteLog(strPageName, strMethodName, bStackTrace ? ex.ToString() : ex.Message);
        }

        public static void WriteLog(string strPageName, string strMethodName, string strMessage)
        {
            string strFile = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ERROR_LOG_PATH"]);
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            File.AppendAllText(strFile, DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + strPageName + " "
                + strMethodName + ": " + strMessage + Environment.NewLine);
        }
    }
}
