/*
 * Declares what a user control exposes to callers: a splitter position, column, type and filter
 * lists, and enable switches that take integers rather than booleans.
 */
namespace TopDistNet.Interface
{
	internal interface ITopDistNetUsrCtr
	{
		int SplitterPosition { get; set; }

		void ClearColumns(bool subTot);
		/// <summary>
		/// Omitted arguments default to align 0, width -1, subTot false and hidden false.
		/// </summary>
		void InsertColumn(int id, string name, int align = 0, int width = -1, bool subTot = false, bool hidden = false);
		void AddType(string name);
		void ClearTypes();
		void OnInitDialog();
		void SetFiltroCurSel(int id);
		void EnableCloseButton(int enable);
		void EnableActiveButton(int enable);
		void EnableExportButton(int enable);
		void EnableDrawButton(int enable);
		void EnableSubTotalList(int enable);
		void EnableFilterList(int enable);
		void DlgSetType(int id);

		void AddFilter(string add);
		void ClearFilters();
	}
}
