<%@ Page Title="Contact" Language="C#" MasterPageFile="~/Site.Master" Inherits="CDN.Web.Contact" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><asp:Literal ID="ErrorMessage" runat="server" /></p>
    <label>Link <asp:TextBox ID="LinkText" runat="server" /></label>
    <asp:Button Text="Send" OnClick="SendContactClick" runat="server" />
</asp:Content>
