/*
 * Contract for an administrator view model. It validates, fills, writes back and clears an Item's
 * settings, reacts to activation, and reports configuration changes by event.
 */
using System;
using VideoOS.Mobile.UI.ViewModel.Interfaces;
using VideoOS.Platform;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IAdministratorViewModel : IViewModelBase
    {
        event EventHandler ServerConfigurationChangeOccurred;

        IServerParams ServerParams { get; set; }

        bool ValidateData();

        void FillContent(Item item);

        void UpdateItem(Item item);

        void ClearContent();

        void InitDefaultValues();

        void OnActivated();

        void OnDeactivated();
    }
}
