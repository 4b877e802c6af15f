/*
 * Covers three UI view-model pieces with small test doubles: tri-state checkbox propagation in the
 * tree view model and its helper queries, validation through ValidatableBindableBase, and the
 * certificate selection rules. Each double supplies only what its base type or interface needs,
 * such as a port range check or an empty certificate list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.UI.Controls.TreeView;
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
            /// <summary>
            /// Ports from 1 to 65535 are valid; null means no error.
            /// </summary>
            protected override string ValidateProperty(string columnName) => Value > 0 && Value < 65536 ? null : "invalid port";
        }

        private class NoCertificates : ICertificateSelectionControlModel
        {
            public IEnumerable<CertificateData> GetCertificates(StoreName storeName, StoreLocation storeLocation) => Enumerable.Empty<CertificateData>();
        }

        private class Camera : ITreeViewModelItem
        {
            public string DisplayName { get; set; }
            public Guid Id { get; } = Guid.NewGuid();
        }

        [Fact]
        public void TreeTicks_CascadeDownAndMixUpward_AndOnlyTickedLeavesAreSelected()
        {
            var root = new TreeViewModelBase<Camera>(null, new Camera { DisplayName = "Site" });
            var group = new TreeViewModelBase<Camera>(root, new Camera { DisplayName = "Floor 1" });
            root.Children.Add(group);
            var door = new TreeViewModelBase<Camera>(group, new Camera { DisplayName = "Door" });
            var hall = new TreeViewModelBase<Camera>(group, new Camera { DisplayName = "Hall" });
            group.Children.AddRange(new[] { door, hall });
            var tree = new[] { root };

            // Checking the root cascades down to every descendant.
            root.IsChecked = true;
            Assert.True(hall.IsChecked);
            hall.IsChecked = false;
            // Unchecking one of two leaves makes the parent mixed, shown as null, and the mix
            // propagates up to the root.
            Assert.Null(group.IsChecked);
            Assert.Null(root.IsChecked);
            // Only leaves that are still checked count: door alone.
            Assert.Equal(new[] { door }, TreeViewModelBaseHelper<Camera>.GetSelectedLeaves(tree));
            // The filter applies on top of the check state, and hall is unchecked, so nothing
            // matches.
            Assert.Empty(TreeViewModelBaseHelper<Camera>.GetSelectedLeaves(tree, c => c.DisplayName == "Hall"));
            Assert.Same(hall, TreeViewModelBaseHelper<Camera>.GetItemById(tree, hall.Id));

            // Reset clears the whole tree, root included.
            TreeViewModelBaseHelper<Camera>.Reset(tree);
            Assert.False(root.IsChecked);
            Assert.Empty(TreeViewModelBaseHelper<Camera>.GetSelectedLeaves(tree));
        }

        [Fact]
        public void Validate_AsksTheBoundPropertiesAndKeepsTheFirstError()
        {
            var port = new Port { Value = 70000 };
            // Reading the indexer on each property change acts like a binding, so Validate has a
            // bound property to ask.
            port.PropertyChanged += (s, e) => { var _ = port[nameof(Port.Value)]; };
            Assert.False(port.Validate());
            // The failure is kept in Error.
            Assert.Equal("invalid port", port.Error);
            // Reading the indexer directly afterwards gives null while Error still holds the
            // message.
            Assert.Null(port[nameof(Port.Value)]);
            port.Value = 8082;
            Assert.True(port.Validate());
        }

        [Fact]
        public void CertificateSelection_IsValidWithEncryptionOffOrACertificateChosen()
        {
            var selection = new CertificateSelectionControlViewModel(new NoCertificates());
            // Encryption starts on with no certificate chosen, so the selection is invalid.
            Assert.False(selection.IsSelectionValid);
            Assert.Empty(selection.GetCertificatesCollection());
            // With encryption off, no certificate is needed and the select button is disabled.
            selection.EncryptionCheckBoxChecked = false;
            Assert.True(selection.IsSelectionValid);
            Assert.False(selection.SelectCertificateButtonEnabled);
        }
    }
}
