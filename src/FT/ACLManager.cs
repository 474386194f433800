using FT.Constant;
using FT.GenericBL;

namespace FT
{
    /// <summary>
    /// The signed-in user's rights on screen actions (mf_user_acl).
    /// </summary>
    public class ACLManager
    {
        public static bool IsACLAllowed(ACLSubScreens eSubScreen)
        {
            return SqlHelper.GetDataSet(ConfigManager.MFConString,
                "select 1 from mf_user_acl where sUserId = @p0 and nSubScreenId = @p1",
                SessionManager.GetLoggedinUser.UserId, (int)eSubScreen).Tables[0].Rows.Count > 0;
        }
    }
}
