namespace iTransfer
{
    partial class PreferenceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferenceForm));
            this.recvTitleLabel = new System.Windows.Forms.Label();
            this.recvLabel = new System.Windows.Forms.Label();
            this.recvButton = new System.Windows.Forms.Button();
            this.portTitleLabel = new System.Windows.Forms.Label();
            this.portLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // recvTitleLabel
            // 
            resources.ApplyResources(this.recvTitleLabel, "recvTitleLabel");
            this.recvTitleLabel.Name = "recvTitleLabel";
            this.recvTitleLabel.Click += new System.EventHandler(this.label1_Click);
            // 
            // recvLabel
            // 
            resources.ApplyResources(this.recvLabel, "recvLabel");
            this.recvLabel.Name = "recvLabel";
            this.recvLabel.Click += new System.EventHandler(this.recvLabel_Click);
            // 
            // recvButton
            // 
            resources.ApplyResources(this.recvButton, "recvButton");
            this.recvButton.Name = "recvButton";
            this.recvButton.UseVisualStyleBackColor = true;
            this.recvButton.Click += new System.EventHandler(this.ChangeRecvPathClick);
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
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::iTransfer.Properties.Resources.folder;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // PreferenceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portTitleLabel);
            this.Controls.Add(this.recvButton);
            this.Controls.Add(this.recvLabel);
            this.Controls.Add(this.recvTitleLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferenceForm";
            this.Load += new System.EventHandler(this.PreferenceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label recvTitleLabel;
        private System.Windows.Forms.Label recvLabel;
        private System.Windows.Forms.Button recvButton;
        private System.Windows.Forms.Label portTitleLabel;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
