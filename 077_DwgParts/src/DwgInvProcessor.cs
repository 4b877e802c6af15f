using System.IO;
using System.Linq;
using TopNet;

namespace DwgParts
{
    /// <summary>
    ///     Turns an Inventor drawing (made by "Collect Models") into parts: its child parts are the drawing's
    ///     xrefs, each becoming a part under the session's top part.
    /// </summary>
    internal class DwgInvProcessor
    {
        private readonly DwgSession _session;

        public DwgInvProcessor(DwgSession session)
        {
            _session = session;
        }

        /// <summary>Only the xrefs the drawing references itself, not the nested ones.</summary>
        public bool FirstLevelOnly { get; set; }

        public void Run()
        {
            if (_session.TopPart == null)
                _session.CreateTopPart(string.Empty);
            Part top = _session.TopPart;
            foreach (string xref in _session.XrefList(string.Empty, !FirstLevelOnly))
            {
                string name = Path.GetFileNameWithoutExtension(xref);
                if (top.ChildrenAsEnumerable.Any(p => p.Name == name))
                    continue;
                top.NewPart(name);
            }
        }
    }
}
