/*
 * Drives Form1, HelpForm and CellSettingsForm through their private controls, as a user would.
 * Phone starts the form, presses controls by reflection and opens the WifiLocs registry keys the
 * forms write. Each test starts its own Form1 with a one-second watcher interval. Tests run one at
 * a time, so the shared registry keys and files are never used by two tests at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WifiLocations.Tests
{
    public class FormTests
    {
        [Fact]
        public void HelpOpensAndItsMenuReturnsToTheMainWindow()
        {
            Form1 form = Phone.StartForm1();
            // pictureBox3 opens Help and hides the main window.
            Phone.Click(form, "pictureBox3");
            HelpForm help = Phone.Opened<HelpForm>();
            Assert.True(help.Visible);
            Assert.False(form.Visible);
            // HelpForm appends Form1's version to label1's text, so the title must contain it.
            Assert.Contains(form.version, Phone.Get<Label>(help, "label1").Text);

            Phone.Click(help, "menuItem1");
            Assert.True(form.Visible);
            Assert.False(help.Visible);
        }

        [Fact]
        public void StartAndHideHidesTheWindowAndTheTrayIconShowsIt()
        {
            Form1 form = Phone.StartForm1();
            Phone.Click(form, "menuItem2");
            Assert.False(form.Visible);
            NotifyIcon tray = Phone.Get<NotifyIcon>(form, "notifyIcon");
            Assert.NotNull(tray.Icon);
            // NotifyIcon's OnClick is not public, so it is invoked by reflection, the way a tray
            // tap would raise it.
            typeof(NotifyIcon).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tray, new object[] { EventArgs.Empty });
            Assert.True(form.Visible);
        }

        [Fact]
        public void DelSelectedRemovesTheCell()
        {
            Form1 form = Phone.StartForm1();
            // AddCurrentCell leaves the new cell selected, so button3 deletes that cell from both
            // the registry and the list.
            Phone.AddCurrentCell(form, "7000-1");
            Phone.Click(form, "button3");
            Assert.Null(Phone.Key("Cells").GetValue("7000-1"));
            Assert.DoesNotContain("7000-1,No Name", Phone.Get<ListBox>(form, "listBox1").Items.Cast<string>());
        }

        [Fact]
        public void EditCellSavesNameActionsAndFlagsAndCancelStoresNothing()
        {
            Form1 form = Phone.StartForm1();
            Phone.AddCurrentCell(form, "8000-1");
            // button4 opens CellSettingsForm for the selected cell and hides Form1.
            Phone.Click(form, "button4");
            CellSettingsForm settings = Phone.Opened<CellSettingsForm>();
            Assert.False(form.Visible);
            Phone.Get<TextBox>(settings, "cellName").Text = "Home";
            Phone.Get<CheckBox>(settings, "wifiCB").Checked = true;
            Phone.Get<CheckBox>(settings, "ringerCB").Checked = true;
            Phone.Get<RadioButton>(settings, "offCB").Checked = true;
            Phone.Get<CheckBox>(settings, "closeappCB").Checked = true;
            // menuItem2 saves: the list entry becomes "cell,name", and the flags are stored for
            // the cell.
            Phone.Click(settings, "menuItem2");
            Assert.True(form.Visible);
            Assert.Contains("8000-1,Home", Phone.Get<ListBox>(form, "listBox1").Items.Cast<string>());

            // After saving, the entry's text has changed, so it is selected again under its new
            // text before the form is reopened.
            Phone.Select(form, "8000-1,Home");
            Phone.Click(form, "button4");
            settings = Phone.Opened<CellSettingsForm>();
            Assert.Equal("Home", Phone.Get<TextBox>(settings, "cellName").Text);
            Assert.True(Phone.Get<CheckBox>(settings, "wifiCB").Checked);
            Assert.False(Phone.Get<CheckBox>(settings, "bluetoothCB").Checked);
            Assert.True(Phone.Get<RadioButton>(settings, "offCB").Checked);
            Assert.True(Phone.Get<CheckBox>(settings, "closeappCB").Checked);

            Phone.Get<TextBox>(settings, "cellName").Text = "Work";
            Phone.Get<CheckBox>(settings, "wifiCB").Checked = false;
            // menuItem1 closes without writing, so the name and WiFi flag keep their values from
            // the first save.
            Phone.Click(settings, "menuItem1");
            Assert.True(form.Visible);
            Assert.Equal("Home", Phone.Key("Cells").GetValue("8000-1"));
            Assert.Equal("YES", Phone.Key("Wifi").GetValue("8000-1"));
        }

        [Fact]
        public void IntervalIsStoredInMillisecondsAndOnlyNumbersAreTaken()
        {
            Form1 form = Phone.StartForm1();
            TextBox interval = Phone.Get<TextBox>(form, "textBox2");
            // The box holds seconds and the registry holds milliseconds, so "5" is stored as
            // "5000".
            interval.Text = "5";
            Assert.Equal("5000", Phone.Key("Settings").GetValue("interval"));
            // A non-numeric entry shows the message in textBox1 and keeps the stored value. A new
            // Form1 reads 5000 back as "5".
            interval.Text = "abc";
            Assert.Equal("Only numbers please", Phone.Get<TextBox>(form, "textBox1").Text);
            Assert.Equal("5000", Phone.Key("Settings").GetValue("interval"));
            Assert.Equal("5", Phone.Get<TextBox>(new Form1(), "textBox2").Text);
            // Sets the box back to 1 so later tests start from a short interval.
            interval.Text = "1";
        }

        [Fact]
        public void RunAtStartupWritesTheShortcutWithItsLengthAndUncheckingRemovesIt()
        {
            string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\WifiLocations.lnk";
            Form1 form = Phone.StartForm1();
            Phone.Click(form, "checkBox1");
            // The shortcut file holds the length of the command, then '#', then the quoted program
            // path with the "firststart" argument. The number must equal the command's length.
            string[] parts = File.ReadAllText(shortcut).Split(new[] { '#' }, 2);
            Assert.Equal(parts[1].Length, int.Parse(parts[0]));
            Assert.EndsWith("WifiLocations.exe\" \"firststart\"", parts[1]);
            // A newly started Form1 checks checkBox1 when the shortcut exists.
            Assert.True(Phone.Get<CheckBox>(Phone.StartForm1(), "checkBox1").Checked);

            Phone.Click(form, "checkBox1");
            Assert.False(File.Exists(shortcut));
        }
    }
}
