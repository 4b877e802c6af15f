using System;

namespace VideoOS.Plugins.Blurring.SC.Domain.Interfaces
{
    /// <summary>
    /// One image viewer that can show a camera blurred.
    /// </summary>
    internal interface IBlurreableView
    {
        Guid DeviceId { get; }
        bool IsBlurred { get; }
        void ApplyBlur(IBlurEffect effect);
        void RemoveBlur();
    }
}
