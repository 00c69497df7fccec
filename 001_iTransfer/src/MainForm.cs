/*
 * Runs as a hidden, minimized tray application whose tray-icon menu drives a Transfer object and a
 * local MessageReceiver. On load it disables the three send items, registers itself as listener on
 * both and starts them, exiting after an alert if starting throws. The public callbacks update
 * menu state and show balloon tips, and locally requested files and text reach Transfer only while
 * paired. Menu items are reached by position (0 to 2 the send items, 4 the pair item), so their
 * order in the designer must stay fixed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;

namespace iTransfer
{
    public partial class MainForm : Form, TransferListener, MessageReceiverListener
    {
        /// <summary>
        /// Paired() on this object decides whether the pair item disconnects and whether locally
        /// requested sends go through.
        /// </summary>
        Transfer transfer = new Transfer();

        /// <summary>
        /// Constructed with the form, so its loopback socket is already bound before Load starts
        /// the receive thread.
        /// </summary>
        MessageReceiver menuReceiver = new MessageReceiver();

        /// <summary>
        /// Kept only so Acepted can close the pairing window once pairing succeeds; null otherwise.
        /// </summary>
        PairForm pairForm;

        public MainForm()
        {
            InitializeComponent();
        }

        private void ExitClick(object sender, EventArgs e)
        {
            // Both the transfer and the receive thread are stopped before exit, and the tray icon
            // is hidden so it does not linger in the notification area after the process ends.
            transfer.Stop();
            menuReceiver.StopReceive();
            notifyIcon.Visible = false;
            Environment.Exit(0);
        }

        private void PairClick(object sender, EventArgs e)
        {
            // The same menu item toggles: when already paired it disconnects, otherwise it opens a
            // new pairing window.
            if (transfer.Paired()) {
                this.transfer.Reset();
                return;
            }
            pairForm = new PairForm();
            pairForm.Show();
        }

        //显示about窗体
        private void AboutClick(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.Show();
        }

        //显示preference窗体
        private void PreferenceClick(object sender, EventArgs e)
        {
            PreferenceForm preference = new PreferenceForm();
            preference.Show();
        }

        private void SendFileClick(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                transfer.SendFiles(dialog.FileNames);
            }
        }

        private void sendDrectoryClick(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string dir = dialog.SelectedPath;
                // A folder goes through the same path-list call as files, as a one-element array.
                string[] paths = { dir };
                transfer.SendFiles(paths);
            }
        }

        private void SendPasteboardClick(object sender, EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();
            // Only plain text on the clipboard is sent; other formats are ignored.
            if (iData.GetDataPresent(DataFormats.Text))
            {
                var text = (string)iData.GetData(DataFormats.Text);
                this.transfer.SendPasteboard(text);
            }
        }
        
        private void MainForm_Load(object sender, EventArgs e)
        {
            //不连接时菜单失效
            var menuitem_sendfile = this.menuStrip.Items[0];
            // Indexes 0 to 2 are the send items in the designer's order; they stay disabled until
            // Acepted enables them.
            menuitem_sendfile.Enabled = false;
            var menuitem_sendfolder = this.menuStrip.Items[1];
            menuitem_sendfolder.Enabled = false;
            var menuitem_sendpasteboard = this.menuStrip.Items[2];
            menuitem_sendpasteboard.Enabled = false;
            //传输回调
            transfer.SetListener(this);
            // StartReceive below must run here on the UI thread, because it captures the current
            // synchronization context and posts every received message to it.
            menuReceiver.SetListener(this);
            this.ShowBalloonTip("tips_start");
            try
            {
                transfer.Start();
                menuReceiver.StartReceive();
            }
            catch (Exception)
            {
                // Any exception from either start call ends the application after this alert.
                var msg = LocalString("alert_started");
                var caption = LocalString("alert_tips");
                DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK);
                if (result == DialogResult.OK)
                {
                    notifyIcon.Visible = false;
                    Environment.Exit(0);
                }
            }
        }
        
        private void ShowBalloonTip(string msg) {
            var str = this.LocalString(msg);
            // Keys whose localized text is empty show no balloon.
            if (str.Length > 0)
            {
                notifyIcon.ShowBalloonTip(0, null, str, ToolTipIcon.None);
            }
        }

        public void Rejected()
        {
            this.ShowBalloonTip("tips_disconnected");
            // Item 4 is the pair item; its text goes back to the pair prompt and the three send
            // items are disabled again.
            var menuitem_pair = menuStrip.Items[4];
            menuitem_pair.Text = LocalString("menu_pair");
            var menuitem_sendfile = menuStrip.Items[0];
            menuitem_sendfile.Enabled = false;
            var menuitem_sendfolder = this.menuStrip.Items[1];
            menuitem_sendfolder.Enabled = false;
            var menuitem_sendpasteboard = menuStrip.Items[2];
            menuitem_sendpasteboard.Enabled = false;
        }

        public void Acepted()
        {
            this.ShowBalloonTip("tips_paired");
            var menuitem_pair = this.menuStrip.Items[4];
            // While paired the pair item reads as a disconnect action, matching the toggle in
            // PairClick.
            menuitem_pair.Text = LocalString("menu_disconnect");
            var menuitem_sendfile = this.menuStrip.Items[0];
            menuitem_sendfile.Enabled = true;
            var menuitem_sendfolder = this.menuStrip.Items[1];
            menuitem_sendfolder.Enabled = true;
            var menuitem_sendpasteboard = this.menuStrip.Items[2];
            menuitem_sendpasteboard.Enabled = true;
            // Closes the pairing window opened by PairClick, if any, and drops the reference.
            if (pairForm != null)
            {
                pairForm.Close();
                pairForm = null;
            }
        }

        public void TaskFinished()
        {
            this.ShowBalloonTip("tips_transfer_finish");
        }

        public void SentPasteboard()
        {
            this.ShowBalloonTip("tips_sent_pasteboard");
        }

        public void RecvPasteboard(string text)
        {
            Clipboard.SetDataObject(text);
            this.ShowBalloonTip("tips_save_pasteboard");
        }

        public void OpenFileFaild(string text)
        {
            var msg = LocalString("alert_open_faild_msg");
            var caption = LocalString("app_name");
            MessageBox.Show(text + msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ReceiveFile(String file)
        {
            // Files requested over the local message socket are sent only when paired; otherwise
            // the user is told to pair first.
            if (transfer.Paired())
            {
                String[] files = { file };
                this.transfer.SendFiles(files);
            }
            else {
                this.ShowBalloonTip("tips_paire_first");
            } 
        }

        public void ReceiveText(String text)
        {
            if (transfer.Paired())
            {
                this.transfer.SendPasteboard(text);
            }
            else
            {
                this.ShowBalloonTip("tips_paire_first");
            }
        }

        //Localizable string
        private String LocalString(String key)
        {
            // Chooses the Chinese string table when the installed UI culture name contains zh-,
            // e.g. zh-CN or zh-TW; every other culture gets the default table.
            if (CultureInfo.InstalledUICulture.Name.Contains("zh-"))
            {
                return global::iTransfer.Resources.StringsCHS.ResourceManager.GetString(key);
            }
            else
            {
                return iTransfer.Resources.Strings.ResourceManager.GetString(key);
            }
        }

        public void PacketVersionFaild()
        {
            var msg = LocalString("alert_api_version_faild");
            var caption = LocalString("app_name");
            DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (result == DialogResult.OK)
            {
                // A packet version mismatch is fatal: transfer stops and the process exits once
                // the alert is dismissed.
                transfer.Stop();
                notifyIcon.Visible = false;
                Environment.Exit(0);
            }
        }

        private void NotifyIconClick(Object sender, EventArgs e)
        {
            MouseEventArgs eventArgs = (MouseEventArgs)e;
            if (eventArgs.Button == MouseButtons.Left)
            {
                Type t = typeof(NotifyIcon);
                // Left clicks open the same context menu as right clicks by invoking the
                // non-public ShowContextMenu of NotifyIcon through reflection.
                MethodInfo mi = t.GetMethod("ShowContextMenu", BindingFlags.NonPublic | BindingFlags.Instance);
                mi.Invoke(notifyIcon, null);
            }
        }
        
        //打开接收目录
        private void OpenRecvDir(object sender, EventArgs e)
        {
            // Opens the receive folder saved in settings, the same value PreferenceForm edits.
            String path = iTransfer.Properties.Settings.Default.RecvPath;
            Process.Start("Explorer.exe", path);
        }
    }
}
