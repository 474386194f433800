<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmViewScheme.aspx.cs" Inherits="MF_frmViewScheme" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Scheme Details</title></head>
<body style="font-family: Arial, sans-serif; font-size: 12px;">
<form id="form1" runat="server">
    <h3>Scheme Details</h3>
    <asp:DetailsView ID="dvScheme" runat="server" AutoGenerateRows="true" EmptyDataText="Scheme not found." />
</form>
</body>
</html>
