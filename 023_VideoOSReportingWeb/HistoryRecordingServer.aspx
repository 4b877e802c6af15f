<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryRecordingServer" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <rw:HistoryHeader ID="HistoryHeader" runat="server" />
    <rw:TimescaleGraph ID="CPUUsage" runat="server" />
    <rw:TimescaleGraph ID="MemoryAvailable" runat="server" />
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
