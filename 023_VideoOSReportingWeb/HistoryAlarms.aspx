<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryAlarms" %>
<%@ Register TagPrefix="uc" TagName="AlarmHeader" Src="~/Controls/AlarmHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="AlarmGraph" Src="~/Controls/AlarmGraph.ascx" %>
<%@ Register TagPrefix="uc" TagName="AlarmSummaryGraph" Src="~/Controls/AlarmSummaryGraph.ascx" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:AlarmHeader ID="AlarmHeader" runat="server" />
    <asp:Panel ID="PanelBody" runat="server">
        <asp:Label ID="LabelType" runat="server" />
        <asp:DropDownList ID="DropDownListType" runat="server" AutoPostBack="true" DataTextField="Name" DataValueField="ReportId" OnSelectedIndexChanged="DropDownListType_SelectedIndexChanged" />
        <asp:Label ID="LabelAdditionalType" runat="server" />
        <asp:DropDownList ID="DropDownListAdditionalType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListAdditionalType_SelectedIndexChanged" />
        <uc:AlarmGraph ID="AlarmGraph" runat="server" />
        <uc:AlarmSummaryGraph ID="AlarmSummaryGraph" runat="server" />
        <asp:Label ID="LabelTypeCompare" runat="server" />
        <asp:DropDownList ID="DropDownListTypeCompare" runat="server" AutoPostBack="true" DataTextField="Name" DataValueField="ReportId" OnSelectedIndexChanged="DropDownListTypeCompare_SelectedIndexChanged" />
        <asp:Label ID="LabelAdditionalTypeCompare" runat="server" />
        <asp:DropDownList ID="DropDownListAdditionalTypeCompare" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListAdditionalTypeCompare_SelectedIndexChanged" />
        <uc:AlarmGraph ID="AlarmGraphCompare" runat="server" />
        <uc:AlarmSummaryGraph ID="AlarmSummaryGraphCompare" runat="server" />
    </asp:Panel>
    <asp:Label ID="LabelIncomplete" runat="server" />
    <asp:Label ID="LabelUnresponsive" runat="server" />
    <asp:DataGrid ID="DataGridServers" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundColumn DataField="Name" />
            <asp:BoundColumn DataField="StateField" />
        </Columns>
    </asp:DataGrid>
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
