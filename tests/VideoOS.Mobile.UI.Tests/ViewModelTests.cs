using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.UI.ViewModel.Certificates;
using VideoOS.Mobile.UI.ViewModel.MVVM;
using Xunit;

namespace VideoOS.Mobile.UI.Tests
{
    public class ViewModelTests
    {
        private class Port : ValidatableBindableBase
        {
            public int Value { get; set; }
            protected override string ValidateProperty(string columnName) => Value > 0 && Value < 65536 ? null : "invalid port";
        }

        private class NoCertificates : ICertificateSelectionControlModel
        {
            public IEnumerable<CertificateData> GetCertificates(StoreName storeName, StoreLocation storeLocation) => Enumerable.Empty<CertificateData>();
        }

        [Fact]
        public void Validate_AsksTheBoundPropertiesAndKeepsTheFirstError()
        {
            var port = new Port { Value = 70000 };
            port.PropertyChanged += (s, e) => { var _ = port[nameof(Port.Value)]; };
            Assert.False(port.Validate());
            Assert.Equal("invalid port", port.Error);
            Assert.Null(port[nameof(Port.Value)]);
            port.Value = 8082;
            Assert.True(port.Validate());
        }

        [Fact]
        public void CertificateSelection_IsValidWithEncryptionOffOrACertificateChosen()
        {
            var selection = new CertificateSelectionControlViewModel(new NoCertificates());
            Assert.False(selection.IsSelectionValid);
            Assert.Empty(selection.GetCertificatesCollection());
            selection.EncryptionCheckBoxChecked = false;
            Assert.True(selection.IsSelectionValid);
            Assert.False(selection.SelectCertificateButtonEnabled);
        }
    }
}
