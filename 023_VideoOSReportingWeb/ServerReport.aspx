<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.ServerReport" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Timer ID="Timer" runat="server" Interval="5000" OnTick="Timer_Tick" />
    <h2><asp:Label ID="LabelServerName" runat="server" /></h2>
    <asp:UpdatePanel ID="CPUUsage_UpdatePanel" runat="server" UpdateMode="Conditional">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="CPUUsage" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="MemoryAvailable_UpdatePanel" runat="server" UpdateMode="Conditional">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="MemoryAvailable" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:HyperLink ID="hlHistory" runat="server"><asp:Label ID="LabelHistory" runat="server" /></asp:HyperLink>
</asp:Content>
