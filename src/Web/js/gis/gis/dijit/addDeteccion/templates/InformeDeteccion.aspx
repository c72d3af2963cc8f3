<%@ Page Language="C#" Inherits="CDN.js.gis.gis.dijit.addDeteccion.templates.InformeDeteccion" %>
<!DOCTYPE html>
<html>
<head><title>Informe de detección</title></head>
<body></body>
</html>
