using System.Collections.Specialized;
using System.Web;

namespace FT
{
    public class SessionManager
    {
        private const string LOGGEDIN_USER = "LoggedinUser";

        /// <summary>
        /// The user kept in the session by the sign-in; null before it.
        /// </summary>
        public static LoggedinUser GetLoggedinUser
        {
            get { return HttpContext.Current.Session[LOGGEDIN_USER] as LoggedinUser; }
            set { HttpContext.Current.Session[LOGGEDIN_USER] = value; }
        }

        /// <summary>
        /// Builds "name=value&amp;..." from the values, each URL-encoded.
        /// </summary>
        public static string GetQueryString(NameValueCollection oValues)
        {
            string[] arrPairs = new string[oValues.Count];
            for (int i = 0; i < oValues.Count; i++)
                arrPairs[i] = HttpUtility.UrlEncode(oValues.GetKey(i)) + "=" + HttpUtility.UrlEncode(oValues[i]);
            return string.Join("&", arrPairs);
        }
    }
}
