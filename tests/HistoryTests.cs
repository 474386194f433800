/*
 * Opens an order's history through the grid's History$ postback and follows its links. Order entry
 * is reached by rebuilding the query string the page script would send, and the scheme details by
 * the popup's path. Changes saved in order entry are read back by signing in afresh and filtering
 * the book.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// An order's history, and the hand-offs to order entry and to the scheme's details.
/// </summary>
public class HistoryTests : SiteTest
{
    /// <summary>
    /// Uses the order's row index within the grid as the History$ argument.
    /// </summary>
    private static async Task<PageClient> History(int intTransNo)
    {
        PageClient oPage = await RegisteredOrders("CLIENT1");
        await oPage.PostBack("grdOrderBook", "History$" + Array.IndexOf(oPage.Orders(), intTransNo));
        return oPage;
    }

    /// <summary>Opens order entry as the page script's PopulateScripInOE does with the arguments of the onclick.</summary>
    private static async Task OpenOrderEntry(PageClient oPage, string strOnClick)
    {
        // Each single-quoted argument of the onclick is taken in order and URL-escaped for the
        // query string.
        string[] arrArgs = Regex.Matches(strOnClick, "'([^']*)'").Select(m => Uri.EscapeDataString(m.Groups[1].Value)).ToArray();
        // Arguments 9 to 11 are not passed on.
        await oPage.Get($"MF/frmOrderEntry.aspx?SRC={arrArgs[0]}&UID={arrArgs[1]}&GID={arrArgs[2]}&SC={arrArgs[3]}&SN={arrArgs[4]}" +
            $"&AMC={arrArgs[5]}&TT={arrArgs[6]}&EC={arrArgs[7]}&ACT={arrArgs[8]}&AMT={arrArgs[12]}&TN={arrArgs[13]}");
    }

    [Fact]
    public async Task HistoryOfASipShowsItsRegistrationAndInstallmentsAndBackReturns()
    {
        PageClient oPage = await History(1005);

        Assert.Contains("id=\"lblInstAmt\">5000.00<", oPage.Html);
        Assert.Contains("id=\"lblFreqVal\">Monthly<", oPage.Html);
        Assert.Contains("id=\"lblRemainDueVal\">10<", oPage.Html);
        Assert.Contains("id=\"lblNxtTransDateVal\">" + DateTime.Today.AddDays(5).ToString("dd-MMM-yyyy") + "<", oPage.Html);
        Assert.Contains("<td>1135.5600</td><td>5000.00</td>", oPage.Html);
        Assert.Contains("<td>8.9043</td><td>1123.0529</td><td>10000.00</td>", oPage.Html);
        // While the history is shown the order grid renders no rows; Back brings the book back
        // with 1005 in it.
        Assert.Empty(oPage.Orders());

        await oPage.Click("btnBack");
        Assert.Contains(1005, oPage.Orders());
    }

    [Fact]
    public async Task HistoryOfAnStpShowsBothSchemesAndBothLegs()
    {
        PageClient oPage = await History(1007);

        Assert.Contains("id=\"lblSchemeNameVal\">HDFC Liquid Fund - Growth<", oPage.Html);
        Assert.Contains("id=\"lblInSchemeNameVal\">HDFC Balanced Advantage Fund - Growth<", oPage.Html);
        // Cutting the page at the target grid's id splits it in two: Transfer In rows are counted
        // after that point and Transfer Out rows before it.
        string strTarget = oPage.Html.Substring(oPage.Html.IndexOf("id=\"grdTargetSysDetails\""));
        Assert.Equal(2, Regex.Matches(strTarget, "<td>Transfer In</td>").Count);
        Assert.Equal(2, Regex.Matches(oPage.Html.Substring(0, oPage.Html.IndexOf("id=\"grdTargetSysDetails\"")), "<td>Transfer Out</td>").Count);
    }

    [Fact]
    public async Task InstallmentsPageThroughTheirGrid()
    {
        PageClient oPage = await History(1009);
        // Order 1009 has twelve allotted installments, ten on the first grid page and two on the
        // second, which holds the one dated seven days ago.
        Assert.Equal(10, Regex.Matches(oPage.Html, "<td>Allotted</td>").Count);

        await oPage.PostBack("grdSysDetails", "Page$2");

        Assert.Equal(2, Regex.Matches(oPage.Html, "<td>Allotted</td>").Count);
        Assert.Contains("<td>" + DateTime.Today.AddDays(-7).ToString("dd-MMM-yyyy") + "</td>", oPage.Html);
    }

    [Fact]
    public async Task ContinueOfAStoppedSipPutsItBackToPending()
    {
        PageClient oPage = await History(1008);
        string strOnClick = PageClient.Attribute(oPage.Tag("input", "btnContinueOrder"), "onclick");
        await OpenOrderEntry(oPage, strOnClick);
        Assert.Contains("id=\"lblTransNo\">1008<", oPage.Html);

        // The Continue hand-off carries the transaction number, so submitting saves against order
        // 1008.
        await oPage.Click("btnSubmit", ("txtAmount", "1200"));
        Assert.Contains("Order 1008 is pending again.", oPage.Html);

        // A new sign-in reloads the book, so the amount is read from the saved order rather than
        // from the form.
        oPage = await PageClient.SignIn("CLIENT1");
        await oPage.Click("btnSubmit", ("ddlStatus", "1"), ("txtSchemeName", "SBI"));
        Assert.Contains(">1200.00</td>", oPage.Row(1008));
    }

    [Fact]
    public async Task ModifyOfAPendingSipChangesItsAmountAndRefusesAnEmptyOne()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        // Filtering by HDFC puts 1001 on the first page, next to 1004.
        await oPage.Click("btnSubmit", ("ddlAMCName", "HDFC"));
        // The onclick is HTML-decoded because its quotes are encoded in the attribute.
        await OpenOrderEntry(oPage, WebUtility.HtmlDecode(Regex.Match(oPage.Row(1001), "onclick=\"([^\"]*PopulateScripInOE[^\"]*)\"").Groups[1].Value));

        await oPage.Click("btnSubmit", ("txtAmount", ""));
        Assert.Contains("Enter an installment amount greater than zero.", oPage.Html);
        await oPage.Click("btnSubmit", ("txtAmount", "6500"));
        Assert.Contains("Order 1001 is modified.", oPage.Html);

        oPage = await PageClient.SignIn("CLIENT1");
        await oPage.Click("btnSubmit", ("ddlAMCName", "HDFC"));
        Assert.Contains(">6500.00</td>", oPage.Row(1001));
    }

    [Fact]
    public async Task SchemeNameOpensTheSchemesDetails()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        // The link calls PopUpVS with a path one folder up; the part after ../ is the path given
        // to Get.
        string strUrl = Regex.Match(WebUtility.HtmlDecode(oPage.Row(1011)), "PopUpVS\\('\\.\\./([^']*)'").Groups[1].Value;

        await oPage.Get(strUrl);

        Assert.Contains("<td>Scheme Name</td><td>ICICI Prudential Bluechip Fund - Growth</td>", oPage.Html);
        Assert.Contains("<td>Colour Code</td><td>Brown - principal at high risk</td>", oPage.Html);
    }
}
