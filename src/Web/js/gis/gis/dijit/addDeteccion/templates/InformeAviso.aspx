<%@ Page Language="C#" Inherits="CDN.js.gis.gis.dijit.addDeteccion.templates.InformeAviso" %>
<!DOCTYPE html>
<html>
<head><title>Informe de aviso</title></head>
<body></body>
</html>
