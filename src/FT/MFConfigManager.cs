using System.Configuration;

namespace FT
{
    public class MFConfigManager
    {
        /// <summary>
        /// "No" hides the SEBI colour code filter and column.
        /// </summary>
        public static string MF_SEBI_COLOR_CODE
        {
            get { return ConfigurationManager.AppSettings["MF_SEBI_COLOR_CODE"]; }
        }

        /// <summary>
        /// "ON" sends BSE orders' cancellations online to BSE StAR MF.
        /// </summary>
        public static string MF_BSE_STARMF_ONLINE_MODE
        {
            get { return ConfigurationManager.AppSettings["MF_BSE_STARMF_ONLINE_MODE"]; }
        }
    }
}
