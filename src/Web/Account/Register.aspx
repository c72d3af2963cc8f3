<%@ Page Title="Register" Language="C#" MasterPageFile="~/Site.Master" Inherits="CDN.Web.Account.Register" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><asp:Literal ID="ErrorMessage" runat="server" /></p>
    <label>User name <asp:TextBox ID="UserName" runat="server" /></label>
    <label>Password <asp:TextBox ID="Password" TextMode="Password" runat="server" /></label>
    <label>Confirm password <asp:TextBox ID="ConfirmPassword" TextMode="Password" runat="server" /></label>
    <asp:Button ID="RegisterButton" Text="Register" OnClick="CreateUser_Click" runat="server" />
</asp:Content>
