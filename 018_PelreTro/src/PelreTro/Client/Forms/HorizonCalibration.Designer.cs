namespace PelreTro.Client.Forms
{
	internal partial class HorizonCalibration
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Button buttonRollDecrease;
		private System.Windows.Forms.Button buttonPitchDecrease;
		private System.Windows.Forms.Button buttonPitchIncrease;
		private System.Windows.Forms.Button buttonRollIncrease;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.Panel panel1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HorizonCalibration));
			this.titleLabel = new System.Windows.Forms.Label();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonReset = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonRollIncrease = new System.Windows.Forms.Button();
			this.buttonRollDecrease = new System.Windows.Forms.Button();
			this.buttonPitchDecrease = new System.Windows.Forms.Button();
			this.buttonPitchIncrease = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.moveOnMouseDownEvent);
			// 
			// buttonSave
			// 
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.BackColor = System.Drawing.Color.White;
			this.buttonSave.FlatAppearance.BorderSize = 0;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonReset
			// 
			resources.ApplyResources(this.buttonReset, "buttonReset");
			this.buttonReset.BackColor = System.Drawing.Color.White;
			this.buttonReset.FlatAppearance.BorderSize = 0;
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.TabStop = false;
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.buttonReset);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.titleLabel);
			this.panel1.Controls.Add(this.buttonRollIncrease);
			this.panel1.Controls.Add(this.buttonRollDecrease);
			this.panel1.Controls.Add(this.buttonPitchDecrease);
			this.panel1.Controls.Add(this.buttonPitchIncrease);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.moveOnMouseDownEvent);
			// 
			// buttonRollIncrease
			// 
			this.buttonRollIncrease.BackColor = System.Drawing.Color.White;
			this.buttonRollIncrease.FlatAppearance.BorderSize = 0;
			this.buttonRollIncrease.Image = global::PelreTro.Properties.Resources.baseline_arrow_forward_white_18dp;
			resources.ApplyResources(this.buttonRollIncrease, "buttonRollIncrease");
			this.buttonRollIncrease.Name = "buttonRollIncrease";
			this.buttonRollIncrease.TabStop = false;
			this.buttonRollIncrease.UseVisualStyleBackColor = true;
			this.buttonRollIncrease.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.buttonRollIncrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonRollIncrease_MouseDown);
			this.buttonRollIncrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCalibrate_MouseUp);
			// 
			// buttonRollDecrease
			// 
			this.buttonRollDecrease.BackColor = System.Drawing.Color.White;
			this.buttonRollDecrease.FlatAppearance.BorderSize = 0;
			this.buttonRollDecrease.Image = global::PelreTro.Properties.Resources.baseline_arrow_back_white_18dp;
			resources.ApplyResources(this.buttonRollDecrease, "buttonRollDecrease");
			this.buttonRollDecrease.Name = "buttonRollDecrease";
			this.buttonRollDecrease.TabStop = false;
			this.buttonRollDecrease.UseVisualStyleBackColor = true;
			this.buttonRollDecrease.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.buttonRollDecrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonRollDecrease_MouseDown);
			this.buttonRollDecrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCalibrate_MouseUp);
			// 
			// buttonPitchDecrease
			// 
			this.buttonPitchDecrease.BackColor = System.Drawing.Color.White;
			this.buttonPitchDecrease.FlatAppearance.BorderSize = 0;
			this.buttonPitchDecrease.Image = global::PelreTro.Properties.Resources.baseline_arrow_downward_white_18dp;
			resources.ApplyResources(this.buttonPitchDecrease, "buttonPitchDecrease");
			this.buttonPitchDecrease.Name = "buttonPitchDecrease";
			this.buttonPitchDecrease.TabStop = false;
			this.buttonPitchDecrease.UseVisualStyleBackColor = true;
			this.buttonPitchDecrease.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.buttonPitchDecrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPitchDecrease_MouseDown);
			this.buttonPitchDecrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCalibrate_MouseUp);
			// 
			// buttonPitchIncrease
			// 
			this.buttonPitchIncrease.BackColor = System.Drawing.Color.White;
			this.buttonPitchIncrease.FlatAppearance.BorderSize = 0;
			this.buttonPitchIncrease.Image = global::PelreTro.Properties.Resources.baseline_arrow_upward_white_18dp;
			resources.ApplyResources(this.buttonPitchIncrease, "buttonPitchIncrease");
			this.buttonPitchIncrease.Name = "buttonPitchIncrease";
			this.buttonPitchIncrease.TabStop = false;
			this.buttonPitchIncrease.UseVisualStyleBackColor = true;
			this.buttonPitchIncrease.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.buttonPitchIncrease.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPitchIncrease_MouseDown);
			this.buttonPitchIncrease.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCalibrate_MouseUp);
			// 
			// HorizonCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "HorizonCalibration";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HorizonCalibration_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
