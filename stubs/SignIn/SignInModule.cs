// Stand-in for the product's sign-in, which is not part of this code. On a request with ?SignInAs=USERID it
// reads that user from mf_user_master and keeps him in the session as the LoggedinUser; a page request with
// no user in the session gets 401 and a line saying how to sign in.
using System;
using System.Data;
using System.Web;
using FT;
using FT.GenericBL;

namespace SignIn
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication oApplication)
        {
            oApplication.PostAcquireRequestState += OnPostAcquireRequestState;
        }

        public void Dispose()
        {
        }

        private void OnPostAcquireRequestState(object sender, EventArgs e)
        {
            HttpApplication oApplication = (HttpApplication)sender;
            HttpContext oContext = oApplication.Context;
            if (oContext.Session == null)
                return;
            string strUserId = oContext.Request.QueryString["SignInAs"];
            if (!string.IsNullOrEmpty(strUserId))
            {
                DataTable dtUser = SqlHelper.GetDataSet(ConfigManager.MFConString,
                    "select * from mf_user_master where sUserId = @p0", strUserId).Tables[0];
                if (dtUser.Rows.Count > 0)
                {
                    DataRow dr = dtUser.Rows[0];
                    LoggedinUser oUser = new LoggedinUser
                    {
                        UserId = dr["sUserId"].ToString(),
                        GroupId = dr["sGroupId"].ToString(),
                        UserUniqueId = dr["sUserUniqueId"].ToString(),
                        XPlazaGroupId = dr["sXPlazaGroupId"].ToString(),
                        UserMFExchangeId = dr["sMFExchangeId"].ToString(),
                        IsAdmin = (bool)dr["bIsAdmin"],
                        IsInactive = (bool)dr["bIsInactive"]
                    };
                    oUser.UserInfo.MFConString = ConfigManager.MFConString;
                    SessionManager.GetLoggedinUser = oUser;
                }
            }
            if (SessionManager.GetLoggedinUser == null && oContext.Request.Path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                oContext.Response.StatusCode = 401;
                oContext.Response.ContentType = "text/plain";
                oContext.Response.Write("Not signed in: open the page with ?SignInAs=<user id> (users of stubs/SignIn/users.sql).\n");
                oApplication.CompleteRequest();
            }
        }
    }
}
