<%@ Page Language="C#" Inherits="CDN.js.MVC.Vistas.Plantillas.Gea.OrdenesDeTrabajo.ImprimirOT" %>
<!DOCTYPE html>
<html>
<head><title>Imprimir orden de trabajo</title></head>
<body></body>
</html>
