/*
 * Switches the phone's radios by the serving cell. StartThread loops until stop is set: it reads
 * the cell through RIL every interval and compares its LAC-CellID string with the listed cells.
 * Entering a listed cell reads that cell's flags and the global flags from the WifiLocs registry
 * keys, then sets WiFi, Bluetooth, an application and the ringer. Static fields keep what was
 * switched, so leaving undoes only that. The WlanInfo instance is created on first use.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace WifiLocations
{
    /// <summary>
    /// The background watcher: every interval it reads the cell and, on reaching a listed cell,
    /// applies the actions CellSettingsForm saved for it; on reaching a cell that is not listed it
    /// undoes them.
    /// </summary>
    public class WifiActivator
    {
        /// <summary>
        /// Value names under the Settings key for the global flags; only the string "YES" turns a
        /// flag on.
        /// </summary>
        private const string REVBTSTR = "revbt";
        private const string WIFISLEEP = "wifisleep";
        private const string APPCLOSE = "appclose";

        /// <summary>
        /// Setting stop ends the loop at its next check, after the current sleep. Running stays
        /// true from the start of StartThread until it returns, even through an exception.
        /// </summary>
        public static bool stop = false;
        public static bool running = false;

        /// <summary>
        /// The list starts empty, so readings count as outside until SetNewCells supplies cells.
        /// The interval defaults to 60000 ms.
        /// </summary>
        private static string[] cells = new string[0];
        private static int interval = 60000;
        private static WlanInfo wlan;

        // What the last listed cell switched, so that leaving it undoes only that.
        private static string activeCell = null;
        private static bool wifiSwitched = false;
        private static bool btSwitched = false;
        private static Process app = null;

        [DllImport("BthUtil.dll")]
        private static extern int BthSetMode(int dwMode);
        /// <summary>
        /// The two modes passed to BthSetMode; the revbt flag swaps which one is used on entering
        /// and which on leaving.
        /// </summary>
        private const int BTH_POWER_OFF = 0;
        private const int BTH_CONNECTABLE = 1;

        private enum SND_SOUNDTYPE { On, File, Vibrate, None }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SNDFILEINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPathName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            public SND_SOUNDTYPE sstType;
        }

        [DllImport("aygshell.dll")]
        private static extern int SndSetSound(int seSoundEvent, ref SNDFILEINFO pSoundFileInfo, bool fSuppressUI);
        private const int SND_EVENT_ALL = 0;

        /// <summary>
        /// cells are "LAC-CellID" value names.
        /// </summary>
        public static void SetNewCells(string[] newcells)
        {
            // Only the array reference is stored, and the watcher uses it at its next reading.
            cells = newcells;
        }

        public static void SetInterval(int milliseconds)
        {
            interval = milliseconds;
        }

        public static void WIFI(bool on)
        {
            if (on) Wlan().turnonwifi();
            else Wlan().turnoffwifi();
        }

        private static WlanInfo Wlan()
        {
            if (wlan == null) wlan = new WlanInfo();
            return wlan;
        }

        public static void StartThread()
        {
            stop = false;
            running = true;
            try
            {
                while (!stop)
                {
                    RIL.CELLINFO cell = RIL.GetCellTowerInfo();
                    // A null reading (the radio could not be opened), "ERROR" and "Timeout"
                    // neither enter nor leave a cell.
                    if (cell != null && cell.CellID != "ERROR" && cell.CellID != "Timeout")
                    {
                        // For example, LAC 1234 and cell 5678 give "1234-5678". A listed cell
                        // equal to activeCell is skipped, so its actions run once per stay.
                        string celstring = cell.LocationAreaCode + "-" + cell.CellID;
                        if (Array.IndexOf(cells, celstring) < 0) LeaveCell();
                        else if (celstring != activeCell) EnterCell(celstring);
                    }
                    Thread.Sleep(interval);
                }
            }
            finally
            {
                running = false;
            }
        }

        private static string Setting(string key, string name)
        {
            // Opens HKLM\SOFTWARE\WifiLocs\key, creating it when absent, and returns "NO" for a
            // missing value. An App value of "NO" therefore means no application.
            using (RegistryKey reg = Registry.LocalMachine.CreateSubKey("SOFTWARE\\WifiLocs\\" + key))
                return reg.GetValue(name, "NO").ToString();
        }

        private static void EnterCell(string cell)
        {
            activeCell = cell;
            // With wifisleep, the adapter goes to standby power instead of full power.
            if (Setting("Wifi", cell) == "YES")
            {
                if (Setting("Settings", WIFISLEEP) == "YES") Wlan().turnstandbywifion();
                else Wlan().turnonwifi();
                wifiSwitched = true;
            }
            if (Setting("Bt", cell) == "YES")
            {
                // With revbt, entering turns Bluetooth off instead of making it connectable;
                // LeaveCell mirrors this.
                BthSetMode(Setting("Settings", REVBTSTR) == "YES" ? BTH_POWER_OFF : BTH_CONNECTABLE);
                btSwitched = true;
            }
            string path = Setting("App", cell);
            // A new process starts only when none is held or the held one has exited.
            if (path != "NO" && (app == null || app.HasExited)) app = Process.Start(path);
            // Any other ringer value, including the "NO" default, leaves the ringer as it is.
            string ringer = Setting("Ringer", cell);
            if (ringer == "off") SetRinger(SND_SOUNDTYPE.None);
            else if (ringer == "on") SetRinger(SND_SOUNDTYPE.On);
            else if (ringer == "vibrate") SetRinger(SND_SOUNDTYPE.Vibrate);
        }

        private static void LeaveCell()
        {
            // Only the first reading outside the listed cells does anything; later ones return
            // here.
            if (activeCell == null) return;
            activeCell = null;
            if (wifiSwitched) Wlan().turnoffwifi();
            if (btSwitched) BthSetMode(Setting("Settings", REVBTSTR) == "YES" ? BTH_CONNECTABLE : BTH_POWER_OFF);
            wifiSwitched = btSwitched = false;
            // Without appclose, the process stays held, so a later entry starts the app only once
            // it has exited.
            if (app != null && Setting("Settings", APPCLOSE) == "YES")
            {
                if (!app.HasExited) app.Kill();
                app = null;
            }
        }

        private static void SetRinger(SND_SOUNDTYPE type)
        {
            SNDFILEINFO info = new SNDFILEINFO();
            // Empty path and display name with a sound type change only the mode, and
            // SND_EVENT_ALL applies it to all sound events.
            info.szPathName = info.szDisplayName = "";
            info.sstType = type;
            SndSetSound(SND_EVENT_ALL, ref info, true);
        }
    }
}
