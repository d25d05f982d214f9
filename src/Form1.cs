/*
 * Shows the cells stored as value names in HKLM\SOFTWARE\WifiLocs\Cells, each keyed as
 * "LAC-CellID" from RIL. It lets the user add the current cell, gather cells for sixty seconds,
 * delete or edit one, set the polling interval, and keep a startup shortcut. The constructor loads
 * the list, starts the WifiActivator thread through menuItem2_Click and hides the form; the tray
 * icon shows it again. Each change to the Cells key goes through UpdateRegList, which refreshes
 * the list box and passes the names to WifiActivator. The scan runs on its own thread and reaches
 * the controls only through the BeginInvoke helpers.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;

namespace WifiLocations
{
    public partial class Form1 : Form
    {
        private const string REVBTSTR = "revbt";
        private const string WIFISLEEP = "wifisleep";
        private const string APPCLOSE = "appclose";

        private string cellKey;
        /// <summary>
        /// Value name is the "LAC-CellID" string; the value is a user name or "NA".
        /// </summary>
        private Microsoft.Win32.RegistryKey CellReg;
        private string settings;
        private Microsoft.Win32.RegistryKey settingsKey;
        private NotifyIcon notifyIcon;
        /// <summary>
        /// Set only when menuItem2_Click starts WifiActivator; menuItem1_Click aborts it.
        /// </summary>
        private Thread wifithread;

        public bool autostart = false;
        /// <summary>
        /// Starts false whatever the real WiFi state is.
        /// </summary>
        private bool wifion = false;
        /// <summary>
        /// Whether this file exists decides checkBox1 at launch.
        /// </summary>
        private string shortcutlocation = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\WifiLocations.lnk";
        private string programlocation = Assembly.GetExecutingAssembly().GetName().CodeBase;
        public string version = "V0.6";
        /// <summary>
        /// Default for GetValue so an absent cell can be told apart from any stored value such as
        /// "NA".
        /// </summary>
        private string missingvalue = "geiahogiheaovine29837523hf23";
        public Form1() {
            InitializeComponent();

            this.notifyIcon = new NotifyIcon();
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Visible = true;

            this.notifyIcon.Click += new EventHandler(notifyIcon_Click);

           cellKey = "SOFTWARE\\WifiLocs\\Cells";
            settings = "SOFTWARE\\WifiLocs\\Settings";
            CellReg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cellKey);
            settingsKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(settings);

            UpdateRegList();
            // The interval is stored in milliseconds, default "60000", and shown in seconds (60000
            // / 1000 = "60"). Setting the text fires textBox2_TextChanged, which writes it back
            // and calls SetInterval.
            textBox2.Text = ((Int32.Parse(settingsKey.GetValue("interval", "60000").ToString())) / 1000).ToString();

            if (File.Exists(shortcutlocation)) checkBox1.Checked = true;
            // Attached after Checked is set, so loading the state does not rewrite the shortcut.
            checkBox1.CheckStateChanged += new EventHandler(checkBox1_CheckStateChanged);
       
            // Starts the activator thread and hides the form at launch.
            menuItem2_Click(null, null);

            if (!RIL.isInitialized) RIL.Initialize();
            RIL.CELLINFO cell = RIL.GetCellTowerInfo();
            // A null result, "ERROR" or "Timeout" leaves the default text in place.
            if (cell != null && cell.CellID != "ERROR" && cell.CellID != "Timeout"){
                textBox1.Text = "Current Cell : " +cell.LocationAreaCode + "-" + cell.CellID;
            }
        }

    

        void notifyIcon_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        #region notifyiconadding

        public void hideform(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void showform(object sender, EventArgs e)
        {
            this.Show();
        }

        #endregion

        /// <summary>
        /// A new cell is stored with "NA". An existing one is left as it is, and the method returns
        /// with a message before the list refresh. A failed read only refreshes the list.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!RIL.isInitialized) RIL.Initialize();
            RIL.CELLINFO cell = RIL.GetCellTowerInfo();
            if (cell != null && cell.CellID != "ERROR" && cell.CellID != "Timeout")
            {
                string celstring = cell.LocationAreaCode + "-" + cell.CellID;
                if (RIL.isInitialized) RIL.Deinitialize();
                string reg = CellReg.GetValue(celstring, missingvalue).ToString();
                if (reg != missingvalue)
                {
                    textBox1.Text = "Location already exists, no need to add again!";
                    return;
                }
                else CellReg.SetValue(celstring, "NA");
            }
            UpdateRegList();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on a thread started by button2_Click_1, so every control update goes through
        /// updateStatus. The message box blocks the scan until it is dismissed. After each sleep
        /// the countdown overwrites any "Found new Cell" message.
        /// </summary>
        public void ScanOneMinute()
        {
            if (!RIL.isInitialized) RIL.Initialize();
            MessageBox.Show("Walk around the location for 60s, all found CellID's will be labeled as wifi location!");
            int val = 60;
            // Counts 60 passes of one second each, failed reads included.
            while (val > 0)
            {
                RIL.CELLINFO cell = RIL.GetCellTowerInfo();
                if (cell != null && cell.CellID != "ERROR" && cell.CellID != "Timeout")
                {
                    string celstring = cell.LocationAreaCode + "-" + cell.CellID;

                    // Known cells are skipped; a new one is stored at once, so a cell seen many
                    // times is added only once.
                    string reg = CellReg.GetValue(celstring, missingvalue).ToString();
                    if (reg != missingvalue)
                    {
                    }
                    else {
                        updateStatus("Found new Cell: " + celstring);
                        CellReg.SetValue(celstring, "NA");
                    }
                }
                System.Threading.Thread.Sleep(1000);
                updateStatus(val.ToString());
                val--;
              
            }
            if (RIL.isInitialized) RIL.Deinitialize();
            // Called on the scan thread: the list box update is marshalled, but
            // WifiActivator.SetNewCells runs on this thread.
            UpdateRegList();
            updateStatus("Scan finished, found cells are added!");
        }
        private delegate void updateDelStatus(string msg); 
        /// <summary>
        /// BeginInvoke queues a call to this same method on the UI thread and returns without
        /// waiting; there InvokeRequired is false and the text is set.
        /// </summary>
        private void updateStatus(string msg) {
            if (InvokeRequired)
            {
                updateDelStatus del = new updateDelStatus(updateStatus);
                this.BeginInvoke(del, new object[] { msg });
            }
            else textBox1.Text = msg;
        }
        private delegate void updateDelListbox(string[] msg); 
        private void updateListbox(string[] msg)
        {
            if (InvokeRequired)
            {
                updateDelListbox del = new updateDelListbox(updateListbox);
                this.BeginInvoke(del, new object[] { msg });
            }
            else listBox1.DataSource = msg;
        }
        /// <summary>
        /// Builds display entries "valuename,label", with "NA" shown as "No Name", e.g.
        /// "1234-5678,Home". button3 and button4 split on ',' and take the first part to get the
        /// value name back. WifiActivator gets the raw value names from a fresh GetValueNames call.
        /// </summary>
        public void UpdateRegList()
        {
            string[] cells = CellReg.GetValueNames();
            for (int i = 0; i < cells.Length; i++)
            {
                string regvalue = CellReg.GetValue(cells[i]).ToString();
                if (regvalue == "NA") regvalue = "No Name";
                cells[i] += "," + regvalue;
            }
            updateListbox(cells);
            WifiActivator.SetNewCells(CellReg.GetValueNames());
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Sets the stop flag first, then aborts the thread and exits both application layers.
            WifiActivator.stop = true;
            wifithread.Abort();
            OpenNETCF.Windows.Forms.Application2.Exit();
            Application.Exit();
        }
        /// <summary>
        /// When the activator is not running, pushes the cells and the interval in milliseconds
        /// ("60" becomes 60000) and starts a new thread. Otherwise it only replaces the cells. The
        /// form is hidden either way.
        /// </summary>
        public void menuItem2_Click(object sender, EventArgs e)
        {
            if (!WifiActivator.running)
            {
                WifiActivator.SetNewCells(CellReg.GetValueNames());
                WifiActivator.SetInterval(Int32.Parse(textBox2.Text) * 1000);
                ThreadStart wifistart = new ThreadStart(WifiActivator.StartThread);
                wifithread = new Thread(wifistart);
                wifithread.Start();
            }
            else {
                WifiActivator.SetNewCells(CellReg.GetValueNames());
            }
            this.Hide();
        }

        private void checkBox1_CheckStateChanged(object sender, EventArgs e) {
            if (checkBox1.Checked)
            {
                // An existing shortcut is deleted and written again.
                if (File.Exists(shortcutlocation)) File.Delete(shortcutlocation);
                FileStream stream = File.Create(shortcutlocation);
                StreamWriter writer = new StreamWriter(stream);
                string shortcutstring = "\"" + programlocation + "\"";
                // Writes the startup shortcut as "<length>#<quoted target> <argument>"; the length
                // counts the whole command line after '#', the argument included.
                string commandline = shortcutstring + " \"firststart\"";
                // A 30-character command line gives "30#" followed by that line.
                string text = commandline.Length + "#" + commandline;
                writer.Write(text);
                writer.Flush();
                writer.Close();
            }
            else {
                if (File.Exists(shortcutlocation)) File.Delete(shortcutlocation);
            }
        }

        /// <summary>
        /// Runs on every edit. A number is stored as milliseconds ("5" becomes "5000") and passed
        /// to the activator. Empty or non-numeric text keeps the old interval and shows a message
        /// in textBox1.
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int interval = Int32.Parse(textBox2.Text);
                interval *= 1000;
                settingsKey.SetValue("interval", "" + interval);
                WifiActivator.SetInterval(interval);
            }
            catch (Exception) {
                textBox1.Text = "Only numbers please";
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                string val = listBox1.SelectedItem.ToString();
                string[] valz = val.Split(',');

                // Deletes by the value name taken from before the first comma, then refreshes both
                // the list and the activator.
                CellReg.DeleteValue(valz[0]);
                UpdateRegList();
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e) {
            // Each click switches WiFi to the state wifion does not hold, and the flag follows.
            if (wifion)
            {
                WifiActivator.WIFI(false);
                wifion = false;
            }
            else
            {
                WifiActivator.WIFI(true);
                wifion = true;
            }
        }

        private void button2_Click_1(object sender, EventArgs e) {
            ThreadStart wifistart = new ThreadStart(ScanOneMinute);
            // This local shadows the field, so menuItem1_Click's Abort targets the activator
            // thread, not this scan.
            Thread wifithread = new Thread(wifistart);
            wifithread.Start();
        }

        private void pictureBox3_Click(object sender, EventArgs e) {
            // Hands this form to HelpForm, then hides itself.
            HelpForm hf = new HelpForm(this);
            hf.Show();
            this.Hide();
        }

        private void button4_Click(object sender, EventArgs e) {
            if (listBox1.SelectedItem != null)
            {
                string val = listBox1.SelectedItem.ToString();
                string[] valz = val.Split(',');
                // CellSettingsForm shows this form again when it closes, and calls UpdateRegList
                // on Save.
                CellSettingsForm csform = new CellSettingsForm(this, valz[0]);
                csform.Show();
                this.Hide();
            }
        }

    }
}
