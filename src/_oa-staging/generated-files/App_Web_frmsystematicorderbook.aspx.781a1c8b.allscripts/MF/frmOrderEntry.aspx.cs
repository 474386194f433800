/*
 * Shows a systematic order passed in the query string and lets the user change its installment
 * amount. On the first load, the order's fields are read from the query string, HTML-encoded into
 * labels, and the amount box is prefilled from AMT. On submit, the amount is checked, then ACT
 * picks the continue or modify call on order TN and the outcome is shown. The query string is read
 * again on submit, so ACT and TN must still be present on the postback.
 */
using System;
using System.Globalization;
using FT;
using FT.GenericBL;
using FT.MutualFundBL;

/// <summary>
/// Order entry, as far as the order book hands it orders: ACT 2 modifies a pending order's installment amount,
/// ACT 6 continues a stopped or cancelled order.
/// </summary>
public partial class MF_frmOrderEntry : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                // Any ACT other than "6" counts as Modify, the same split the submit handler uses
                // to pick its call.
                lblAction.Text = Request.QueryString["ACT"] == "6" ? "Continue" : "Modify";
                lblTransNo.Text = Server.HtmlEncode(Request.QueryString["TN"]);
                lblClientId.Text = Server.HtmlEncode(GenericMethods.GetCombinedClientIdGroupId(Request.QueryString["UID"], Request.QueryString["GID"]));
                lblScheme.Text = Server.HtmlEncode(Request.QueryString["SC"] + " " + Request.QueryString["SN"]);
                lblTransType.Text = Server.HtmlEncode(MFCommonMethods.GetTransactionTypeText(Request.QueryString["TT"]));
                txtAmount.Text = Request.QueryString["AMT"];
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmOrderEntry.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            decimal decAmount;
            // Parsing uses the invariant culture, so "1,500.50" becomes 1500.50, while "0", "-5"
            // or "abc" show the message and nothing is sent.
            if (!decimal.TryParse(txtAmount.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decAmount) || decAmount <= 0)
            {
                lblMessage.Text = "Enter an installment amount greater than zero.";
                return;
            }
            // With no user in the session, GetLoggedinUser is null, so this line throws and the
            // catch below logs the error.
            string strConString = SessionManager.GetLoggedinUser.UserInfo.MFConString;
            string strTransNo = Request.QueryString["TN"];
            GenericResponse gResponse = Request.QueryString["ACT"] == "6"
                ? SystematicOrders.ContinueSystematicOrder(strConString, strTransNo, decAmount)
                : SystematicOrders.ModifySystematicOrder(strConString, strTransNo, decAmount);
            // The success wording follows the label set on first load, which comes from the same
            // ACT value as the call above; a false ResponseStatus is always shown as a state
            // problem.
            lblMessage.Text = "Order " + Server.HtmlEncode(strTransNo) + (gResponse.ResponseStatus
                ? (lblAction.Text == "Continue" ? " is pending again." : " is modified.")
                : " could not be changed: it is no longer in a state that allows it.");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmOrderEntry.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
}
