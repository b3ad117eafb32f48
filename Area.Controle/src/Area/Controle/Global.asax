<%@ Application Codebehind="Global.asax.cs" Inherits="Area.Controle.WebApiApplication" Language="C#" %>
