/*
 * Shows a systematic mutual-fund order book: filter controls feed
 * SystematicOrders.GetSystematicOrderBook, and the result is bound to a grid whose columns are
 * built at runtime from a column list and a table of per-column display settings. While rows bind,
 * AddHideColumns reads each row's values by column id, hides columns, adds row checkboxes and
 * Modify or scheme links, and stores "transno$type" on each row, which PerformActions later reads
 * from a hidden field to cancel or stop the selected orders. The History command switches to a
 * detail panel filled by BindSystematicDetails, with installment grids that total amounts and
 * units in their footers. The grid can also be exported as an HTML spreadsheet, or the matching
 * SIP orders can be written to a .dbf file and downloaded. Field state such as the allowed-column
 * dictionary, the captured header row and the footer totals is rebuilt on each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.IO;

using FT;
using FT.Constant;
using FT.GenericBL;
using FT.MutualFundBL;
using System.Collections.Specialized;
using System.Collections.Generic;

public partial class MF_frmSystematicOrderBook : BasePage
{
    #region Property declaration
    /// <summary>
    /// Header text used in place of the configured display name for the group id column.
    /// </summary>
    protected string strGroupIdText = AdminConfigManager.GROUPID_TEXT;
    /// <summary>
    /// These VAL_*_INDEX fields are static and are only written, during the data-row pass of
    /// AddHideColumns, with the cell position of the matching column.
    /// </summary>
    public static int VAL_CLIENTID_INDEX = -1;
    public static int VAL_GROUPID_INDEX = -1;
    public static int VAL_RTACODE_INDEX = -1;
    public static int VAL_SCHEMECODE_INDEX = -1;
    public static int VAL_EXCHANGECODE_INDEX = -1;
    public static int VAL_ACTION_INDEX = -1;
    /// <summary>
    /// Position of the hidden client status column (id 100001), recorded while data rows are
    /// formatted.
    /// </summary>
    private int VAL_CLIENT_STATUS_INDEX = -1;
    /// <summary>
    /// Cell position of the color-code description column, found while the header row binds and
    /// then used for each data row; stays -1 until a header cell with that id is found.
    /// </summary>
    private int iColorCodeDescIndex = -1;
    /// <summary>
    /// Display settings per column, keyed by column id text; GetAllowedColumnsDictionary fills it
    /// on each bind, and columns missing from it are hidden.
    /// </summary>
    private Dictionary<string, FT.MutualFundBL.MFManager.ColumnTemplate> dcAllowedColumns = new Dictionary<string, FT.MutualFundBL.MFManager.ColumnTemplate>();
    /// <summary>
    /// Uses the same dd-MM-yyyy pattern that btnClear_Click writes into the date boxes.
    /// </summary>
    protected string strCurrentDate = System.DateTime.Now.ToString("dd-MM-yyyy");
    /// <summary>
    /// Installment rows of the order shown in the detail panel; for STP they are split into source
    /// and target views.
    /// </summary>
    private DataTable dtSysOrderDetails = new DataTable();
    /// <summary>
    /// Header row captured while it binds; data rows map each cell position to a column id through
    /// this row's cell IDs, so it must be set before any data row is formatted.
    /// </summary>
    private System.Web.UI.WebControls.GridViewRow gvHeaderRow;
    /// <summary>
    /// Color-code master read from the cache when the page object is created; it feeds both the
    /// color filter list and the background color of matching grid cells.
    /// </summary>
    DataTable dtColorCode = CacheManager.GetMFMasterFromCache(MFMasterType.MFCOLORCODE, "MFCOLORCODE");
    #endregion
    #region Page Events
    /// <summary>
    /// Set only by imgExcel_Click before rebinding, so AddHideColumns removes cells with Visible =
    /// false instead of hiding them with CSS, and scheme names stay plain text in the export.
    /// </summary>
    private bool bExcelClick = false;
    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception during setup is logged and the page still renders.
        try
        {
            // Registered on every request, postbacks included, so the client-side height
            // adjustment runs after each round trip.
            ScriptManager.RegisterClientScriptBlock(Page, GetType(), "ResizeScreen", "setDivHeight()", true);
           
            // Initial setup runs only on the first GET; postbacks keep the control state restored
            // from view state.
            if (!Page.IsPostBack)
            {
                // btnSubmit_Click and grdSysDetails_PageIndexChanging read this flag: "1" hides
                // div3 and divFilter2 and "0" shows them, so "1" matches the hidden divs set
                // below.
                hdFilter.Value = "1";
                // Cleared so that PerformActions has no selected orders to act on until the client
                // fills it.
                hdTransNoType.Value = "";
                if (GenericConfigManager.IsAdminUser)
                {
                    divExportSIP.Visible = true;
                    this.ddlOrdType.Attributes.Add("onchange", "javascript:OnSysOrderBookStageChange();");
                    hdAdminUser.Value = "true";
                    divClientId.Visible = true;
                    ClientIdSearchUC.BindGroupId();

                    // Button permissions are applied only for admin users; for others the buttons
                    // keep their markup state, except the inactive-user check below.
                    SetACLRestrictions();
                }
                else
                    hdAdminUser.Value = "false";

                divFilter1.Style.Add("display", "block");
                divFilter2.Style.Add("display", "none");
                div3.Style.Add("display", "none");

                SetFocus();

                // The exchange list must be bound first because BindDropDownLists and
                // EnableDisableTransModeFields both read its selected value.
                BindExchangeList();
                BindDropDownLists(Convert.ToInt32(ddlExchange.SelectedValue));

                // Fills the status list for the current order type; the first bind below reads the
                // status selection as an integer, so this must come before it.
                this.GetOrderStatusList();
                this.EnableDisableTransModeFields();

                this.imgPrint.ImageUrl = IMAGESFolder + "print.gif";
                this.imgExcel.ImageUrl = IMAGESFolder + "excel.gif";

                divExcel.Style.Add("display", "none");
                // Using "return" in the client handler means the postback only happens when
                // ConfirmOrderAction returns true.
                this.btnCancelInstallments.Attributes.Add("onclick", "return ConfirmOrderAction('Are you sure you want to cancel next Installment.After cancel you wont be able to place it again?');");
                this.btnStop.Attributes.Add("onclick", "return ConfirmOrderAction('Are you sure you want to stop the transaction.After stop you wont be able to continue it again?');");

               

                // Any setting other than exactly "No", an empty one included, turns color-code
                // filtering and coloring on.
                if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
                {
                    this.divColorCodeAll.Visible = true;
                    // Must run before the first bind, which reads the color list's selection with
                    // Convert.ToInt32; an unbound list would give an empty value.
                    BindColorCode();
                }
                else
                {
                    this.divColorCodeAll.Visible = false;
                }
                // Only this first bind passes true, so the dynamic grid columns are created once;
                // every later rebind passes false.
                this.BindSystematicOrderBook(0, true);
                // Sets the footnote under the buttons to match the current order type.
                this.Stagemsg();
            }
            // Runs on postbacks too, so an inactive user can never cancel installments, whatever
            // SetACLRestrictions set.
            if (IsInactiveUser)
            {
                this.btnCancelInstallments.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Rebuilds the color filter list from the cached color-code table, with "All" at the top.
    /// </summary>
    private void BindColorCode()
    {
        ddlColorCodeAll.Items.Clear();
        // With an empty color table, the list holds only the "All" item.
        if (dtColorCode.Rows.Count > 0)
        {
            ddlColorCodeAll.DataSource = dtColorCode;
            ddlColorCodeAll.DataTextField = "sColorDisplay";
            ddlColorCodeAll.DataValueField = "nColorCodeId";
            ddlColorCodeAll.DataBind();
        }
        
        // "All" has value "0", which BindSystematicOrderBook parses into colorCodeId 0.
        ddlColorCodeAll.Items.Insert(0, new ListItem() { Value = "0", Text = "All" });
    }

    #endregion
    /// <summary>
    /// Fetches the order book for the current filters and binds it; intpageindex selects the grid
    /// page, and bCreateGrid adds the runtime columns. The column settings dictionary is filled
    /// before DataBind, because the RowDataBound handler depends on it.
    /// </summary>
    private void BindSystematicOrderBook(int intpageindex, bool bCreateGrid)
    {
        // The grid stays hidden unless a data set with its tables comes back, so a validation
        // failure or empty response leaves no stale rows on screen.
        grdOrderBook.Visible = false;
        grdOrderBook.PageIndex = intpageindex;
        lblMessage.Text = "";
        string struserid = string.Empty;
        string strgroupid = string.Empty;
        string strxusergroupid = string.Empty;
        bool blnMainBrokerAccount = false;
        int colorCodeId = 0;
        // Admins either view the main account (empty client id) or a specific client that must
        // pass validation; other users always see their own orders.
        if (GenericConfigManager.IsAdminUser)
        {
            if (ClientIdSearchUC.ClientId.Trim().Length == 0)
            {
                blnMainBrokerAccount = true;
                struserid = SessionManager.GetLoggedinUser.UserId;
                strgroupid = SessionManager.GetLoggedinUser.GroupId;
            }
            else
            {
                struserid = ClientIdSearchUC.ClientId.Trim();
                strgroupid = ClientIdSearchUC.GroupId.Trim();
                // An invalid client and group pair shows message WA287 and returns before any
                // query, leaving the grid hidden.
                if (!ClientIdSearchUC.ValidateClientId(struserid, strgroupid))
                {
                    ShowCustomizedErrorMessage(MsgManager.GetMsgCodeValue("WA287"), Page, GetType());
                    return;
                }
                strgroupid = ClientIdSearchUC.GroupId.Trim();
            }
            // For admins the cross-user group id always comes from the search control, even when
            // its client id is empty.
            strxusergroupid = ClientIdSearchUC.GroupId.Trim();
        }
        else
        {
            struserid = SessionManager.GetLoggedinUser.UserId;
            strgroupid = SessionManager.GetLoggedinUser.GroupId;
            strxusergroupid = strgroupid;
        }

        string strconstring = SessionManager.GetLoggedinUser.UserInfo.MFConString;
        // The date boxes hold dd-MM-yyyy text; ConvertToNormalDate turns it into the form the
        // query expects.
        string strfromdate = MFCommonMethods.ConvertToNormalDate(txtFromDate.Text);
        string strtodate = MFCommonMethods.ConvertToNormalDate(txtToDate.Text);
        // When coloring is off, colorCodeId stays 0, the same value as the "All" item.
        if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
            colorCodeId = Convert.ToInt32(ddlColorCodeAll.SelectedValue);

        // Argument order: connection, user, group, cross-user group, main-account flag, exchange,
        // AMC, scheme name, transaction type, transaction mode, order type, status, date option,
        // from date, to date, color code. btnExportSIP_Click reuses these positions with fixed
        // values.
        GenericResponse gResponse = SystematicOrders.GetSystematicOrderBook(
            strconstring, struserid, strgroupid, strxusergroupid, blnMainBrokerAccount,
            Convert.ToInt32(ddlExchange.SelectedValue),
            ddlAMCName.SelectedValue, txtSchemeName.Text.Trim(), ddlTransaction.SelectedValue,
            ddlTransMode.SelectedValue, ddlOrdType.SelectedValue, Convert.ToInt32(ddlStatus.SelectedValue),
            rdDate.SelectedValue, strfromdate, strtodate, colorCodeId);


        DataSet dsOrderDetails = gResponse.ResponseDataset;

        //If there are tables available then only proceed
        if ((dsOrderDetails != null) && (dsOrderDetails.Tables.Count > 1))
        {
            DataTable dtColumnsTable = dsOrderDetails.Tables[2];
            // Must run before DataBind: AddHideColumns and CreateGrid read widths, CSS classes and
            // display names from dcAllowedColumns.
            GetAllowedColumnsDictionary(dtColumnsTable);

            if (bCreateGrid)
            {
                CreateGrid(dsOrderDetails.Tables[1]);
            }

            DataTable dtOrderBook = dsOrderDetails.Tables[0];
            // With at least one row, the export and print images, the action buttons and the order
            // book panel are shown; with zero rows these controls keep whatever state they had
            // before.
            if (dtOrderBook.Rows.Count > 0)
            {
                this.imgExcel.Visible = true;
                this.imgPrint.Visible = true;
                divFilter.Style.Add("display", "none");
                divExcel.Style.Add("display", "block");
                this.btnCancelInstallments.Visible = true;
                this.btnStop.Visible = true;
                this.pnlSysDetails.Visible = false;
                this.pnlSysOB.Visible = true;
                // Order type "P" never offers Stop; only Cancel stays visible.
                if (ddlOrdType.SelectedValue == "P")
                {
                    btnStop.Visible = false;
                }
            }

            grdOrderBook.Visible = true;
            grdOrderBook.DataSource = dtOrderBook;
        }
        // Runs even when no data set came back, so the grid is rebound with whatever data source
        // it already has.
        grdOrderBook.DataBind();

    }

    /// <summary>
    /// Rebinds from the database for the requested page; false keeps the columns created on the
    /// first load.
    /// </summary>
    protected void grdOrderBook_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
           
            this.BindSystematicOrderBook(e.NewPageIndex, false);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "grdOrderBook_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #region Order Book Grid Formatting
    /// <summary>
    /// Handles the RowDataBound event of the grdOrderBook control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewRowEventArgs"/> instance containing the event data.</param>
    protected void grdOrderBook_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Header cells carry their column id as text (set in CreateGrid); AddHideColumns
            // copies that id into the cell ID before it replaces the text with the display name.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                gvHeaderRow = e.Row;
                // Must run before the loop below, which looks for the color column by the cell IDs
                // this call assigns.
                this.AddHideColumns(gvHeaderRow, true);

                // The loop starts at 1, so the first header cell is neither checked for the color
                // column nor localized.
                for (int i = 1; i < e.Row.Cells.Count; i++)
                {
                    if (e.Row.Cells[i].ID == Convert.ToString((int)ColIds.color_code_desc))
                    {
                        iColorCodeDescIndex = i;
                        if (MFConfigManager.MF_SEBI_COLOR_CODE == "No")
                            e.Row.Cells[i].Visible = false;
                        else
                            e.Row.Cells[i].Visible = true;
                        
                    }

                    // Localizes the display name that AddHideColumns just set.
                    e.Row.Cells[i].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridViewRow grwDataRow = e.Row;
                this.AddHideColumns(grwDataRow, false);
                // Uses the index found in the header pass; when coloring is on, each cell whose
                // text matches a color description (case-insensitive) gets that color's hex
                // background and black text.
                if (MFConfigManager.MF_SEBI_COLOR_CODE == "No" && iColorCodeDescIndex != -1)
                    e.Row.Cells[iColorCodeDescIndex].Visible = false;
                else if(MFConfigManager.MF_SEBI_COLOR_CODE != "No" && e.Row.Cells[iColorCodeDescIndex] != null && dtColorCode.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtColorCode.Rows)
                    {
                        if (e.Row.Cells[iColorCodeDescIndex].Text.ToUpper() == dr["sColorDescription"].ToString().ToUpper())
                        {
                            e.Row.Cells[iColorCodeDescIndex].BackColor = ColorTranslator.FromHtml(dr["sColorHexCode"].ToString());
                            e.Row.Cells[iColorCodeDescIndex].ForeColor = System.Drawing.Color.Black;
                           
                            // The first matching color wins; later rows in the color table are not
                            // checked.
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "grdOrderBook_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

    /// <summary>
    /// Handles the Click event of the imgExcel control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.ImageClickEventArgs"/> instance containing the event data.</param>
    protected void imgExcel_Click(object sender, ImageClickEventArgs e)
    {
        try
        {

            // The flag must be set before rebinding so AddHideColumns builds export-style rows.
            bExcelClick = true;
            // Paging is turned off so the rebind and render include all rows, not just the current
            // page; it is turned back on after rendering.
            grdOrderBook.AllowPaging = false;
            this.BindSystematicOrderBook(0, false);

            // File name is "SysOrderBook_" plus the current date in ddMMMyyyy form with an .xls
            // extension; the content is HTML that spreadsheet programs open.
            string strFileName = "SysOrderBook" + "_" + System.DateTime.Now.ToString("ddMMMyyyy") + ".xls";
            // mso-number-format:\@ marks cells with these CSS classes as text in Excel, so values
            // such as scheme codes and folio numbers keep leading zeros and are not turned into
            // numbers.
            string strStyleSheet = "<style> .txtLf { mso-number-format:\\@; } .txtRt { mso-number-format:\\@; } .txtCt { mso-number-format:\\@; } </style>";
            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment; filename=" + strFileName);
            Response.ContentType = "application/excel";
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // Rendering a grid outside the page's form needs the empty VerifyRenderingInServerForm
            // override below; otherwise ASP.NET throws at this call.
            grdOrderBook.RenderControl(htw);
            Response.Write(strStyleSheet);
            Response.Write(sw.ToString());
            grdOrderBook.AllowPaging = true;


            // Mono at times resumes after the catch below instead of ending the request: send the file now and nothing after it.
            Response.Flush();
            Response.SuppressContent = true;
            Response.End();

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "imgExcel_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Applies the current filters from page 0 of the grid, then restores the div visibility that
    /// hdFilter records.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            this.BindSystematicOrderBook(0, false);
            // Any value other than "1" or "0" leaves both divs as they are.
            if (hdFilter.Value == "1")
            {
                div3.Style.Add("display", "none");
                divFilter2.Style.Add("display", "none");
            }
            else if (hdFilter.Value == "0")
            {
                div3.Style.Add("display", "");
                divFilter2.Style.Add("display", "");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Resets every filter to its default without querying; the grid stays hidden until the next
    /// submit.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        this.grdOrderBook.Visible = false;
        this.ddlExchange.SelectedIndex = 0;
        // The AMC list and the transaction-mode list depend on the exchange, so both are rebuilt
        // after the exchange is reset to "All".
        BindDropDownLists(Convert.ToInt32(ddlExchange.SelectedValue));
        this.EnableDisableTransModeFields();
        this.lblMessage.Text = string.Empty;
        this.ddlTransaction.SelectedIndex = 0;
        this.ddlTransMode.SelectedIndex = 0;
        this.txtSchemeName.Text = string.Empty;

        this.ClientIdSearchUC.ClearFields();

        // Order type goes back to "P", and the status list is reloaded because its items depend on
        // the order type.
        this.ddlOrdType.SelectedValue = "P";
        this.GetOrderStatusList();
        div3.Style.Add("display", "none");
        divFilter2.Style.Add("display", "none");

        this.rdDate.SelectedValue = "R";

        // Both dates are reset to today in dd-MM-yyyy form.
        this.txtFromDate.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
        this.txtToDate.Text = System.DateTime.Now.ToString("dd-MM-yyyy");

        // The color list exists in bound form only when coloring is on, so it is reset only then.
        if (MFConfigManager.MF_SEBI_COLOR_CODE != "No")
            this.ddlColorCodeAll.SelectedIndex = 0;

    }

    /// <summary>
    /// Left empty so that imgExcel_Click can render the grid by itself; the base method throws when
    /// a server control renders outside a form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    { }
    /// <summary>
    /// A new exchange changes both the AMC choices and the allowed transaction modes.
    /// </summary>
    protected void ddlExchange_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            this.BindDropDownLists(Convert.ToInt32(this.ddlExchange.SelectedValue));
            this.EnableDisableTransModeFields();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmOrderBook.aspx", "ddlExchange_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Binds the exchange list allowed for the user, with "All" (value "0") at the top, and records
    /// in hdExchangeAllowed whether exchange mode columns should be hidden.
    /// </summary>
    private void BindExchangeList()
    {
        DataTable dtExchangeList = new DataTable();
        string sUserExchange = string.Empty;
        if (GenericConfigManager.IsAdminUser)
        {                        
            // Admins pass an empty user exchange; the admin flag is also passed, so
            // GetAllowedExchange decides what admins may see.
            dtExchangeList = FT.MutualFundBL.MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(MFMasterType.MFExchangeMaster, "MFExchangeMaster"), sUserExchange, GenericConfigManager.IsAdminUser);
            this.hdExchangeAllowed.Value = "0";
        }
        else
        {
            sUserExchange = SessionManager.GetLoggedinUser.UserMFExchangeId;
            dtExchangeList = FT.MutualFundBL.MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(MFMasterType.MFExchangeMaster, "MFExchangeMaster"), sUserExchange, GenericConfigManager.IsAdminUser);
            // A copy of the table is passed so the check cannot change the rows bound to the list
            // below.
            if (!FT.MutualFundBL.MFManager.IsExchangeModeAllowed(dtExchangeList.Copy()))
            {
                divMode.Visible = false;
                // "1" tells AddHideColumns to hide the digital-type and transaction-mode columns
                // for this non-admin user.
                this.hdExchangeAllowed.Value = "1";
            }
            else
            {
                divMode.Visible = true;
                this.hdExchangeAllowed.Value = "0";
            }
        }
        this.ddlExchange.DataSource = dtExchangeList;
        this.ddlExchange.DataTextField = "sExchangeName";
        this.ddlExchange.DataValueField = "nExchangeCode";
        this.ddlExchange.DataBind();
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "All";
        ddlExchange.Items.Insert(0, li);
    }

    /// <summary>
    /// Admins start at the group id box of the client search; other users start at the order type
    /// list.
    /// </summary>
    private void SetFocus()
    {
        if (!GenericConfigManager.IsAdminUser)
            ddlOrdType.Focus();
        else
            ClientIdSearchUC.GroupIdControl.Focus();
    }
    /// <summary>
    /// Fills the status filter with the statuses cached for the current order type, plus "All"
    /// (value "0"), which is selected.
    /// </summary>
    private void GetOrderStatusList()
    {
        System.Data.DataTable dt = FT.MutualFundBL.MFManager.GetOrderStatusList(CacheManager.GetMFMasterFromCache(MFMasterType.MFOrderStatusMaster, "MFOrderStatusMaster"), ddlOrdType.SelectedValue);

        // With no statuses for the order type, only "All" remains.
        if ((dt != null) && (dt.Rows.Count > 0))
        {
            this.ddlStatus.DataSource = dt;
            this.ddlStatus.DataTextField = "sErrorDescription";
            // BindSystematicOrderBook passes this value through Convert.ToInt32, so the status
            // codes must be numeric text.
            this.ddlStatus.DataValueField = "sErrorCode";
            this.ddlStatus.DataBind();
        }
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "All";
        
        ddlStatus.Items.Insert(0, li);
        ddlStatus.SelectedIndex = 0;
    }
    /// <summary>
    /// Rebinds the AMC filter for the given exchange code; 0 is the "All" exchange.
    /// </summary>
    private void BindDropDownLists(int intSelExchange)
    {
        GenericResponse gr = FT.MutualFundBL.MFManager.GetMastersList(SessionManager.GetLoggedinUser.UserInfo.MFConString, SessionManager.GetLoggedinUser.XPlazaGroupId, intSelExchange);
        System.Data.DataTable dtAMCMaster = null;
        // On failure the first response message is logged and a null source is bound, which leaves
        // only the "All" item.
        if (gr.ResponseStatus)
        {
            dtAMCMaster = gr.ResponseDataset.Tables[0];
        }
        else
        {
            ErrorLog.WriteLog("frmOrderBook.aspx", "BindDropDownLists", gr.Messages[0].ToString());
        }
        this.ddlAMCName.DataSource = dtAMCMaster;
        this.ddlAMCName.DataTextField = "sAMCName";
        this.ddlAMCName.DataValueField = "sAMCCode";
        this.ddlAMCName.DataBind();
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "All";
        // "All" has value "0", which is passed as the AMC filter unchanged.
        ddlAMCName.Items.Insert(0,li);
    }

    /// <summary>
    /// Enables Cancel and Stop separately according to the user's sub-screen permissions.
    /// </summary>
    private void SetACLRestrictions()
    {
        bool bSysDel = ACLManager.IsACLAllowed(ACLSubScreens.MF_SIK_SYSTEMATIC_ORDER_BOOK_DELETE);
        bool bSysStop = ACLManager.IsACLAllowed(ACLSubScreens.MF_SIK_SYSTEMATIC_ORDER_BOOK_STOP);

        this.btnCancelInstallments.Enabled = bSysDel;
        this.btnStop.Enabled = bSysStop;
    }

    /// <summary>
    /// After acting on the selected orders, the book is reloaded from page 0 so changed statuses
    /// show.
    /// </summary>
    protected void btnCancelInstallments_Click(object sender, EventArgs e)
    {
        this.PerformActions("Cancel");
        this.BindSystematicOrderBook(0, false);
    }

    protected void btnStop_Click(object sender, EventArgs e)
    {
        this.PerformActions("Stop");
        this.BindSystematicOrderBook(0, false);
    }

    /// <summary>
    /// Queries the SIP orders that match the current date range, AMC and color filters, writes them
    /// to a .dbf file in a new timestamped folder and sends that file as a download.
    /// </summary>
    protected void btnExportSIP_Click(object sender, EventArgs e)
    {
        lblMessage.Text = "";
        string struserid = string.Empty;
        string strgroupid = string.Empty;
        string strxusergroupid = string.Empty;
        bool blnMainBrokerAccount = false;

        // The admin path mirrors BindSystematicOrderBook but reports an invalid client through
        // lblMessage instead of a popup.
        if (GenericConfigManager.IsAdminUser)
        {
            if (ClientIdSearchUC.ClientId.Trim().Length == 0)
            {
                blnMainBrokerAccount = true;
                struserid = SessionManager.GetLoggedinUser.UserId;
                strgroupid = SessionManager.GetLoggedinUser.GroupId;
            }
            else
            {
                struserid = ClientIdSearchUC.ClientId.Trim();
                strgroupid = ClientIdSearchUC.GroupId.Trim();
                if (!ClientIdSearchUC.ValidateClientId(struserid, strgroupid))
                {
                    lblMessage.Text = MsgManager.GetMsgCodeValue("WA287");
                    return;
                }
                strgroupid = ClientIdSearchUC.GroupId.Trim();
            }
            strxusergroupid = ClientIdSearchUC.GroupId.Trim();
        }

        string strconstring = SessionManager.GetLoggedinUser.UserInfo.MFConString;
        // These fixed values go into the same positions BindSystematicOrderBook fills from the
        // filters: exchange 1, the AMC selection, no scheme name, transaction type "SIP", "P" in
        // the mode slot, the order type, intflag in the status slot, and "R" in the date-option
        // slot.
        int intexchangecode = 1;
        string strISIN = ddlAMCName.SelectedValue;
        string strschemecode = "";
        string strTransType = "SIP";
        string strrtastageallocated = "P";
        string strordertype = ddlOrdType.SelectedValue;
        int intflag = 1;
        string strfilename = string.Empty;
        MFConstants.SIPMasterExportType Export_Type;
        // For order type "R", the export list chooses between a full export (value "1", flag 7)
        // and a status-update export (flag 0); every other order type uses the full export with
        // flag 1.
        if (strordertype == "R")
        {
            if (dllExportSIP.SelectedValue == "1")
            {
                Export_Type = MFConstants.SIPMasterExportType.ALL;
                strfilename = "SIPMaster.dbf";
                intflag = 7;
            }
            else
            {
                Export_Type = MFConstants.SIPMasterExportType.ONLY_SIP_STATUS_UPDATION;
                strfilename = "SIP master status updation.dbf";
                intflag = 0;
            }           
        }
        else
        {
            Export_Type = MFConstants.SIPMasterExportType.ALL;
            strfilename = "SIPMaster.dbf";
            intflag = 1;
        }
        
        string strrtastatus = "R";
        string strfromdate = MFCommonMethods.ConvertToNormalDate(txtFromDate.Text);
        string strtodate = MFCommonMethods.ConvertToNormalDate(txtToDate.Text);
        int colorCodeId = 0;
        // Unlike BindSystematicOrderBook, an empty color selection is tolerated here and treated
        // as 0.
        if (MFConfigManager.MF_SEBI_COLOR_CODE != "No" && !string.IsNullOrEmpty(ddlColorCodeAll.SelectedValue))
            colorCodeId = Convert.ToInt32(ddlColorCodeAll.SelectedValue);

        GenericResponse gResponse = SystematicOrders.GetSystematicOrderBook(
            strconstring, struserid, strgroupid, strxusergroupid, blnMainBrokerAccount,
            intexchangecode,
            strISIN, strschemecode, strTransType,
            strrtastageallocated, strordertype, intflag,
            strrtastatus, strfromdate, strtodate, colorCodeId);

        if (gResponse.ResponseDataset != null)
        {
            // Zero rows shows a browser alert instead of producing a file.
            if (gResponse.ResponseDataset.Tables[0].Rows.Count > 0)
            {
                // Each export gets its own folder named ddMMMyyyy_HHmmss under the upload log
                // path, so two exports in the same second share a folder.
                string strrootpath = AdminConfigManager.UPLOAD_LOG_PATH + System.DateTime.Now.ToString("ddMMMyyyy") + "_" + System.DateTime.Now.ToString("HHmmss");
                if (!System.IO.Directory.Exists(strrootpath))
                {
                    System.IO.Directory.CreateDirectory(strrootpath);
                }

                // The file is always generated under this fixed name on disk; the user receives it
                // under strfilename from the Content-Disposition header.
                string strfilenameSent = "SIPMASTE.dbf";

                // Returns whether the .dbf file was written; when false, nothing is sent and the
                // page renders normally.
                bool bProceed = FT.MutualFundBL.RTAKarvy.GenerateSIPMasterFile(strfilenameSent, strrootpath, gResponse.ResponseDataset.Tables[0], Export_Type);
                if (bProceed)
                {
                    string rPath = strrootpath + "\\" + strfilenameSent;
                    try
                    {
                        Response.ContentType = "APPLICATION/OCTET-STREAM";
                        String Header = "Attachment; Filename=\"" + strfilename + "\"";
                        Response.AppendHeader("Content-Disposition", Header);
                        System.IO.FileInfo Dfile = new System.IO.FileInfo(rPath);
                        // Headers are flushed before the file body is written, and Response.End
                        // stops the rest of the page from being appended to the download.
                        Response.Flush();
                        Response.WriteFile(Dfile.FullName);
                        Response.End();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(typeof(MF_frmSystematicOrderBook), "KEY", "<SCRIPT language = 'JavaScript'>alert('No records found for export.')</SCRIPT>");
            }
        }
    }

    /// <summary>
    /// Applies "Cancel" or "Stop" to every order listed in hdTransNoType. Each exception is logged
    /// and ends the loop, so orders after a failing one are not processed.
    /// </summary>
    private void PerformActions(string strActionType)
    {
        try
        {
            // Only admins pass their unique id as the user id to CancelSystematicInstallment; for
            // others it stays empty.
            string struserid = string.Empty;
            if (GenericConfigManager.IsAdminUser)
                struserid = SessionManager.GetLoggedinUser.UserUniqueId;

            string sMobileUser = SessionManager.GetLoggedinUser.UserUniqueId;

            string[] strArrTransNoType = null;
            // The hidden field holds entries like "101$SIP|102$TO"; an empty or blank field leaves
            // the array null and the loop does nothing.
            if (hdTransNoType.Value.Trim() != string.Empty)
            {
                strArrTransNoType = hdTransNoType.Value.Trim().Split("|".ToCharArray());
            }

            for (int i = 0; strArrTransNoType != null && i < strArrTransNoType.Length; i++)
            {
                if (strArrTransNoType[i].Trim() != string.Empty)
                {
                    // Each entry is transaction number, then type; entries without a "$" are
                    // skipped.
                    string[] strArrTransNoTrType = strArrTransNoType[i].Split("$".ToCharArray());
                    if (strArrTransNoTrType.Length > 1)
                    {
                        string strtransno = strArrTransNoTrType[0];
                        string strtransType = strArrTransNoTrType[1];
                        // Transfer-in and transfer-out legs are handled as one STP order, so
                        // "102$TO" is looked up as transaction 102 of type STP.
                        if (strtransType == "TI" || strtransType == "TO")
                            strtransType = "STP";
                        // Details are loaded before the empty checks below; IsDetailsRetrieved and
                        // ExchangeCode come from this lookup.
                        TransactionDetails objTransactionDetails = new TransactionDetails(strtransno, strtransType, SessionManager.GetLoggedinUser.UserInfo.MFConString);

                        if (strtransno.Trim() != string.Empty && strtransType.Trim() != string.Empty)
                        {
                            // Cancel for order type "P": online cancel when the exchange code is 3
                            // and the online-mode setting is "ON", otherwise cancel or reject, and
                            // nothing when the details could not be loaded. For other order types
                            // only exchanges other than 3 cancel the next installment.
                            if (strActionType == "Cancel")
                            {
                                if (ddlOrdType.SelectedValue == "P")
                                {
                                    //Online Order / Modify / Cancel
                                    if (objTransactionDetails.IsDetailsRetrieved)
                                    {
                                        if (objTransactionDetails.ExchangeCode == 3 && MFConfigManager.MF_BSE_STARMF_ONLINE_MODE == "ON")
                                        {
                                            
                                            objTransactionDetails.CancelOnlineTransaction(3, sMobileUser, "", SessionManager.GetLoggedinUser.UserInfo.MFConString, ConfigManager.XPLAZA_STATUS, "", objTransactionDetails.BSEUCCMode);
                                        }
                                        else
                                        {                                            
                                            objTransactionDetails.CancelOrRejectTransaction(3, sMobileUser, "", SessionManager.GetLoggedinUser.UserInfo.MFConString, ConfigManager.XPLAZA_STATUS, "", 
                                                objTransactionDetails.BSEUCCMode,true);
                                        }
                                    }
                                }
                                else if (objTransactionDetails.ExchangeCode != 3)
                                {
                                    SystematicOrders.CancelSystematicInstallment(SessionManager.GetLoggedinUser.UserInfo.MFConString, strtransno, strtransType, struserid, sMobileUser);
                                }

                            }
                            else if (strActionType == "Stop")
                            {
                                // Stop uses the same online-cancel call for exchange 3 with online
                                // mode "ON"; every other case stops the installments by
                                // transaction number alone, without checking IsDetailsRetrieved.
                                if (objTransactionDetails.ExchangeCode == 3 && MFConfigManager.MF_BSE_STARMF_ONLINE_MODE == "ON")
                                {
                                    
                                    objTransactionDetails.CancelOnlineTransaction(3, sMobileUser, "", SessionManager.GetLoggedinUser.UserInfo.MFConString, ConfigManager.XPLAZA_STATUS, "", objTransactionDetails.BSEUCCMode);
                                }
                                else
                                {
                                    SystematicOrders.StopSystematicInstallment(SessionManager.GetLoggedinUser.UserInfo.MFConString, strtransno);
                                }
                            }
                        }
                    }
                }

            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "PerformActions", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Fills the detail panel for the order whose number and type were stored in the hidden fields
    /// by grdOrderBook_RowCommand, then binds its installment grids. It is called again on each
    /// detail-grid page change, so those fields must still hold the order.
    /// </summary>
    private void BindSystematicDetails()
    {
        string sBaseTransNo = hidBaseTransNo.Value;
        string sTransType = hidTransType.Value;

        // TI and TO are shown as one STP order, which also shows the source and target scheme
        // sections.
        if (sBaseTransNo != null && sTransType != null)
        {
            if (sTransType == "TI" || sTransType == "TO")
            {
                sTransType = "STP";
                divSourceSchemeDetails.Visible = true;
                divTargetSchemeDetails.Visible = true;
                divTgtSchDet.Visible = true;
            }
            if (sTransType == "TO")
            {
                lblSchemeName.Text = "Source Scheme Name:";
            }
            this.lblTransTypeVal.Text = sTransType;
            // Client id rows are shown only to admins.
            if (GenericConfigManager.IsAdminUser)
            {
                this.trOtherClientId.Visible = true;
                this.trClientId.Visible = true;
            }
            // Table 0 holds the order itself; for SWP, SIP and STP, table 1 holds the systematic
            // plan.
            GenericResponse oResponse = FT.MutualFundBL.MFManager.GetTransactionDetails(sBaseTransNo, sTransType, SessionManager.GetLoggedinUser.UserInfo.MFConString);
            if (oResponse.ResponseStatus)
            {
                DataTable dt = oResponse.ResponseDataset.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];

                    // The confirmed price, units and amount are shown as returned, only trimmed.
                    this.lblRevNAVPrice.Text = Convert.ToString(dr["nConfPrice"]).Trim();
                    this.lblRevTrxnUnits.Text = Convert.ToString(dr["nConfUnits"]).Trim();
                    this.lblRevTrxnAmount.Text = Convert.ToString(dr["nConfAmount"]).Trim();

                    // Blank dates stay unset; other values are parsed and shown as dd-MMM-yyyy.
                    string strvaluedate = Convert.ToString(dr["dtValueDate"]).Trim();
                    if (strvaluedate.Length != 0)
                        this.lblRevValueDate.Text = Convert.ToDateTime(strvaluedate).ToString("dd-MMM-yyyy");

                    string strpostedDate = Convert.ToString(dr["dtPostedDate"]).Trim();
                    if (strpostedDate.Length != 0)
                        this.lblRevPostedDate.Text = Convert.ToDateTime(strpostedDate).ToString("dd-MMM-yyyy");

                    //Building Client / Group Name / Scheme Details
                    this.lblOtherUserIdVal.Text = GenericMethods.GetCombinedClientIdGroupId(Convert.ToString(dr["sUserId"]), Convert.ToString(dr["sGroupId"]));
                    this.lblOtherSchemeCodeVal.Text = Convert.ToString(dr["nSchemeCode"]).Trim();
                    this.lblOtherSchemeNameVal.Text = Convert.ToString(dr["sSchemeName"]).Trim();

                    this.lblOtherTotAmtVal.Text = Convert.ToString(dr["nAppAmount"]).Trim();
                    this.lblOtherTransTypeVal.Text = MFCommonMethods.GetTransactionTypeText(sTransType);
                    this.lblOtherUnitsVal.Text = Convert.ToString(dr["nAppUnits"]).Trim();

                    // Zero amounts or units in exactly the text form "0.00" and "0.0000" are shown
                    // as blank.
                    if (Convert.ToString(dr["nAppAmount"]).Trim() == "0.00")
                        this.lblOtherTotAmtVal.Text = "";

                    if (Convert.ToString(dr["nAppUnits"]).Trim() == "0.0000")
                        this.lblOtherUnitsVal.Text = "";

                    // Only "Y" sets the closed-account label; any other value leaves it as it was.
                    if (Convert.ToString(dr["sCloseAccount"]).Trim() == "Y")
                        this.lblOtherAccClosed.Text = "Yes";
                    //End Building

                    //Building Client / Group Name / Scheme Details
                    this.lblUserIdVal.Text = GenericMethods.GetCombinedClientIdGroupId(Convert.ToString(dr["sUserId"]), Convert.ToString(dr["sGroupId"]));

                    this.lblReinvFlagVal.Text = Convert.ToString(dr["sOptionName"]).Trim();
                    this.lblSchemeCodeVal.Text = Convert.ToString(dr["nSchemeCode"]).Trim();
                    this.lblSchemeNameVal.Text = Convert.ToString(dr["sSchemeName"]).Trim();

                    // The transaction-mode row is shown for every exchange except code 1.
                    if (Convert.ToString(dr["nExchangeCode"]) != "1")
                    {
                        this.trTransMode.Visible = true;
                    }

                    // Plan details come from the first row of table 1; the mode text comes from
                    // the order row, not from the plan row.
                    if (sTransType == "SWP" || sTransType == "SIP" || sTransType == "STP")
                    {
                        if (oResponse.ResponseDataset.Tables.Count > 0)
                        {
                            DataTable dt1 = oResponse.ResponseDataset.Tables[1];
                            if (dt1.Rows.Count > 0)
                            {
                                DataRow dr1 = dt1.Rows[0];
                                this.lblTransTypeVal.Text = MFCommonMethods.GetTransactionTypeText(sTransType);
                                this.lblTransModeVal.Text = MFCommonMethods.GetAllocationModeText(Convert.ToString(dr["sTransactionMode"]));
                                this.lblTotAmt.Text = Convert.ToString(dr1["nTotalAmount"]).Trim();
                                this.lblInstAmt.Text = Convert.ToString(dr1["nInstallmentAmount"]).Trim();
                                this.lblFreqVal.Text = MFCommonMethods.GetFrequencyText(Convert.ToString(dr1["sFrequency"]).Trim());
                                this.lblStartDateVal.Text = Convert.ToString(dr1["StartDate"]).Trim();
                                this.lblTotalDueVal.Text = Convert.ToString(dr1["nTotalDues"]).Trim();
                                this.lblRemainDueVal.Text = Convert.ToString(dr1["nRemainingDues"]).Trim();
                                this.lblFailedDueVal.Text = Convert.ToString(dr1["nFailedAttempts"]).Trim();

                                // Numeric status of the plan; 6 and 8 turn on the Continue
                                // button's script below.
                                int intStatus = Convert.ToInt32(dr1["nStatus"]);

                                string strnxttransdate = string.Empty;
                                // A next date is shown only while dues remain; with 0 remaining
                                // dues the label is cleared.
                                if (Convert.ToInt32(dr1["nRemainingDues"]) > 0)
                                {
                                    strnxttransdate = Convert.ToString(dr1["dtNextTransactionDate"]).Trim();
                                }

                                if (strnxttransdate.Length != 0)
                                    this.lblNxtTransDateVal.Text = Convert.ToDateTime(strnxttransdate).ToString("dd-MMM-yyyy");
                                else
                                    this.lblNxtTransDateVal.Text = string.Empty;

                                if (sTransType == "SWP")
                                    this.lblOptionVal.Text = MFCommonMethods.GetSchemeOptionText(Convert.ToString(dr1["sOption"]).Trim());
                                else if (sTransType == "STP")
                                {
                                    // For STP the labels switch to source and target wording, and
                                    // the scheme values come from the plan's out and in schemes.
                                    lblSchemeCode.Text = "Transfer-Out Scheme Code:";
                                    lblSchemeName.Text = "Source Scheme Name:";
                                    lblReinvFlag.Text = "Source Scheme Dividend Option:";
                                    lblInSchemeCodeVal.Text = "Transfer-In Scheme Code:";
                                    lblInSchemeNameVal.Text = "Target Scheme Name:";
                                    lblInReinvFlag.Text = "Target Scheme Dividend Option:";
                                    lblSchemeNameVal.Text = Convert.ToString(dr1["sSTPOutSchemeName"]).Trim();
                                    lblInSchemeCodeVal.Text = Convert.ToString(dr1["nInSchemeCode"]).Trim();
                                    lblInSchemeNameVal.Text = Convert.ToString(dr1["sSTPInSchemeName"]).Trim();
                                    lblInReinvFlagVal.Text = Convert.ToString(dr1["sInOptionName"]).Trim();
                                    this.lblOptionVal.Text = MFCommonMethods.GetSchemeOptionText(Convert.ToString(dr1["sOption"]).Trim());
                                }
                                // For statuses 6 and 8 the next date is cleared, and Continue
                                // opens the order entry form through PopulateScripInOE with this
                                // order's values and "6" as its mode argument.
                                if (intStatus == 6 || intStatus == 8)
                                {
                                    lblNxtTransDateVal.Text = string.Empty;

                                    string strAllotMode = "2";
                                    string strModifySchemeName = Convert.ToString(dr["sSchemeName"]).Trim();
                                    // Apostrophes become backticks because the name is placed
                                    // inside single-quoted JavaScript arguments.
                                    strModifySchemeName = strModifySchemeName.Replace('\'', '`');

                                    this.btnContinueOrder.Attributes.Add("onclick", "javascript:return PopulateScripInOE('OB','"
                                                    + Convert.ToString(dr["sUserId"]).Trim() + "','"
                                                    + Convert.ToString(dr["sGroupId"]).Trim() + "','"
                                                    + Convert.ToString(dr["nSchemeCode"]).Trim() + "','"
                                                    + strModifySchemeName + "','"
                                                    + Convert.ToString(dr["sAMCCode"]).Trim() + "','"
                                                    + sTransType + "','"
                                                    + Convert.ToString(dr["nExchangeCode"]).Trim() + "','"
                                                    + "6" + "','"
                                                    + Convert.ToString(dr["sTransactionMode"]).Trim() + "','"
                                                    + Convert.ToString(dr["sClientAccountNo"]).Trim() + "','"
                                                    + strAllotMode + "','"
                                                    + Convert.ToString(dr1["nInstallmentAmount"]).Trim() + "','"
                                                    + Convert.ToString(dr["nTransactionNo"]).Trim() + "');");
                                }
                                // Exchange code 3 hides Continue with CSS; other exchanges enable
                                // it.
                                if (dr["nExchangeCode"].ToString().Trim() == "3")
                                {
                                    this.btnContinueOrder.Style.Add("display", "none");
                                }
                                else
                                {
                                    this.btnContinueOrder.Enabled = true;
                                }
                            }
                        }
                    }
                    else if (sTransType == "R" || sTransType == "SI" || sTransType == "SO")
                    {
                        // Types R, SI and SO show the units section instead of plan details.
                        divUnits.Visible = true;
                    }
                }
                //bind grid here
                GenericResponse gr = FT.MutualFundBL.SystematicOrders.GetSystematicOrderDetails(sBaseTransNo, SessionManager.GetLoggedinUser.UserInfo.MFConString);
                this.dtSysOrderDetails = gr.ResponseDataset.Tables[0];
                // For STP, the TO rows go to the source grid and the TI rows to the target grid,
                // each through its own DataView on the same table.
                if (sTransType == "STP")
                {
                    DataView odvrows = new DataView(dtSysOrderDetails);
                    DataView odvrows1 = new DataView(dtSysOrderDetails);

                    odvrows.RowFilter = "sTransactionType='TO'";
                    grdSysDetails.DataSource = odvrows;

                    odvrows1.RowFilter = "sTransactionType='TI'";
                    grdTargetSysDetails.DataSource = odvrows1;
                    grdTargetSysDetails.DataBind();
                }
                else
                {
                    // Other types show all installment rows in one grid.
                    grdSysDetails.DataSource = dtSysOrderDetails;
                }

                grdSysDetails.DataBind();

            }
        }
    }
    /// <summary>
    /// Restores the div visibility that hdFilter records before rebinding the detail grid on its
    /// new page.
    /// </summary>
    protected void grdSysDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (hdFilter.Value == "1")
            {
                div3.Style.Add("display", "none");
                divFilter2.Style.Add("display", "none");
            }
            else if (hdFilter.Value == "0")
            {
                div3.Style.Add("display", "");
                divFilter2.Style.Add("display", "");
            }
            // The page index is set before BindSystematicDetails rebinds, so the grid binds the
            // requested page.
            grdSysDetails.PageIndex = e.NewPageIndex;
            BindSystematicDetails();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewSysOrderDetails.aspx", "grdSysDetails_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Localizes header text, sums each data row into the footer totals, and writes them to the
    /// footer.
    /// </summary>
    protected void grdSysDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    e.Row.Cells[i].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView drv = (DataRowView)e.Row.DataItem;
                // Cells are read by position: cell 4 holds the transaction type and cell 0 the
                // scheme name.
                if (e.Row.Cells[4].Text == "TI")
                {
                    lblInSchemeNameVal.Text = e.Row.Cells[0].Text;
                }
                e.Row.Cells[4].Text = MFCommonMethods.GetTransactionTypeText(e.Row.Cells[4].Text);
                // The totals are page fields that start at zero for each request, so the footer
                // covers only the rows bound in this request.
                this.dblTotalAmount = this.dblTotalAmount + Convert.ToDouble(drv["nConfAmount"]);
                this.dblTotalUnits = this.dblTotalUnits + Convert.ToDouble(drv["nConfUnits"]);
                this.dblTotalPrice = this.dblTotalPrice + Convert.ToDouble(drv["nConfPrice"]);
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Font.Bold = true;

                // Totals are written only when positive, so a zero total leaves its footer cell
                // empty.
                if (dblTotalUnits > 0)
                    e.Row.Cells[6].Text = this.dblTotalUnits.ToString("#.0000");

                if (dblTotalAmount > 0)
                    e.Row.Cells[8].Text = this.dblTotalAmount.ToString("#.00");

                // The footer price cell shows amount divided by units, not the summed prices:
                // amounts 1000 and 500 with units 10 and 4.5 give 1500 / 14.5 = 103.4483. The "#"
                // patterns drop a leading zero, so 0.5 shows as ".50".
                if (dblTotalUnits > 0 && dblTotalAmount > 0)
                {
                    double dblAverage = this.dblTotalAmount / this.dblTotalUnits;
                    e.Row.Cells[7].Text = dblAverage.ToString("#.0000");
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewSysOrderDetails.aspx", "grdSysDetails_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #region Totalling
    /// <summary>
    /// Running totals for grdSysDetails, reset with each new page object.
    /// </summary>
    private double dblTotalAmount = 0;
    private double dblTotalUnits = 0;
    private double dblTotalPrice = 0;
    #endregion
    /// <summary>
    /// Returns from the detail panel to the order book, reloaded at page 0.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        try

        {
            this.BindSystematicOrderBook(0, false);
            pnlSysDetails.Visible = false;
            pnlSysOB.Visible = true;

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewSysOrderDetails.aspx", "btnBack_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }


    #region Totalling
    /// <summary>
    /// Running totals for grdTargetSysDetails, kept apart from the source grid's totals.
    /// </summary>
    private double dblTargetTotalAmount = 0;
    private double dblTargetTotalUnits = 0;
    private double dblTargetTotalPrice = 0;
    #endregion
    /// <summary>
    /// Same per-row handling as grdSysDetails_RowDataBound; the footer shows the summed price
    /// rather than an average.
    /// </summary>
    protected void grdTargetSysDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView drv = (DataRowView)e.Row.DataItem;
                if (e.Row.Cells[4].Text == "TI")
                {
                    lblInSchemeNameVal.Text = e.Row.Cells[0].Text;
                }
                e.Row.Cells[4].Text = MFCommonMethods.GetTransactionTypeText(e.Row.Cells[4].Text);
                this.dblTargetTotalAmount = this.dblTargetTotalAmount + Convert.ToDouble(drv["nConfAmount"]);
                this.dblTargetTotalUnits = this.dblTargetTotalUnits + Convert.ToDouble(drv["nConfUnits"]);
                this.dblTargetTotalPrice = this.dblTargetTotalPrice + Convert.ToDouble(drv["nConfPrice"]);
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Font.Bold = true;

                if (dblTargetTotalUnits > 0)
                    e.Row.Cells[6].Text = this.dblTargetTotalUnits.ToString("#.0000");

                if (dblTargetTotalPrice > 0)
                    e.Row.Cells[7].Text = this.dblTargetTotalPrice.ToString("#.0000");

                if (dblTargetTotalAmount > 0)
                    e.Row.Cells[8].Text = this.dblTargetTotalAmount.ToString("#.00");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmViewSysOrderDetails.aspx", "grdTargetSysDetails_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #region Grid & Column Related Code
    /// <summary>
    /// Both commands open the detail panel for the clicked row.
    /// </summary>
    protected void grdOrderBook_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if ((e.CommandName == "History") || (e.CommandName == "View"))
            {
                // For a ButtonField command the argument is the row index within the current page,
                // which is also the index into DataKeys.
                int intRow = Convert.ToInt32(e.CommandArgument);
                DataKey dk = grdOrderBook.DataKeys[intRow];
                // Data keys are read by column id text, the same names CreateGrid uses for its
                // fields.
                this.hidBaseTransNo.Value = Convert.ToString(dk[Convert.ToString((int)FT.Constant.ColIds.trxn_no)]);
                this.hidTransType.Value = Convert.ToString(dk[Convert.ToString((int)ColIds.trans_type)]);
                // The hidden fields must be set first, because BindSystematicDetails reads them.
                BindSystematicDetails();
                this.pnlSysOB.Visible = false;
                this.pnlSysDetails.Visible = true;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmSystematicOrderBook.aspx", "grdOrderBook_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    
    /// <summary>
    /// Converts the allowed-column table into dcAllowedColumns keyed by column id text, and adds
    /// the hidden client status column 100001.
    /// </summary>
    private void GetAllowedColumnsDictionary(DataTable dtAllowedColumns)
    {
        for (int nCount = 0; nCount < dtAllowedColumns.Rows.Count; nCount++)
        {
            FT.MutualFundBL.MFManager.ColumnTemplate oColumn = new FT.MutualFundBL.MFManager.ColumnTemplate();
            oColumn.DisplayName = dtAllowedColumns.Rows[nCount]["sDisplayName"].ToString();
            oColumn.DataCSSClass = dtAllowedColumns.Rows[nCount]["sDataCSSClass"].ToString();
            oColumn.HeaderCSSClass = dtAllowedColumns.Rows[nCount]["sHeaderCSSClass"].ToString();
            oColumn.FooterCSSClass = dtAllowedColumns.Rows[nCount]["sFooterCSSClass"].ToString();
            // The width is parsed from text, so a blank or non-numeric nWidth throws a
            // FormatException.
            oColumn.ColumnWidth = Convert.ToInt32(dtAllowedColumns.Rows[nCount]["nWidth"].ToString());
            oColumn.ToolTipText = dtAllowedColumns.Rows[nCount]["sToolTipText"].ToString();
            // On duplicate column ids the first row wins.
            if (!dcAllowedColumns.ContainsKey(dtAllowedColumns.Rows[nCount]["nColId"].ToString()))
            {
                dcAllowedColumns.Add(dtAllowedColumns.Rows[nCount]["nColId"].ToString(), oColumn);
            }
        }

        // Settings for column 100001, which CreateGrid appends as the last grid column;
        // AddHideColumns always hides it.
        FT.MutualFundBL.MFManager.ColumnTemplate oColumnLastCol;
        oColumnLastCol = new FT.MutualFundBL.MFManager.ColumnTemplate();
        oColumnLastCol.DisplayName = "ClientStatus";
        oColumnLastCol.DataCSSClass = "txtCt";
        oColumnLastCol.HeaderCSSClass = "txtCt";
        oColumnLastCol.FooterCSSClass = "txtCt";
        oColumnLastCol.ColumnWidth = 20;
        oColumnLastCol.ToolTipText = "";
        //add hidden client status column also
        if (!dcAllowedColumns.ContainsKey("100001"))
        {
            dcAllowedColumns.Add("100001", oColumnLastCol);
        }
    }
    /// <summary>
    /// Formats one grid row. For the header row it stamps each cell ID with its column id and
    /// applies display settings; for a data row it reads values by column id from gvHeaderRow, then
    /// hides cells, sets CSS, and adds checkboxes and links.
    /// </summary>
    private void AddHideColumns(System.Web.UI.WebControls.GridViewRow grRow, bool bHeaderRow)
    {
        try
        {

            string struserid = "", strgroupid = "", strschemecode = "", strrtacode = "", strschemename = "", strexchangecode = "", strTranType = "",
            strtransno = "", strAMCCode = "", strtransmode = "", stractionstatus = "", strcolid="",
            strRtaStage = "P";
            int intSchemeCodeCol = 0, intActionCol = 0, intRemainingDues = 0;
            string struserdefinedname = "", sXPlazaGroupId = "", strInstamount = "", sQty = "";
            // Header cells still hold the column id text that CreateGrid put in HeaderText at this
            // point.
            if (bHeaderRow)
            {
                System.Web.UI.WebControls.CheckBox chkSelectAllOrders;

                for (int i = 0; i < grRow.Cells.Count; i++)
                {
                    // The cell ID keeps the column id after the text is replaced with a display
                    // name; data rows and the color lookup rely on it.
                    grRow.Cells[i].ID = grRow.Cells[i].Text.ToUpper().Trim();
                    strcolid = grRow.Cells[i].Text.ToUpper().Trim();
                    // Non-admins never see client id, group id or active/inactive columns, and
                    // also lose the exchange mode columns when hdExchangeAllowed is "1".
                    if (!GenericConfigManager.IsAdminUser)
                    {
                        if (this.hdExchangeAllowed.Value == "1")
                        {
                            if (strcolid == Convert.ToString((int)ColIds.exch_digital_type))
                            {
                                grRow.Cells[i].Style.Add("display", "none");
                            }
                            if (strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                            {
                                grRow.Cells[i].Style.Add("display", "none");
                            }
                        }


                        if (strcolid == Convert.ToString((int)ColIds.client_id) || strcolid == Convert.ToString((int)ColIds.group_id) || strcolid==((int)ColIds.active_inactive).ToString())
                        {
                            grRow.Cells[i].Style.Add("display", "none");
                            
                        }
                    }
                    // Columns without settings are hidden; columns with settings get their display
                    // name, header CSS and tooltip.
                    if (!(dcAllowedColumns.ContainsKey(strcolid)))
                    {

                        grRow.Cells[i].Style.Add("display", "none");
                    }
                    else
                    {
                        grRow.Cells[i].Text = dcAllowedColumns[strcolid].DisplayName;
                        if (strcolid == ((int)ColIds.group_id).ToString())
                            grRow.Cells[i].Text = strGroupIdText;
                        grRow.Cells[i].CssClass = dcAllowedColumns[strcolid].HeaderCSSClass;
                        grRow.Cells[i].ToolTip = dcAllowedColumns[strcolid].ToolTipText;
                    }


                    // The header cell of the multi-select column gets a checkbox that runs
                    // SelectAllOrders on the client.
                    if (strcolid == Convert.ToString((int)ColIds.mult_ord_action))
                    {
                        chkSelectAllOrders = new System.Web.UI.WebControls.CheckBox();

                        chkSelectAllOrders.Attributes.Add("onclick", "javascript:SelectAllOrders(this.id,0);");

                        grRow.Cells[i].Controls.Add(chkSelectAllOrders);
                    }

                    if (strcolid == "100001")
                    {
                        grRow.Cells[i].Style.Add("display", "none");
                    }
                    // Export rows remove the same cells with Visible = false, plus the checkbox,
                    // action and client status columns, because CSS display rules do not stop
                    // cells from appearing in the exported HTML.
                    if (bExcelClick)
                    {
                        if (!GenericConfigManager.IsAdminUser)
                        {
                            if (this.hdExchangeAllowed.Value == "1")
                            {
                                if (strcolid == Convert.ToString((int)ColIds.exch_digital_type) || strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                                {
                                    grRow.Cells[i].Visible = false;
                                }
                            }

                            if (strcolid == Convert.ToString((int)ColIds.client_id) || (strcolid == Convert.ToString((int)ColIds.group_id)
                                || strcolid == ((int)ColIds.active_inactive).ToString()))
                            {
                                grRow.Cells[i].Visible = false;
                            }
                        }
                        if (strcolid == Convert.ToString((int)ColIds.mult_ord_action) || strcolid == Convert.ToString((int)ColIds.action)
                            || strcolid == "100001")
                        {
                            grRow.Cells[i].Visible = false;
                        }
                        if (!(dcAllowedColumns.ContainsKey(strcolid)))
                        {
                            grRow.Cells[i].Visible = false;
                        }
                    }
                }

            }
            else
            {
                // A new set of values is collected for each data row.
                struserdefinedname = string.Empty;
                strTranType = string.Empty;
                strschemename = string.Empty;
                strschemecode = string.Empty;
                strexchangecode = string.Empty;
                strrtacode = string.Empty;
                struserid = string.Empty;
                strgroupid = string.Empty;
                strtransno = string.Empty;
                stractionstatus = string.Empty;
                intSchemeCodeCol = 0;
                intActionCol = 0;
                strInstamount = string.Empty;
                strAMCCode = string.Empty;
                strInstamount = string.Empty;
                intRemainingDues = 0;
                strTranType = string.Empty;
                strtransmode = string.Empty;
                sXPlazaGroupId = string.Empty;
                sQty = string.Empty;
                strRtaStage = "P";
                // One checkbox per row; it is placed in the multi-select cell, and its Enabled
                // state may be changed later in the loop by the status columns.
                CheckBox odchkselect = new CheckBox();

                // First pass: read every needed value by column id before any cell is changed,
                // because the second pass builds links and attributes from values in other
                // columns.
                for (int i = 0; i < gvHeaderRow.Cells.Count; i++)
                {
                    strcolid = gvHeaderRow.Cells[i].ID.ToUpper().Trim();

                    if (strcolid == Convert.ToString((int)ColIds.scheme_code))
                    {
                        strschemecode = grRow.Cells[i].Text;
                        VAL_SCHEMECODE_INDEX = i;
                    }
                    else if (strcolid == Convert.ToString((int)ColIds.exchange_code))
                    {
                        strexchangecode = grRow.Cells[i].Text;
                        VAL_EXCHANGECODE_INDEX = i;
                        // Any exchange other than "1" uses RTA stage "D" in the Modify link;
                        // exchange "1" keeps "P".
                        if (strexchangecode != "1")
                            strRtaStage = "D";
                    }
                    else if (strcolid == Convert.ToString((int)ColIds.scheme_name))
                    {
                        strschemename = grRow.Cells[i].Text;
                        // Apostrophes become backticks so the name can sit inside single-quoted
                        // JavaScript arguments.
                        strschemename = strschemename.Replace('\'', '`');
                    }
                    else if (strcolid == Convert.ToString((int)ColIds.action))
                    {
                        intActionCol = i;
                        VAL_ACTION_INDEX = i;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.client_id))
                    {
                        struserid = grRow.Cells[i].Text;
                        VAL_CLIENTID_INDEX = i;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.group_id))
                    {
                        strgroupid = grRow.Cells[i].Text;
                        VAL_GROUPID_INDEX = i;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.rta_code))
                    {
                        VAL_RTACODE_INDEX = i;
                    }

                    if (strcolid == Convert.ToString((int)ColIds.scheme_code))
                    {
                        intSchemeCodeCol = i;
                    }
                    // Column 424's text drives the checkbox state in the second pass.
                    if (strcolid == Convert.ToString(424))
                    {
                        stractionstatus = grRow.Cells[i].Text;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.trans_type))
                    {
                        strTranType = grRow.Cells[i].Text;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.trxn_no))
                    {
                        strtransno = grRow.Cells[i].Text;
                    }
                    // Column 428's text is passed as the AMC code argument of the Modify link.
                    if (strcolid == Convert.ToString(428))
                    {
                        strAMCCode = grRow.Cells[i].Text;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                    {
                        strtransmode = grRow.Cells[i].Text;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.inst_amt))
                    {
                        strInstamount = grRow.Cells[i].Text;
                    }
                    if (strcolid == Convert.ToString((int)ColIds.rem_dues))
                    {
                        // A non-numeric remaining-dues cell throws; the catch at the end wraps it,
                        // and the RowDataBound handler logs it, leaving the rest of the row
                        // unformatted.
                        intRemainingDues = Convert.ToInt32(grRow.Cells[i].Text);
                    }
                }
                // Second pass: hides and styles cells and adds controls using the values collected
                // above.
                for (int i = 0; i < gvHeaderRow.Cells.Count; i++)
                {
                    strcolid = gvHeaderRow.Cells[i].ID.ToUpper().Trim();

                    if (strcolid == Convert.ToString((int)ColIds.mult_ord_action))
                    {

                        grRow.Cells[i].Controls.Add(odchkselect);

                        // A column 424 value of "1" disables the row checkbox and any other value
                        // enables it; an empty value leaves it as it is.
                        if (stractionstatus != string.Empty)
                        {
                            if (IsActive(stractionstatus))
                            {
                                odchkselect.Enabled = false;
                            }
                            else
                            {
                                odchkselect.Enabled = true;
                            }
                        }
                    }


                    if (!GenericConfigManager.IsAdminUser)
                    {
                        if (this.hdExchangeAllowed.Value == "1")
                        {
                            if (strcolid == Convert.ToString((int)ColIds.exch_digital_type))
                            {
                                grRow.Cells[i].Style.Add("display", "none");
                            }
                            if (strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                            {
                                grRow.Cells[i].Style.Add("display", "none");
                            }

                        }

                        if (strcolid == Convert.ToString((int)ColIds.client_id) || strcolid == Convert.ToString((int)ColIds.group_id) || strcolid == ((int)ColIds.active_inactive).ToString())
                        {
                            grRow.Cells[i].Style.Add("display", "none");
                        }
                    }
                    // Data cells of allowed columns get the data CSS class; all other cells are
                    // hidden.
                    if (!(dcAllowedColumns.ContainsKey(strcolid)))
                    {

                        grRow.Cells[i].Style.Add("display", "none");
                    }
                    else
                    {

                        grRow.Cells[i].CssClass = dcAllowedColumns[strcolid].DataCSSClass;

                    }
                    if (strcolid == Convert.ToString((int)ColIds.client_id))
                    {
                        // The client id cell shows the client and group combined into one value.
                        grRow.Cells[i].Text = GenericMethods.GetCombinedClientIdGroupId(struserid, strgroupid);
                    }
                    // The AMC cell shows a shortened name, with the full name kept as its tooltip.
                    if (strcolid == Convert.ToString((int)ColIds.amc_name))
                    {
                        string strTooltip = grRow.Cells[i].Text;
                        grRow.Cells[i].Text = MFCommonMethods.ConvertToShortAMCName(strTooltip);
                        grRow.Cells[i].ToolTip = strTooltip;
                    }

                    // Outside export, the scheme name becomes a link that opens the scheme view
                    // popup with the scheme code (SC) and exchange code (EC) in the query string.
                    if (strcolid == Convert.ToString((int)ColIds.scheme_name))
                    {
                        if (!bExcelClick)
                        {
                            HyperLink hlinkSchemeDetails = new HyperLink();
                            hlinkSchemeDetails.Text = strschemename;
                            NameValueCollection oNValues = new NameValueCollection();
                            oNValues.Add("SC", strschemecode);
                            oNValues.Add("EC", strexchangecode);

                            string strWinUrl = "../MF/frmViewScheme.aspx?" + SessionManager.GetQueryString(oNValues);

                            hlinkSchemeDetails.Attributes.Add("onclick", "javascript:return PopUpVS('" + strWinUrl + "','" + Session.SessionID + "')");
                            hlinkSchemeDetails.NavigateUrl = "#";
                            hlinkSchemeDetails.Target = "_blank";
                            grRow.Cells[i].Controls.Add(hlinkSchemeDetails);
                            grRow.Cells[i].Wrap = true;
                        }
                    }

                    // Column 417's status clears the scheme code cell for 6 and 8 and decides the
                    // checkbox and the Modify link.
                    if (strcolid == Convert.ToString(417))
                    {
                        int intActionStatus = Convert.ToInt32(grRow.Cells[i].Text);
                        if (intActionStatus == 6 || intActionStatus == 8)
                        {
                            grRow.Cells[intSchemeCodeCol].Text = "";
                        }

                        // Exchange 3: order type "P" allows selection only for statuses 1, 2 and
                        // 10, and order type "R" only for 7; everything else is disabled.
                        if (strexchangecode == "3")
                        {
                            if (ddlOrdType.SelectedValue == "P")
                            {
                                if (intActionStatus == 1 || intActionStatus == 2 || intActionStatus == 10)
                                    odchkselect.Enabled = true;
                                else
                                    odchkselect.Enabled = false;
                            }
                            else if ((ddlOrdType.SelectedValue == "R") && (intActionStatus == 7))
                            {
                                odchkselect.Enabled = true;
                            }
                            else
                            {
                                odchkselect.Enabled = false;
                            }
                        }
                        else
                        {
                            // Other exchanges: statuses 1 and 7 keep the current checkbox state
                            // unless no dues remain, and every other status disables it.
                            switch (intActionStatus)
                            {
                                case 1:
                                case 7:
                                    if (intRemainingDues == 0)
                                        odchkselect.Enabled = false;
                                    break;
                                default:
                                    odchkselect.Enabled = false;
                                    break;
                            }
                        }


                        // For order type "P" the action cell's History link is replaced with a
                        // Modify link (status 1 on exchanges other than 3) or with a hidden link.
                        if (ddlOrdType.SelectedValue == "P")
                        {
                            HyperLink hlModify = new HyperLink();

                            if (intActionStatus == 1)
                            {
                                if (strexchangecode != "3")
                                {
                                    hlModify.Text = "Modify";
                                    hlModify.NavigateUrl = "#";
                                    strschemename = strschemename.Replace('\'', '`');
                                    if (strTranType == "STP" || strTranType == "TI" || strTranType == "TO")
                                    {
                                        strTranType = "STP";
                                    }
                                    string strAllotMode = "2";
                                    // PopulateScripInOE gets "2" for its mode argument and
                                    // allotment mode "2"; TI and TO are sent as STP.
                                    hlModify.Attributes.Add("onclick", "javascript:return PopulateScripInOE('OB','" + struserid + "','"
                                        + strgroupid + "','" + strschemecode + "','" + strschemename + "','" + strAMCCode + "','"
                                        + strTranType + "','" + strexchangecode + "','" + "2" + "','"
                                        + strRtaStage + "','" + strtransmode + "','" + strAllotMode + "','" + strInstamount + "','" + strtransno + "');");

                                }
                                else
                                {
                                    hlModify.Style.Add("display", "none");
                                }
                            }
                            else
                            {
                                hlModify.Style.Add("display", "none");
                            }
                            // The action cell is cleared before adding the link, so the row's
                            // action shows Modify or nothing at all.
                            grRow.Cells[intActionCol].Controls.Clear();
                            grRow.Cells[intActionCol].Controls.Add(hlModify);
                        }
                    }

                    // Code values in these columns are replaced with display text.
                    if (strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                    {
                        grRow.Cells[i].Text = MFCommonMethods.GetAllocationModeText(grRow.Cells[i].Text);
                    }
                    if (strcolid == Convert.ToString((int)ColIds.frequency))
                    {
                        grRow.Cells[i].Text = MFCommonMethods.GetFrequencyText(grRow.Cells[i].Text);
                    }
                    if (strcolid == Convert.ToString((int)ColIds.channel))
                    {
                        grRow.Cells[i].Text = MFCommonMethods.GetChannel(grRow.Cells[i].Text);
                    }
                    if (strcolid == Convert.ToString((int)ColIds.trans_type))
                    {
                        // Stores "transno$type" on the row, the entry format PerformActions
                        // splits. The type is the raw first-pass value, or STP when an earlier
                        // status column already converted it for a Modify link.
                        grRow.Attributes.Add("name", strtransno + "$" + strTranType);
                        // Transfer-out rows are shown as STP.
                        if (grRow.Cells[i].Text == "TO")
                            grRow.Cells[i].Text = "STP";

                        if (grRow.Cells[i].Text == "SIP")
                            grRow.Cells[i].Text = "SIP";

                    }
                    if (strcolid == Convert.ToString((int)ColIds._option_id))
                    {
                        // SIP rows show "NA" for the option; others show the option text.
                        if (strTranType == "SIP")
                        {
                            grRow.Cells[i].Text = "NA";
                        }
                        else
                        {
                            grRow.Cells[i].Text = MFCommonMethods.GetSchemeOptionText(grRow.Cells[i].Text);
                        }
                    }

                    if (strcolid == "100001")
                    {
                        // A client status of "9" removes the row's action controls.
                        if (grRow.Cells[i].Text == "9")
                        {
                            grRow.Cells[intActionCol].Controls.Clear();
                        }
                        
                        //hide this coulmn always
                        grRow.Cells[i].Style.Add("display", "none");
                        VAL_CLIENT_STATUS_INDEX = i;
                    }

                    // Inactive non-admin users get no action controls and no selectable checkbox.
                    if (!GenericConfigManager.IsAdminUser && IsInactiveUser)
                    {
                        grRow.Cells[intActionCol].Controls.Clear();
                        odchkselect.Enabled = false;
                    }

                    // Export rows drop the same cells as the export header row, so header and data
                    // cells stay aligned.
                    if (bExcelClick)
                    {
                        if (!GenericConfigManager.IsAdminUser)
                        {
                            if (this.hdExchangeAllowed.Value == "1")
                            {
                                if (strcolid == Convert.ToString((int)ColIds.exch_digital_type) || strcolid == Convert.ToString((int)ColIds.exch_trxn_mode))
                                {
                                    grRow.Cells[i].Visible = false;
                                }
                            }

                            if (strcolid == Convert.ToString((int)ColIds.client_id) || (strcolid == Convert.ToString((int)ColIds.group_id)
                                || strcolid == ((int)ColIds.active_inactive).ToString()))
                            {
                                grRow.Cells[i].Visible = false;
                            }
                        }
                        if (strcolid == Convert.ToString((int)ColIds.mult_ord_action) || strcolid == Convert.ToString((int)ColIds.action)
                            || strcolid == "100001")
                        {
                            grRow.Cells[i].Visible = false;
                        }
                        if (!(dcAllowedColumns.ContainsKey(strcolid)))
                        {
                            grRow.Cells[i].Visible = false;
                        }
                    }
                }
            }

        }
        catch (Exception ex)
        {
            // Wraps any failure with the method name; the RowDataBound handler catches and logs
            // it.
            throw new Exception("AddHideColumns", ex);
        }
    }
    /// <summary>
    /// Adds one grid column per row of the column list, plus column 100001, and sets the grid width
    /// to the sum of the allowed columns' widths.
    /// </summary>
    private void CreateGrid(DataTable dtColumnsTable)
    {
        string strcolid = string.Empty;
        int iGridWidth = 0;
        // With an empty column list no columns are added, and nothing is appended to the list.
        if (dtColumnsTable.Rows.Count > 0)
        {
            // The extra row with id 100001 makes the hidden client status column the last one.
            DataRow drwRow = dtColumnsTable.NewRow();
            drwRow["nColId"] = "100001";
            dtColumnsTable.Rows.Add(drwRow);

            foreach (DataRow dr in dtColumnsTable.Rows)
            {
                strcolid = Convert.ToString(dr["nColId"]);
                // The action column becomes a "History" link button whose command
                // grdOrderBook_RowCommand handles.
                if (strcolid == Convert.ToString((int)FT.Constant.ColIds.action))
                {
                    ButtonField bt1 = new ButtonField();
                    bt1.ButtonType = ButtonType.Link;
                    bt1.Text = "History";
                    bt1.CommandName = "History";
                    bt1.HeaderText = strcolid;
                    if (dcAllowedColumns.ContainsKey(strcolid))
                        bt1.HeaderStyle.Width = dcAllowedColumns[strcolid].ColumnWidth;
                    grdOrderBook.Columns.Add(bt1);
                }
                else if (strcolid == Convert.ToString((int)FT.Constant.ColIds.mult_ord_action))
                {
                    // The multi-select column is a CheckBoxField; AddHideColumns adds the working
                    // checkbox to each cell.
                    CheckBoxField check1 = new CheckBoxField();
                    check1.HeaderText = strcolid;
                    if (dcAllowedColumns.ContainsKey(strcolid))
                        check1.HeaderStyle.Width = dcAllowedColumns[strcolid].ColumnWidth;
                    grdOrderBook.Columns.Add(check1);
                }
                else
                {
                    // Every other column binds the order-book field whose name is the column id,
                    // with the id also as header text.
                    BoundField bField = new BoundField();
                    bField.DataField = strcolid;
                    bField.HeaderText = strcolid;
                    if (dcAllowedColumns.ContainsKey(strcolid))
                        bField.HeaderStyle.Width = dcAllowedColumns[strcolid].ColumnWidth;
                    grdOrderBook.Columns.Add(bField);
                }
                // Only columns with settings add width: allowed widths 100 and 80 plus 20 for
                // column 100001 give a 200-pixel grid.
                if (dcAllowedColumns.ContainsKey(strcolid))
                    iGridWidth = iGridWidth + dcAllowedColumns[strcolid].ColumnWidth;
            }
            grdOrderBook.Width = Unit.Pixel(iGridWidth);

        }
    }
    /// <summary>
    /// True only for the exact text "1".
    /// </summary>
    private bool IsActive(string strValue)
    {
        if (strValue == "1")
            return true;
        else
            return false;
    }
    /// <summary>
    /// A new order type changes both the valid statuses and the footnote.
    /// </summary>
    protected void ddlOrdType_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.GetOrderStatusList();
        Stagemsg();
    }

    #endregion

    /// <summary>
    /// Rebuilds the transaction-mode list for the selected exchange, with "All" (value "A")
    /// selected.
    /// </summary>
    protected void EnableDisableTransModeFields()
    {
        ddlTransMode.Items.Clear();
        // Exchange "0" (All) offers Demat, Web and Physical.
        if (ddlExchange.SelectedValue == "0")
        {
            ddlTransMode.Items.Add(new ListItem { Value = "A", Text = "All", Selected = true });
            ddlTransMode.Items.Add(new ListItem { Value = "D", Text = "Demat" });
            ddlTransMode.Items.Add(new ListItem { Value = "P", Text = "Web" });
            ddlTransMode.Items.Add(new ListItem { Value = "E", Text = "Physical" });
            return;
        }
        // Exchange "1" offers only Web.
        if (ddlExchange.SelectedValue == "1")
        {
            ddlTransMode.Items.Add(new ListItem { Value = "A", Text = "All", Selected = true });
            ddlTransMode.Items.Add(new ListItem { Value = "P", Text = "Web" });
            return;
        }
        // Every other exchange offers Demat and Physical.
        ddlTransMode.Items.Add(new ListItem { Value = "A", Text = "All", Selected = true });
        ddlTransMode.Items.Add(new ListItem { Value = "D", Text = "Demat" });
        ddlTransMode.Items.Add(new ListItem { Value = "E", Text = "Physical" });
    }

    /// <summary>
    /// Sets the footnote for order type "P" or for the other types.
    /// </summary>
    protected void Stagemsg()
    {
        if (ddlOrdType.SelectedValue != "P")
        {
            lblmsg.Text = string.Empty;
            lblmsg.Text = "*Cancel button is applicable only for RTA mode.";
        }
        else
        {
            lblmsg.Text = string.Empty;
            lblmsg.Text = "*Cancellation of SIP Installment will result in stopping of SIP permanently in BSE Mode.";
        }
    }
}
