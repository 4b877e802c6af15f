<%@ Application Language="C#" Inherits="VideoOS.Reporting.Web.Global" %>
