/*
 * Holds the state shared by the Lua entry points: the current dialog, the subtotal flag and the
 * element count. It is created once, under a lock, on first access to Instance.
 */
using TopDistNet.Form;

namespace TopDistNet.Source {
	/// <summary>
	/// This class is a singleton
	/// </summary>
	public sealed class DlgDistInfo {
		private static DlgDistInfo instance = null;
		private static readonly object padlock = new object();
		public TopDistNetDlg dlg;

		public bool SubTot { get; set; }

		public int NumElements { get; set; }

		DlgDistInfo() {
			SubTot = false;
		}

		public static DlgDistInfo Instance {
			get {
				lock (padlock) {
					if (instance == null) {
						instance = new DlgDistInfo();
					}
					return instance;
				}
			}
		}
	}
}
