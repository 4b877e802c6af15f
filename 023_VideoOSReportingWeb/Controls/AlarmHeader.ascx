<%@ Control Language="C#" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.Controls.AlarmHeader" %>
<h2><asp:Label ID="Header6" runat="server" /></h2>
<asp:HyperLink ID="hlDay" runat="server"><asp:Label ID="LabelDay" runat="server" /></asp:HyperLink>
<asp:HyperLink ID="hlWeek" runat="server"><asp:Label ID="LabelWeek" runat="server" /></asp:HyperLink>
<asp:HyperLink ID="hlMonth" runat="server"><asp:Label ID="LabelMonth" runat="server" /></asp:HyperLink>
<asp:HyperLink ID="hlSixMonth" runat="server"><asp:Label ID="LabelSixMonth" runat="server" /></asp:HyperLink>
<asp:HyperLink ID="hlYear" runat="server"><asp:Label ID="LabelYear" runat="server" /></asp:HyperLink>
<asp:LinkButton ID="LinkButtonPrint" runat="server" OnClick="LinkButtonPrint_Click"><asp:Image ID="ImagePrint" runat="server" AlternateText="PDF" /></asp:LinkButton>
<asp:LinkButton ID="LinkButtonRefresh" runat="server" OnClick="LinkButtonRefresh_Click"><asp:Image ID="ImageRefresh" runat="server" AlternateText="Refresh" /></asp:LinkButton>
<asp:Label ID="LabelSelectReportType" runat="server" />
<asp:DropDownList ID="DropDownListReport" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListReport_SelectedIndexChanged" />
