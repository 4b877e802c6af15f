namespace VideoOS.RecorderWebservice.Shared.Status2 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RecorderStatusService2Soap", Namespace="http://videoos.net/2/XProtectCSRecorderStatus2")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MediaStreamStatisticsBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceStatisticsBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusBase))]
    public class RecorderStatusService2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback StartStatusSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback StopStatusSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubscribeEventStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubscribeDeviceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubscribeHardwareStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubscribeConfigurationStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentDeviceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentHardwareStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRecorderStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRecordingStorageStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArchiveStorageStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVideoDeviceStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAudioDeviceStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMetadataDeviceStatisticsOperationCompleted;
        
        /// <remarks/>
        public RecorderStatusService2() {
            this.Url = "http://localhost/RecorderAPIGenerator/RecorderStatusService2.asmx";
        }
        
        /// <remarks/>
        public event GetVersionCompletedEventHandler GetVersionCompleted;
        
        /// <remarks/>
        public event StartStatusSessionCompletedEventHandler StartStatusSessionCompleted;
        
        /// <remarks/>
        public event StopStatusSessionCompletedEventHandler StopStatusSessionCompleted;
        
        /// <remarks/>
        public event SubscribeEventStatusCompletedEventHandler SubscribeEventStatusCompleted;
        
        /// <remarks/>
        public event SubscribeDeviceStatusCompletedEventHandler SubscribeDeviceStatusCompleted;
        
        /// <remarks/>
        public event SubscribeHardwareStatusCompletedEventHandler SubscribeHardwareStatusCompleted;
        
        /// <remarks/>
        public event SubscribeConfigurationStatusCompletedEventHandler SubscribeConfigurationStatusCompleted;
        
        /// <remarks/>
        public event GetStatusCompletedEventHandler GetStatusCompleted;
        
        /// <remarks/>
        public event GetCurrentDeviceStatusCompletedEventHandler GetCurrentDeviceStatusCompleted;
        
        /// <remarks/>
        public event GetCurrentHardwareStatusCompletedEventHandler GetCurrentHardwareStatusCompleted;
        
        /// <remarks/>
        public event GetRecorderStatusCompletedEventHandler GetRecorderStatusCompleted;
        
        /// <remarks/>
        public event GetRecordingStorageStatusCompletedEventHandler GetRecordingStorageStatusCompleted;
        
        /// <remarks/>
        public event GetArchiveStorageStatusCompletedEventHandler GetArchiveStorageStatusCompleted;
        
        /// <remarks/>
        public event GetVideoDeviceStatisticsCompletedEventHandler GetVideoDeviceStatisticsCompleted;
        
        /// <remarks/>
        public event GetAudioDeviceStatisticsCompletedEventHandler GetAudioDeviceStatisticsCompleted;
        
        /// <remarks/>
        public event GetMetadataDeviceStatisticsCompletedEventHandler GetMetadataDeviceStatisticsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetVersion", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetVersion() {
            object[] results = this.Invoke("GetVersion", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersion", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetVersionAsync() {
            this.GetVersionAsync(null);
        }
        
        /// <remarks/>
        public void GetVersionAsync(object userState) {
            if ((this.GetVersionOperationCompleted == null)) {
                this.GetVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            this.InvokeAsync("GetVersion", new object[0], this.GetVersionOperationCompleted, userState);
        }
        
        private void OnGetVersionOperationCompleted(object arg) {
            if ((this.GetVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/StartStatusSession", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid StartStatusSession(string token) {
            object[] results = this.Invoke("StartStatusSession", new object[] {
                        token});
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStartStatusSession(string token, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StartStatusSession", new object[] {
                        token}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Guid EndStartStatusSession(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public void StartStatusSessionAsync(string token) {
            this.StartStatusSessionAsync(token, null);
        }
        
        /// <remarks/>
        public void StartStatusSessionAsync(string token, object userState) {
            if ((this.StartStatusSessionOperationCompleted == null)) {
                this.StartStatusSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartStatusSessionOperationCompleted);
            }
            this.InvokeAsync("StartStatusSession", new object[] {
                        token}, this.StartStatusSessionOperationCompleted, userState);
        }
        
        private void OnStartStatusSessionOperationCompleted(object arg) {
            if ((this.StartStatusSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartStatusSessionCompleted(this, new StartStatusSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/StopStatusSession", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StopStatusSession(string token, System.Guid statusSessionId) {
            this.Invoke("StopStatusSession", new object[] {
                        token,
                        statusSessionId});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStopStatusSession(string token, System.Guid statusSessionId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StopStatusSession", new object[] {
                        token,
                        statusSessionId}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndStopStatusSession(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void StopStatusSessionAsync(string token, System.Guid statusSessionId) {
            this.StopStatusSessionAsync(token, statusSessionId, null);
        }
        
        /// <remarks/>
        public void StopStatusSessionAsync(string token, System.Guid statusSessionId, object userState) {
            if ((this.StopStatusSessionOperationCompleted == null)) {
                this.StopStatusSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStopStatusSessionOperationCompleted);
            }
            this.InvokeAsync("StopStatusSession", new object[] {
                        token,
                        statusSessionId}, this.StopStatusSessionOperationCompleted, userState);
        }
        
        private void OnStopStatusSessionOperationCompleted(object arg) {
            if ((this.StopStatusSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StopStatusSessionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/SubscribeEventStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubscribeEventStatus(string token, System.Guid statusSessionId, System.Guid[] eventIds) {
            this.Invoke("SubscribeEventStatus", new object[] {
                        token,
                        statusSessionId,
                        eventIds});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubscribeEventStatus(string token, System.Guid statusSessionId, System.Guid[] eventIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeEventStatus", new object[] {
                        token,
                        statusSessionId,
                        eventIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubscribeEventStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SubscribeEventStatusAsync(string token, System.Guid statusSessionId, System.Guid[] eventIds) {
            this.SubscribeEventStatusAsync(token, statusSessionId, eventIds, null);
        }
        
        /// <remarks/>
        public void SubscribeEventStatusAsync(string token, System.Guid statusSessionId, System.Guid[] eventIds, object userState) {
            if ((this.SubscribeEventStatusOperationCompleted == null)) {
                this.SubscribeEventStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubscribeEventStatusOperationCompleted);
            }
            this.InvokeAsync("SubscribeEventStatus", new object[] {
                        token,
                        statusSessionId,
                        eventIds}, this.SubscribeEventStatusOperationCompleted, userState);
        }
        
        private void OnSubscribeEventStatusOperationCompleted(object arg) {
            if ((this.SubscribeEventStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubscribeEventStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/SubscribeDeviceStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubscribeDeviceStatus(string token, System.Guid statusSessionId, System.Guid[] deviceIds) {
            this.Invoke("SubscribeDeviceStatus", new object[] {
                        token,
                        statusSessionId,
                        deviceIds});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubscribeDeviceStatus(string token, System.Guid statusSessionId, System.Guid[] deviceIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeDeviceStatus", new object[] {
                        token,
                        statusSessionId,
                        deviceIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubscribeDeviceStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SubscribeDeviceStatusAsync(string token, System.Guid statusSessionId, System.Guid[] deviceIds) {
            this.SubscribeDeviceStatusAsync(token, statusSessionId, deviceIds, null);
        }
        
        /// <remarks/>
        public void SubscribeDeviceStatusAsync(string token, System.Guid statusSessionId, System.Guid[] deviceIds, object userState) {
            if ((this.SubscribeDeviceStatusOperationCompleted == null)) {
                this.SubscribeDeviceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubscribeDeviceStatusOperationCompleted);
            }
            this.InvokeAsync("SubscribeDeviceStatus", new object[] {
                        token,
                        statusSessionId,
                        deviceIds}, this.SubscribeDeviceStatusOperationCompleted, userState);
        }
        
        private void OnSubscribeDeviceStatusOperationCompleted(object arg) {
            if ((this.SubscribeDeviceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubscribeDeviceStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/SubscribeHardwareStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubscribeHardwareStatus(string token, System.Guid statusSessionId, System.Guid[] hardwareIds) {
            this.Invoke("SubscribeHardwareStatus", new object[] {
                        token,
                        statusSessionId,
                        hardwareIds});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubscribeHardwareStatus(string token, System.Guid statusSessionId, System.Guid[] hardwareIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeHardwareStatus", new object[] {
                        token,
                        statusSessionId,
                        hardwareIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubscribeHardwareStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SubscribeHardwareStatusAsync(string token, System.Guid statusSessionId, System.Guid[] hardwareIds) {
            this.SubscribeHardwareStatusAsync(token, statusSessionId, hardwareIds, null);
        }
        
        /// <remarks/>
        public void SubscribeHardwareStatusAsync(string token, System.Guid statusSessionId, System.Guid[] hardwareIds, object userState) {
            if ((this.SubscribeHardwareStatusOperationCompleted == null)) {
                this.SubscribeHardwareStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubscribeHardwareStatusOperationCompleted);
            }
            this.InvokeAsync("SubscribeHardwareStatus", new object[] {
                        token,
                        statusSessionId,
                        hardwareIds}, this.SubscribeHardwareStatusOperationCompleted, userState);
        }
        
        private void OnSubscribeHardwareStatusOperationCompleted(object arg) {
            if ((this.SubscribeHardwareStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubscribeHardwareStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/SubscribeConfigurationStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubscribeConfigurationStatus(string token, System.Guid statusSessionId, bool subscribe) {
            this.Invoke("SubscribeConfigurationStatus", new object[] {
                        token,
                        statusSessionId,
                        subscribe});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubscribeConfigurationStatus(string token, System.Guid statusSessionId, bool subscribe, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeConfigurationStatus", new object[] {
                        token,
                        statusSessionId,
                        subscribe}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubscribeConfigurationStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SubscribeConfigurationStatusAsync(string token, System.Guid statusSessionId, bool subscribe) {
            this.SubscribeConfigurationStatusAsync(token, statusSessionId, subscribe, null);
        }
        
        /// <remarks/>
        public void SubscribeConfigurationStatusAsync(string token, System.Guid statusSessionId, bool subscribe, object userState) {
            if ((this.SubscribeConfigurationStatusOperationCompleted == null)) {
                this.SubscribeConfigurationStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubscribeConfigurationStatusOperationCompleted);
            }
            this.InvokeAsync("SubscribeConfigurationStatus", new object[] {
                        token,
                        statusSessionId,
                        subscribe}, this.SubscribeConfigurationStatusOperationCompleted, userState);
        }
        
        private void OnSubscribeConfigurationStatusOperationCompleted(object arg) {
            if ((this.SubscribeConfigurationStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubscribeConfigurationStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Status GetStatus(string token, System.Guid statusSessionId, int millisecondsTimeout) {
            object[] results = this.Invoke("GetStatus", new object[] {
                        token,
                        statusSessionId,
                        millisecondsTimeout});
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetStatus(string token, System.Guid statusSessionId, int millisecondsTimeout, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetStatus", new object[] {
                        token,
                        statusSessionId,
                        millisecondsTimeout}, callback, asyncState);
        }
        
        /// <remarks/>
        public Status EndGetStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public void GetStatusAsync(string token, System.Guid statusSessionId, int millisecondsTimeout) {
            this.GetStatusAsync(token, statusSessionId, millisecondsTimeout, null);
        }
        
        /// <remarks/>
        public void GetStatusAsync(string token, System.Guid statusSessionId, int millisecondsTimeout, object userState) {
            if ((this.GetStatusOperationCompleted == null)) {
                this.GetStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStatusOperationCompleted);
            }
            this.InvokeAsync("GetStatus", new object[] {
                        token,
                        statusSessionId,
                        millisecondsTimeout}, this.GetStatusOperationCompleted, userState);
        }
        
        private void OnGetStatusOperationCompleted(object arg) {
            if ((this.GetStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetStatusCompleted(this, new GetStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetCurrentDeviceStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Status GetCurrentDeviceStatus(string token, System.Guid[] deviceIds) {
            object[] results = this.Invoke("GetCurrentDeviceStatus", new object[] {
                        token,
                        deviceIds});
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCurrentDeviceStatus(string token, System.Guid[] deviceIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentDeviceStatus", new object[] {
                        token,
                        deviceIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public Status EndGetCurrentDeviceStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public void GetCurrentDeviceStatusAsync(string token, System.Guid[] deviceIds) {
            this.GetCurrentDeviceStatusAsync(token, deviceIds, null);
        }
        
        /// <remarks/>
        public void GetCurrentDeviceStatusAsync(string token, System.Guid[] deviceIds, object userState) {
            if ((this.GetCurrentDeviceStatusOperationCompleted == null)) {
                this.GetCurrentDeviceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCurrentDeviceStatusOperationCompleted);
            }
            this.InvokeAsync("GetCurrentDeviceStatus", new object[] {
                        token,
                        deviceIds}, this.GetCurrentDeviceStatusOperationCompleted, userState);
        }
        
        private void OnGetCurrentDeviceStatusOperationCompleted(object arg) {
            if ((this.GetCurrentDeviceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCurrentDeviceStatusCompleted(this, new GetCurrentDeviceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetCurrentHardwareStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Status GetCurrentHardwareStatus(string token, System.Guid[] hardwareIds) {
            object[] results = this.Invoke("GetCurrentHardwareStatus", new object[] {
                        token,
                        hardwareIds});
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCurrentHardwareStatus(string token, System.Guid[] hardwareIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentHardwareStatus", new object[] {
                        token,
                        hardwareIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public Status EndGetCurrentHardwareStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Status)(results[0]));
        }
        
        /// <remarks/>
        public void GetCurrentHardwareStatusAsync(string token, System.Guid[] hardwareIds) {
            this.GetCurrentHardwareStatusAsync(token, hardwareIds, null);
        }
        
        /// <remarks/>
        public void GetCurrentHardwareStatusAsync(string token, System.Guid[] hardwareIds, object userState) {
            if ((this.GetCurrentHardwareStatusOperationCompleted == null)) {
                this.GetCurrentHardwareStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCurrentHardwareStatusOperationCompleted);
            }
            this.InvokeAsync("GetCurrentHardwareStatus", new object[] {
                        token,
                        hardwareIds}, this.GetCurrentHardwareStatusOperationCompleted, userState);
        }
        
        private void OnGetCurrentHardwareStatusOperationCompleted(object arg) {
            if ((this.GetCurrentHardwareStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCurrentHardwareStatusCompleted(this, new GetCurrentHardwareStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetRecorderStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachAndConnectionState GetRecorderStatus(string token) {
            object[] results = this.Invoke("GetRecorderStatus", new object[] {
                        token});
            return ((AttachAndConnectionState)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRecorderStatus(string token, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRecorderStatus", new object[] {
                        token}, callback, asyncState);
        }
        
        /// <remarks/>
        public AttachAndConnectionState EndGetRecorderStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AttachAndConnectionState)(results[0]));
        }
        
        /// <remarks/>
        public void GetRecorderStatusAsync(string token) {
            this.GetRecorderStatusAsync(token, null);
        }
        
        /// <remarks/>
        public void GetRecorderStatusAsync(string token, object userState) {
            if ((this.GetRecorderStatusOperationCompleted == null)) {
                this.GetRecorderStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRecorderStatusOperationCompleted);
            }
            this.InvokeAsync("GetRecorderStatus", new object[] {
                        token}, this.GetRecorderStatusOperationCompleted, userState);
        }
        
        private void OnGetRecorderStatusOperationCompleted(object arg) {
            if ((this.GetRecorderStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRecorderStatusCompleted(this, new GetRecorderStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetRecordingStorageStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StorageStatus[] GetRecordingStorageStatus(string token) {
            object[] results = this.Invoke("GetRecordingStorageStatus", new object[] {
                        token});
            return ((StorageStatus[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRecordingStorageStatus(string token, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRecordingStorageStatus", new object[] {
                        token}, callback, asyncState);
        }
        
        /// <remarks/>
        public StorageStatus[] EndGetRecordingStorageStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StorageStatus[])(results[0]));
        }
        
        /// <remarks/>
        public void GetRecordingStorageStatusAsync(string token) {
            this.GetRecordingStorageStatusAsync(token, null);
        }
        
        /// <remarks/>
        public void GetRecordingStorageStatusAsync(string token, object userState) {
            if ((this.GetRecordingStorageStatusOperationCompleted == null)) {
                this.GetRecordingStorageStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRecordingStorageStatusOperationCompleted);
            }
            this.InvokeAsync("GetRecordingStorageStatus", new object[] {
                        token}, this.GetRecordingStorageStatusOperationCompleted, userState);
        }
        
        private void OnGetRecordingStorageStatusOperationCompleted(object arg) {
            if ((this.GetRecordingStorageStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRecordingStorageStatusCompleted(this, new GetRecordingStorageStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetArchiveStorageStatus", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StorageStatus[] GetArchiveStorageStatus(string token) {
            object[] results = this.Invoke("GetArchiveStorageStatus", new object[] {
                        token});
            return ((StorageStatus[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetArchiveStorageStatus(string token, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetArchiveStorageStatus", new object[] {
                        token}, callback, asyncState);
        }
        
        /// <remarks/>
        public StorageStatus[] EndGetArchiveStorageStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((StorageStatus[])(results[0]));
        }
        
        /// <remarks/>
        public void GetArchiveStorageStatusAsync(string token) {
            this.GetArchiveStorageStatusAsync(token, null);
        }
        
        /// <remarks/>
        public void GetArchiveStorageStatusAsync(string token, object userState) {
            if ((this.GetArchiveStorageStatusOperationCompleted == null)) {
                this.GetArchiveStorageStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArchiveStorageStatusOperationCompleted);
            }
            this.InvokeAsync("GetArchiveStorageStatus", new object[] {
                        token}, this.GetArchiveStorageStatusOperationCompleted, userState);
        }
        
        private void OnGetArchiveStorageStatusOperationCompleted(object arg) {
            if ((this.GetArchiveStorageStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArchiveStorageStatusCompleted(this, new GetArchiveStorageStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetVideoDeviceStatistics", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public VideoDeviceStatistics[] GetVideoDeviceStatistics(string token, System.Guid[] deviceIds) {
            object[] results = this.Invoke("GetVideoDeviceStatistics", new object[] {
                        token,
                        deviceIds});
            return ((VideoDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVideoDeviceStatistics(string token, System.Guid[] deviceIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVideoDeviceStatistics", new object[] {
                        token,
                        deviceIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public VideoDeviceStatistics[] EndGetVideoDeviceStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((VideoDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public void GetVideoDeviceStatisticsAsync(string token, System.Guid[] deviceIds) {
            this.GetVideoDeviceStatisticsAsync(token, deviceIds, null);
        }
        
        /// <remarks/>
        public void GetVideoDeviceStatisticsAsync(string token, System.Guid[] deviceIds, object userState) {
            if ((this.GetVideoDeviceStatisticsOperationCompleted == null)) {
                this.GetVideoDeviceStatisticsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVideoDeviceStatisticsOperationCompleted);
            }
            this.InvokeAsync("GetVideoDeviceStatistics", new object[] {
                        token,
                        deviceIds}, this.GetVideoDeviceStatisticsOperationCompleted, userState);
        }
        
        private void OnGetVideoDeviceStatisticsOperationCompleted(object arg) {
            if ((this.GetVideoDeviceStatisticsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVideoDeviceStatisticsCompleted(this, new GetVideoDeviceStatisticsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetAudioDeviceStatistics", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AudioDeviceStatistics[] GetAudioDeviceStatistics(string token, System.Guid[] deviceIds) {
            object[] results = this.Invoke("GetAudioDeviceStatistics", new object[] {
                        token,
                        deviceIds});
            return ((AudioDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAudioDeviceStatistics(string token, System.Guid[] deviceIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAudioDeviceStatistics", new object[] {
                        token,
                        deviceIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public AudioDeviceStatistics[] EndGetAudioDeviceStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AudioDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAudioDeviceStatisticsAsync(string token, System.Guid[] deviceIds) {
            this.GetAudioDeviceStatisticsAsync(token, deviceIds, null);
        }
        
        /// <remarks/>
        public void GetAudioDeviceStatisticsAsync(string token, System.Guid[] deviceIds, object userState) {
            if ((this.GetAudioDeviceStatisticsOperationCompleted == null)) {
                this.GetAudioDeviceStatisticsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAudioDeviceStatisticsOperationCompleted);
            }
            this.InvokeAsync("GetAudioDeviceStatistics", new object[] {
                        token,
                        deviceIds}, this.GetAudioDeviceStatisticsOperationCompleted, userState);
        }
        
        private void OnGetAudioDeviceStatisticsOperationCompleted(object arg) {
            if ((this.GetAudioDeviceStatisticsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAudioDeviceStatisticsCompleted(this, new GetAudioDeviceStatisticsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSRecorderStatus2/GetMetadataDeviceStatistics", RequestNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", ResponseNamespace="http://videoos.net/2/XProtectCSRecorderStatus2", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MetadataDeviceStatistics[] GetMetadataDeviceStatistics(string token, System.Guid[] deviceIds) {
            object[] results = this.Invoke("GetMetadataDeviceStatistics", new object[] {
                        token,
                        deviceIds});
            return ((MetadataDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetMetadataDeviceStatistics(string token, System.Guid[] deviceIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMetadataDeviceStatistics", new object[] {
                        token,
                        deviceIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public MetadataDeviceStatistics[] EndGetMetadataDeviceStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MetadataDeviceStatistics[])(results[0]));
        }
        
        /// <remarks/>
        public void GetMetadataDeviceStatisticsAsync(string token, System.Guid[] deviceIds) {
            this.GetMetadataDeviceStatisticsAsync(token, deviceIds, null);
        }
        
        /// <remarks/>
        public void GetMetadataDeviceStatisticsAsync(string token, System.Guid[] deviceIds, object userState) {
            if ((this.GetMetadataDeviceStatisticsOperationCompleted == null)) {
                this.GetMetadataDeviceStatisticsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMetadataDeviceStatisticsOperationCompleted);
            }
            this.InvokeAsync("GetMetadataDeviceStatistics", new object[] {
                        token,
                        deviceIds}, this.GetMetadataDeviceStatisticsOperationCompleted, userState);
        }
        
        private void OnGetMetadataDeviceStatisticsOperationCompleted(object arg) {
            if ((this.GetMetadataDeviceStatisticsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMetadataDeviceStatisticsCompleted(this, new GetMetadataDeviceStatisticsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.WebRequest request = base.GetWebRequest(uri);
            if (request is System.Net.HttpWebRequest)
            {
                ((System.Net.HttpWebRequest)request).ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(MyOwnValidationCallback);
            }
            return request;
        }

        private bool MyOwnValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslpolicyerrors)
        {
            return sslpolicyerrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
