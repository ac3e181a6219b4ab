/*
 * Tests the WLAN calls: radio power, IP settings, the preferred network list, reconnecting to it,
 * the networks in range, the connected status, the MAC address and the BSSID scan. Prefer switches
 * the radio on, clears the preferred list and adds the given SSIDs with empty keys; ConnectedSsid
 * reads the SSID of the current connection. The list calls fill a Raw_Data or a byte buffer with a
 * 4-byte count followed by fixed-size entries, which the tests read at byte offsets with
 * BitConverter.
 */
using System;
using System.Text;
using Xunit;

namespace Talvavel.SystemAPI.Tests
{
    public class WifiTests
    {
        private static void Prefer(params string[] ssids)
        {
            Assert.Equal(1, Member.SetWiFiPower(1));
            Assert.Equal(1, Member.ResetWlanPreferredList());
            foreach (string ssid in ssids)
                Assert.Equal(1, Member.AddWlanSsidToPreferredList(new Member.WlanCtl { SSID = ssid, key = "" }));
        }

        private static string ConnectedSsid()
        {
            Member.WlanConnectedSt st = new Member.WlanConnectedSt();
            Assert.Equal(1, Member.GetWlanConnectedStatus(ref st));
            return st.SSID;
        }

        [Fact]
        public void WiFiPowerIsSwitched()
        {
            byte onOff = 9;
            Assert.Equal(1, Member.SetWiFiPower(1));
            Assert.Equal(1, Member.GetWiFiPower(ref onOff));
            Assert.Equal(1, onOff);
            Assert.Equal(1, Member.SetWiFiPower(0));
            Assert.Equal(1, Member.GetWiFiPower(ref onOff));
            Assert.Equal(0, onOff);
        }

        [Fact]
        public void WlanIpSettingsGoThroughAsNumbersAndBack()
        {
            // The four addresses all differ, so two swapped fields would show in the checks.
            Member.WlanAdptInfo set = new Member.WlanAdptInfo { fUseDHCP = 0, IPAddr = "192.168.0.1", SubnetMask = "255.255.255.0", Gateway = "10.0.0.254", DNSAddr = "8.8.4.4" };
            Member.WlanAdptInfo got = new Member.WlanAdptInfo();
            Assert.Equal(1, Member.SetWlanIpInfo(set));
            Assert.Equal(1, Member.GetWlanIpInfo(ref got));
            Assert.Equal(0u, got.fUseDHCP);
            Assert.Equal("192.168.0.1", got.IPAddr);
            Assert.Equal("255.255.255.0", got.SubnetMask);
            Assert.Equal("10.0.0.254", got.Gateway);
            Assert.Equal("8.8.4.4", got.DNSAddr);
            // A null address goes as 0 and reads back as 0.0.0.0.
            Assert.Equal("0.0.0.0", got.DNSAltAddr);
            Assert.Equal("0.0.0.0", got.WINSAltAddr);

            // Setting DHCP with no addresses clears the static IP that the first set stored.
            Assert.Equal(1, Member.SetWlanIpInfo(new Member.WlanAdptInfo { fUseDHCP = 1 }));
            Assert.Equal(1, Member.GetWlanIpInfo(ref got));
            Assert.Equal(1u, got.fUseDHCP);
            Assert.Equal("0.0.0.0", got.IPAddr);
        }

        [Fact]
        public void PreferredListHoldsEachSsidOnceUntilReset()
        {
            // Alpha is added twice but kept once, so the count is 2. Each entry takes 36 bytes, a
            // 4-byte length and room for 32 SSID bytes, so Alpha's length sits at offset 4 and
            // Gamma's at 40.
            Prefer("Alpha", "Gamma", "Alpha");
            Member.Raw_Data list = new Member.Raw_Data { dwDataLen = 200 };
            Assert.Equal(1, Member.GetWlanPreferredList(ref list));
            Assert.Equal(2u, BitConverter.ToUInt32(list.pData, 0));
            Assert.Equal(5u, BitConverter.ToUInt32(list.pData, 4));
            Assert.Equal("Alpha", Encoding.ASCII.GetString(list.pData, 8, 5));
            Assert.Equal(5u, BitConverter.ToUInt32(list.pData, 40));
            Assert.Equal("Gamma", Encoding.ASCII.GetString(list.pData, 44, 5));
            Assert.Equal(1, Member.ReconnectWlanPreferredList());

            // After the reset, the count reads 0.
            Assert.Equal(1, Member.ResetWlanPreferredList());
            Assert.Equal(1, Member.GetWlanPreferredList(ref list));
            Assert.Equal(0u, BitConverter.ToUInt32(list.pData, 0));
        }

        [Fact]
        public void PreferredListRefusesAnEmptySsidAndASmallBuffer()
        {
            Prefer("Alpha");
            Assert.Equal(0, Member.AddWlanSsidToPreferredList(new Member.WlanCtl { SSID = "", key = "" }));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            // 39 bytes is one short of the 4 + 36 needed for the single entry. The call fails with
            // ERROR_NOSPACE and writes the needed 40 into dwDataLen, which the retry then uses.
            Member.Raw_Data list = new Member.Raw_Data { dwDataLen = 39 };
            Assert.Equal(0, Member.GetWlanPreferredList(ref list));
            Assert.Equal(TestDevice.ERROR_NOSPACE, Member.GetErrorCode());
            Assert.Equal(40u, list.dwDataLen);
            Assert.Equal(1, Member.GetWlanPreferredList(ref list));
            Assert.Equal(1u, BitConverter.ToUInt32(list.pData, 0));
            Assert.Equal("Alpha", Encoding.ASCII.GetString(list.pData, 8, 5));
        }

        [Fact]
        public void ReconnectJoinsTheStrongestPreferredNetworkInRange()
        {
            // Gamma is joined ahead of Beta Net, and Nowhere is never joined. With only Nowhere
            // listed, reconnecting fails with ALLERROR and no connection is reported.
            Prefer("Beta Net", "Gamma", "Nowhere");
            Assert.Equal(1, Member.ReconnectWlanPreferredList());
            Assert.Equal("Gamma", ConnectedSsid());

            Prefer("Nowhere");
            Assert.Equal(0, Member.ReconnectWlanPreferredList());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Member.WlanConnectedSt st = new Member.WlanConnectedSt();
            Assert.Equal(0, Member.GetWlanConnectedStatus(ref st));
        }

        [Fact]
        public void AvailableListDescribesTheNetworksInRange()
        {
            Assert.Equal(1, Member.SetWiFiPower(1));
            Member.Raw_Data list = new Member.Raw_Data { dwDataLen = 100 };
            // 100 bytes is too small: the call fails with ERROR_NOSPACE and sets dwDataLen to 4 +
            // 3 × 104 = 316, the count plus three entries of 104 bytes.
            Assert.Equal(0, Member.GetWlanAvailableList(ref list));
            Assert.Equal(TestDevice.ERROR_NOSPACE, Member.GetErrorCode());
            Assert.Equal(4u + 3 * 104, list.dwDataLen);
            Assert.Equal(1, Member.GetWlanAvailableList(ref list));
            byte[] d = list.pData;
            Assert.Equal(316, d.Length);
            Assert.Equal(3u, BitConverter.ToUInt32(d, 0));
            // Each entry begins with its own length, 104. The BSSID starts 4 bytes into an entry,
            // the SSID length 12 bytes in and the SSID 16 bytes in, so the first entry's values
            // sit at 8, 16 and 20, and the second entry's at 108 plus the same offsets.
            Assert.Equal(104u, BitConverter.ToUInt32(d, 4));
            Assert.Equal(new byte[] { 0x0A, 0, 0, 0, 0, 1 }, d[8..14]);
            Assert.Equal("Alpha", Encoding.ASCII.GetString(d, 20, (int)BitConverter.ToUInt32(d, 16)));
            // The values 52 and 72 bytes into the first entry, at offsets 56 and 76, are checked
            // as stored; the second entry's value 48 bytes in reads 0.
            Assert.Equal(-40, BitConverter.ToInt32(d, 56));
            Assert.Equal(2437000u, BitConverter.ToUInt32(d, 76));
            int second = 4 + 104;
            Assert.Equal("Beta Net", Encoding.ASCII.GetString(d, second + 16, (int)BitConverter.ToUInt32(d, second + 12)));
            Assert.Equal(0u, BitConverter.ToUInt32(d, second + 48));
        }

        [Fact]
        public void ConnectedNetworkIsReportedUntilTheRadioGoesOff()
        {
            Prefer("Alpha");
            Assert.Equal(1, Member.ReconnectWlanPreferredList());
            Member.WlanConnectedSt st = new Member.WlanConnectedSt();
            Assert.Equal(1, Member.GetWlanConnectedStatus(ref st));
            Assert.Equal("Alpha", st.SSID);
            Assert.Equal(5u, st.SSIDLength);
            Assert.Equal(new byte[] { 0x0A, 0, 0, 0, 0, 1 }, st.BSSID);

            // Turning the radio off drops the connection, so reading the status fails with
            // ALLERROR.
            Assert.Equal(1, Member.SetWiFiPower(0));
            Assert.Equal(0, Member.GetWlanConnectedStatus(ref st));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
        }

        [Fact]
        public void WiFiMacIsPackedFirstOctetMostSignificant()
        {
            ulong mac = 0;
            // The octets 12 34 56 78 9A BC fill the 48 low bits with the first octet highest, the
            // same order as the WiFiAddress text in SystemTests.
            Assert.Equal(1, Member.GetWiFiMac(ref mac));
            Assert.Equal(0x123456789ABCUL, mac);
        }

        [Fact]
        public void BssidScanListsTheNetworksInRange()
        {
            Assert.Equal(1, Member.SetWiFiPower(1));
            Assert.Equal(1, Member.ScanWiFiBSSID());
            // 1220 bytes is the 4-byte count plus room for 16 entries of 76 bytes. The third entry
            // starts at 4 + 2 × 76 = 156, with the BSSID at its start and the SSID 6 bytes in.
            byte[] buffer = new byte[1220];
            Assert.Equal(1, Member.GetWiFiBSSIDList(buffer));
            Assert.Equal(3, BitConverter.ToInt32(buffer, 0));
            int third = 4 + 2 * 76;
            Assert.Equal(new byte[] { 0x0A, 0, 0, 0, 0, 3 }, buffer[third..(third + 6)]);
            Assert.Equal("Gamma", Encoding.ASCII.GetString(buffer, third + 6, 5));
            Assert.Equal(1, BitConverter.ToInt32(buffer, third + 40));
            Assert.Equal(-55, BitConverter.ToInt32(buffer, third + 44));
            Assert.Equal(1, BitConverter.ToInt32(buffer, third + 52));
        }

        [Fact]
        public void ScanNeedsTheRadioAndTheListNeedsAScan()
        {
            Assert.Equal(1, Member.SetWiFiPower(0));
            // With the radio off, the scan fails with ALLERROR.
            Assert.Equal(0, Member.ScanWiFiBSSID());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(1, Member.SetWiFiPower(1));
            // Once the radio is back on, reading the list still fails until ScanWiFiBSSID runs
            // again.
            Assert.Equal(0, Member.GetWiFiBSSIDList(new byte[1220]));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
        }
    }
}
