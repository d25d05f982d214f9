using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace WifiLocations
{
    /// <summary>
    /// Reads the serving cell through the phone's Radio Interface Layer (ril.dll). The UI, scan and
    /// watcher threads share one RIL handle, so every call holds the same lock, and a read made
    /// after Deinitialize opens the handle again.
    /// </summary>
    public class RIL
    {
        public class CELLINFO
        {
            public string LocationAreaCode;
            public string CellID;
        }

        public static bool isInitialized = false;

        private delegate void RILRESULTCALLBACK(uint dwCode, int hrCmdID, IntPtr lpData, uint cbData, uint dwParam);
        private delegate void RILNOTIFYCALLBACK(uint dwCode, IntPtr lpData, uint cbData, uint dwParam);

        [DllImport("ril.dll")]
        private static extern int RIL_Initialize(uint dwIndex, RILRESULTCALLBACK pfnResult, RILNOTIFYCALLBACK pfnNotify, uint dwNotificationClasses, uint dwParam, out IntPtr lphRil);
        [DllImport("ril.dll")]
        private static extern int RIL_GetCellTowerInfo(IntPtr hRil);
        [DllImport("ril.dll")]
        private static extern int RIL_Deinitialize(IntPtr hRil);

        // The leading fields of RILCELLTOWERINFO, as far as the cell id.
        [StructLayout(LayoutKind.Sequential)]
        private struct RILCELLTOWERINFO
        {
            public uint cbSize, dwParams, dwMobileCountryCode, dwMobileNetworkCode, dwLocationAreaCode, dwCellID;
        }

        private const uint RIL_RESULT_OK = 1;
        private const int TIMEOUT = 5000;

        private static readonly object radio = new object();
        // Kept in a field so the collector never frees the callback the radio holds.
        private static readonly RILRESULTCALLBACK resultCallback = new RILRESULTCALLBACK(OnResult);
        private static readonly AutoResetEvent answered = new AutoResetEvent(false);
        private static IntPtr hRil = IntPtr.Zero;
        private static CELLINFO answer;

        public static void Initialize()
        {
            lock (radio)
            {
                if (!isInitialized)
                    isInitialized = RIL_Initialize(1, resultCallback, null, 0, 0, out hRil) >= 0;
            }
        }

        public static void Deinitialize()
        {
            lock (radio)
            {
                if (isInitialized) RIL_Deinitialize(hRil);
                isInitialized = false;
            }
        }

        /// <summary>
        /// The serving cell; CellID is "ERROR" when the radio answers with an error and "Timeout"
        /// when it does not answer in time. Null when the radio cannot be opened.
        /// </summary>
        public static CELLINFO GetCellTowerInfo()
        {
            lock (radio)
            {
                Initialize();
                if (!isInitialized) return null;
                answered.Reset();
                answer = new CELLINFO();
                answer.CellID = "ERROR";
                if (RIL_GetCellTowerInfo(hRil) >= 0 && !answered.WaitOne(TIMEOUT, false))
                    answer.CellID = "Timeout";
                return answer;
            }
        }

        private static void OnResult(uint dwCode, int hrCmdID, IntPtr lpData, uint cbData, uint dwParam)
        {
            CELLINFO cell = new CELLINFO();
            cell.CellID = "ERROR";
            if (dwCode == RIL_RESULT_OK)
            {
                RILCELLTOWERINFO info = (RILCELLTOWERINFO)Marshal.PtrToStructure(lpData, typeof(RILCELLTOWERINFO));
                cell.LocationAreaCode = info.dwLocationAreaCode.ToString();
                cell.CellID = info.dwCellID.ToString();
            }
            answer = cell;
            answered.Set();
        }
    }
}
