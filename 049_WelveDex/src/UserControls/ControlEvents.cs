/*
 * Declares the enums and event types the viewer's controls share: a combinable set of output
 * streams to capture, the prompt kinds, the kinds of custom-property change with their handler
 * delegate, and two event-argument classes whose properties are set once in the constructor.
 */
using System;
using System.Collections.Generic;
using DwgParts;
using TopNet;
using static DwgParts.DwgSession;

namespace WelveDex.UserControls
{
    /// <summary>
    /// The values are distinct bits, so they combine: StandardOutput | Debug is 5, and a test with
    /// &amp; picks each stream out of the set.
    /// </summary>
    [Flags]
    public enum CaptureMode
    {
        None = 0,
        StandardOutput = 1,
        StandardError = 2,
        Debug = 4
    }

    public enum PromptType
    {
        Command,
        Lua
    }

    public enum CustomPropertyChangedAction
    {
        Changed,
        Added,
        Deleted
    }

    public delegate void CustomPropertyChangedEventHandler(object sender, CustomPropertyChangedEventArgs e);

    public class SelectedPartsChangedEventArgs : EventArgs
    {
        public SelectedPartsChangedEventArgs(List<Part> selectedParts)
        {
            // The list is stored as passed, not copied, so later changes the caller makes to it
            // show through SelectedParts.
            SelectedParts = selectedParts;
        }

        public IEnumerable<Part> SelectedParts { get; }
    }

    public class ActionLayerEventArgs : EventArgs
    {
        public ActionLayerEventArgs(LayerInfo targetLayer, LayerAction action, LayerEventSource eventSource)
        {
            TargetLayer = targetLayer;
            Action = action;
            EventSource = eventSource;
        }

        public LayerInfo TargetLayer { get; }
        public LayerAction Action { get; }
        public LayerEventSource EventSource { get; }
    }
}
