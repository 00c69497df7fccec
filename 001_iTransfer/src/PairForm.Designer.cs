namespace iTransfer
{
    partial class PairForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PairForm));
            this.tipLabel = new System.Windows.Forms.Label();
            this.addressTitleLabel = new System.Windows.Forms.Label();
            this.addressLabel = new System.Windows.Forms.Label();
            this.portTitleLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tipLabel
            // 
            resources.ApplyResources(this.tipLabel, "tipLabel");
            this.tipLabel.Name = "tipLabel";
            // 
            // addressTitleLabel
            // 
            resources.ApplyResources(this.addressTitleLabel, "addressTitleLabel");
            this.addressTitleLabel.Name = "addressTitleLabel";
            // 
            // addressLabel
            // 
            resources.ApplyResources(this.addressLabel, "addressLabel");
            this.addressLabel.Name = "addressLabel";
            // 
            // portTitleLabel
            // 
            resources.ApplyResources(this.portTitleLabel, "portTitleLabel");
            this.portTitleLabel.Name = "portTitleLabel";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // PairForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portTitleLabel);
            this.Controls.Add(this.addressLabel);
            this.Controls.Add(this.addressTitleLabel);
            this.Controls.Add(this.tipLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PairForm";
            this.Load += new System.EventHandler(this.PairForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label tipLabel;
        private System.Windows.Forms.Label addressTitleLabel;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Label portTitleLabel;
        private System.Windows.Forms.Label portLabel;
    }
}
