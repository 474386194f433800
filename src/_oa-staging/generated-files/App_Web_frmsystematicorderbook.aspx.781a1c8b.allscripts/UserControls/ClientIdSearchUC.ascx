<%@ Control Language="C#" AutoEventWireup="true" CodeFile="ClientIdSearchUC.ascx.cs" Inherits="UserControls_ClientIdSearchUC" %>
<asp:Label ID="lblGroupId" runat="server" AssociatedControlID="ddlGroupId" Text="Group Id:" />
<asp:DropDownList ID="ddlGroupId" runat="server" />
<asp:Label ID="lblClientId" runat="server" AssociatedControlID="txtClientId" Text="Client Id:" />
<asp:TextBox ID="txtClientId" runat="server" MaxLength="20" />
