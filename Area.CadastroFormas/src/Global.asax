<%@ Application Codebehind="Global.asax.cs" Inherits="Area.CadastroFormas.MvcApplication" Language="C#" %>
