namespace WifiLocations
{
    partial class CellSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                settingsreg.Close();
                wifireg.Close();
                btreg.Close();
                appreg.Close();
                ringerreg.Close();
                cellreg.Close();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.wifiCB = new System.Windows.Forms.CheckBox();
            this.bluetoothCB = new System.Windows.Forms.CheckBox();
            this.appCB = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.fileBT = new System.Windows.Forms.Button();
            this.ringerCB = new System.Windows.Forms.CheckBox();
            this.GlobalLBL = new System.Windows.Forms.Label();
            this.revbtCB = new System.Windows.Forms.CheckBox();
            this.offCB = new System.Windows.Forms.RadioButton();
            this.closeappCB = new System.Windows.Forms.CheckBox();
            this.wifisleepCB = new System.Windows.Forms.CheckBox();
            this.filebrowser = new System.Windows.Forms.OpenFileDialog();
            this.onCB = new System.Windows.Forms.RadioButton();
            this.vibrateCB = new System.Windows.Forms.RadioButton();
            this.cellName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Cancel";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Save";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.label1.Location = new System.Drawing.Point(16, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 18);
            this.label1.Text = "Edit Cell-ID : ";
            // 
            // wifiCB
            // 
            this.wifiCB.Location = new System.Drawing.Point(15, 54);
            this.wifiCB.Name = "wifiCB";
            this.wifiCB.Size = new System.Drawing.Size(205, 18);
            this.wifiCB.TabIndex = 1;
            this.wifiCB.Text = "Activate WiFi";
            // 
            // bluetoothCB
            // 
            this.bluetoothCB.Location = new System.Drawing.Point(15, 73);
            this.bluetoothCB.Name = "bluetoothCB";
            this.bluetoothCB.Size = new System.Drawing.Size(205, 18);
            this.bluetoothCB.TabIndex = 2;
            this.bluetoothCB.Text = "Activate Bluetooth";
            // 
            // appCB
            // 
            this.appCB.Location = new System.Drawing.Point(15, 92);
            this.appCB.Name = "appCB";
            this.appCB.Size = new System.Drawing.Size(205, 18);
            this.appCB.TabIndex = 3;
            this.appCB.Text = "Run Application";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(38, 110);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(140, 21);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = "Click ...";
            // 
            // fileBT
            // 
            this.fileBT.Location = new System.Drawing.Point(192, 110);
            this.fileBT.Name = "fileBT";
            this.fileBT.Size = new System.Drawing.Size(27, 20);
            this.fileBT.TabIndex = 5;
            this.fileBT.Text = "...";
            this.fileBT.Click += new System.EventHandler(this.fileBT_Click);
            // 
            // ringerCB
            // 
            this.ringerCB.Location = new System.Drawing.Point(15, 133);
            this.ringerCB.Name = "ringerCB";
            this.ringerCB.Size = new System.Drawing.Size(205, 18);
            this.ringerCB.TabIndex = 6;
            this.ringerCB.Text = "Set Ringer Mode";
            // 
            // GlobalLBL
            // 
            this.GlobalLBL.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.GlobalLBL.Location = new System.Drawing.Point(15, 171);
            this.GlobalLBL.Name = "GlobalLBL";
            this.GlobalLBL.Size = new System.Drawing.Size(196, 18);
            this.GlobalLBL.Text = "Global :";
            // 
            // revbtCB
            // 
            this.revbtCB.Location = new System.Drawing.Point(15, 192);
            this.revbtCB.Name = "revbtCB";
            this.revbtCB.Size = new System.Drawing.Size(199, 23);
            this.revbtCB.TabIndex = 9;
            this.revbtCB.Text = "Reverse Bluetooth Mode";
            // 
            // offCB
            // 
            this.offCB.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.offCB.Location = new System.Drawing.Point(38, 151);
            this.offCB.Name = "offCB";
            this.offCB.Size = new System.Drawing.Size(54, 20);
            this.offCB.TabIndex = 10;
            this.offCB.Text = "off";
            // 
            // closeappCB
            // 
            this.closeappCB.Location = new System.Drawing.Point(15, 212);
            this.closeappCB.Name = "closeappCB";
            this.closeappCB.Size = new System.Drawing.Size(199, 23);
            this.closeappCB.TabIndex = 11;
            this.closeappCB.Text = "Close Application on Cell-exit";
            // 
            // wifisleepCB
            // 
            this.wifisleepCB.Location = new System.Drawing.Point(15, 232);
            this.wifisleepCB.Name = "wifisleepCB";
            this.wifisleepCB.Size = new System.Drawing.Size(199, 23);
            this.wifisleepCB.TabIndex = 12;
            this.wifisleepCB.Text = "WiFi on in sleep-mode";
            // 
            // filebrowser
            // 
            this.filebrowser.Filter = "Executables|*.exe";
            this.filebrowser.InitialDirectory = "\\";
            // 
            // onCB
            // 
            this.onCB.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.onCB.Location = new System.Drawing.Point(98, 151);
            this.onCB.Name = "onCB";
            this.onCB.Size = new System.Drawing.Size(54, 20);
            this.onCB.TabIndex = 15;
            this.onCB.Text = "on";
            // 
            // vibrateCB
            // 
            this.vibrateCB.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.vibrateCB.Location = new System.Drawing.Point(160, 151);
            this.vibrateCB.Name = "vibrateCB";
            this.vibrateCB.Size = new System.Drawing.Size(60, 20);
            this.vibrateCB.TabIndex = 16;
            this.vibrateCB.Text = "vibrate";
            // 
            // cellName
            // 
            this.cellName.Location = new System.Drawing.Point(17, 30);
            this.cellName.Name = "cellName";
            this.cellName.Size = new System.Drawing.Size(203, 21);
            this.cellName.TabIndex = 20;
            this.cellName.Text = "Name this cell";
            this.cellName.GotFocus += new System.EventHandler(this.cellName_GotFocus);
            this.cellName.LostFocus += new System.EventHandler(this.cellName_LostFocus);
            // 
            // CellSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cellName);
            this.Controls.Add(this.vibrateCB);
            this.Controls.Add(this.onCB);
            this.Controls.Add(this.wifisleepCB);
            this.Controls.Add(this.closeappCB);
            this.Controls.Add(this.offCB);
            this.Controls.Add(this.revbtCB);
            this.Controls.Add(this.GlobalLBL);
            this.Controls.Add(this.ringerCB);
            this.Controls.Add(this.fileBT);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.appCB);
            this.Controls.Add(this.bluetoothCB);
            this.Controls.Add(this.wifiCB);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "CellSettingsForm";
            this.Text = "Edit Cell Options";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox wifiCB;
        private System.Windows.Forms.CheckBox bluetoothCB;
        private System.Windows.Forms.CheckBox appCB;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button fileBT;
        private System.Windows.Forms.CheckBox ringerCB;
        private System.Windows.Forms.Label GlobalLBL;
        private System.Windows.Forms.CheckBox revbtCB;
        private System.Windows.Forms.RadioButton offCB;
        private System.Windows.Forms.CheckBox closeappCB;
        private System.Windows.Forms.CheckBox wifisleepCB;
        private System.Windows.Forms.OpenFileDialog filebrowser;
        private System.Windows.Forms.RadioButton onCB;
        private System.Windows.Forms.RadioButton vibrateCB;
        private System.Windows.Forms.TextBox cellName;


    }
}
