<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryNetwork" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <rw:HistoryHeader ID="HistoryHeader" runat="server" />
    <asp:Repeater ID="repNetwork" runat="server">
        <ItemTemplate><h3><%# Eval("AdapterName") %></h3></ItemTemplate>
    </asp:Repeater>
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
