/*
 * Settings window that shows the saved receive folder on load and lets the user pick a new one,
 * which is written to the label and stored in application settings, where MainForm's
 * receive-folder item reads it.
 */
using System;
using System.Windows.Forms;

namespace iTransfer
{
    public partial class PreferenceForm : Form
    {
        public PreferenceForm()
        {
            InitializeComponent();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void ChangeRecvPathClick(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK) { //说明选择了目录
                string FullPathName = fbd.SelectedPath; //保存选择好的目录
                this.recvLabel.Text = FullPathName;
                iTransfer.Properties.Settings.Default.RecvPath = FullPathName;
                // Save persists the choice beyond this session; without it only the in-memory
                // setting changes.
                iTransfer.Properties.Settings.Default.Save();
            }
        }

        private void PreferenceForm_Load(object sender, EventArgs e)
        {
            //获取用户目标路径
            this.recvLabel.Text = iTransfer.Properties.Settings.Default.RecvPath;
        }

        private void recvLabel_Click(object sender, EventArgs e)
        {

        }

    }
}
