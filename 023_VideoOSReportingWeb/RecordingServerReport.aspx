<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.RecordingServerReport" %>
<%@ Register TagPrefix="rw" Namespace="VideoOS.Reporting.Web.Controls" Assembly="VideoOS.Reporting.Web" %>
<%@ Register TagPrefix="uc" TagName="DiskUsages" Src="~/Controls/DiskUsages.ascx" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h2><asp:Label ID="LabelServerName" runat="server" /></h2>
    <asp:Timer ID="ServerStatus_Timer" runat="server" Interval="5000" OnTick="ServerStatus_Timer_Tick" />
    <asp:UpdatePanel ID="UpdatePanel_ServerStatus" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="ServerStatus_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:ServerStatus ID="ServerStatus" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:Timer ID="CPUUsage_Timer" runat="server" Interval="5000" OnTick="CpuUsage_Timer_Tick" />
    <asp:UpdatePanel ID="UpdatePanel_CPUUsage" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="CPUUsage_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="CPUUsage" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:Timer ID="MemoryAvailable_Timer" runat="server" Interval="5000" OnTick="MemoryAvailable_Timer_Tick" />
    <asp:UpdatePanel ID="UpdatePanel_MemoryAvailable" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="MemoryAvailable_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate><rw:LiveCounter ID="MemoryAvailable" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <asp:HyperLink ID="hlRecordingServerHistory" runat="server"><asp:Label ID="LabelRecordingServerHistory" runat="server" /></asp:HyperLink>
    <h3><asp:Label ID="LabelDisks" runat="server" /></h3>
    <asp:Repeater ID="repDisks" runat="server" OnItemDataBound="RepDisks_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="LabelFreeData" runat="server" />
            <uc:DiskUsages ID="DiskUsages" runat="server" />
            <asp:Timer ID="DiskRead_Timer" runat="server" Interval="5000" OnTick="DiskRead_Timer_Tick" />
            <rw:LiveCounter ID="DiskRead" runat="server" />
            <asp:Timer ID="DiskWrite_Timer" runat="server" Interval="5000" OnTick="DiskWrite_Timer_Tick" />
            <rw:LiveCounter ID="DiskWrite" runat="server" />
        </ItemTemplate>
    </asp:Repeater>
    <asp:HyperLink ID="hlDisksHistory" runat="server"><asp:Label ID="LabelDisksHistory" runat="server" /></asp:HyperLink>
    <h3><asp:Label ID="LabelStorage" runat="server" /></h3>
    <asp:Repeater ID="repStorage" runat="server" OnItemDataBound="RepStorage_ItemDataBound">
        <ItemTemplate>
            <asp:Label ID="LabelStorage" runat="server" /> <asp:Label ID="LabelName" runat="server" /> <asp:Label ID="LabelPath" runat="server" /> <asp:Label ID="LabelUsages" runat="server" />
            <div id="divPercentage" runat="server"></div>
            <asp:Label ID="LabelArchiveRecordingFirstPart" runat="server" /><asp:Label ID="LabelArchiveRecordingDays" runat="server" /><asp:Label ID="LabelArchiveRecordingLarstPart" runat="server" />
            <asp:HyperLink ID="hlStorageHistory" runat="server"><asp:Label ID="LabelStorageHistory" runat="server" /></asp:HyperLink>
            <asp:Repeater ID="repArchive" runat="server" OnItemDataBound="RepArchive_ItemDataBound">
                <ItemTemplate>
                    <asp:Label ID="LabelArchive" runat="server" /> <asp:Label ID="LabelPath" runat="server" /> <asp:Label ID="LabelUsages" runat="server" />
                    <div id="divPercentage" runat="server"></div>
                    <asp:Label ID="LabelArchiveRecordingFirstPart" runat="server" /><asp:Label ID="LabelArchiveRecordingDays" runat="server" /><asp:Label ID="LabelArchiveRecordingLarstPart" runat="server" />
                </ItemTemplate>
            </asp:Repeater>
        </ItemTemplate>
    </asp:Repeater>
    <h3><asp:Label ID="LabelNetwork" runat="server" /></h3>
    <asp:Timer ID="Network_Timer" runat="server" Interval="5000" OnTick="Network_Timer_Tick" />
    <asp:UpdatePanel ID="UpdatePanel_Network" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Network_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate>
        <asp:DataGrid ID="dgNetwork" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            OnItemDataBound="DataGridNetwork_ItemDataBound" OnSortCommand="DataGridNetwork_SortCommand">
            <Columns>
                <asp:TemplateColumn SortExpression="InstanceName"><ItemTemplate><asp:Label ID="LabelName" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="ReceivedSec"><ItemTemplate><asp:Label ID="LabelReceived" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="SentSec"><ItemTemplate><asp:Label ID="LabelSent" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="Total"><ItemTemplate><asp:Label ID="LabelTotal" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="Utilization"><ItemTemplate><asp:Label ID="LabelUtilization" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="CurrentBandwidth"><ItemTemplate><asp:Label ID="LabelSpeed" runat="server" /></ItemTemplate></asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:HyperLink ID="hlNetworkHistory" runat="server"><asp:Label ID="LabelNetworkHistory" runat="server" /></asp:HyperLink>
    <h3><asp:Label ID="LabelCameras" runat="server" /></h3>
    <asp:Timer ID="Cameras_Timer" runat="server" Interval="10000" OnTick="Cameras_Timer_Tick" />
    <asp:UpdatePanel ID="Update_Cameras" runat="server">
        <Triggers><asp:AsyncPostBackTrigger ControlID="Cameras_Timer" EventName="Tick" /></Triggers>
        <ContentTemplate>
        <asp:DataGrid ID="dgCameras" runat="server" AutoGenerateColumns="false" AllowSorting="true" ShowFooter="true"
            OnItemDataBound="DataGridCameras_ItemDataBound" OnSortCommand="DataGridCameras_SortCommand">
            <Columns>
                <asp:TemplateColumn SortExpression="ErrorState"><ItemTemplate><asp:Label ID="LabelStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="Recording"><ItemTemplate><asp:Image ID="ImageRecording" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="DeviceName"><ItemTemplate><asp:HyperLink ID="hlName" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="RecordingStorageName"><ItemTemplate><asp:Label ID="LabelStorage" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="UsedSpaceInBytesRaw"><ItemTemplate><asp:Label ID="LabelUsedSpace" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="DefaultLiveStreamFpsValue"><ItemTemplate><asp:Label ID="LabelLiveFPS" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="RecordingStreamFpsValue"><ItemTemplate><asp:Label ID="LabelRecordingFPS" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="DefaultLiveStreamFormat"><ItemTemplate><asp:Label ID="LabelLiveVideoFormat" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="RecordingStreamFormat"><ItemTemplate><asp:Label ID="LabelRecordingVideoFormat" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn SortExpression="KbpsValue"><ItemTemplate><asp:Label ID="LabelMediaDataReceived" runat="server" /></ItemTemplate></asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
