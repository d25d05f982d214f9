/*
 * Edits the settings of one cell, kept in registry keys under HKLM\SOFTWARE\WifiLocs. Per-cell
 * values (WiFi, Bluetooth, application path, ringer mode, name) are stored under the cell string
 * as the value name, and three global flags go into the Settings key under fixed names. The
 * constructor opens six keys and fills the controls from them; the keys stay open for the form's
 * life and are closed in Dispose. Save writes every control back through SaveSettings, refreshes
 * the parent's list, then shows the parent again; Cancel only shows the parent.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace WifiLocations
{
    public partial class CellSettingsForm : Form
    {
        /// <summary>
        /// Value names in the Settings key for the global flags; Form1 declares the same three
        /// strings, so the two must stay equal.
        /// </summary>
        private const string REVBTSTR = "revbt";
        private const string WIFISLEEP = "wifisleep";
        private const string APPCLOSE = "appclose";
        /// <summary>
        /// Value name used in every per-cell key, as passed by Form1, e.g. "1234-5678".
        /// </summary>
        private string cell;
        /// <summary>
        /// Hidden while this form is open and shown again by either menu item.
        /// </summary>
        private Form1 parent;

        /// <summary>
        /// Opened in the constructor and kept open so SaveSettings can write to them later.
        /// </summary>
        private RegistryKey settingsreg, wifireg, btreg, appreg, ringerreg, cellreg;
        public CellSettingsForm(Form1 parent, string cell)
        {
            this.cell = cell;
            this.parent = parent;
            InitializeComponent();
            label1.Text += cell;

            // CreateSubKey also creates a missing key, so on a first run every GetValue below
            // returns its default.
            settingsreg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\Settings");
            wifireg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\Wifi");
            btreg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\Bt");
            appreg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\App");
            ringerreg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\Ringer");
            cellreg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\Cells");

            // Any stored value other than "NO" checks the box; an absent value reads as "NO".
            string val = wifireg.GetValue(cell, "NO").ToString();
            if (val == "NO") wifiCB.Checked = false;
            else wifiCB.Checked = true;
            val = btreg.GetValue(cell, "NO").ToString();
            if (val == "NO") bluetoothCB.Checked = false;
            else bluetoothCB.Checked = true;
            // The App key holds the executable path itself, or "NO" when no application is set.
            val = appreg.GetValue(cell, "NO").ToString();
            if (val == "NO") { textBox1.Text = "Please Click button or enter path"; appCB.Checked = false; }
            else { appCB.Checked = true; textBox1.Text = val; }
            // The global flags work the other way round: only an exact "YES" checks the box.
            val = settingsreg.GetValue(REVBTSTR, "NO").ToString();
            if (val == "YES") revbtCB.Checked = true;
            else revbtCB.Checked = false;
            val = settingsreg.GetValue(WIFISLEEP, "NO").ToString();
            if (val == "YES") wifisleepCB.Checked = true;
            else wifisleepCB.Checked = false;
            val = settingsreg.GetValue(APPCLOSE, "NO").ToString();
            if (val == "YES") closeappCB.Checked = true;
            else closeappCB.Checked = false;

            // Holds "NO" or a mode string; an unknown mode checks ringerCB but selects no radio
            // button, which SaveSettings then stores as "NO".
            val = ringerreg.GetValue(cell, "NO").ToString();
            if (val == "NO") ringerCB.Checked = false;
            else
            {
                ringerCB.Checked = true;
                if (val == "off") offCB.Checked = true;
                else if (val == "on") onCB.Checked = true;
                else if (val == "vibrate") vibrateCB.Checked = true;
            }
            // "NA" is the value Form1 stores for a cell that has no name yet.
            val = cellreg.GetValue(cell, "NA").ToString();
            if (val == "NA") cellName.Text = "Name this cell";
            else cellName.Text = val;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            parent.Show();
            this.Close();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Saving first lets UpdateRegList read the new name.
            SaveSettings();
            parent.UpdateRegList();
            parent.Show();
            this.Close();
        }

        private void SaveSettings() {
            // Every save writes all per-cell values, so each key gets an entry for this cell even
            // when its box is unchecked.
            if (wifiCB.Checked) wifireg.SetValue(cell, "YES");
            else wifireg.SetValue(cell, "NO");
            if (bluetoothCB.Checked) btreg.SetValue(cell, "YES");
            else btreg.SetValue(cell, "NO");
            // A path is kept only if the file exists at save time; otherwise "NO" is stored even
            // with appCB checked.
            if (File.Exists(textBox1.Text) && appCB.Checked) appreg.SetValue(cell, textBox1.Text);
            else appreg.SetValue(cell, "NO");
            if (revbtCB.Checked) settingsreg.SetValue(REVBTSTR, "YES");
            else settingsreg.SetValue(REVBTSTR, "NO");
            if (wifisleepCB.Checked) settingsreg.SetValue(WIFISLEEP, "YES");
            else settingsreg.SetValue(WIFISLEEP, "NO");
            if (closeappCB.Checked) settingsreg.SetValue(APPCLOSE, "YES");
            else settingsreg.SetValue(APPCLOSE, "NO");

            if (!ringerCB.Checked) ringerreg.SetValue(cell, "NO");
            else
            {
                if (offCB.Checked) ringerreg.SetValue(cell, "off");
                else if (onCB.Checked) ringerreg.SetValue(cell, "on");
                else if (vibrateCB.Checked) ringerreg.SetValue(cell, "vibrate");
                else ringerreg.SetValue(cell, "NO");
            }
            // An empty name or the prompt leaves the stored name untouched, so a saved name cannot
            // be reset to "NA" here.
            if(cellName.Text != "" && cellName.Text != "Name this cell")
            cellreg.SetValue(cell, cellName.Text);
        }

        private void fileBT_Click(object sender, EventArgs e)
        {
            if (filebrowser.ShowDialog() == DialogResult.OK)
                textBox1.Text = filebrowser.FileName;
        }

        /// <summary>
        /// Clears the prompt so typing starts from an empty box.
        /// </summary>
        private void cellName_GotFocus(object sender, EventArgs e) {
            if (cellName.Text == "Name this cell") {
                this.cellName.Text = "";
            }
        }

        /// <summary>
        /// Puts the prompt back when the box is left empty, which SaveSettings then recognizes and
        /// skips.
        /// </summary>
        public void cellName_LostFocus(object sender, EventArgs e) {
            if (cellName.Text == "")
                cellName.Text = "Name this cell";
        }
        
    }
}
