/*
 * Drives the order book's Cancel and Stop buttons as a browser would. Each test signs in, posts
 * the chosen orders in hdTransNoType as transaction number and type pairs such as
 * "1001$SIP|1002$SIP", and then checks the statuses and disabled controls of the rows the page
 * returns.
 */
using System;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Cancel and Stop of the orders chosen in the order book.
/// </summary>
public class ActionTests : SiteTest
{
    [Fact]
    public async Task CancelOfPendingOrdersCancelsThemHereOrAtTheExchange()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        // Orders 1001 and 1002 sit on the second grid page, after the ten newest orders on the
        // first.
        await oPage.PostBack("grdOrderBook", "Page$2");

        await oPage.Click("btnCancelInstallments", ("hdTransNoType", "1001$SIP|1002$SIP"));
        // The pager is posted again after the click so that the cancelled rows are in the returned
        // page.
        await oPage.PostBack("grdOrderBook", "Page$2");

        foreach (int intTransNo in new[] { 1001, 1002 })
        {
            Assert.Contains(">Cancelled</td>", oPage.Row(intTransNo));
            Assert.Contains("disabled=\"disabled\"", oPage.Row(intTransNo));
        }
    }

    [Fact]
    public async Task ExchangeRefusalLeavesTheOrderAsItWas()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");

        await oPage.Click("btnCancelInstallments", ("hdTransNoType", "1011$SIP"));

        // A refused cancellation keeps the order's earlier status text.
        Assert.Contains(">Accepted by exchange</td>", oPage.Row(1011));
    }

    [Fact]
    public async Task CancelOfARegisteredSipSkipsItsNextInstallment()
    {
        PageClient oPage = await RegisteredOrders("CLIENT1");
        Assert.Contains("<td class=\"txtRt\">10</td>", oPage.Row(1005));

        await oPage.Click("btnCancelInstallments", ("hdTransNoType", "1005$SIP"));

        // Cancelling a registered SIP lowers its remaining dues from 10 to 9 and moves its next
        // date a month on, while the SIP stays Registered.
        Assert.Contains("<td class=\"txtRt\">9</td>", oPage.Row(1005));
        Assert.Contains(">" + DateTime.Today.AddDays(5).AddMonths(1).ToString("dd-MMM-yyyy") + "</td>", oPage.Row(1005));
        Assert.Contains(">Registered</td>", oPage.Row(1005));
        // History$ takes the row's index within the grid, found from the order list.
        await oPage.PostBack("grdOrderBook", "History$" + Array.IndexOf(oPage.Orders(), 1005));
        Assert.Contains("<td>" + DateTime.Today.AddDays(5).ToString("dd-MMM-yyyy") + "</td><td>Skipped</td>", oPage.Html);
    }

    [Fact]
    public async Task StopStopsAnRtaSipAndSendsABseSipToTheExchange()
    {
        PageClient oPage = await RegisteredOrders("CLIENT1");

        await oPage.Click("btnStop", ("hdTransNoType", "1005$SIP|1006$SIP"));

        Assert.Contains(">Stopped</td>", oPage.Row(1005));
        // The stopped RTA SIP renders an empty cell before its Web channel cell, and its row
        // controls are disabled.
        Assert.Contains("<td class=\"txtLf\"></td><td class=\"txtCt\">Web</td>", oPage.Row(1005));
        Assert.Contains("disabled=\"disabled\"", oPage.Row(1005));
        Assert.Contains(">Cancelled</td>", oPage.Row(1006));
    }

    [Fact]
    public async Task ActionWithNoOrderSelectedChangesNothing()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        await oPage.PostBack("grdOrderBook", "Page$2");

        await oPage.Click("btnCancelInstallments", ("hdTransNoType", ""));
        await oPage.PostBack("grdOrderBook", "Page$2");

        Assert.Contains(">Pending</td>", oPage.Row(1001));
        // With no order chosen nothing changes, and the button still asks for the client-side
        // confirmation first.
        Assert.Contains("return ConfirmOrderAction(", oPage.Tag("input", "btnCancelInstallments"));
    }

    [Fact]
    public async Task AdminActsOnlyWithTheAclRights()
    {
        PageClient oPage = await RegisteredOrders("ADMIN2");
        // ADMIN2 is expected to hold neither right in mf_user_acl, so both buttons render
        // disabled; ADMIN1 may cancel for the client he searched.
        Assert.Contains("disabled=\"disabled\"", oPage.Tag("input", "btnCancelInstallments"));
        Assert.Contains("disabled=\"disabled\"", oPage.Tag("input", "btnStop"));

        oPage = await PageClient.SignIn("ADMIN1");
        await oPage.Click("btnSubmit", ("ClientIdSearchUC$ddlGroupId", "G1"), ("ClientIdSearchUC$txtClientId", "CLIENT1"));
        Assert.DoesNotContain("disabled=\"disabled\"", oPage.Tag("input", "btnCancelInstallments"));
        await oPage.Click("btnCancelInstallments", ("hdTransNoType", "1101$SIP"));
        Assert.Contains(">Cancelled</td>", oPage.Row(1101));
    }
}
