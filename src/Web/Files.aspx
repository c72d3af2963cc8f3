<%@ Page Title="Files" Language="C#" MasterPageFile="~/Site.Master" Inherits="CDN.Web.Files" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><asp:Literal ID="ErrorMessage" runat="server" /></p>
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="UploadFileButton" Text="Upload" OnClick="UploadFileButton_Click" runat="server" />
    <asp:ListView ID="ListView1" runat="server">
        <LayoutTemplate><ul><li id="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
        <ItemTemplate><li><a href="<%# Eval("Data") %>" download="<%# HttpUtility.HtmlEncode(Eval("FileName")) %>"><%# HttpUtility.HtmlEncode(Eval("FileName")) %></a></li></ItemTemplate>
    </asp:ListView>
</asp:Content>
