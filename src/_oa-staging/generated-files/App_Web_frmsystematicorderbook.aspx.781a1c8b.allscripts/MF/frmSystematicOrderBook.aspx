<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmSystematicOrderBook.aspx.cs" Inherits="MF_frmSystematicOrderBook" %>
<%@ Register Src="~/UserControls/ClientIdSearchUC.ascx" TagPrefix="uc" TagName="ClientIdSearchUC" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Systematic Order Book</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 12px; }
        .txtLf { text-align: left; } .txtRt { text-align: right; } .txtCt { text-align: center; }
        .filter span, .filter select, .filter input { margin-right: 6px; }
        input[type=image] { width: 20px; height: 20px; border: 1px solid #888; }
        #divOrderBook { overflow: auto; }
    </style>
    <script type="text/javascript">
        function setDivHeight() {
            if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', setDivHeight); return; }
            var oDiv = document.getElementById('divOrderBook');
            if (oDiv) oDiv.style.height = Math.max(200, window.innerHeight - oDiv.getBoundingClientRect().top - 60) + 'px';
        }
        function ToggleFilter() {
            var oHidden = document.getElementById('hdFilter'), bShow = oHidden.value == '1';
            document.getElementById('divFilter2').style.display = bShow ? '' : 'none';
            document.getElementById('div3').style.display = bShow ? '' : 'none';
            oHidden.value = bShow ? '0' : '1';
            return false;
        }
        function OnSysOrderBookStageChange() {
            var oExport = document.getElementById('dllExportSIP');
            if (oExport) oExport.style.display = document.getElementById('ddlOrdType').value == 'R' ? '' : 'none';
        }
        function OrderCheckBoxes(oRow) {
            var arrChecks = [], oInputs = oRow.getElementsByTagName('input');
            for (var i = 0; i < oInputs.length; i++)
                if (oInputs[i].type == 'checkbox' && !oInputs[i].disabled) arrChecks.push(oInputs[i]);
            return arrChecks;
        }
        function SelectAllOrders(strId, intCol) {
            var oGrid = document.getElementById('grdOrderBook');
            var oAll = document.getElementById(strId) || oGrid.rows[0].cells[intCol].getElementsByTagName('input')[0];
            for (var i = 1; i < oGrid.rows.length; i++) {
                var oCell = oGrid.rows[i].cells[intCol], arrChecks = oCell ? OrderCheckBoxes(oCell) : [];
                for (var j = 0; j < arrChecks.length; j++) arrChecks[j].checked = oAll.checked;
            }
        }
        function ConfirmOrderAction(strMessage) {
            var arrSelected = [], oGrid = document.getElementById('grdOrderBook');
            for (var i = 1; oGrid && i < oGrid.rows.length; i++) {
                var oRow = oGrid.rows[i], arrChecks = OrderCheckBoxes(oRow);
                for (var j = 0; j < arrChecks.length; j++)
                    if (arrChecks[j].checked && oRow.getAttribute('name')) { arrSelected.push(oRow.getAttribute('name')); break; }
            }
            if (arrSelected.length == 0) { alert('Please select an order.'); return false; }
            document.getElementById('hdTransNoType').value = arrSelected.join('|');
            return confirm(strMessage);
        }
        function PopUpVS(strUrl, strId) {
            window.open(strUrl, 'ViewScheme' + strId.replace(/\W/g, ''), 'width=600,height=400,resizable=yes,scrollbars=yes');
            return false;
        }
        function PopulateScripInOE(strSource, strUserId, strGroupId, strSchemeCode, strSchemeName, strAMCCode, strTransType,
            strExchangeCode, strAction, strMode1, strMode2, strAllotMode, strAmount, strTransNo) {
            var arrValues = { SRC: strSource, UID: strUserId, GID: strGroupId, SC: strSchemeCode, SN: strSchemeName, AMC: strAMCCode,
                TT: strTransType, EC: strExchangeCode, ACT: strAction, AMT: strAmount, TN: strTransNo }, arrQuery = [];
            for (var strKey in arrValues) arrQuery.push(strKey + '=' + encodeURIComponent(arrValues[strKey]));
            window.open('../MF/frmOrderEntry.aspx?' + arrQuery.join('&'), 'OrderEntry', 'width=700,height=450,resizable=yes,scrollbars=yes');
            return false;
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hdFilter" runat="server" />
    <asp:HiddenField ID="hdTransNoType" runat="server" />
    <asp:HiddenField ID="hdAdminUser" runat="server" />
    <asp:HiddenField ID="hdExchangeAllowed" runat="server" />
    <asp:HiddenField ID="hidBaseTransNo" runat="server" />
    <asp:HiddenField ID="hidTransType" runat="server" />
    <h3>Systematic Order Book</h3>
    <asp:Panel ID="pnlSysOB" runat="server">
        <div id="divClientId" runat="server" visible="false" class="filter">
            <uc:ClientIdSearchUC ID="ClientIdSearchUC" runat="server" />
        </div>
        <div id="divFilter1" runat="server" class="filter">
            Order Type: <asp:DropDownList ID="ddlOrdType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrdType_SelectedIndexChanged">
                <asp:ListItem Value="P" Text="Pending" /><asp:ListItem Value="R" Text="Registered" />
            </asp:DropDownList>
            Exchange: <asp:DropDownList ID="ddlExchange" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExchange_SelectedIndexChanged" />
            AMC: <asp:DropDownList ID="ddlAMCName" runat="server" />
            Transaction: <asp:DropDownList ID="ddlTransaction" runat="server">
                <asp:ListItem Value="0" Text="All" /><asp:ListItem Value="SIP" /><asp:ListItem Value="SWP" /><asp:ListItem Value="STP" />
            </asp:DropDownList>
            <span id="divMode" runat="server">Mode: <asp:DropDownList ID="ddlTransMode" runat="server" /></span>
            Status: <asp:DropDownList ID="ddlStatus" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
            <a href="#" onclick="return ToggleFilter();">More filters</a>
        </div>
        <div id="divFilter2" runat="server" class="filter">
            Scheme Name: <asp:TextBox ID="txtSchemeName" runat="server" />
            <span id="divColorCodeAll" runat="server">Colour Code: <asp:DropDownList ID="ddlColorCodeAll" runat="server" /></span>
        </div>
        <div id="div3" runat="server" class="filter">
            <asp:RadioButtonList ID="rdDate" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="R" Text="Registration Date" Selected="True" /><asp:ListItem Value="N" Text="Next Installment Date" />
            </asp:RadioButtonList>
            From (dd-mm-yyyy): <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" />
            To: <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" />
        </div>
        <div id="divFilter" runat="server">Choose the filters and Submit to see the orders.</div>
        <div id="divExcel" runat="server">
            <asp:ImageButton ID="imgPrint" runat="server" AlternateText="Print" ToolTip="Print" OnClientClick="window.print(); return false;" />
            <asp:ImageButton ID="imgExcel" runat="server" AlternateText="Excel" ToolTip="Export to Excel" OnClick="imgExcel_Click" />
            <span id="divExportSIP" runat="server" visible="false">
                <asp:DropDownList ID="dllExportSIP" runat="server" style="display:none">
                    <asp:ListItem Value="1" Text="All" /><asp:ListItem Value="2" Text="Status updation" />
                </asp:DropDownList>
                <asp:Button ID="btnExportSIP" runat="server" Text="Export SIP" OnClick="btnExportSIP_Click" />
            </span>
        </div>
        <asp:Label ID="lblMessage" runat="server" ForeColor="Red" />
        <div id="divOrderBook">
            <asp:GridView ID="grdOrderBook" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                DataKeyNames="401,409" OnPageIndexChanging="grdOrderBook_PageIndexChanging" OnRowDataBound="grdOrderBook_RowDataBound"
                OnRowCommand="grdOrderBook_RowCommand" EmptyDataText="No orders found." />
        </div>
        <asp:Button ID="btnCancelInstallments" runat="server" Text="Cancel" Visible="false" OnClick="btnCancelInstallments_Click" />
        <asp:Button ID="btnStop" runat="server" Text="Stop" Visible="false" OnClick="btnStop_Click" />
        <br /><asp:Label ID="lblmsg" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlSysDetails" runat="server" Visible="false">
        <table>
            <tr id="trClientId" runat="server" visible="false"><td>Client Id:</td><td><asp:Label ID="lblUserIdVal" runat="server" /></td></tr>
            <tr><td>Transaction Type:</td><td><asp:Label ID="lblTransTypeVal" runat="server" /></td></tr>
            <tr id="trTransMode" runat="server" visible="false"><td>Transaction Mode:</td><td><asp:Label ID="lblTransModeVal" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSchemeCode" runat="server" Text="Scheme Code:" /></td><td><asp:Label ID="lblSchemeCodeVal" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblSchemeName" runat="server" Text="Scheme Name:" /></td><td><asp:Label ID="lblSchemeNameVal" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lblReinvFlag" runat="server" Text="Dividend Option:" /></td><td><asp:Label ID="lblReinvFlagVal" runat="server" /></td></tr>
        </table>
        <div id="divTargetSchemeDetails" runat="server" visible="false">
            <table>
                <tr><td>Transfer-In Scheme Code:</td><td><asp:Label ID="lblInSchemeCodeVal" runat="server" /></td></tr>
                <tr><td>Target Scheme Name:</td><td><asp:Label ID="lblInSchemeNameVal" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblInReinvFlag" runat="server" Text="Dividend Option:" /></td><td><asp:Label ID="lblInReinvFlagVal" runat="server" /></td></tr>
            </table>
        </div>
        <table>
            <tr><td>Total Amount:</td><td><asp:Label ID="lblTotAmt" runat="server" /></td><td>Installment Amount:</td><td><asp:Label ID="lblInstAmt" runat="server" /></td></tr>
            <tr><td>Frequency:</td><td><asp:Label ID="lblFreqVal" runat="server" /></td><td>Start Date:</td><td><asp:Label ID="lblStartDateVal" runat="server" /></td></tr>
            <tr><td>Total Dues:</td><td><asp:Label ID="lblTotalDueVal" runat="server" /></td><td>Remaining Dues:</td><td><asp:Label ID="lblRemainDueVal" runat="server" /></td></tr>
            <tr><td>Failed Dues:</td><td><asp:Label ID="lblFailedDueVal" runat="server" /></td><td>Next Installment Date:</td><td><asp:Label ID="lblNxtTransDateVal" runat="server" /></td></tr>
            <tr><td>Option:</td><td><asp:Label ID="lblOptionVal" runat="server" /></td><td></td><td></td></tr>
        </table>
        <table>
            <tr id="trOtherClientId" runat="server" visible="false"><td>Client Id:</td><td><asp:Label ID="lblOtherUserIdVal" runat="server" /></td></tr>
            <tr><td>Order:</td><td><asp:Label ID="lblOtherTransTypeVal" runat="server" /> <asp:Label ID="lblOtherSchemeCodeVal" runat="server" /> <asp:Label ID="lblOtherSchemeNameVal" runat="server" /></td></tr>
            <tr><td>Amount:</td><td><asp:Label ID="lblOtherTotAmtVal" runat="server" /></td></tr>
            <tr><td>Account Closed:</td><td><asp:Label ID="lblOtherAccClosed" runat="server" /></td></tr>
            <tr><td>Posted Date:</td><td><asp:Label ID="lblRevPostedDate" runat="server" /></td></tr>
            <tr><td>Confirmed Amount / Units / NAV:</td><td><asp:Label ID="lblRevTrxnAmount" runat="server" /> / <asp:Label ID="lblRevTrxnUnits" runat="server" /> / <asp:Label ID="lblRevNAVPrice" runat="server" /></td></tr>
            <tr><td>Value Date:</td><td><asp:Label ID="lblRevValueDate" runat="server" /></td></tr>
        </table>
        <div id="divUnits" runat="server" visible="false">Units: <asp:Label ID="lblOtherUnitsVal" runat="server" /></div>
        <div id="divSourceSchemeDetails" runat="server" visible="false"><b>Source scheme installments</b></div>
        <asp:GridView ID="grdSysDetails" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="10"
            OnPageIndexChanging="grdSysDetails_PageIndexChanging" OnRowDataBound="grdSysDetails_RowDataBound" EmptyDataText="No installments.">
            <Columns>
                <asp:BoundField DataField="sSchemeName" HeaderText="Scheme Name" /><asp:BoundField DataField="nTransactionNo" HeaderText="Trxn No" />
                <asp:BoundField DataField="dtTransactionDate" HeaderText="Date" /><asp:BoundField DataField="sStatus" HeaderText="Status" />
                <asp:BoundField DataField="sTransactionType" HeaderText="Trxn Type" /><asp:BoundField DataField="dtValueDate" HeaderText="Value Date" />
                <asp:BoundField DataField="nConfUnits" HeaderText="Units" /><asp:BoundField DataField="nConfPrice" HeaderText="NAV" />
                <asp:BoundField DataField="nConfAmount" HeaderText="Amount" />
            </Columns>
        </asp:GridView>
        <div id="divTgtSchDet" runat="server" visible="false">
            <b>Target scheme installments</b>
            <asp:GridView ID="grdTargetSysDetails" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="grdTargetSysDetails_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="sSchemeName" HeaderText="Scheme Name" /><asp:BoundField DataField="nTransactionNo" HeaderText="Trxn No" />
                    <asp:BoundField DataField="dtTransactionDate" HeaderText="Date" /><asp:BoundField DataField="sStatus" HeaderText="Status" />
                    <asp:BoundField DataField="sTransactionType" HeaderText="Trxn Type" /><asp:BoundField DataField="dtValueDate" HeaderText="Value Date" />
                    <asp:BoundField DataField="nConfUnits" HeaderText="Units" /><asp:BoundField DataField="nConfPrice" HeaderText="NAV" />
                    <asp:BoundField DataField="nConfAmount" HeaderText="Amount" />
                </Columns>
            </asp:GridView>
        </div>
        <asp:Button ID="btnContinueOrder" runat="server" Text="Continue" Enabled="false" />
        <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    </asp:Panel>
    <script type="text/javascript">OnSysOrderBookStageChange();</script>
</form>
</body>
</html>
