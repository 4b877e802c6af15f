<%@ Control Language="C#" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.Controls.FailoverServerStatus" %>
<asp:Image ID="ImageServerOK" runat="server" /><asp:Image ID="ImageServerError" runat="server" /><asp:Image ID="ImageServerUnknown" runat="server" />
<asp:Label ID="LabelLabel" runat="server" />
