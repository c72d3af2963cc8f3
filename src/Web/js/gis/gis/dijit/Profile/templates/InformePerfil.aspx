<%@ Page Language="C#" Inherits="CDN.js.gis.gis.dijit.Profile.templates.InformePerfil" %>
<!DOCTYPE html>
<html>
<head><title>Informe de perfil</title></head>
<body></body>
</html>
