/*
 * Shows what a device needs in order to pair: on load it fills the address label with the IPv4
 * unicast addresses of the network interfaces, one per line, and the port label with
 * Transfer.PORT.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace iTransfer
{
    public partial class PairForm : Form
    {
        public PairForm()
        {
            InitializeComponent();
        }

        private void PairForm_Load(object sender, EventArgs e)
        {
            //本机IPv4地址和传输端口
            var addresses = new List<string>();
            // Interfaces are not filtered by status or type, so loopback and disconnected adapters
            // also contribute their IPv4 addresses.
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var address in adapter.GetIPProperties().UnicastAddresses)
                {
                    // InterNetwork is IPv4, so IPv6 addresses are skipped.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        addresses.Add(address.Address.ToString());
                    }
                }
            }
            this.addressLabel.Text = String.Join(Environment.NewLine, addresses);
            this.portLabel.Text = Transfer.PORT.ToString();
        }
    }
}
