/*
 * Contract for controls that load, write back or clear an Item's data and report user edits by
 * event.
 */
using System;
using VideoOS.Platform;

namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IBaseUserControl : IDefaultValues
    {
        void Deinit();

        void ClearContent();

        void FillContent(Item item);

        void UpdateItem(Item item);

        event EventHandler ConfigurationChangedByUser;
    }
}
