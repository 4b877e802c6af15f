<%@ Control Language="C#" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.Controls.AlarmSummaryGraph" %>
<%@ Register TagPrefix="asp" Namespace="System.Web.UI.DataVisualization.Charting" Assembly="System.Web.DataVisualization" %>
<h3><asp:Label ID="Header1" runat="server" /></h3>
<asp:Chart ID="Chart1" runat="server">
    <Series><asp:Series Name="Series1" /></Series>
    <ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas>
</asp:Chart>
