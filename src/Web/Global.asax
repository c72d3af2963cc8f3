<%@ Application Language="C#" Inherits="CDN.Web.Global" %>
