namespace VideoOS.Server.Webservice.Shared.WebViewerClientService
{
    using System.ServiceModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.videoos/WebViewerClientService/2007/05/01", ConfigurationName="VideoOS.Server.Webservice.Shared.WebViewerClientService.IWebViewerClientService")]
    public interface IWebViewerClientService
    {

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/QuerySy" +
            "stemInfo", ReplyAction="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/Q" +
            "uerySystemInfoResponse")]
        string QuerySystemInfo();

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/QuerySi" +
            "teInfo", ReplyAction="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/Qu" +
            "erySiteInfoResponse")]
        string QuerySiteInfo();

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/QueryVi" +
            "ewGroupInfo", ReplyAction="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/Qu" +
            "eryViewGroupInfoResponse")]
        string QueryViewGroupInfo();

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/QueryVi" +
            "ewDataInfo", ReplyAction="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/Qu" +
            "eryViewDataInfoResponse")]
        string QueryViewDataInfo(string viewGroupId);

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/UpdateV" +
            "iewDataInfo", ReplyAction="http://schemas.videoos/WebViewerClientService/2007/05/01/IWebViewerClientService/Up" +
            "dateViewDataInfoResponse")]
        string UpdateViewDataInfo(string viewGroupId, string viewGroupDataXml);
    }
    
    public static class NamespaceInfo
    {
        public const string WebViewerClientService = "http://schemas.videoos/WebViewerClientService/2007/05/01";
    }

}
