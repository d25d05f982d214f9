/*
 * Help window opened from Form1. It shows Form1's version after its title, and its Back menu item
 * shows Form1 again and closes itself.
 */
using System;
using System.Windows.Forms;

namespace WifiLocations
{
    public partial class HelpForm : Form
    {
        private Form1 parent;

        public HelpForm(Form1 parent)
        {
            this.parent = parent;
            InitializeComponent();
            label1.Text += parent.version;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            parent.Show();
            this.Close();
        }
    }
}
