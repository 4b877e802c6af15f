/*
 * A WebClient subclass nested in the updater form that can apply a request timeout and a proxy to
 * the requests it creates. Callers set the values through Timeout, ProxyAddress, User and Pwd
 * before starting a transfer. GetWebRequest reads these fields each time a request is built, so a
 * value changed later affects only requests built after the change.
 */
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using System;

using System.IO.Compression;
using System.Net;




using System.Windows.Forms;
using XDMessaging;
namespace QsUpdater
{
    public partial class QsUpdaterForm : XtraForm
    {

        private class MyWebClient : WebClient
        {
            private WebRequest _w;
            /// <summary>
            /// -1 means no override, so the base request keeps its own default timeout.
            /// </summary>
            private int _timeout = -1;
            private String _user = "";
            private String _pwd = "";
            private String _proxyAddress = "";
            protected override WebRequest GetWebRequest(Uri uri)
            {
                _w = base.GetWebRequest(uri);
                if (_timeout != -1)
                    _w.Timeout = _timeout;

                if (!String.IsNullOrEmpty(_proxyAddress))
                {
                    WebProxy proxy = new WebProxy();
                    // new Uri throws if the stored address is not an absolute URI.
                    proxy.Address = new Uri(_proxyAddress); 
                    // Credentials are attached only when both user and password are non-empty;
                    // with either one empty, the proxy is used without credentials.
                    if (!String.IsNullOrEmpty(_user) && !String.IsNullOrEmpty(_pwd))
                        proxy.Credentials = new NetworkCredential(_user, _pwd);
                    _w.Proxy = proxy;
                }
                return _w;
            }
            public void Timeout(int timeout)
            {
                _timeout = timeout;
            }
            public void ProxyAddress(String proxyAddress)
            {
                _proxyAddress = proxyAddress;
            }
            public void User(String user)
            {
                _user = user;
            }
            public void Pwd(String pwd)
            {
                _pwd = pwd;
            }
        }
    }
}
