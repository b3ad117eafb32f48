<%@ Application Codebehind="Global.asax.cs" Inherits="ServidorDados.MvcApplication" Language="C#" %>
