<%@ Application Codebehind="Global.asax.cs" Inherits="FixedAssetsManagement.Global" Language="C#" %>
