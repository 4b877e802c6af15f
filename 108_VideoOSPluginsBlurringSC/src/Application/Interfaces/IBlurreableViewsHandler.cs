using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;

namespace VideoOS.Plugins.Blurring.SC.Application.Interfaces
{
    /// <summary>
    /// Keeps the open image viewers and forgets one when it closes.
    /// </summary>
    internal interface IBlurreableViewsHandler
    {
        void RemoveView(IBlurreableView view);
    }
}
