<%@ Page Language="C#" Inherits="CDN.Web.Errors.InternalServerError" %>
<!DOCTYPE html>
<html>
<head><title>Internal server error</title></head>
<body><h1>Internal server error</h1><pre><%: Message %></pre></body>
</html>
