/*
 * Contract for showing a VideoOS message box with a title, header, message, buttons, default
 * button, icon and options; Show returns a tuple of the result button and a bool.
 */
using System;
using System.Windows;
using VideoOS.Platform.UI.Controls;

namespace VideoOS.Plugins.StickyNotes.SC.Infrastructure.Interfaces
{
    internal interface IMessageBoxProvider
    {
        Tuple<VideoOSMessageBox.ResultButtons, bool> Show(
            Window owner, 
            string title, 
            string header, 
            string message,
            VideoOSMessageBox.Buttons buttons, 
            VideoOSMessageBox.ResultButtons defaultButton, 
            VideoOSIconSourceBase icon, 
            bool showRememberChoiceCheckBox,
            VideoOSMessageBox.Options options);
    }
}
