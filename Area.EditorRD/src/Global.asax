<%@ Application Codebehind="WebApiApplication.cs" Inherits="Area.EditorRD.WebApiApplication" Language="C#" %>
