/*
 * Creates the shared XMX once: it loads Topdist.xmx from the assembly's folder when that file
 * exists, and otherwise starts an empty one.
 */
using System.IO;
using System.Reflection;

using TorteLor.Utils;

namespace TopDistNet.Source {
	internal static class QsXmx {
		public static XMX xmx;

		public static void Initialize() {
			if (xmx != null)
				return;

			string xmxpath;
			xmxpath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Topdist.xmx");

			if (File.Exists(xmxpath)) {
				xmx = new XMX(xmxpath);
				xmx.Load();
			} else {
				xmx = new XMX();
			}
		}
	}
}
