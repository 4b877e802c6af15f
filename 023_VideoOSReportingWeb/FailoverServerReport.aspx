<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.FailoverServerReport" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<%@ Register TagPrefix="uc" TagName="FailoverServerStatus" Src="~/Controls/FailoverServerStatus.ascx" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Timer ID="Timer" runat="server" Interval="5000" OnTick="Timer_Tick" />
    <h2><asp:Label ID="LabelServerName" runat="server" /></h2>
    <asp:UpdatePanel ID="UpdatePanel_ServerStatus" runat="server" UpdateMode="Conditional">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><uc:FailoverServerStatus ID="FailoverServerStatus" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel_CPUUsage" runat="server" UpdateMode="Conditional">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="CPUUsage" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel_MemoryAvailable" runat="server" UpdateMode="Conditional">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="MemoryAvailable" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:HyperLink ID="hlHistory" runat="server"><asp:Label ID="LabelHistory" runat="server" /></asp:HyperLink>
    <h3><asp:Label ID="LabelMonitoredRecordingServers" runat="server" /></h3>
    <asp:Timer ID="MonitoredRecordingServers_Timer" runat="server" Interval="6000" OnTick="MonitoredRecordingServers_Timer_Tick" />
    <asp:UpdatePanel ID="Update_MonitoredRecordingServers" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="MonitoredRecordingServers_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate>
        <asp:DataGrid ID="dgRecordingServers" runat="server" AutoGenerateColumns="false" OnItemDataBound="DataGridRecordingServers_ItemDataBound">
            <Columns>
                <asp:TemplateColumn><ItemTemplate><asp:Label ID="LabelName" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn><ItemTemplate><asp:Image ID="StatusImage" runat="server" /> <asp:Label ID="LabelStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn><ItemTemplate><asp:Label ID="LabelPosition" runat="server" /></ItemTemplate></asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
