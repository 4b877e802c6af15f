<%@ Control Language="C#" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.Controls.DiskUsages" %>
<%@ Register TagPrefix="asp" Namespace="System.Web.UI.DataVisualization.Charting" Assembly="System.Web.DataVisualization" %>
<asp:Chart ID="Chart1" runat="server">
    <Series><asp:Series Name="Series1" ChartType="Pie" /></Series>
    <ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas>
</asp:Chart>
<asp:Label ID="LabelFreeSpace" runat="server" /> <asp:Label ID="LabelMediaRecordings" runat="server" /> <asp:Label ID="LabelOtherData" runat="server" />
