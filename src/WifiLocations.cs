/*
 * Finds a wireless adapter, reads the network it is on, scans for networks in range and switches
 * the adapter's power state, all through Windows CE native calls. The constructor probes every
 * adapter from GetAdaptersInfo against the WZC service and keeps the name of one that answers, or
 * "NOWIFI". Later calls pass that name back as the Guid key of an INTF_ENTRY to query or refresh
 * the adapter. getAPs splits the returned network list into one byte buffer per network, held by
 * SelfMarshalledStruct-based objects. Power changes go to a device path built from a registry
 * subkey name plus the adapter name.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace WifiLocations
{
    public class WlanInfo
    {
        [DllImport("iphlpapi.dll", SetLastError = true)]
        public static extern int GetAdaptersInfo(byte[] ip, ref int size);

        [DllImport("coredll.dll", EntryPoint = "CreateFile", SetLastError = true)]
        internal static extern int CreateFileCE(string lpFileName, uint
           dwDesiredAccess, uint dwShareMode, int lpSecurityAttributes, uint
           dwCreationDisposition, uint dwFlagsAndAttributes, int hTemplateFile);

        [DllImport("wzcsapi")]
        public static extern uint WZCQueryInterface(string pSrvAddr, INTFFlags dwInFlags, ref INTF_ENTRY pIntf, out INTFFlags pdwOutFlags);
        [DllImport("wzcsapi")]
        public static extern uint WZCRefreshInterface(string pSrvAddr, INTFFlags dwInFlags, ref INTF_ENTRY pIntf, out INTFFlags pdwOutFlags);

        [DllImport("coredll.dll")]
        private static extern int SetDevicePower(string pvDevice, int Flags, PowerState state);
        [DllImport("coredll.dll")]
        private static extern int DevicePowerNotify(string name, PowerState state, int flags);

        // Device power states
        private enum PowerState
        {
            /// <summary>
            /// Counts on from -1, so D0 is 0, D4 is 4 and PwrDeviceMaximum is 5; these integers are
            /// what the native calls receive.
            /// </summary>
            PwrDeviceUnspecified = -1,
            D0,          // Full On: full power, full functionality
            D1,          // Low Power On: fully functional at low power/performance
            D2,          // Standby: partially powered with automatic wake
            D3,          // Sleep: partially powered with device initiated wake
            D4,          // Off: unpowered
            PwrDeviceMaximum
        }

        /// <summary>
        /// Starts empty and ends as an adapter name or "NOWIFI" once the constructor's probe has
        /// run; the power methods refuse to act in either of the latter two cases.
        /// </summary>
        public string WirelessAdapterName = "";
        /// <summary>
        /// Set only when the WZC service answered for some adapter; every query method returns an
        /// empty result while it is false.
        /// </summary>
        public bool GotWifi = false;

        /// <summary>
        /// Runs the adapter probe at once, so each new instance makes native calls before it
        /// returns.
        /// </summary>
        public WlanInfo()
        {
            this.getWirelessAdapterString();
        }

        public unsafe void getWirelessAdapterString()
        {
            byte[] ip_byte = null;
            Int32 adapterCount = 0;
            Int32 len = 0;
            // With a null buffer this call only reports the size it needs in len; a len of 0 means
            // no adapter data and leads to "NOWIFI".
            GetAdaptersInfo(null, ref len);
            unsafe
            {
                if (len == 0)
                {
                    ip_byte = null;
                }
                else
                {
                    ip_byte = new byte[len];
                    fixed (byte* p = &ip_byte[0])
                    {
                        GetAdaptersInfo(ip_byte, ref len);
                    }
                    // The buffer is treated as back-to-back 640-byte records, so a len of 1280
                    // gives two adapters; a partial trailing record is dropped by the integer
                    // division.
                    adapterCount = ip_byte.Length / 640;

                    for (var k = 0; k < adapterCount; k++) //loop thru all blocks of device info
                    {
                        INTF_ENTRY entry = new INTF_ENTRY();

                        // Takes 256 bytes starting 8 bytes into record k as the adapter name, e.g.
                        // bytes 648 to 903 for k = 1.
                        entry.Guid = System.Text.Encoding.ASCII.GetString(ip_byte, (k * 640) + 8, 256);

                        INTFFlags outflags; 

                        // A zero return is the only test for a wireless adapter; a nonzero return
                        // skips to the next record.
                        var rv = WlanInfo.WZCQueryInterface(null, INTFFlags.INTF_ALL, ref entry, out outflags);

                        if (rv != 0)
                        {
                            continue;
                        }
                        else
                        {
                            // No break follows, so when several adapters answer, the last one in
                            // the buffer is the one kept.
                            this.WirelessAdapterName = entry.Guid;
                            this.GotWifi = true;
                        }
                    }
                }
            }

            // Reached whether or not any adapter answered; the sentinel is stored only when
            // nothing did.
            if (this.WirelessAdapterName == "")
            {
                this.WirelessAdapterName = "NOWIFI";
                return;
            }
        }

        /// <summary>
        /// Returns "" both when there is no adapter and when the adapter is on no network.
        /// </summary>
        public String currentSSID()
        {
            if (this.GotWifi)
            {
                INTF_ENTRY entry = new INTF_ENTRY();
                entry.Guid = this.WirelessAdapterName;

                INTFFlags outflags;
                // The return code is not checked; the SSID is read from whatever the query left in
                // the entry.
                WlanInfo.WZCQueryInterface(null, INTFFlags.INTF_ALL, ref entry, out outflags);

                try
                {
                    // The SSID getter dereferences a null copy when the entry has no SSID data,
                    // which is how the not-connected case lands in the catch.
                    return entry.SSID;
                }
                catch (NullReferenceException)
                {
                    // not connected
                }
            }
            return "";
        }

        /// <summary>
        /// Returns an empty entry when there is no adapter; otherwise it powers the adapter up if
        /// needed, refreshes, waits, re-queries and restores power.
        /// </summary>
        private INTF_ENTRY RefreshedAPList()
        {
            if (this.GotWifi)
            {
                // we have to turn the wifi on to do a new query
                if (this.currentSSID() == "")
                {
                    this.turnedonwifi = true;
                    this.turnonwifi();
                }

                INTF_ENTRY entry = new INTF_ENTRY();
                entry.Guid = this.WirelessAdapterName;

                INTFFlags outflags;
                WlanInfo.WZCRefreshInterface(null, INTFFlags.INTF_ALL, ref entry, out outflags);

                // Blocks the calling thread for five seconds between the refresh and the re-query,
                // so every getAPs call takes at least that long.
                System.Threading.Thread.Sleep(5000);

                // A fresh entry holding only the Guid is sent, so the query fills in a clean
                // struct.
                entry = new INTF_ENTRY();
                entry.Guid = this.WirelessAdapterName;
                WlanInfo.WZCQueryInterface(null, INTFFlags.INTF_ALL, ref entry, out outflags);

                // Only powers down an adapter that this same call powered up; an adapter that was
                // already connected is left on.
                if (this.turnedonwifi)
                {
                    this.turnedonwifi = false;
                    this.turnoffwifi();
                }

                return entry;
            }
            else
            {
                return new INTF_ENTRY();
            }
        }

        public WZC_WLAN_CONFIG[] getAPs()
        {
            if (this.GotWifi)
            {
                INTF_ENTRY entry = this.RefreshedAPList();

                // The list bytes start with a network count; the first network record begins 8
                // bytes in.
                var entityNum = BitConverter.ToInt32(entry.rdBSSIDList.lpData, 0);
                var offset = 8;  //This is the start offset of WZC_WLAN_CONFIG objects pointed to by entry.rdBSSIDList.lpData
                WZC_WLAN_CONFIG[] ap = new WZC_WLAN_CONFIG[entityNum];

                for (var i = 0; i < entityNum; i++)
                {
                    ap[i] = new WZC_WLAN_CONFIG();
                    // Each record opens with its own byte length, and that whole length, the
                    // length field included, is copied; e.g. with a first length of 100 the record
                    // is bytes 8 to 107 and the next starts at 108.
                    var blobSizeNum = BitConverter.ToInt32(entry.rdBSSIDList.lpData, offset);
                    ap[i].data = new Byte[blobSizeNum];

                    for (var j = 0; j < blobSizeNum; j++)
                    {
                        ap[i].data[j] = entry.rdBSSIDList.lpData[j + offset];
                    }
                    offset += blobSizeNum;
                }
                return ap;
            }
            else
            {
                return new WZC_WLAN_CONFIG[0];
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits joined by dashes, e.g. {0x00, 0x1A, 0xFF}
        /// gives "00-1A-FF"; an empty array gives "".
        /// </summary>
        public string Byte2Mac(Byte[] MACAddr)
        {
            string macAddrStr = "";

            for (int i = 0; i < MACAddr.Length; i++)
            {
                macAddrStr += MACAddr[i].ToString("X2");
                if (i != MACAddr.Length - 1)
                {
                    macAddrStr += "-";
                }
            }

            return macAddrStr;
        }

        /// <summary>
        /// Set and cleared only inside RefreshedAPList, pairing one power-up with one power-down.
        /// </summary>
        private bool turnedonwifi = false;

        /// <summary>
        /// Returns true once both calls are issued; their native results are not checked.
        /// </summary>
        public bool turnonwifi()
        {
            if (this.WirelessAdapterName != "" && this.WirelessAdapterName != "NOWIFI")
            {
                // The device path is the first registry subkey name, a backslash, then the adapter
                // name, and the same path goes to both calls.
                DevicePowerNotify(this.getKey() + "\\" + this.WirelessAdapterName, PowerState.D1, 1);
                SetDevicePower(this.getKey() + "\\" + this.WirelessAdapterName, 1, PowerState.D1);

                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Same pattern as turnonwifi but requests D2.
        /// </summary>
        public bool turnstandbywifion()
        {
            if (this.WirelessAdapterName != "" && this.WirelessAdapterName != "NOWIFI")
            {
                DevicePowerNotify(this.getKey() + "\\" + this.WirelessAdapterName, PowerState.D2, 1);
                SetDevicePower(this.getKey() + "\\" + this.WirelessAdapterName, 1, PowerState.D2);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern but requests D4, the state RefreshedAPList restores to after its scan.
        /// </summary>
        public bool turnoffwifi()
        {
            if (this.WirelessAdapterName != "" && this.WirelessAdapterName != "NOWIFI")
            {
                DevicePowerNotify(this.getKey() + "\\" + this.WirelessAdapterName, PowerState.D4, 1);
                SetDevicePower(this.getKey() + "\\" + this.WirelessAdapterName, 1, PowerState.D4);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the Suspend power-state key under LocalMachine, closes it, and returns the name of
        /// its first subkey.
        /// </summary>
        private String getKey()
        {
            RegistryKey rLocalMachine = Registry.LocalMachine;
            var rOpenSubKey = rLocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Power\State\Suspend");
            var rSubKeyNames = rOpenSubKey.GetSubKeyNames();
            rOpenSubKey.Close();
            return rSubKeyNames.GetValue(0).ToString();
        }
    }
    /// <summary>
    /// Holds raw bytes and reads or writes typed values at byte offsets through BitConverter, in
    /// the machine's byte order.
    /// </summary>
    public class SelfMarshalledStruct
    {
        /// <summary>
        /// Public and replaceable; getAPs assigns it directly instead of using the constructor
        /// size.
        /// </summary>
        public byte[] data;

        public SelfMarshalledStruct(int size)
        {
            data = new byte[size];
        }

        public char GetChar(int offset)
        {
            return BitConverter.ToChar(data, offset);
        }
        public void SetChar(int offset, char val)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(val), 0, data, offset, sizeof(char));
        }
        public int GetInt32(int offset)
        {
            return BitConverter.ToInt32(data, offset);
        }
        public void SetInt32(int offset, int val)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(val), 0, data, offset, sizeof(int));
        }
        public uint GetUInt32(int offset)
        {
            return BitConverter.ToUInt32(data, offset);
        }
        public void SetUInt32(int offset, uint val)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(val), 0, data, offset, sizeof(uint));
        }
        public short GetInt16(int offset)
        {
            return BitConverter.ToInt16(data, offset);
        }
        public void SetInt16(int offset, short val)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(val), 0, data, offset, sizeof(short));
        }
        public ushort GetUInt16(int offset)
        {
            return BitConverter.ToUInt16(data, offset);
        }
        public void SetUInt16(int offset, ushort val)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(val), 0, data, offset, sizeof(ushort));
        }

        //Get unicode string, without the terminating null chars.
        public string GetStringUni(int offset, int len)
        {
            // Here len is a byte count, so 10 bytes yield five UTF-16 characters before trailing
            // nulls are trimmed.
            return Encoding.Unicode.GetString(data, offset, len).TrimEnd(new char[] { '\0' });
        }
        public void SetStringUni(string str, int offset, int len)
        {
            // Here len is a character count, each written as two bytes; characters past len are
            // dropped.
            Encoding.Unicode.GetBytes(str, 0, Math.Min(str.Length, len), data, offset);
        }

        public byte this[int offset]
        {
            get { return data[offset]; }
            set { data[offset] = value; }
        }
        //t is a type.
        public object Get(Type t, int offset)
        {
            // Handles int, short, uint, ushort and byte; any other type, primitive or not, gives
            // null.
            if (t.IsPrimitive)
            {
                if (t.BaseType == typeof(int) || t == typeof(int))
                    return GetInt32(offset);
                if (t.BaseType == typeof(short) || t == typeof(short))
                    return GetInt16(offset);
                if (t.BaseType == typeof(uint) || t == typeof(uint))
                    return GetUInt32(offset);
                if (t.BaseType == typeof(ushort) || t == typeof(ushort))
                    return GetUInt16(offset);
                if (t.BaseType == typeof(byte) || t == typeof(byte))
                    return this[offset];
            }
            return null;
        }
        public void Set(Type t, int offset, object Val)
        {
            if (t.IsPrimitive)
            {
                // Each cast unboxes, so Val must be boxed as exactly that type or an
                // InvalidCastException is thrown.
                if (t.BaseType == typeof(int) || t == typeof(int))
                    SetInt32(offset, (int)Val);
                else if (t.BaseType == typeof(short) || t == typeof(short))
                    SetInt16(offset, (short)Val);
                else if (t.BaseType == typeof(uint) || t == typeof(uint))
                    SetUInt32(offset, (uint)Val);
                else if (t.BaseType == typeof(ushort) || t == typeof(ushort))
                    SetUInt16(offset, (ushort)Val);
                else if (t.BaseType == typeof(byte) || t == typeof(byte))
                    this[offset] = (byte)Val;
            }
            else
            {
                //strings, append null char.
                if (t == typeof(string))
                {
                    // Adding "\0" makes the string write its own terminator, so "AB" fills six
                    // bytes at offset.
                    string str = (string)Val + "\0";
                    SetStringUni(str, offset, str.Length);
                }
            }
        }
    }

    /// <summary>
    /// The INTF_ENTRY flags of the WZC API; INTF_ALL asks for every field of the entry.
    /// </summary>
    [Flags]
    public enum INTFFlags : uint
    {
        INTF_ALL = 0xFFFFFFFF
    }

    /// <summary>
    /// A WZC RAW_DATA: a length and a pointer to bytes that WZC owns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RAW_DATA
    {
        /// <summary>
        /// Byte count of the native block that lpData copies.
        /// </summary>
        public int dwDataLen;
        public IntPtr pData;

        /// <summary>
        /// A copy of the bytes, or null when WZC gave none.
        /// </summary>
        public byte[] lpData
        {
            get
            {
                if (pData == IntPtr.Zero) return null;
                // Every read of lpData makes a new copy of the native bytes, so callers get
                // independent arrays.
                byte[] bytes = new byte[dwDataLen];
                Marshal.Copy(pData, bytes, 0, dwDataLen);
                return bytes;
            }
        }
    }

    /// <summary>
    /// The WZC INTF_ENTRY of one adapter, in the device's field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct INTF_ENTRY
    {
        /// <summary>
        /// Used as the input key: callers set it to the adapter name before a query or refresh.
        /// </summary>
        public string Guid;
        private string wszDescr;
        private uint ulMediaState, ulMediaType, ulPhysicalMediaType;
        private int nInfraMode, nAuthMode, nWepStatus;
        private uint dwCtlFlags, dwCapabilities;
        private RAW_DATA rdSSID, rdBSSID;
        public RAW_DATA rdBSSIDList;
        private RAW_DATA rdStSSIDList, rdCtrlData;
        private int bInitialized;

        /// <summary>
        /// The SSID of the network the adapter is on; throws NullReferenceException when it is on none.
        /// </summary>
        public string SSID
        {
            get
            {
                byte[] ssid = rdSSID.lpData;
                return Encoding.ASCII.GetString(ssid, 0, ssid.Length);
            }
        }
    }

    /// <summary>
    /// One network in range, as the bytes WZC wrote for it.
    /// </summary>
    public class WZC_WLAN_CONFIG : SelfMarshalledStruct
    {
        /// <summary>
        /// Starts with an empty buffer; getAPs assigns data with each network's bytes.
        /// </summary>
        public WZC_WLAN_CONFIG() : base(0)
        {
        }
    }
}
