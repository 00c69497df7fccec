/*
 * About window whose four icon buttons each open a fixed external link by starting Explorer.exe
 * with that link as its argument; the load and label click handlers do nothing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace iTransfer
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void websiteBtn_Click(object sender, EventArgs e)
        {
            // Explorer.exe receives the web address as its argument; the mail and social buttons
            // below follow the same pattern with their own links.
            Process.Start("Explorer.exe", "http://static.example/itransfer");
        }

        private void mailBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "mailto:author@mail.example?subject=iTransfer");
        }

        private void twtterBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "https://www.twitter.com/example_user");
        }

        private void githubBtn_Click(object sender, EventArgs e)
        {
            Process.Start("Explorer.exe", "https://github.com/example-user");
        }

        private void AboutForm_Load_1(object sender, EventArgs e)
        {

        }
    }
}
