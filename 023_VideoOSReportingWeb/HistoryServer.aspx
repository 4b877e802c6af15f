<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryServer" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <rw:HistoryHeader ID="HistoryHeader" runat="server" />
    <rw:TimescaleGraph ID="CPUUsage" runat="server" />
    <rw:TimescaleGraph ID="MemoryAvailable" runat="server" />
    <asp:Panel ID="PanelIncidents" runat="server" Visible="false">
        <h3><asp:Label ID="Header1" runat="server" /></h3>
        <asp:Timer ID="Incidents_Timer" runat="server" Interval="10000" OnTick="Incidents_Timer_Tick" />
        <asp:UpdatePanel ID="UpdatePanel_Incidents" runat="server">
            <Triggers><asp:AsyncPostBackTrigger ControlID="Incidents_Timer" EventName="Tick" /></Triggers>
            <ContentTemplate>
            <asp:DataGrid ID="dgIncidents" runat="server" AutoGenerateColumns="false" AllowSorting="true"
                OnItemDataBound="DataGridIncidents_ItemDataBound" OnSortCommand="DataGridIncidents_SortCommand">
                <Columns>
                    <asp:TemplateColumn SortExpression="RecorderName"><ItemTemplate><asp:Label ID="LabelName" runat="server" /></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn SortExpression="StartTime"><ItemTemplate><asp:Label ID="LabelStartTime" runat="server" /></ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn SortExpression="EndTime"><ItemTemplate><asp:Label ID="LabelEndTime" runat="server" /></ItemTemplate></asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
