using System.Configuration;

namespace FT
{
    /// <summary>
    /// The product's settings shared by every module (web.config).
    /// </summary>
    public class ConfigManager
    {
        public static string MFConString
        {
            get { return ConfigurationManager.ConnectionStrings["MFConString"].ConnectionString; }
        }

        public static string XPLAZA_STATUS
        {
            get { return ConfigurationManager.AppSettings["XPLAZA_STATUS"]; }
        }
    }
}
