/*
 * Checks WlanInfo against the device log. PowerCalls returns only the log lines that an action
 * adds. Powered gives the pair of calls expected for each power state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace WifiLocations.Tests
{
    public class WlanTests
    {
        private static string[] PowerCalls(Action action)
        {
            int before = Phone.Log().Length;
            action();
            return Phone.Log().Skip(before).ToArray();
        }

        [Fact]
        public void FindsTheWirelessAdapterOrNone()
        {
            WlanInfo wlan = new WlanInfo();
            Assert.True(wlan.GotWifi);
            Assert.Equal("WLAN1", wlan.WirelessAdapterName);

            // While the empty nowifi file exists, WlanInfo finds no adapter, names it "NOWIFI" and
            // cannot turn WiFi on. The file is deleted in finally so later tests find WLAN1 again.
            string nowifi = Path.Combine(Phone.Dir, "nowifi");
            File.WriteAllText(nowifi, "");
            try
            {
                wlan = new WlanInfo();
                Assert.False(wlan.GotWifi);
                Assert.Equal("NOWIFI", wlan.WirelessAdapterName);
                Assert.False(wlan.turnonwifi());
            }
            finally
            {
                File.Delete(nowifi);
            }
        }

        private static string[] Powered(string state)
        {
            return new[] { "DevicePowerNotify " + Phone.WifiDevice + " " + state, "SetDevicePower " + Phone.WifiDevice + " " + state };
        }

        [Fact]
        public void PowerStatesReachTheAdapterUnderItsSuspendKey()
        {
            WlanInfo wlan = new WlanInfo();
            // Each state is expected as DevicePowerNotify, then SetDevicePower on the adapter: D1
            // on, D2 standby, D4 off.
            Assert.Equal(Powered("D1"), PowerCalls(() => Assert.True(wlan.turnonwifi())));
            Assert.Equal(Powered("D2"), PowerCalls(() => Assert.True(wlan.turnstandbywifion())));
            Assert.Equal(Powered("D4"), PowerCalls(() => Assert.True(wlan.turnoffwifi())));
        }

        [Fact]
        public void SsidWhileTheAdapterIsOnAndNoneWhileOff()
        {
            // The aps file lists one access point per line, as a MAC address and an SSID.
            // currentSSID gives the name only while the adapter is on.
            File.WriteAllText(Path.Combine(Phone.Dir, "aps"), "00-1A-2B-3C-4D-5E HomeNet\n");
            WlanInfo wlan = new WlanInfo();
            wlan.turnonwifi();
            Assert.Equal("HomeNet", wlan.currentSSID());
            wlan.turnoffwifi();
            Assert.Equal("", wlan.currentSSID());
        }

        [Fact]
        public void AccessPointsAreListedAsTheDeviceWroteThemAndTheAdapterIsLeftAsItWas()
        {
            File.WriteAllText(Path.Combine(Phone.Dir, "aps"), "00-1A-2B-3C-4D-5E HomeNet\n02-00-00-00-00-01 Office\n");
            WlanInfo wlan = new WlanInfo();
            wlan.turnoffwifi();
            WZC_WLAN_CONFIG[] aps = null;
            // With the adapter off, getAPs must power it for the scan and end with a D4 call,
            // leaving it off.
            string[] calls = PowerCalls(() => aps = wlan.getAPs());

            Assert.Equal(2, aps.Length);
            // Each entry's first int is its own length; the MAC is at bytes 8 to 13, the SSID
            // length at byte 16 and the SSID text from byte 20.
            Assert.Equal(aps[0].data.Length, aps[0].GetInt32(0));
            Assert.Equal("02-00-00-00-00-01", wlan.Byte2Mac(aps[1].data.Skip(8).Take(6).ToArray()));
            Assert.Equal("Office", Encoding.ASCII.GetString(aps[1].data, 20, aps[1].GetInt32(16)));
            Assert.EndsWith(Phone.WifiDevice + " D4", calls.Last());

            wlan.turnonwifi();
            // With the adapter already on, listing makes no power calls.
            Assert.Empty(PowerCalls(() => wlan.getAPs()));
        }
    }
}
