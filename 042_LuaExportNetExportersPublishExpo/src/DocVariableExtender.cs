using DevExpress.XtraRichEdit.API.Native;

namespace LuaExportNet.Exporters.PublishExporter
{
    /// <summary>
    /// Reads the optional parts of a DOCVARIABLE field's arguments: the variable name comes first,
    /// then the default value, then the format.
    /// </summary>
    public static class DocVariableExtender
    {
        public static string GetDefaultValue(ArgumentCollection arguments)
        {
            return arguments != null && arguments.Count > 1 ? arguments[1].Value : string.Empty;
        }

        public static string GetFormat(ArgumentCollection arguments)
        {
            return arguments != null && arguments.Count > 2 ? arguments[2].Value : null;
        }
    }
}
