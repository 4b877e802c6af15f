using System;
using System.Collections.Generic;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;

namespace VideoOS.Plugins.Blurring.SC.Infrastructure.Interfaces
{
    /// <summary>
    /// The blur effects in force, at most one per camera, shared by the toolbar and the views.
    /// </summary>
    internal interface IBlurEffectRepository
    {
        event EventHandler<Guid> BlurEffectRemoved;
        event EventHandler<IBlurEffect> BlurEffectCreated;
        event EventHandler<IBlurEffect> BlurLevelChanged;
        IBlurEffect Get(Guid deviceId);
        List<IBlurEffect> GetAll();
        IBlurEffect CreateOrUpdate(int blurLevel, Guid deviceId);
        void Remove(IBlurEffect effect);
    }
}
