<%@ Page Title="Home" Language="C#" MasterPageFile="~/Site.Master" Inherits="CDN.Web._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>CDN</h1>
</asp:Content>
