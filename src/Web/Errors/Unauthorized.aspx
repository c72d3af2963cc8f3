<%@ Page Language="C#" Inherits="CDN.Web.Errors.Unauthorized" %>
<!DOCTYPE html>
<html>
<head><title>Unauthorized</title></head>
<body><h1>Unauthorized</h1></body>
</html>
