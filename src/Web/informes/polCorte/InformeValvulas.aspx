<%@ Page Language="C#" Inherits="CDN.informes.polCorte.InformeValvulas" %>
<!DOCTYPE html>
<html>
<head><title>Informe de válvulas</title></head>
<body></body>
</html>
