/*
 * Exercises the library's Bluetooth calls against the laptop and printer that the test device
 * offers, checking each return value and, on failure, the error code the library keeps. Most tests
 * get handles through Device, which starts the radio and a new discovery pass, or through
 * ConnectLaptop, which pairs and connects by address without discovery. Service and Status turn
 * those handles into a service handle and its connection state. The tests share the library's
 * state, so each one starts the radio itself. File tests work below TestDevice.Folder, where share
 * holds the laptop's storage and store receives fetched files.
 */
using System.IO;
using Xunit;

namespace Talvavel.SystemAPI.Tests
{
    public class BluetoothTests
    {
        /// <summary>
        /// Addresses the test device gives the laptop and the printer; both discovery and
        /// ConnectByMacAddr must agree with them.
        /// </summary>
        private const ulong LaptopAddress = 0xAABBCC000001, PrinterAddress = 0xAABBCC000002;

        // The n-th device of a fresh discovery pass: 0 the laptop (PIN 1234, SPP, OPP and FTP,
        // storage "share"), 1 the printer (no PIN, SPP only).
        private static int Device(int n)
        {
            int device = 0;
            Assert.Equal(1, Member.StartBluetooth());
            Assert.Equal(1, Member.StartFindingDevice());
            // Calls FindNextBTDevice n + 1 times, so Device(1) spends the first call on the laptop
            // and returns the handle from the second. Each call to Device begins a new pass, and a
            // handle from an earlier pass stays usable, which PairingNeedsTheDevicesPin relies on.
            for (int i = 0; i <= n; i++)
                Assert.Equal(1, Member.FindNextBTDevice(ref device));
            return device;
        }

        private static int Service(int type, int device)
        {
            int service = 0;
            // Fails the test when the device has no service of that type, so callers use it only
            // for services the device offers; ServiceTheDeviceLacksIsNotFound checks that case
            // directly.
            Assert.Equal(1, Member.FindService(type, device, ref service));
            return service;
        }

        private static int Status(int service)
        {
            // Starts at -1 so a call that returned 1 without writing would not pass as state 0.
            // The states these tests see are 0 unpaired, 1 paired and 2 connected.
            int status = -1;
            Assert.Equal(1, Member.GetBTConnStatus(service, ref status));
            return status;
        }

        private static int ConnectLaptop(int type)
        {
            int device = 0, service = 0;
            Assert.Equal(1, Member.StartBluetooth());
            // Pairs with PIN 1234 and connects in one step, with no discovery pass; the device
            // handle it fills is dropped and only the service handle is returned.
            Assert.Equal(1, Member.ConnectByMacAddr(LaptopAddress, type, "1234", 0, ref device, ref service));
            return service;
        }

        [Fact]
        public void BluetoothCallsNeedTheRadio()
        {
            int laptop = Device(0);
            string name = "";
            // With the radio off, discovery and name lookups fail with ALLERROR, even for a handle
            // taken while the radio was on.
            Assert.Equal(1, Member.StopBluetooth());
            Assert.Equal(0, Member.StartFindingDevice());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(0, Member.GetDeviceName(laptop, ref name));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            // Once the radio is back on, the same handle works again, so stopping the radio does
            // not drop known devices.
            Assert.Equal(1, Member.StartBluetooth());
            Assert.Equal(1, Member.GetDeviceName(laptop, ref name));
        }

        [Fact]
        public void DiscoveryFindsEachDeviceThenEnds()
        {
            int device = Device(0);
            string name = "";
            ulong address = 0;
            Assert.Equal(1, Member.GetDeviceName(device, ref name));
            Assert.Equal("Laptop", name);
            Assert.Equal(1, Member.GetDeviceAddress(device, ref address));
            Assert.Equal(LaptopAddress, address);
            Assert.Equal(1, Member.FindNextBTDevice(ref device));
            Assert.Equal(1, Member.GetDeviceName(device, ref name));
            Assert.Equal("Printer", name);
            Assert.Equal(1, Member.GetDeviceAddress(device, ref address));
            Assert.Equal(PrinterAddress, address);
            // A step after the second device fails with ALLERROR, which is how a caller knows the
            // pass has ended.
            Assert.Equal(0, Member.FindNextBTDevice(ref device));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
        }

        [Fact]
        public void ServiceStatusGoesFromUnpairedToPairedToConnectedAndBack()
        {
            int laptop = Device(0), type = 0;
            int ftp = Service(Member.BT_FTP_SERVICE, laptop);
            Assert.Equal(1, Member.GetServiceType(ftp, ref type));
            Assert.Equal(Member.BT_FTP_SERVICE, type);
            // Unpairs first so the test starts from state 0, whatever earlier tests left.
            Assert.Equal(1, Member.StartUnpairing(laptop));
            Assert.Equal(0, Status(ftp));
            // Connecting an unpaired service is refused with ALLERROR; the service must be paired
            // before SetBTConnStatus can move it to state 2.
            Assert.Equal(0, Member.SetBTConnStatus(Member.BT_FTP_SERVICE, 1, laptop, ftp));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(1, Member.StartPairing(laptop, "1234"));
            Assert.Equal(1, Status(ftp));
            Assert.Equal(1, Member.SetBTConnStatus(Member.BT_FTP_SERVICE, 1, laptop, ftp));
            Assert.Equal(2, Status(ftp));
            // Disconnecting with 0 drops the service back to paired, not unpaired; only
            // StartUnpairing returns it to 0.
            Assert.Equal(1, Member.SetBTConnStatus(Member.BT_FTP_SERVICE, 0, laptop, ftp));
            Assert.Equal(1, Status(ftp));
            Assert.Equal(1, Member.StartUnpairing(laptop));
            Assert.Equal(0, Status(ftp));
        }

        [Fact]
        public void ServiceTheDeviceLacksIsNotFound()
        {
            int printer = Device(1), service = 0;
            // A known device without the requested service fails with ALLERROR, while an unknown
            // handle such as 99 fails with ERROR_PARAMETER, so the two cases can be told apart.
            Assert.Equal(0, Member.FindService(Member.BT_FTP_SERVICE, printer, ref service));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(0, Member.FindService(Member.BT_SPP_SERVICE, 99, ref service));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }

        [Fact]
        public void PairingNeedsTheDevicesPin()
        {
            int laptop = Device(0), printer = Device(1);
            int spp = Service(Member.BT_SPP_SERVICE, laptop);
            Assert.Equal(1, Member.StartUnpairing(laptop));
            // A wrong PIN fails with ALLERROR and leaves the service unpaired.
            Assert.Equal(0, Member.StartPairing(laptop, "9999"));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(0, Status(spp));
            Assert.Equal(1, Member.StartPairing(laptop, "1234"));
            Assert.Equal(1, Status(spp));
            // A device without a PIN pairs with any.
            Assert.Equal(1, Member.StartPairing(printer, ""));
            Assert.Equal(1, Status(Service(Member.BT_SPP_SERVICE, printer)));
        }

        [Fact]
        public void SppComPortIsKeptForSppServicesOnly()
        {
            int laptop = Device(0), port = 0;
            int spp = Service(Member.BT_SPP_SERVICE, laptop);
            Assert.Equal(1, Member.SetSppComPort(spp, 5));
            Assert.Equal(1, Member.GetSppComPort(spp, ref port));
            Assert.Equal(5, port);
            // A second set overwrites the first.
            Assert.Equal(1, Member.SetSppComPort(spp, 7));
            Assert.Equal(1, Member.GetSppComPort(spp, ref port));
            Assert.Equal(7, port);
            // The port applies to SPP only; an OPP service of the same device is refused with
            // ERROR_PARAMETER.
            Assert.Equal(0, Member.SetSppComPort(Service(Member.BT_OPP_SERVICE, laptop), 5));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }

        [Fact]
        public void ConnectByAddressPairsAndConnectsTheService()
        {
            int device = 0, service = 0, port = 0;
            string name = "";
            Assert.Equal(1, Member.StartBluetooth());
            // One call finds the printer by address, pairs it with an empty PIN, connects SPP and
            // stores port 4, filling both device and service; the checks below read each of these
            // back.
            Assert.Equal(1, Member.ConnectByMacAddr(PrinterAddress, Member.BT_SPP_SERVICE, "", 4, ref device, ref service));
            Assert.Equal(1, Member.GetDeviceName(device, ref name));
            Assert.Equal("Printer", name);
            Assert.Equal(2, Status(service));
            Assert.Equal(1, Member.GetSppComPort(service, ref port));
            Assert.Equal(4, port);
            // The laptop's PIN is checked here too: 0000 fails, and the retry with 1234 succeeds,
            // so a failed call does not block a later one.
            Assert.Equal(0, Member.ConnectByMacAddr(LaptopAddress, Member.BT_FTP_SERVICE, "0000", 0, ref device, ref service));
            Assert.Equal(1, Member.ConnectByMacAddr(LaptopAddress, Member.BT_FTP_SERVICE, "1234", 0, ref device, ref service));
            Assert.Equal(1, Member.GetDeviceName(device, ref name));
            Assert.Equal("Laptop", name);
            Assert.Equal(2, Status(service));
        }

        [Fact]
        public void BrowseListsARemoteFolderEntryByEntry()
        {
            int ftp = ConnectLaptop(Member.BT_FTP_SERVICE);
            Member.Ftp_File_Info file = new Member.Ftp_File_Info();
            // StartBrowse sets the folder that GetNextFile walks, one entry per call. The sizes 5
            // and 6 are the byte lengths of the alpha and bravo! texts that TestDevice writes.
            Assert.Equal(1, Member.StartBrowse(ftp, "docs"));
            Assert.Equal(1, Member.GetNextFile(ftp, ref file));
            Assert.Equal(new Member.Ftp_File_Info { fileType = 0, filePath = "docs", fileName = "a.txt", fileSize = 5 }, file);
            Assert.Equal(1, Member.GetNextFile(ftp, ref file));
            Assert.Equal("b.txt", file.fileName);
            Assert.Equal(6, file.fileSize);
            // After the last entry, GetNextFile fails with ALLERROR.
            Assert.Equal(0, Member.GetNextFile(ftp, ref file));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());

            // An empty path lists the storage root, where docs appears with type 1, against type 0
            // for the files above.
            Assert.Equal(1, Member.StartBrowse(ftp, ""));
            Assert.Equal(1, Member.GetNextFile(ftp, ref file));
            Assert.Equal("docs", file.fileName);
            Assert.Equal(1, file.fileType);
        }

        [Fact]
        public void BrowseOfAMissingFolderFails()
        {
            int ftp = ConnectLaptop(Member.BT_FTP_SERVICE);
            // A folder that is not in the storage makes StartBrowse itself fail, before any
            // GetNextFile call.
            Assert.Equal(0, Member.StartBrowse(ftp, "nothing-here"));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
        }

        [Fact]
        public void FilesArePutToTheRemoteAndGotFromIt()
        {
            string local = Path.Combine(TestDevice.Folder, "note.txt");
            File.WriteAllText(local, "from the handheld");
            int ftp = ConnectLaptop(Member.BT_FTP_SERVICE);
            // Over FTP, PutFile writes into the folder last chosen with StartBrowse, here
            // share/inbox.
            Assert.Equal(1, Member.StartBrowse(ftp, "inbox"));
            Assert.Equal(1, Member.PutFile(ftp, local));
            Assert.Equal("from the handheld", File.ReadAllText(Path.Combine(TestDevice.Folder, "share", "inbox", "note.txt")));
            // Over OPP there is no browse step, and the file lands in the storage root. The FTP
            // connection stays usable for GetFile below.
            Assert.Equal(1, Member.PutFile(ConnectLaptop(Member.BT_OPP_SERVICE), local));
            Assert.True(File.Exists(Path.Combine(TestDevice.Folder, "share", "note.txt")));

            Member.Ftp_File_Info remote = new Member.Ftp_File_Info { filePath = "docs", fileName = "b.txt" };
            // GetFile copies the remote file named by filePath and fileName into the store folder
            // under the same name.
            Assert.Equal(1, Member.GetFile(ftp, ref remote));
            Assert.Equal("bravo!", File.ReadAllText(Path.Combine(TestDevice.Folder, "store", "b.txt")));
            remote.fileName = "missing.txt";
            // A missing remote file fails with ALLERROR.
            Assert.Equal(0, Member.GetFile(ftp, ref remote));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
        }
    }
}
