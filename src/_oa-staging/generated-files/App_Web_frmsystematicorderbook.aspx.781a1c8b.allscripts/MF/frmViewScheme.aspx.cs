/*
 * Shows the details of one scheme, chosen by the SC and EC query values.
 */
using System;
using FT;
using FT.GenericBL;
using FT.MutualFundBL;

/// <summary>
/// The scheme SC of exchange EC, from the scheme master.
/// </summary>
public partial class MF_frmViewScheme : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            int intSchemeCode, intExchangeCode;
            // A missing or non-numeric value leaves the code at 0, and 0 is still passed to the
            // lookup.
            int.TryParse(Request.QueryString["SC"], out intSchemeCode);
            int.TryParse(Request.QueryString["EC"], out intExchangeCode);
            GenericResponse gResponse = MFManager.GetSchemeDetails(SessionManager.GetLoggedinUser.UserInfo.MFConString, intSchemeCode, intExchangeCode);
            if (gResponse.ResponseStatus)
                dvScheme.DataSource = gResponse.ResponseDataset.Tables[0];
            // DataBind runs even when the lookup fails, in which case no data source has been set.
            dvScheme.DataBind();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewScheme.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
}
