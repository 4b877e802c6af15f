<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.CameraReport" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h2><asp:Label ID="LabelCameras" runat="server" /></h2>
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
