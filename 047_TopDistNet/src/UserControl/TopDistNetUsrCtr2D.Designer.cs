namespace TopDistNet.UserControl
{
    partial class TopDistNetUsrCtr2D
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopDistNetUsrCtr2D));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.listaCtr = new DevExpress.XtraGrid.GridControl();
            this.listaView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repoItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.listasubtotCtr = new DevExpress.XtraGrid.GridControl();
            this.listasubtotView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnEsp = new DevExpress.XtraEditors.SimpleButton();
            this.btnChi = new DevExpress.XtraEditors.SimpleButton();
            this.btnAtt = new DevExpress.XtraEditors.SimpleButton();
            this.btnDis = new DevExpress.XtraEditors.SimpleButton();
            this.lblTpDist = new DevExpress.XtraEditors.LabelControl();
            this.lblSlFl = new DevExpress.XtraEditors.LabelControl();
            this.cbxFiltro = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxTipo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sbAdvancedFilter = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listaCtr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listaView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listasubtotCtr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listasubtotView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFiltro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel1.Controls.Add(this.listaCtr);
            // 
            // splitContainerControl1.Panel2
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.Panel2.Controls.Add(this.listasubtotCtr);
            this.splitContainerControl1.SplitterPosition = 127;
            // 
            // listaCtr
            // 
            resources.ApplyResources(this.listaCtr, "listaCtr");
            this.listaCtr.EmbeddedNavigator.AccessibleDescription = resources.GetString("listaCtr.EmbeddedNavigator.AccessibleDescription");
            this.listaCtr.EmbeddedNavigator.AccessibleName = resources.GetString("listaCtr.EmbeddedNavigator.AccessibleName");
            this.listaCtr.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("listaCtr.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.listaCtr.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listaCtr.EmbeddedNavigator.Anchor")));
            this.listaCtr.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listaCtr.EmbeddedNavigator.BackgroundImage")));
            this.listaCtr.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("listaCtr.EmbeddedNavigator.BackgroundImageLayout")));
            this.listaCtr.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listaCtr.EmbeddedNavigator.ImeMode")));
            this.listaCtr.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("listaCtr.EmbeddedNavigator.Margin")));
            this.listaCtr.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("listaCtr.EmbeddedNavigator.MaximumSize")));
            this.listaCtr.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("listaCtr.EmbeddedNavigator.TextLocation")));
            this.listaCtr.EmbeddedNavigator.ToolTip = resources.GetString("listaCtr.EmbeddedNavigator.ToolTip");
            this.listaCtr.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("listaCtr.EmbeddedNavigator.ToolTipIconType")));
            this.listaCtr.EmbeddedNavigator.ToolTipTitle = resources.GetString("listaCtr.EmbeddedNavigator.ToolTipTitle");
            this.listaCtr.MainView = this.listaView;
            this.listaCtr.Name = "listaCtr";
            this.listaCtr.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoItemButtonEdit,
            this.repoItemPictureEdit});
            this.listaCtr.TabStop = false;
            this.listaCtr.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.listaView});
            this.listaCtr.Click += new System.EventHandler(this.listaCtr_Click);
            // 
            // listaView
            // 
            resources.ApplyResources(this.listaView, "listaView");
            this.listaView.DetailHeight = 512;
            this.listaView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.listaView.GridControl = this.listaCtr;
            this.listaView.Name = "listaView";
            this.listaView.OptionsCustomization.AllowColumnMoving = false;
            this.listaView.OptionsCustomization.AllowGroup = false;
            this.listaView.OptionsCustomization.AllowQuickHideColumns = false;
            this.listaView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.listaView.OptionsSelection.MultiSelect = true;
            this.listaView.OptionsView.ShowGroupPanel = false;
            this.listaView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.listaView_RowCellStyle);
            this.listaView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.listaView_ColumnWidthChanged);
            this.listaView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.listaView_PopupMenuShowing);
            this.listaView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.listaView_ShowingEditor);
            this.listaView.ColumnFilterChanged += new System.EventHandler(this.listaView_ColumnFilterChanged);
            this.listaView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.listaView_CustomUnboundColumnData);
            this.listaView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listaView_MouseDown);
            this.listaView.Click += new System.EventHandler(this.listaView_Click);
            this.listaView.DoubleClick += new System.EventHandler(this.listaView_DoubleClick);
            // 
            // repoItemButtonEdit
            // 
            resources.ApplyResources(this.repoItemButtonEdit, "repoItemButtonEdit");
            resources.ApplyResources(editorButtonImageOptions1, "editorButtonImageOptions1");
            this.repoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repoItemButtonEdit.Buttons"))), resources.GetString("repoItemButtonEdit.Buttons1"), ((int)(resources.GetObject("repoItemButtonEdit.Buttons2"))), ((bool)(resources.GetObject("repoItemButtonEdit.Buttons3"))), ((bool)(resources.GetObject("repoItemButtonEdit.Buttons4"))), ((bool)(resources.GetObject("repoItemButtonEdit.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repoItemButtonEdit.Buttons6"), resources.GetObject("repoItemButtonEdit.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repoItemButtonEdit.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repoItemButtonEdit.Buttons9"))))});
            this.repoItemButtonEdit.Name = "repoItemButtonEdit";
            this.repoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repoItemEdit_ButtonClick);
            // 
            // repoItemPictureEdit
            // 
            this.repoItemPictureEdit.Name = "repoItemPictureEdit";
            this.repoItemPictureEdit.ReadOnly = true;
            this.repoItemPictureEdit.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // listasubtotCtr
            // 
            resources.ApplyResources(this.listasubtotCtr, "listasubtotCtr");
            this.listasubtotCtr.EmbeddedNavigator.AccessibleDescription = resources.GetString("listasubtotCtr.EmbeddedNavigator.AccessibleDescription");
            this.listasubtotCtr.EmbeddedNavigator.AccessibleName = resources.GetString("listasubtotCtr.EmbeddedNavigator.AccessibleName");
            this.listasubtotCtr.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.listasubtotCtr.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.Anchor")));
            this.listasubtotCtr.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.BackgroundImage")));
            this.listasubtotCtr.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.BackgroundImageLayout")));
            this.listasubtotCtr.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.ImeMode")));
            this.listasubtotCtr.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.Margin")));
            this.listasubtotCtr.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.MaximumSize")));
            this.listasubtotCtr.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.TextLocation")));
            this.listasubtotCtr.EmbeddedNavigator.ToolTip = resources.GetString("listasubtotCtr.EmbeddedNavigator.ToolTip");
            this.listasubtotCtr.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("listasubtotCtr.EmbeddedNavigator.ToolTipIconType")));
            this.listasubtotCtr.EmbeddedNavigator.ToolTipTitle = resources.GetString("listasubtotCtr.EmbeddedNavigator.ToolTipTitle");
            this.listasubtotCtr.MainView = this.listasubtotView;
            this.listasubtotCtr.Name = "listasubtotCtr";
            this.listasubtotCtr.TabStop = false;
            this.listasubtotCtr.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.listasubtotView});
            // 
            // listasubtotView
            // 
            resources.ApplyResources(this.listasubtotView, "listasubtotView");
            this.listasubtotView.DetailHeight = 512;
            this.listasubtotView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.listasubtotView.GridControl = this.listasubtotCtr;
            this.listasubtotView.Name = "listasubtotView";
            this.listasubtotView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.listasubtotView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.listasubtotView.OptionsCustomization.AllowColumnMoving = false;
            this.listasubtotView.OptionsFilter.AllowFilterEditor = false;
            this.listasubtotView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.listasubtotView.OptionsFilter.AllowMRUFilterList = false;
            this.listasubtotView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.listasubtotView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.listasubtotView.OptionsView.ShowGroupPanel = false;
            this.listasubtotView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.listasubtotView_ColumnWidthChanged);
            this.listasubtotView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.listasubtotView_PopupMenuShowing);
            // 
            // btnEsp
            // 
            resources.ApplyResources(this.btnEsp, "btnEsp");
            this.btnEsp.Name = "btnEsp";
            this.btnEsp.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnEsp.Click += new System.EventHandler(this.btnEsp_Click);
            // 
            // btnChi
            // 
            resources.ApplyResources(this.btnChi, "btnChi");
            this.btnChi.Name = "btnChi";
            this.btnChi.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnChi.Click += new System.EventHandler(this.btnChi_Click);
            // 
            // btnAtt
            // 
            resources.ApplyResources(this.btnAtt, "btnAtt");
            this.btnAtt.Name = "btnAtt";
            this.btnAtt.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnAtt.Click += new System.EventHandler(this.btnAtt_Click);
            // 
            // btnDis
            // 
            resources.ApplyResources(this.btnDis, "btnDis");
            this.btnDis.Name = "btnDis";
            this.btnDis.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnDis.Click += new System.EventHandler(this.btnDis_Click);
            // 
            // lblTpDist
            // 
            resources.ApplyResources(this.lblTpDist, "lblTpDist");
            this.lblTpDist.Name = "lblTpDist";
            // 
            // lblSlFl
            // 
            resources.ApplyResources(this.lblSlFl, "lblSlFl");
            this.lblSlFl.Name = "lblSlFl";
            // 
            // cbxFiltro
            // 
            resources.ApplyResources(this.cbxFiltro, "cbxFiltro");
            this.cbxFiltro.Name = "cbxFiltro";
            this.cbxFiltro.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxFiltro.Properties.Buttons"))))});
            this.cbxFiltro.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFiltro.SelectedIndexChanged += new System.EventHandler(this.cbxFiltro_SelectedIndexChanged);
            // 
            // cbxTipo
            // 
            resources.ApplyResources(this.cbxTipo, "cbxTipo");
            this.cbxTipo.Name = "cbxTipo";
            this.cbxTipo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxTipo.Properties.Buttons"))))});
            this.cbxTipo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxTipo.SelectedIndexChanged += new System.EventHandler(this.cbxTipo_SelectedIndexChanged);
            // 
            // sbAdvancedFilter
            // 
            resources.ApplyResources(this.sbAdvancedFilter, "sbAdvancedFilter");
            this.sbAdvancedFilter.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("sbAdvancedFilter.ImageOptions.SvgImage")));
            this.sbAdvancedFilter.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.sbAdvancedFilter.Name = "sbAdvancedFilter";
            this.sbAdvancedFilter.Click += new System.EventHandler(this.sbAdvancedFilter_Click);
            // 
            // TopDistNetUsrCtr2D
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sbAdvancedFilter);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.cbxTipo);
            this.Controls.Add(this.cbxFiltro);
            this.Controls.Add(this.lblSlFl);
            this.Controls.Add(this.lblTpDist);
            this.Controls.Add(this.btnDis);
            this.Controls.Add(this.btnAtt);
            this.Controls.Add(this.btnChi);
            this.Controls.Add(this.btnEsp);
            this.Name = "TopDistNetUsrCtr2D";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listaCtr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listaView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listasubtotCtr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listasubtotView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFiltro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTipo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl listaCtr;
        private DevExpress.XtraGrid.Views.Grid.GridView listaView;
        private DevExpress.XtraEditors.SimpleButton btnEsp;
        private DevExpress.XtraEditors.SimpleButton btnChi;
        private DevExpress.XtraEditors.SimpleButton btnAtt;
        private DevExpress.XtraEditors.SimpleButton btnDis;
        private DevExpress.XtraEditors.LabelControl lblTpDist;
        private DevExpress.XtraEditors.LabelControl lblSlFl;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFiltro;
        private DevExpress.XtraEditors.ComboBoxEdit cbxTipo;
        private DevExpress.XtraEditors.CheckEdit chePreT;
        private DevExpress.XtraGrid.GridControl listasubtotCtr;
        private DevExpress.XtraGrid.Views.Grid.GridView listasubtotView;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repoItemPictureEdit;
        private DevExpress.XtraEditors.SimpleButton sbAdvancedFilter;
    }
}
