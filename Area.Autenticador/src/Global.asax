<%@ Application Codebehind="Global.asax.cs" Inherits="Area.Autenticador.MvcApplication" Language="C#" %>
