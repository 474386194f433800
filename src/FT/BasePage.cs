using System;
using System.Web;
using System.Web.UI;

namespace FT
{
    /// <summary>
    /// Base of the product's pages.
    /// </summary>
    public class BasePage : Page
    {
        protected string IMAGESFolder
        {
            get { return "~/Images/"; }
        }

        protected bool IsInactiveUser
        {
            get { return SessionManager.GetLoggedinUser.IsInactive; }
        }

        /// <summary>
        /// Shows the message in an alert when the page loads.
        /// </summary>
        protected void ShowCustomizedErrorMessage(string strMessage, Page oPage, Type oType)
        {
            oPage.ClientScript.RegisterStartupScript(oType, "CustomizedErrorMessage",
                "alert('" + HttpUtility.JavaScriptStringEncode(strMessage) + "');", true);
        }
    }
}
