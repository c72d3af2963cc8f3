<%@ Page Title="Log in" Language="C#" MasterPageFile="~/Site.Master" Inherits="CDN.Web.Account.Login" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:PlaceHolder ID="ErrorMessage" Visible="false" runat="server">
        <p><asp:Literal ID="FailureText" runat="server" /></p>
    </asp:PlaceHolder>
    <label>User name <asp:TextBox ID="UserName" runat="server" /></label>
    <label>Password <asp:TextBox ID="Password" TextMode="Password" runat="server" /></label>
    <asp:Button ID="LoginButton" Text="Log in" OnClick="LogIn" runat="server" />
</asp:Content>
