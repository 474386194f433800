/*
 * Reads shared flags: whether the session user is an admin, and whether logged errors include
 * stack traces (setting exactly "true").
 */
using System.Configuration;

namespace FT
{
    public class GenericConfigManager
    {
        public static bool IsAdminUser
        {
            get { return SessionManager.GetLoggedinUser.IsAdmin; }
        }

        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"] == "true"; }
        }
    }
}
