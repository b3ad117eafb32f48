<%@ Application Codebehind="WebApiApplication.cs" Inherits="Area.Setores.WebApiApplication" Language="C#" %>
