/*
 * Checks the order book's downloads: the Excel export, the print button and the SIP master file an
 * admin exports. ReadDbf parses that file back from the response bytes by the dBase III layout, so
 * the tests can compare field names, record order and field text.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Excel and print of the order book, and the SIP master file for the RTA.
/// </summary>
public class ExportTests : SiteTest
{
    /// <summary>Field names and records (each field's text) of a dBase III file.</summary>
    private static (string[] Fields, string[][] Records) ReadDbf(byte[] arrFile)
    {
        Assert.Equal(3, arrFile[0]);
        // The record count sits at offset 4, the header length at 8 and the record length at 10,
        // all little-endian.
        int intCount = BitConverter.ToInt32(arrFile, 4), intHeader = BitConverter.ToInt16(arrFile, 8), intRecord = BitConverter.ToInt16(arrFile, 10);
        // Descriptors are 32 bytes each from offset 32, so a 321-byte header yields (321 - 33) /
        // 32 = 9 fields; each field's width is the byte at offset 16 of its descriptor.
        var lstFields = Enumerable.Range(0, (intHeader - 33) / 32).Select(i => 32 + 32 * i)
            .Select(p => (Name: Encoding.ASCII.GetString(arrFile, p, 11).TrimEnd('\0'), Length: (int)arrFile[p + 16])).ToArray();
        Assert.Equal(intRecord, 1 + lstFields.Sum(f => f.Length));
        var arrRecords = Enumerable.Range(0, intCount).Select(r =>
        {
            // The + 1 skips each record's deletion flag.
            int intPos = intHeader + r * intRecord + 1;
            // Trimming removes the padding, so numbers and text compare without their fill.
            return lstFields.Select(f => { string s = Encoding.ASCII.GetString(arrFile, intPos, f.Length).Trim(); intPos += f.Length; return s; }).ToArray();
        }).ToArray();
        // The end-of-file byte must follow the last record directly.
        Assert.Equal(0x1A, arrFile[intHeader + intCount * intRecord]);
        return (lstFields.Select(f => f.Name).ToArray(), arrRecords);
    }

    /// <summary>
    /// Null when the response carries no attachment name, as when nothing was exported.
    /// </summary>
    private static string FileName(PageClient oPage) => oPage.Response.Content.Headers.ContentDisposition?.FileName?.Trim('"');

    [Fact]
    public async Task ExcelDownloadsTheWholeBookWithoutTheActionAndHiddenColumns()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");

        await oPage.Click("imgExcel");

        Assert.Equal("SysOrderBook_" + DateTime.Now.ToString("ddMMMyyyy") + ".xls", FileName(oPage));
        // Thirteen is both grid pages of CLIENT1's book, ten plus three, so the export is not
        // limited to the page on screen.
        Assert.Equal(13, oPage.Orders().Length);
        Assert.Contains(">Scheme Name</th>", oPage.Html);
        foreach (string strLeftOut in new[] { "type=\"checkbox\"", ">Action<", ">Client Id<", ">417<", "ClientStatus", "Modify", "<form" })
            Assert.DoesNotContain(strLeftOut, oPage.Html);
    }

    [Fact]
    public async Task PrintUsesTheBrowsersPrint()
    {
        PageClient oPage = await PageClient.SignIn("CLIENT1");

        Assert.StartsWith("window.print();", PageClient.Attribute(oPage.Tag("input", "imgPrint"), "onclick"));
    }

    [Fact]
    public async Task AdminExportsThePendingRtaWebSipsAsTheSipMasterFile()
    {
        PageClient oPage = await PageClient.SignIn("ADMIN1");

        await oPage.Click("btnExportSIP");

        Assert.Equal("SIPMaster.dbf", FileName(oPage));
        var oFile = ReadDbf(oPage.Bytes);
        Assert.Equal(new[] { "TRXN_NO", "CLIENT_ID", "SCH_CODE", "RTA_CODE", "AMOUNT", "FREQUENCY", "DUES", "START_DATE", "STATUS" }, oFile.Fields);
        // Records follow the book's descending transaction order. The last one, 1001, shows AMOUNT
        // with two decimals and START_DATE as yyyyMMdd.
        Assert.Equal(new[] { 3001, 2001, 1108, 1107, 1106, 1105, 1104, 1103, 1102, 1101, 1001 }, oFile.Records.Select(r => int.Parse(r[0])));
        Assert.Equal(new[] { "1001", "CLIENT1", "101", "H02", "5000.00", "M", "12", DateTime.Today.AddDays(10).ToString("yyyyMMdd"), "Pending" },
            oFile.Records.Last());
    }

    [Theory]
    [InlineData("1", "SIPMaster.dbf", 9, new[] { 3002, 2002, 1009, 1005 })]
    [InlineData("2", "SIP master status updation.dbf", 2, new[] { 3002, 2002, 1009, 1008, 1005 })]
    public async Task RegisteredSipsExportAllOrOnlyTheirStatus(string strExportType, string strFileName, int intFields, int[] arrOrders)
    {
        PageClient oPage = await PageClient.SignIn("ADMIN1");
        // The order type is switched to registered orders by its own postback before the export.
        await oPage.PostBack("ddlOrdType", "", ("ddlOrdType", "R"));

        await oPage.Click("btnExportSIP", ("dllExportSIP", strExportType));

        Assert.Equal(strFileName, FileName(oPage));
        var oFile = ReadDbf(oPage.Bytes);
        Assert.Equal(intFields, oFile.Fields.Length);
        Assert.Equal(arrOrders, oFile.Records.Select(r => int.Parse(r[0])));
        // Order 1008 appears only in the status export and is its one Stopped record; every other
        // record is Registered.
        Assert.All(oFile.Records, r => Assert.Equal(r[0] == "1008" ? "Stopped" : "Registered", r.Last()));
    }

    [Fact]
    public async Task NothingToExportSaysSoAndSendsNoFile()
    {
        PageClient oPage = await PageClient.SignIn("ADMIN1");

        await oPage.Click("btnExportSIP", ("ddlAMCName", "AXIS"));

        Assert.Null(FileName(oPage));
        Assert.Contains("alert('No records found for export.')", oPage.Html);
    }
}
