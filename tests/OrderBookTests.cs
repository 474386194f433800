/*
 * Signs in as clients and admins and checks what the order book shows: the default pending list,
 * which columns are hidden for whom, the actions each row offers, how each filter narrows the list
 * and how the auto-postback lists rebind. Orders are read in grid order, newest transaction first,
 * ten to a page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Opening the order book, its columns and its filters.
/// </summary>
public class OrderBookTests : SiteTest
{
    /// <summary>
    /// Turns a day offset from today into the dd-MM-yyyy text the date boxes take; Day(-5) is five
    /// days ago.
    /// </summary>
    private static string Day(int intDays) => DateTime.Today.AddDays(intDays).ToString("dd-MM-yyyy");

    [Fact]
    public async Task ClientSeesHisPendingOrdersFormattedByTheScreenColumns()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");

        // A client's book opens on order type P, with ten pending orders on the first page.
        Assert.Equal("P", oPage.Options("ddlOrdType").Single(o => o.Selected).Value);
        Assert.Equal(new[] { 1108, 1107, 1106, 1105, 1104, 1103, 1102, 1101, 1011, 1004 }, oPage.Orders());
        Assert.Contains(">Scheme Name</th>", oPage.Html);
        // For a client the client id and account active columns are hidden by display:none, while
        // the transaction mode column stays.
        Assert.Matches("title=\"Client id\"[^>]*display:none", oPage.Html);
        Assert.Matches("title=\"Client account active\"[^>]*display:none", oPage.Html);
        Assert.DoesNotMatch("title=\"Transaction mode\"[^>]*display:none", oPage.Html);
        string strStp = oPage.Row(1004);
        Assert.Contains("<td title=\"HDFC Mutual Fund\" class=\"txtLf\">HDFC MF</td>", strStp);
        Assert.Contains(">STP</td><td class=\"txtCt\">Monthly</td>", strStp);
        Assert.Contains(">Growth</td><td class=\"txtCt\">Web</td>", strStp);
        // The STP row shows the AMC's short name with the full name as its title, and a background
        // colour taken from its colour code.
        Assert.Contains("background-color:#6FA8DC", strStp);
    }

    [Fact]
    public async Task RowActionsFollowTheStatusAndExchangeAndThePagerMoves()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        // Modify appears on 1101 and 1001 but not on 1011 or 1002, while 1004 and 1003 are
        // disabled outright; 1003 is also the Physical one.
        Assert.Contains(">Modify</a>", oPage.Row(1101));
        Assert.DoesNotContain("disabled", oPage.Row(1101));
        Assert.DoesNotContain(">Modify</a>", oPage.Row(1011));
        Assert.DoesNotContain("disabled", oPage.Row(1011));
        Assert.Contains("disabled=\"disabled\"", oPage.Row(1004));

        await oPage.PostBack("grdOrderBook", "Page$2");

        Assert.Equal(new[] { 1003, 1002, 1001 }, oPage.Orders());
        Assert.Contains(">Modify</a>", oPage.Row(1001));
        Assert.DoesNotContain(">Modify</a>", oPage.Row(1002));
        Assert.Contains("disabled=\"disabled\"", oPage.Row(1003));
        Assert.Contains("<td class=\"txtCt\">Physical</td>", oPage.Row(1003));
    }

    [Theory]
    [InlineData("ddlExchange=2", new[] { 1003 })]
    [InlineData("ddlAMCName=HDFC", new[] { 1004, 1001 })]
    [InlineData("txtSchemeName=liquid", new[] { 1004 })]
    [InlineData("ddlTransaction=STP", new[] { 1004 })]
    [InlineData("ddlTransMode=D", new[] { 1011, 1002 })]
    [InlineData("ddlOrdType=R;ddlStatus=6", new[] { 1008 })]
    [InlineData("rdDate=R;txtFromDate=-5;txtToDate=-3", new[] { 1003, 1002, 1001 })]
    [InlineData("rdDate=N;txtFromDate=10;txtToDate=12", new[] { 1002, 1001 })]
    [InlineData("ddlColorCodeAll=2", new[] { 1003 })]
    [InlineData("ddlAMCName=AXIS;ddlTransaction=SIP", new int[0])]
    public async Task SubmitNarrowsTheListToTheFilters(string strFilters, int[] arrExpected)
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");
        // Each filter is name=value; date boxes take a day offset, so txtFromDate=-5 becomes
        // Day(-5).
        var arrFields = strFilters.Split(';').Select(f => f.Split('='))
            .Select(f => (f[0], f[0].StartsWith("txt") && f[0].EndsWith("Date") ? Day(int.Parse(f[1])) : f[1])).ToArray();
        // Exchange and order type are posted back first because they rebind other lists, so that a
        // status such as 6 is chosen from the registered list.
        foreach (var oAutoPostBack in arrFields.Where(f => f.Item1 == "ddlExchange" || f.Item1 == "ddlOrdType"))
            await oPage.PostBack(oAutoPostBack.Item1, "", oAutoPostBack);

        await oPage.Click("btnSubmit", arrFields);

        Assert.Equal(arrExpected, oPage.Orders());
        if (arrExpected.Length == 0)
            Assert.Contains("No orders found.", oPage.Html);
    }

    [Fact]
    public async Task ExchangeAndOrderTypeRebindTheirListsAndClearResetsTheFilters()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");

        // Exchange 1 limits the AMC list to HDFC and SBI and the mode list to A and P; order type
        // R swaps the statuses for the registered ones.
        await oPage.PostBack("ddlExchange", "", ("ddlExchange", "1"));
        Assert.Equal(new[] { "0", "HDFC", "SBI" }, oPage.Options("ddlAMCName").Select(o => o.Value));
        Assert.Equal(new[] { "A", "P" }, oPage.Options("ddlTransMode").Select(o => o.Value));
        await oPage.PostBack("ddlOrdType", "", ("ddlOrdType", "R"));
        Assert.Equal(new[] { "All", "Registered", "Stopped", "Cancelled" }, oPage.Options("ddlStatus").Select(o => o.Text));
        Assert.Contains("*Cancel button is applicable only for RTA mode.", oPage.Html);

        // Clear is posted with changed filters. Each returns to its default: exchange 0, all four
        // modes, order type P with the pending statuses, colour 0, an empty scheme name, and date
        // range R starting today.
        await oPage.Click("btnClear", ("txtSchemeName", "Top"), ("ddlColorCodeAll", "3"), ("rdDate", "N"));

        Assert.Equal("0", oPage.Options("ddlExchange").Single(o => o.Selected).Value);
        Assert.Equal(4, oPage.Options("ddlTransMode").Length);
        Assert.Equal("P", oPage.Options("ddlOrdType").Single(o => o.Selected).Value);
        Assert.Equal("Pending", oPage.Options("ddlStatus")[1].Text);
        Assert.Equal("0", oPage.Options("ddlColorCodeAll").Single(o => o.Selected).Value);
        Assert.Null(PageClient.Attribute(oPage.Tag("input", "txtSchemeName"), "value"));
        Assert.Contains("value=\"R\" checked=\"checked\"", oPage.Html);
        Assert.Equal(Day(0), PageClient.Attribute(oPage.Tag("input", "txtFromDate"), "value"));
    }

    [Fact]
    public async Task ClientWithoutExchangeAccessHasNoModeFilterNorExchangeColumns()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT2");

        // CLIENT2 sees only exchange 1, no mode filter and no exchange columns, and has the single
        // order 2001.
        Assert.Equal(new[] { "0", "1" }, oPage.Options("ddlExchange").Select(o => o.Value));
        Assert.Empty(oPage.Tag("span", "divMode"));
        Assert.Matches("title=\"Transaction mode\"[^>]*display:none", oPage.Html);
        Assert.Matches("title=\"Depository\"[^>]*display:none", oPage.Html);
        Assert.Equal(new[] { 2001 }, oPage.Orders());
    }

    [Fact]
    public async Task AdminSeesTheGroupsClientsOrTheClientHeSearches()
    {
        PageClient oPage = await PageClient.SignIn("ADMIN1");
        // Orders above 2000 belong to CLIENT2 and CLIENT3; client ids are shown joined to their
        // group, as CLIENT2-G1.
        Assert.Equal(new[] { 3001, 2001 }, oPage.Orders().Where(n => n > 2000));
        Assert.Contains("<td class=\"txtLf\">CLIENT2-G1</td>", oPage.Row(2001));

        // Group G2 holds only 3001, and G1 with CLIENT2 narrows the list to 2001. A client outside
        // the chosen group gets an alert and an empty grid.
        await oPage.Click("btnSubmit", ("ClientIdSearchUC$ddlGroupId", "G2"));
        Assert.Equal(new[] { 3001 }, oPage.Orders());

        await oPage.Click("btnSubmit", ("ClientIdSearchUC$ddlGroupId", "G1"), ("ClientIdSearchUC$txtClientId", "CLIENT2"));
        Assert.Equal(new[] { 2001 }, oPage.Orders());

        await oPage.Click("btnSubmit", ("ClientIdSearchUC$ddlGroupId", "G2"), ("ClientIdSearchUC$txtClientId", "CLIENT2"));
        Assert.Contains("alert('Client Id does not belong to the selected group.')", oPage.Html);
        Assert.Empty(oPage.Orders());
    }

    [Fact]
    public async Task InactiveClientCannotCancelNorActOnRows()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT3");

        // The inactive client's Cancel button and row controls render disabled, and no row offers
        // Modify.
        Assert.Contains("disabled=\"disabled\"", oPage.Tag("input", "btnCancelInstallments"));
        Assert.Contains("disabled=\"disabled\"", oPage.Row(3001));
        Assert.DoesNotContain(">Modify</a>", oPage.Html);
    }
}
