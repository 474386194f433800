/*
 * Drives the site over HTTP the way a browser would, with one HttpClient whose cookie container
 * keeps the session across requests. Get and Submit both hand their response to Read, which stores
 * it as the current page. Row, Orders, Tag, Options and Fields all read that current Html with
 * regular expressions. PostBack and Click rebuild the form from the current page and post it,
 * which replaces the page, so a page must be loaded before any query or post.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// One browser session on the site: signs in, opens pages and posts them back with their own fields.
/// </summary>
public class PageClient
{
    /// <summary>
    /// Paths are appended with no separator, so they are written without a leading slash.
    /// </summary>
    public const string Site = "http://127.0.0.1:8080/";
    private readonly HttpClient oHttp = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    /// <summary>
    /// Last requested address; Submit resolves the form's action against it.
    /// </summary>
    private string strUrl;

    public string Html { get; private set; }
    public byte[] Bytes { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    public static async Task<PageClient> SignIn(string strUserId)
    {
        PageClient oClient = new PageClient();
        // The user id travels in the query string, and any cookie the response sets stays in oHttp
        // for later requests.
        await oClient.Get("MF/frmSystematicOrderBook.aspx?SignInAs=" + strUserId);
        return oClient;
    }

    public async Task Get(string strPath)
    {
        strUrl = Site + strPath;
        await Read(await oHttp.GetAsync(strUrl));
    }

    /// <summary>Posts the form back as __doPostBack(target, argument) does, with the fields changed.</summary>
    public Task PostBack(string strTarget, string strArgument, params (string Name, string Value)[] arrFields)
    {
        // Fields drops every __EVENT input except __EVENTVALIDATION, so these two are sent only
        // once.
        return Submit(Fields(arrFields).Append(("__EVENTTARGET", strTarget)).Append(("__EVENTARGUMENT", strArgument)));
    }

    /// <summary>Clicks a submit button (or an image button) with the fields changed.</summary>
    public Task Click(string strButton, params (string Name, string Value)[] arrFields)
    {
        var lstFields = Fields(arrFields);
        // An image button posts click coordinates as name.x and name.y instead of a value, here
        // fixed at 5,5.
        if (Regex.IsMatch(Html, "<input[^>]*type=\"image\"[^>]*name=\"" + Regex.Escape(strButton) + "\""))
            return Submit(lstFields.Append((strButton + ".x", "5")).Append((strButton + ".y", "5")));
        // When no such input exists, Tag returns "" and Attribute returns null for the value.
        return Submit(lstFields.Append((strButton, Attribute(Tag("input", strButton), "value"))));
    }

    /// <summary>The HTML of the order book row of a transaction, empty when it is not listed.</summary>
    public string Row(int intTransNo)
    {
        // The "$" after the number makes 12 match name="12$..." but not name="123$..."; the lazy
        // match stops at the row's first </tr>.
        Match m = Regex.Match(Html, "<tr name=\"" + intTransNo + "\\$.*?</tr>", RegexOptions.Singleline);
        return m.Success ? m.Value : "";
    }

    /// <summary>The transaction numbers listed in the order book, in order.</summary>
    public int[] Orders()
    {
        return Regex.Matches(Html, "<tr name=\"(\\d+)\\$").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    /// <summary>The first tag of that name with that id (or name), empty when none.</summary>
    public string Tag(string strTagName, string strId)
    {
        Match m = Regex.Match(Html, "<" + strTagName + "\\b[^>]*\\b(id|name)=\"" + Regex.Escape(strId) + "\"[^>]*>");
        return m.Success ? m.Value : "";
    }

    /// <summary>Value and text of each option of a select.</summary>
    public (string Value, string Text, bool Selected)[] Options(string strSelect)
    {
        Match m = Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(strSelect) + "\".*?</select>", RegexOptions.Singleline);
        // Attributes must appear in exactly this order to match; an unknown select leaves m.Value
        // empty and gives no options.
        return Regex.Matches(m.Value, "<option( selected=\"selected\")? value=\"([^\"]*)\">([^<]*)</option>")
            .Select(o => (WebUtility.HtmlDecode(o.Groups[2].Value), WebUtility.HtmlDecode(o.Groups[3].Value), o.Groups[1].Success)).ToArray();
    }

    public static string Attribute(string strTag, string strName)
    {
        // The leading whitespace keeps "type" from matching inside a longer attribute name such as
        // data-type.
        Match m = Regex.Match(strTag, "\\s" + strName + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    private List<(string, string)> Fields((string Name, string Value)[] arrChanged)
    {
        var lstFields = new List<(string, string)>();
        foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>"))
        {
            string strType = Attribute(m.Value, "type"), strName = Attribute(m.Value, "name");
            bool bChecked = m.Value.Contains("checked=\"checked\"");
            // Skips what a browser would not send: unnamed or disabled inputs, buttons, and
            // unchecked checkboxes or radios.
            if (strName == null || m.Value.Contains("disabled=\"disabled\"") || strType == "submit" || strType == "image"
                || strName.StartsWith("__EVENT") && strName != "__EVENTVALIDATION" || (strType == "checkbox" || strType == "radio") && !bChecked)
                continue;
            lstFields.Add((strName, Attribute(m.Value, "value") ?? (strType == "checkbox" ? "on" : "")));
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>"))
        {
            var arrOptions = Options(m.Groups[1].Value);
            if (arrOptions.Length > 0 && !m.Value.Contains("disabled=\"disabled\""))
                lstFields.Add((m.Groups[1].Value, (arrOptions.FirstOrDefault(o => o.Selected).Value ?? arrOptions[0].Value)));
        }
        foreach (var oField in arrChanged)
        {
            // A changed field replaces every entry of that name, and a null value leaves it out
            // entirely, for example ("chk", null) to uncheck a box.
            lstFields.RemoveAll(f => f.Item1 == oField.Name);
            if (oField.Value != null)
                lstFields.Add((oField.Name, oField.Value));
        }
        return lstFields;
    }

    private async Task Submit(IEnumerable<(string Name, string Value)> lstFields)
    {
        string strAction = Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action");
        // An action of "./frmX.aspx" against ".../MF/frmSystematicOrderBook.aspx?SignInAs=u" gives
        // ".../MF/frmX.aspx".
        strUrl = new Uri(new Uri(strUrl), strAction).ToString();
        var oContent = new FormUrlEncodedContent(lstFields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));
        await Read(await oHttp.PostAsync(strUrl, oContent));
    }

    private async Task Read(HttpResponseMessage oResponse)
    {
        Response = oResponse;
        // The raw bytes are kept beside the UTF-8 text so that responses which are not text can
        // still be checked.
        Bytes = await oResponse.Content.ReadAsByteArrayAsync();
        Html = System.Text.Encoding.UTF8.GetString(Bytes);
    }
}
