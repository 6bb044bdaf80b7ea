namespace CommonUtils.PropertyPage {
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  partial class FeatureDisabled {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeatureDisabled));
			this.pnlInfo = new System.Windows.Forms.Panel();
			this.lblTopInfo = new System.Windows.Forms.Label();
			this.lblText = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lnkMoreInfo = new System.Windows.Forms.LinkLabel();
			this.lnkUpgrade = new System.Windows.Forms.LinkLabel();
			this.pnlInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlInfo
			// 
			this.pnlInfo.BackColor = System.Drawing.SystemColors.Info;
			this.pnlInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlInfo.Controls.Add(this.lblTopInfo);
			resources.ApplyResources(this.pnlInfo, "pnlInfo");
			this.pnlInfo.Name = "pnlInfo";
			// 
			// lblTopInfo
			// 
			resources.ApplyResources(this.lblTopInfo, "lblTopInfo");
			this.lblTopInfo.Name = "lblTopInfo";
			// 
			// lblText
			// 
			resources.ApplyResources(this.lblText, "lblText");
			this.lblText.Name = "lblText";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::CommonUtils.Properties.Resources.infobig;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lnkMoreInfo
			// 
			resources.ApplyResources(this.lnkMoreInfo, "lnkMoreInfo");
			this.lnkMoreInfo.Name = "lnkMoreInfo";
			this.lnkMoreInfo.TabStop = true;
			this.lnkMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMoreInfo_LinkClicked);
			// 
			// lnkUpgrade
			// 
			resources.ApplyResources(this.lnkUpgrade, "lnkUpgrade");
			this.lnkUpgrade.Name = "lnkUpgrade";
			this.lnkUpgrade.TabStop = true;
			this.lnkUpgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUpgrade_LinkClicked);
			// 
			// FeatureDisabled
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lnkUpgrade);
			this.Controls.Add(this.lnkMoreInfo);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.pnlInfo);
			this.Name = "FeatureDisabled";
			this.pnlInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.Panel pnlInfo;
    private System.Windows.Forms.Label lblTopInfo;
    private System.Windows.Forms.Label lblText;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.LinkLabel lnkMoreInfo;
    private System.Windows.Forms.LinkLabel lnkUpgrade;
  }
}
