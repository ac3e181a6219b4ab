/*
 * Defines the error constants and the fixed-layout structures that the SystemMobile.dll imports in
 * SystemAPI.Function pass by reference. Fields are laid out in declared order, and strings and
 * arrays marked ByValTStr or ByValArray are stored inline at fixed sizes. Any change to a field's
 * order, type or SizeConst therefore shifts every later offset that the native side expects.
 */
using System;
using System.Runtime.InteropServices;

namespace DataType
{
    class DataStruct 
    {
        #region Constants

        // Error code

        public const long ALLERROR = 0xffffffff;
        /// <summary>
        /// As a long, ALLERROR above is 4294967295, not -1; ALLNOERROR is zero, with no bit set.
        /// </summary>
        public const long ALLNOERROR = 0x00000000;
        /// <summary>
        /// ERROR_NOSPACE (2) and ERROR_PARAMETER (4) are separate bits, so both can be held in one
        /// value.
        /// </summary>
        public const long ERROR_NOSPACE = 0x00000002;
        public const long ERROR_PARAMETER = 0x00000004;


        #endregion
        // Struture

        // Back Light initial control info.
        public struct BKLCTL
        {
            /// <summary>
            /// With no StructLayout attribute the struct is still sequential by C# default, giving
            /// eight uints in 32 bytes.
            /// </summary>
            public uint batttimeout;
            public uint lightlevel;
            public uint actimeout;
            public uint aclightlevel;
            public uint backlightontap;
            public uint acbacklightontap;
            public uint usebattery;
            public uint useext;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct BSSIDINFO
        {
            /// <summary>
            /// The MAC and SSID take 38 bytes, so default packing adds two bytes of padding. That
            /// puts privacy at offset 40 and supportedRates at 60, for 76 bytes in total.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
            public byte [] macAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
		public byte []  ssid;			//SSID
            public Int32 privacy;		//WEP(WEP1,WEP2,WEP3,WPA2)
            public Int32 rssi;			//RSSI
            public Int32 networkTypeInUse;
            public Int32 configFreq;		//Channel(4<-802.b/g)
            public Int32 infrastructureMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
		public byte [] supportedRates;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct FTP_FILE_INFO
        {
            public int fileType;			//0 - file, 1 - directory, 2 - mount point of local folder, 3 - mount point of remote FTP server
            /// <summary>
            /// ByValTStr counts characters, not bytes; a longer string is cut to fit, leaving room
            /// for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string filePath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
            public string fileName;
            public int fileSize;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PICSTATE
        {
            public int AutoExposure;
            public int AutoWhiteBalance;
            public int ImageFormat;

            /// <summary>
            /// 50 * 10 gives 500 characters for each of the two strings.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (50 * 10))]
            public string lpPathName;
            public int PathSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50 * 10)]
            public string lpFileName;
            public int FileSize;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct RAW_DATA
        {
            public uint dwDataLen;
            /// <summary>
            /// Only a length and an address cross the boundary; the bytes stay in native memory and
            /// must be read out with Marshal methods.
            /// </summary>
            public IntPtr pData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SYSINFO
        {
            /// <summary>
            /// Char arrays take their width from CharSet and byte arrays do not. Under Unicode,
            /// DevDesc's 16 chars take 32 bytes, while OsVer's 32 bytes stay 32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]	public char[] DevDesc;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]	public char[] DevCFG;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]	public char[] SerialNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]	public char[] SerialNumReadOnly;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]	public char[] SerialNumPCBA;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public char[] Manufactory;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] 	public char[] ManuDate;		//(YYYY/MM/DD)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public byte[] OsVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public byte[] BootloaderVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] 	public char[] MicroPVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public byte[] BTAddress;			//BT MAC Address
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public byte[] WiFiAddress;		//WiFi MAC Address
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]	public char[] IMEI;				//IMEI
		};


        // WLAN P.S.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct WLANADPTINFO
        {
            public uint fUseDHCP;				//Use DHCP Server
            public uint IPAddr;				//IP Address
            public uint SubnetMask;			//Subnet Mask
            public uint Gateway;				//Default Gateway
            public uint DNSAddr;				//Preferred DNS Address
            public uint DNSAltAddr;			//Alternate DNS Address
            public uint WINSAddr;				//Preferred WINS Address
            public uint WINSAltAddr;			//Alternate WINS Address
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct WLANCONNECTEDST
        {
            /// <summary>
            /// When the struct is sent to native code, each ByValArray must have exactly its
            /// SizeConst elements, 32 here and 6 for BSSID, or marshaling throws.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]	public byte [] SSID;
            public uint SSIDLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]		public byte [] BSSID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct WLANCTL
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte [] SSID;
            public uint authentication;	//Authentication type - Open or Share
            public uint encryption;		//Encryption type
            public uint adhoc;
            public uint eap;
            /// <summary>
            /// Unlike SSID, key is marshaled as text in the struct's CharSet.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]		
            public string key;
        };


    }
}
