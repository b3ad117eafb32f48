<%@ Application Codebehind="WebApiApplication.cs" Inherits="Area.SetoresShape.WebApiApplication" Language="C#" %>
