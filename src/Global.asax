<%@ Application Inherits="Proyeccion.FrontEnd.MvcApplication" Language="C#" %>
