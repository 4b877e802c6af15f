/*
 * Shared enums for layer actions and event sources; GridControl is 0 because Unknown is -1.
 */
namespace DwgParts
{
    public enum LayerAction { Show, Hide, Thaw, Freeze };
    public enum LayerEventSource { Unknown = -1, GridControl, Drawing, Lua };
}
