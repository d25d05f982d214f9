/*
 * Checks the background watcher end to end. A cell's actions are saved through Form1 and
 * CellSettingsForm, and Phone.SetCell then moves the radio into the cell and out again. The tests
 * wait for the expected lines in the device log and watch the started app process. That app is a
 * shell script that writes its process id to app.pid and sleeps, so its life can be read from
 * /proc.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WifiLocations.Tests
{
    public class WatcherTests
    {
        private static readonly string App = Path.Combine(Phone.Dir, "app.sh");
        private static readonly string AppPid = Path.Combine(Phone.Dir, "app.pid");

        /// <summary>
        /// A process counts as running while its stat entry exists and the third field, its state,
        /// is not "Z". A missing entry throws an IOException, which gives false.
        /// </summary>
        private static bool Running(int pid)
        {
            try
            {
                return File.ReadAllText("/proc/" + pid + "/stat").Split(' ')[2] != "Z";
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Lists cell through Form1 and saves its actions and the global flags through
        /// CellSettingsForm, with the radio in another cell.
        /// </summary>
        private static void SaveCell(string cell, bool revbt, bool wifisleep, bool appclose)
        {
            // Rewriting the script and deleting app.pid lets each test tell its own launch from an
            // earlier one.
            File.WriteAllText(App, "#!/bin/sh\necho $$ > \"$WIFILOCS_PHONE/app.pid\"\nexec sleep 300\n");
            Process.Start("chmod", "+x " + App).WaitForExit();
            File.Delete(AppPid);

            Form1 form = Phone.StartForm1();
            Phone.AddCurrentCell(form, cell);
            // The radio is moved away before saving, so the watcher sees a real entry into the
            // cell later.
            Phone.SetCell("9999-9");
            Phone.Click(form, "button4");
            CellSettingsForm settings = Phone.Opened<CellSettingsForm>();
            // Every action is turned on, with vibrate as the ringer; the three global flags come
            // from the arguments.
            foreach (string box in new[] { "wifiCB", "bluetoothCB", "appCB", "ringerCB" })
                Phone.Get<CheckBox>(settings, box).Checked = true;
            Phone.Get<RadioButton>(settings, "vibrateCB").Checked = true;
            Phone.Get<CheckBox>(settings, "revbtCB").Checked = revbt;
            Phone.Get<CheckBox>(settings, "wifisleepCB").Checked = wifisleep;
            Phone.Get<CheckBox>(settings, "closeappCB").Checked = appclose;
            Phone.Get<TextBox>(settings, "textBox1").Text = App;
            Phone.Click(settings, "menuItem2");
            // The watcher, reading every second, has seen the radio outside the cell.
            Thread.Sleep(2500);
        }

        /// <summary>
        /// Looks only at log lines from index from onward, so earlier actions do not count; the
        /// order of the lines is not checked.
        /// </summary>
        private static bool Logged(int from, params string[] lines)
        {
            return lines.All(line => Phone.Log().Skip(from).Contains(line));
        }

        [Fact]
        public void ReachingAListedCellAppliesItsActionsAndLeavingUndoesThem()
        {
            SaveCell("5000-1", false, false, true);
            int from = Phone.Log().Length;
            Phone.SetCell("5000-1");
            // With revbt and wifisleep off, entering gives WiFi power D1, Bluetooth mode 1 and a
            // vibrating ringer, and the app writes its pid.
            Assert.True(Phone.WaitFor(() => File.Exists(AppPid) && Logged(from,
                "SetDevicePower " + Phone.WifiDevice + " D1", "BthSetMode 1", "SndSetSound vibrate")));
            int app = int.Parse(File.ReadAllText(AppPid).Trim());
            Assert.True(Running(app));

            from = Phone.Log().Length;
            // An unlisted cell counts as leaving: WiFi goes to D4 and Bluetooth to mode 0, and
            // with appclose the app is killed.
            Phone.SetCell("5000-2");
            Assert.True(Phone.WaitFor(() => !Running(app) && Logged(from,
                "SetDevicePower " + Phone.WifiDevice + " D4", "BthSetMode 0")));
        }

        [Fact]
        public void GlobalFlagsReverseBluetoothKeepWifiInSleepAndLeaveTheAppRunning()
        {
            SaveCell("6000-1", true, true, false);
            int from = Phone.Log().Length;
            Phone.SetCell("6000-1");
            // wifisleep gives D2 instead of D1, and revbt gives mode 0 on entry and mode 1 on
            // leaving.
            Assert.True(Phone.WaitFor(() => File.Exists(AppPid) && Logged(from,
                "SetDevicePower " + Phone.WifiDevice + " D2", "BthSetMode 0")));
            int app = int.Parse(File.ReadAllText(AppPid).Trim());

            from = Phone.Log().Length;
            Phone.SetCell("6000-2");
            Assert.True(Phone.WaitFor(() => Logged(from, "SetDevicePower " + Phone.WifiDevice + " D4", "BthSetMode 1")));
            // Without appclose, the app survives leaving, so the test ends it itself.
            Assert.True(Running(app));
            Process.GetProcessById(app).Kill();
        }

        [Fact]
        public void WifiPictureSwitchesTheAdapterOnThenOff()
        {
            Form1 form = Phone.StartForm1();
            // The first click turns the adapter on (D1) and the second turns it off (D4).
            Phone.Click(form, "pictureBox1");
            Assert.Equal("SetDevicePower " + Phone.WifiDevice + " D1", Phone.Log().Last());
            Phone.Click(form, "pictureBox1");
            Assert.Equal("SetDevicePower " + Phone.WifiDevice + " D4", Phone.Log().Last());
        }

        [Fact]
        public void StopAndExitEndsTheWatcherAndTheProgram()
        {
            // The static watcher may still run from an earlier test, so it is stopped, and the
            // test waits until its loop ends.
            WifiActivator.stop = true;
            Assert.True(Phone.WaitFor(() => !WifiActivator.running));
            Form1 form = null;
            // The message loop runs on its own thread so this thread can wait for the program to
            // end; the click is sent to that thread with Invoke.
            Thread program = new Thread(() => Application.Run(form = Phone.StartForm1()));
            program.Start();
            Assert.True(Phone.WaitFor(() => WifiActivator.running && form != null && form.Visible));

            form.Invoke((MethodInvoker)(() => Phone.Click(form, "menuItem1")));
            // Stop and Exit must end the message loop within ten seconds, and then the watcher.
            Assert.True(program.Join(10000));
            Assert.True(Phone.WaitFor(() => !WifiActivator.running));
        }
    }
}
