namespace LuaExportNet.Exporters.PublishExporter
{
    partial class PublisherForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Cleared while a document variable is being resolved, so a nested
        /// CalculateDocumentVariable returns at once.
        /// </summary>
        private bool _updateFields;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.snapControl1 = new DevExpress.Snap.SnapControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.fieldListDockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.reportExplorerDockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // snapControl1
            // 
            this.snapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.snapControl1.Name = "snapControl1";
            this.snapControl1.CalculateDocumentVariable += new DevExpress.XtraRichEdit.CalculateDocumentVariableEventHandler(this.snapControl1_CalculateDocumentVariable);
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.fieldListDockPanel1,
            this.reportExplorerDockPanel1});
            // 
            // fieldListDockPanel1
            // 
            this.fieldListDockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.fieldListDockPanel1.Name = "fieldListDockPanel1";
            this.fieldListDockPanel1.Text = "Field List";
            this.fieldListDockPanel1.Width = 250;
            // 
            // reportExplorerDockPanel1
            // 
            this.reportExplorerDockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.reportExplorerDockPanel1.Name = "reportExplorerDockPanel1";
            this.reportExplorerDockPanel1.Text = "Report Explorer";
            this.reportExplorerDockPanel1.Width = 250;
            // 
            // PublisherForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.snapControl1);
            this.Name = "PublisherForm";
            this.Text = "Publisher";
            this.Load += new System.EventHandler(this.PrintForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.Snap.SnapControl snapControl1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel fieldListDockPanel1;
        private DevExpress.XtraBars.Docking.DockPanel reportExplorerDockPanel1;
    }
}
