<%@ Page Language="C#" Inherits="CDN.Web.Errors.Forbidden" %>
<!DOCTYPE html>
<html>
<head><title>Forbidden</title></head>
<body><h1>Forbidden</h1></body>
</html>
