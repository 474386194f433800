using System.Configuration;
using System.Web.Hosting;

namespace FT
{
    public class AdminConfigManager
    {
        public static string GROUPID_TEXT
        {
            get { return ConfigurationManager.AppSettings["GROUPID_TEXT"]; }
        }

        /// <summary>
        /// Folder (with its trailing separator) under which exported files are written.
        /// </summary>
        public static string UPLOAD_LOG_PATH
        {
            get { return HostingEnvironment.MapPath(ConfigurationManager.AppSettings["UPLOAD_LOG_PATH"]) + "/"; }
        }
    }
}
