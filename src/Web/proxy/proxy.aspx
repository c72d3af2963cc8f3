<%@ Page Language="C#" Inherits="CDN.proxy.proxy" %>
<form id="form1" runat="server"></form>
