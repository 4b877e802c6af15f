namespace WelveDex.Parts
{
    /// <summary>What happened to a part (ActionPartEventArgs.Action, handled by MainViewerForm.PartStatusChanged).</summary>
    public enum PartAction
    {
        Activate,
        Create,
        Delete,
        Explode,
        Hide,
        Show,
        Rename,
        AttributeChange,
        NodeSelection,
        Join,
        SetParent,
        UpdateLayView,
        // The parts tree raises these for its check boxes; the handler reads them as Show/Hide.
        SetVisible = Show,
        SetInvisible = Hide
    }

    /// <summary>Which view raised a part action; the handler skips updating that view.</summary>
    public enum PartEventSource
    {
        TreeView,
        Drawing,
        Navigator,
        Lua,
        // The parts tree raises its events under this name; the handler reads TreeView.
        TreeControl = TreeView
    }
}
