<%@ Application Codebehind="Global.asax.cs" Inherits="LantaFen.MvcApplication" Language="C#" %>
