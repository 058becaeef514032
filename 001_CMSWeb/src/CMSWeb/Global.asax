<%@ Application Codebehind="Global.asax.cs" Inherits="CMSWeb.MvcApplication" Language="C#" %>
