/*
 * Tests library-wide calls: the reported version, how the error code follows calls, the device
 * UUID and system information, the device name, the keypad loader binding and a soft reset. The
 * identity data checked here comes from the device.txt that TestDevice copies into its folder. The
 * name tests set a name before reading it, so earlier tests cannot change the outcome.
 */
using System;
using Xunit;

namespace Talvavel.SystemAPI.Tests
{
    public class SystemTests
    {
        [Fact]
        public void LibraryVersionIsReported()
        {
            string version = "";
            Assert.Equal(1, Member.GetNETAPIVersion(ref version));
            Assert.Equal("0.0.0.4", version);
        }

        [Fact]
        public void ErrorCodeKeepsTheNativeCodeUntilTheNextCall()
        {
            Member.KeyPadBind bind = new Member.KeyPadBind();
            bind.szClass = "";
            // An empty class name is refused, and GetErrorCode then returns ERROR_PARAMETER.
            Assert.Equal(0, Member.SetInitLoaderBind(bind));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());

            string name = "";
            // A successful call clears the code back to 0, so the code must be read right after
            // the failing call.
            Assert.Equal(1, Member.GetSysDevName(ref name));
            Assert.Equal(0, Member.GetErrorCode());
        }

        [Fact]
        public void DeviceIdentityComesFromTheDeviceAsWritten()
        {
            Guid uuid = Guid.Empty;
            Assert.Equal(1, Member.GetHALUUID(ref uuid));
            // Compared through Guid.ToString, in its lower-case hyphenated form.
            Assert.Equal("6f9619ff-8b86-d011-b42d-00c04fc964ff", uuid.ToString());

            Member.SysInfo info = new Member.SysInfo();
            Assert.Equal(1, Member.GetSysInfo(ref info));
            // Texts end at their first NUL, on the char fields and on the byte fields OsVer and
            // BootloaderVer alike.
            Assert.Equal("Test unit", info.DevDesc);
            Assert.Equal("C1", info.DevCFG);
            Assert.Equal("Test Devices Manufacturing Co", info.Manufactory);
            Assert.Equal("2026/01/02", info.ManuDate);
            Assert.Equal("OS 1.0", info.OsVer);
            Assert.Equal("Boot 2.0", info.BootloaderVer);
            Assert.Equal("490154203237518", info.IMEI);
            // Stored last octet first and in written order, both print as written.
            Assert.Equal("0123456789AB", info.BTAddress);
            Assert.Equal("123456789ABC", info.WiFiAddress);
        }

        [Fact]
        public void DeviceNameIsSetAndReadBack()
        {
            string name = "";
            Assert.Equal(1, Member.SetSysDevName("Scanner 7"));
            Assert.Equal(1, Member.GetSysDevName(ref name));
            Assert.Equal("Scanner 7", name);
            Assert.Equal(1, Member.SetSysDevName("Dock A"));
            Assert.Equal(1, Member.GetSysDevName(ref name));
            Assert.Equal("Dock A", name);
        }

        [Fact]
        public void EmptyDeviceNameIsRefusedAndTheNameStays()
        {
            string name = "";
            Assert.Equal(1, Member.SetSysDevName("Keeper"));
            // An empty name is refused with ERROR_PARAMETER, and the name set before it stays.
            Assert.Equal(0, Member.SetSysDevName(""));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(1, Member.GetSysDevName(ref name));
            Assert.Equal("Keeper", name);
        }

        [Fact]
        public void KeypadBindingClassIsTaken()
        {
            Member.KeyPadBind bind = new Member.KeyPadBind();
            bind.szClass = "KeypadLoader";
            Assert.Equal(1, Member.SetInitLoaderBind(bind));
        }

        [Fact]
        public void SoftResetStopsWhatRunsAndKeepsTheSettings()
        {
            string name = "";
            byte onOff = 0;
            Assert.Equal(1, Member.SetSysDevName("After Reset"));
            Assert.Equal(1, Member.SetVibratorPower(1));
            Assert.Equal(1, Member.SetWiFiPower(1));
            Assert.Equal(1, Member.StartBluetooth());
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 1));
            // The device name survives the reset, while powered parts go off. The vibrator and
            // WiFi read 0, and Bluetooth and the camera must be started again, so
            // StartFindingDevice and StartGraph fail.
            Assert.Equal(1, Member.SystemSoftReset());
            Assert.Equal(1, Member.GetSysDevName(ref name));
            Assert.Equal("After Reset", name);
            Assert.Equal(1, Member.GetVibratorPower(ref onOff));
            Assert.Equal(0, onOff);
            Assert.Equal(1, Member.GetWiFiPower(ref onOff));
            Assert.Equal(0, onOff);
            Assert.Equal(0, Member.StartFindingDevice());
            Assert.Equal(0, Member.StartGraph());
        }
    }
}
