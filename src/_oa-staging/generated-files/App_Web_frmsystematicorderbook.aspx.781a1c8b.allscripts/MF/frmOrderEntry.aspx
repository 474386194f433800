<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmOrderEntry.aspx.cs" Inherits="MF_frmOrderEntry" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Order Entry</title></head>
<body style="font-family: Arial, sans-serif; font-size: 12px;">
<form id="form1" runat="server">
    <h3><asp:Label ID="lblAction" runat="server" /> systematic order</h3>
    <table>
        <tr><td>Order No:</td><td><asp:Label ID="lblTransNo" runat="server" /></td></tr>
        <tr><td>Client Id:</td><td><asp:Label ID="lblClientId" runat="server" /></td></tr>
        <tr><td>Scheme:</td><td><asp:Label ID="lblScheme" runat="server" /></td></tr>
        <tr><td>Transaction Type:</td><td><asp:Label ID="lblTransType" runat="server" /></td></tr>
        <tr><td>Installment Amount:</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
    <asp:Label ID="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
