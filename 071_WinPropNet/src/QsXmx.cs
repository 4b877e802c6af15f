using TorteLor.Utils;

namespace TorteLor
{
    /// <summary>
    /// The message table shared by the WinPropNet texts: loaded once from the default XMX file
    /// (messages.xmx beside the program, or in the QS common files folder). When the file is
    /// missing the table stays empty and IMSG gives the texts back untranslated.
    /// </summary>
    public static class QsXmx
    {
        public static XMX Xmx { get; private set; }

        public static void Initialize()
        {
            if (Xmx != null)
                return;
            Xmx = new XMX();
            Xmx.Load();
        }
    }
}
