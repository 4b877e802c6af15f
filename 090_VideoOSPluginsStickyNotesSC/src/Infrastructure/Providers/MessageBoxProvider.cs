/*
 * Forwards to the static VideoOSMessageBox.Show so callers can depend on IMessageBoxProvider
 * instead. It repackages the result as a tuple of the pressed button and whether the
 * remember-choice box was checked.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using VideoOS.Platform.UI.Controls;
using VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Providers
{
    [ExcludeFromCodeCoverage]
    class MessageBoxProvider : IMessageBoxProvider
    {
        public Tuple<VideoOSMessageBox.ResultButtons, bool> Show(Window owner, string title, string header, string message, VideoOSMessageBox.Buttons buttons, VideoOSMessageBox.ResultButtons defaultButton, VideoOSIconSourceBase icon, bool showRememberChoiceCheckBox, VideoOSMessageBox.Options options)
        {
            var result = VideoOSMessageBox.Show(owner, title, header, message, buttons, defaultButton, icon, showRememberChoiceCheckBox, options);
            // Item1 holds the result button and Item2 the remember-choice flag.
            return new Tuple<VideoOSMessageBox.ResultButtons, bool>(result.Button, result.RememberChoice);
        }
    }
}
