<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.HistoryDisks" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <rw:HistoryHeader ID="HistoryHeader" runat="server" />
    <asp:Repeater ID="repDisks" runat="server">
        <ItemTemplate><h3><%# Eval("DiskName") %></h3></ItemTemplate>
    </asp:Repeater>
    <asp:Label ID="LabelTimeZoneInfo" runat="server" />
</asp:Content>
