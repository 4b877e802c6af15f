<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryStorage" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <rw:HistoryHeader ID="HistoryHeader" runat="server" />
    <asp:Repeater ID="repStorage" runat="server" OnItemDataBound="RepStorage_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="LabelName" runat="server" /> <asp:Label ID="LabelNameValue" runat="server" />
            <asp:Label ID="LabelParth" runat="server" /> <asp:Label ID="LabelParthValue" runat="server" />
            <asp:Label ID="LabelSize" runat="server" /> <asp:Label ID="LabelSizeValue" runat="server" />
            <asp:Label ID="LabelUsed" runat="server" /> <asp:Label ID="LabelUsedValue" runat="server" />
            <rw:TimescaleGraph ID="DiskUsage" runat="server" />
            <asp:Repeater ID="repArchive" runat="server" OnItemDataBound="RepArchive_ItemDataBound">
                <ItemTemplate>
            <asp:Label ID="LabelName" runat="server" /> <asp:Label ID="LabelNameValue" runat="server" />
            <asp:Label ID="LabelParth" runat="server" /> <asp:Label ID="LabelParthValue" runat="server" />
            <asp:Label ID="LabelSize" runat="server" /> <asp:Label ID="LabelSizeValue" runat="server" />
            <asp:Label ID="LabelUsed" runat="server" /> <asp:Label ID="LabelUsedValue" runat="server" />
            <rw:TimescaleGraph ID="DiskUsage" runat="server" />
                </ItemTemplate>
            </asp:Repeater>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
