using System;
using System.Text;
using System.Runtime.InteropServices;
namespace Talvavel.SystemAPI
{
  /// <summary>
  /// Static wrappers over the native SystemAPI.Function calls. Each returns 1 when the native call
  /// yields 0. Otherwise it stores the native code for GetErrorCode and returns 0.
  /// </summary>
  public class Member
    {
        /// <summary>
        /// Holds the last native error. It is static and shared by all callers and threads. Most
        /// wrappers clear it before calling native code and set it only when the native result is
        /// non-zero, so it describes the most recent call.
        /// </summary>
        private static int errCode = 0x0;
        /// <summary>
        /// Managed copy of the device information. Strings are trimmed at their first NUL, and both
        /// addresses are uppercase hex with no separators.
        /// </summary>
        public struct SysInfo
        {
            public string DevDesc;   
            public string DevCFG;     
            public string SerialNum;     
            public string SerialNumReadOnly;     
            public string SerialNumPCBA;     
            public string Manufactory;   
            public string ManuDate;    
            public string OsVer;      
            public string BootloaderVer;    
            public string MicroPVer;
            public string BTAddress;
            public string WiFiAddress;
            public string IMEI;

        };
        /// <summary>
        /// Public mirror of the native backlight settings. The values are copied through without
        /// change or range checks.
        /// </summary>
        public struct BklCtl
        {
            public uint batttimeout;
            public uint lightlevel;
            public uint actimeout;
            public uint aclightlevel;
            public uint backlightontap;
            public uint acbacklightontap;
            public uint usebattery;
            public uint useext;
        }
        /// <summary>
        /// Wi-Fi profile to add. The SSID is cut to 32 chars and narrowed to bytes when it is sent.
        /// </summary>
        public struct WlanCtl
        {
            public string SSID;
            public uint authentication;
            public uint encryption;
            public uint adhoc;
            public uint eap;
            public string key;
        };

        /// <summary>
        /// Caller-sized raw buffer. Set dwDataLen before the call; pData is replaced on success.
        /// </summary>
        public struct Raw_Data
        {
            public uint dwDataLen;
            public byte[] pData;
        }

        public struct WlanConnectedSt
        {
            public string SSID;
            public uint SSIDLength;
            public byte[] BSSID;
        };

        public struct WlanAdptInfo
        {
            public uint fUseDHCP;
            public string IPAddr;
            public string SubnetMask;
            public string Gateway;
            public string DNSAddr;
            public string DNSAltAddr;
            public string WINSAddr;
            public string WINSAltAddr;
        };


        public struct KeyPadBind
        {
            public string szClass;
        }
        public struct Ftp_File_Info
        {
            public int fileType;
            public string filePath;
            public string fileName;
            public int fileSize;
        };
        public struct PicState
        {
            public int AutoExposure;
            public int AutoWhiteBalance;
            public int ImageFormat;
            public string lpPathName;
            public int PathSize;
            public string lpFileName;
            public int FileSize;
        };
        /* Bluetooth service types */
        public const int UNDEFINED_BT_SERVICE = 0x00;
        public const int BT_HID_SERVICE = 0x01;
        public const int BT_DUN_SERVICE = 0x02;
        public const int BT_SPP_SERVICE = 0x03;
        public const int BT_OPP_SERVICE = 0x04;
        public const int BT_PAN_SERVICE = 0x05;
        public const int BT_HEADSET_SERVICE = 0x06;
        public const int BT_HANDSFREE_SERVICE = 0x07;
        public const int BT_FTP_SERVICE = 0x08;
        /// <summary>
        /// Key-type bit flags, which can be combined with bitwise OR. KEY_ALL sets all 32 bits.
        /// </summary>
        public const int KEY_GENERAL = 0x01;
        public const int KEY_ALPHA = 0x02;
        public const int KEY_FN = 0x04;
        public const int KEY_SCAN = 0x20;
        public const int KEY_POWER = 0x40;
        public const int KEY_LSTRIGGER = 0x80;
        public const int KEY_RSTRIGGER = 0x100;
        public const int KEY_SHIFT = 0x200;
        public const uint KEY_ALL = 0xffffffff;
        // I. All functions in Function Class and Video class use this API to return an error code.
        public static int GetErrorCode()
        {
            // Read this right after a wrapper returns 0. The next wrapper call may clear it or
            // overwrite it.
            return errCode;
        }
        /// <summary>
        /// Shortens the string to the text before its first NUL character. A string with no NUL, or
        /// an empty one, is left unchanged, and a leading NUL gives "". The ref string must not be
        /// null, because Length is read first.
        /// </summary>
        private static void getsubstring(ref string gstr)
        {
            for (int i = 0; i < gstr.Length; i++)
            {
                if (gstr.Substring(i,1) == "\0")
                {
                    gstr = gstr.Substring(0, i);
                    break;
                }
            }
        }
        // II. Version Class
        // II.1. Function: GetNETAPIVersion
        // Retrieve .NET Compact SystemAPI version real-time.
        // Parameters:
        //      dNetVer [OUT] - Version of .NET Compact SystemAPI.
        // Returns:
        //      1 - Successful.
        public static int GetNETAPIVersion(ref string dNetVer)
        {
            // Fixed string, with no native call, so this always returns 1.
            dNetVer = "0.0.0.4";
            return 1;
        }

        // III. Function Class
        // III.1. Function: GetHALUUID
        // Retrieve hardware unique identifier in 128 bit (16 bytes) GUID format.
        // Parameters:
        //      guid [OUT] - Unique identifier.
        // Returns:
        //      1 - successful
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int GetHALUUID(ref Guid guid)
        {
            int rtVal = 0x0000;
            Member.errCode = 0x0000;
            // guid is assigned only on success. On failure the caller's value is kept.
            Guid g = new Guid();
           
            // The native convention is 0 for success and any other value as an error code. The
            // wrapper converts this to 1 for success and 0 for failure.
            rtVal = global::SystemAPI.Function.GetHALUUID(ref g);
            if (rtVal == 0x00)
            {
                guid = g;
                return 1;
            }
            else
            {
                Member.errCode = rtVal;
                return 0;
            }

        }
        // III.2. Function: GetSysInfo
        // Get device information.
        // Parameters:
        //      sysInfo [OUT] - system information.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetSysInfo(ref SysInfo sysInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The caller's struct is written only when the native call returns 0. On failure every
            // field keeps its previous value.
            DataType.DataStruct.SYSINFO info = new DataType.DataStruct.SYSINFO();
            rtVal = global::SystemAPI.Function.GetSysInfo(ref info);
            if (rtVal == 0x00)
            {
                // Every char-array field is turned into a string and then trimmed at its first
                // NUL. Text after the terminator is dropped.
                sysInfo.DevDesc = new string(info.DevDesc);
                getsubstring(ref sysInfo.DevDesc);
                sysInfo.DevCFG = new string(info.DevCFG);
                getsubstring(ref sysInfo.DevCFG);
                sysInfo.SerialNum = new string(info.SerialNum);
                getsubstring(ref sysInfo.SerialNum);
                sysInfo.SerialNumReadOnly = new string(info.SerialNumReadOnly);
                getsubstring(ref sysInfo.SerialNumReadOnly);
                sysInfo.SerialNumPCBA = new string(info.SerialNumPCBA);
                getsubstring(ref sysInfo.SerialNumPCBA);
                sysInfo.Manufactory = new string(info.Manufactory);
                getsubstring(ref sysInfo.Manufactory);
                sysInfo.ManuDate = new string(info.ManuDate);
                getsubstring(ref sysInfo.ManuDate);
                // OsVer and BootloaderVer arrive as bytes, not chars. Exactly 32 bytes are decoded
                // as ASCII and then cut at the first NUL.
                sysInfo.OsVer = System.Text.Encoding.ASCII.GetString(info.OsVer,0,32);
                getsubstring(ref sysInfo.OsVer);
                sysInfo.BootloaderVer = System.Text.Encoding.ASCII.GetString(info.BootloaderVer, 0, 32);
                getsubstring(ref sysInfo.BootloaderVer);
                sysInfo.MicroPVer = new string(info.MicroPVer);
                getsubstring(ref sysInfo.MicroPVer);
                // The Bluetooth address bytes are printed from index 5 down to 0, with no
                // separators. Example: bytes 11 22 33 44 55 66 print as "665544332211".
                sysInfo.BTAddress = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", info.BTAddress[5], info.BTAddress[4], info.BTAddress[3], info.BTAddress[2], info.BTAddress[1], info.BTAddress[0]);
                // The Wi-Fi address bytes are printed in stored order, index 0 first, unlike the
                // Bluetooth address above. The same bytes 11 22 33 44 55 66 print as
                // "112233445566".
                sysInfo.WiFiAddress = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", info.WiFiAddress[0], info.WiFiAddress[1], info.WiFiAddress[2], info.WiFiAddress[3], info.WiFiAddress[4], info.WiFiAddress[5]);
                sysInfo.IMEI = new string(info.IMEI);
                getsubstring(ref sysInfo.IMEI);
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }

        // III.3. Function: GetSysDevName
        // Retrieve device name.
        // Parameters:
        //      devName [OUT] - device name
        // Returns:
        //      1 - Successful
        //      O - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetSysDevName(ref string devName)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // Buffer length of 255 chars, which is also passed to the native call as the size.
            byte textLength = 0xFF;

            char[] szTemp = new char[textLength];

            rtVal = global::SystemAPI.Function.GetSysDevName(szTemp, textLength);
            if (rtVal == 0x0000)
            {
                // The buffer starts as 255 NUL characters. The text is cut at the first NUL, so a
                // name without a terminator keeps all 255 characters.
                string szbTemp = new string(szTemp);
                getsubstring(ref szbTemp);
                devName = szbTemp;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.4. Function: SetInitLoaderBind
        // Set the keypad binding class.
        // Parameters:
        //      keypadBind [IN] - Structure that holds the class name.
        // Returns:
        //      1 - Successful
        //      O - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetInitLoaderBind(KeyPadBind keypadBind)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The class name is passed as a char array without an added terminator. A null szClass
            // throws before the native call.
            rtVal = global::SystemAPI.Function.SetInitLoaderBind(keypadBind.szClass.ToCharArray());
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // Set device name.
        // Parameters:
        //      devName [IN] - new device name.
        // Returns:
        //      1 - Successful
        //      O - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetSysDevName(string devName)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The length is sent in bytes, two per char, and cast to byte. Example: "ABC" sends 6.
            // A name of 128 chars gives 256, which wraps to 0. A null name throws before the
            // native call.
            rtVal = global::SystemAPI.Function.SetSysDevName(devName, (byte)(devName.Length*2));
            if (rtVal != 0x0000)
            {
                errCode = rtVal;
                return 0;
            }
            else
                return 1;
        }
        // III.5. Function: SystemSoftReset
        // Reboot system.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, Call Member.GetErrorCode() to determine what happened.
        public static int SystemSoftReset()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // errCode is set here only if the native call returns a failure code.
            rtVal = global::SystemAPI.Function.SystemSoftReset();
            if (rtVal != 0x00)
            {
                errCode = rtVal;
                return 0;
            }
            return 1;
        }
            
        // III.7. Function: GetBacklightCTL
        // Query LCD backlight control setting.
        // Parameters:
        //      bklCtl [OUT] - Structure that contains backlight control settings.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetBacklightCTL(ref BklCtl bklCtl)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // The settings are copied field by field between the public struct and the native
            // layout. The public struct never reaches native code directly, so field order in
            // BklCtl does not matter.
            DataType.DataStruct.BKLCTL tmpBkl = new DataType.DataStruct.BKLCTL();
            rtVal = global::SystemAPI.Function.GetBacklightCTL(ref tmpBkl);
            if (rtVal == 0x00)
            {
                // Copied only when the native call returns 0. On failure bklCtl is untouched.
                bklCtl.batttimeout = tmpBkl.batttimeout;
                bklCtl.lightlevel = tmpBkl.lightlevel;
                bklCtl.actimeout = tmpBkl.actimeout;
                bklCtl.aclightlevel = tmpBkl.aclightlevel;
                bklCtl.acbacklightontap = tmpBkl.acbacklightontap;
                bklCtl.backlightontap = tmpBkl.backlightontap;
                bklCtl.usebattery = tmpBkl.usebattery;
                bklCtl.useext = tmpBkl.useext;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.8. Function: SetBacklightCTL
        // Set LCD backlight control setting.
        // Parameters:
        //      bklCtl [IN] - Structure that contains backlight control settings.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBacklightCTL(BklCtl bklCtl)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // Every BklCtl field is copied into the native struct. A field left at its default is
            // sent as 0.
            DataType.DataStruct.BKLCTL tmpBkl = new DataType.DataStruct.BKLCTL();
            tmpBkl.batttimeout = bklCtl.batttimeout;
            tmpBkl.actimeout = bklCtl.actimeout;
            tmpBkl.backlightontap = bklCtl.backlightontap;
            tmpBkl.lightlevel = bklCtl.lightlevel;
            tmpBkl.acbacklightontap = bklCtl.acbacklightontap;
            tmpBkl.aclightlevel = bklCtl.aclightlevel;
            tmpBkl.usebattery = bklCtl.usebattery;
            tmpBkl.useext = bklCtl.useext;
            rtVal = global::SystemAPI.Function.SetBacklightCTL(ref tmpBkl);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.9. Function: GetBacklightLV
        // Query LCD backlight levels using battery or AC adapter.
        // Parameters:
        //      byFromAC [IN] -
        //          0x01 - Query LCD backlight level using AC adapter.
        //          0x00 - Query LCD backlight level using battery.
        //      byLevel [OUT] - Backlight level.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetBacklightLV(byte byFromAC, ref byte byLevel)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // byLevel is written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetBacklightLV(byFromAC, ref byLevel);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.10. Function: SetBacklightLV
        // Set LCD backlight levels using battery or AC adapter.
        // Parameters:
        //      byFromAC [IN] -
        //          0x01 - Set LCD backlight level using AC adapter.
        //          0x00 - Set LCD backlight level using battery.
        //      byLevel [IN] - Specify the backlight level to be set.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBacklightLV(byte byFromAC, byte byLevel)
        {
            int rtVal = 0x0000;

            // Both values are passed as given.
            rtVal = global::SystemAPI.Function.SetBacklightLV(byFromAC, byLevel);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.11. Function: SetBacklightDefault
        // Reset LCD backlight level to default level.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBacklightDefault()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetBacklightDefault();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.12. Function: SetBacklightMax
        // Change LCD backlight level to maximum level.

        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBacklightMax()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetBacklightMax();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }

        }
        // III.13. Function: SetBacklightMin
        // Change LCD backlight level to minimum level.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBacklightMin()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetBacklightMin();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.14. Function: SetTchLock
        // Enable/Disable touch panel.
        // Parameters:
        //      lockState [IN] -
        //          0x01/True - Enable touch panel.
        //          0x00/False - Disable touch panel.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetTchLock(byte lockState)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The byte value is passed through unchanged.
            rtVal = global::SystemAPI.Function.SetTchLock(lockState);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.15. Function: GetTchLock
        // Query status of touch panel.
        // Parameters:
        //      lockState [OUT] -
        //          0x01/True - Touch panel is enabled..
        //          0x00/False - Touch panel is disabled.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetTchLock(ref byte lockState)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetTchLock(ref lockState);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.16. Function: SetKeyPadSensitivity
        // Set keypad sensitivity.
        // Parameters:
        //      value [IN] - 0-7, The larger the value, the higher the sensitivity.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetKeyPadSensitivity(uint value)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The value is passed unchecked. A value outside 0-7 is left for the native call to
            // reject.
            rtVal = global::SystemAPI.Function.SetKeypadSensitivity(value);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.17. Function: GetKeyPadSensitivity
        // Query keypad sensitivity.
        // Parameters:
        //      value [OUT] - 0-7, The larger the value, the higher the sensitivity.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetKeyPadSensitivity(ref uint value)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetKeypadSensitivity(ref value);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.18. Function: GetKeypadLock
        // Query lock status of a key.
        // Parameters:
        //      key [IN] - Bit-OR combination of one or more of: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT
        //      lockState [OUT] - 0xFF - Locked, 0x00 - Unlocked
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetKeypadLock(uint key, ref uint lockState)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // key takes the KEY_* flags. lockState is written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetKeypadLock(key, ref lockState);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.19. Function: SetKeypadLock
        // Lock/Unlock a key.
        // Parameters:
        //      key [IN] - Bit-OR combination of any numbers of: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT.
        //      lockState [IN] - 0xFF - Lock, 0x00 - Unlock.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetKeypadLock(uint key, uint lockState)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The key mask and lock state are passed unchecked.
            rtVal = global::SystemAPI.Function.SetKeypadLock(key, lockState);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.20. Function: GetKeypadMode
        // Determine if a particular buttonfunctions in customized mode.
        // Parameters:
        //      key [IN] - Bit-OR combination of either of these: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT.
        //      mode [OUT] - 0x01 - Button functions in customized mode.
        //                   0x00 - Button functions in default mode.
        // Returns:
        //      1 - successful.
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int GetKeypadMode(uint key, ref uint mode)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetKeypadMode(key, ref mode);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.21. Function: SetKeypadMode
        // Set a particular key to function in customized mode.
        // Parameters:
        //      key [IN] - Bit-OR combination of either of these: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT.
        //      mode [IN] - 0x01 - Set button functions in customized mode.
        //                  0x00 - Set button functions in default mode.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetKeypadMode(uint key, uint mode)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetKeypadMode(key, mode);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.22. Function: GetKeypadState
        // Query current key state.
        // Parameters:
        //      key [IN] - Key type. Bit-OR combination of either of these: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT.
        //      state [OUT] - Keycode byte value.
        // Returns:
        //      1 - successful.
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int GetKeypadState(uint key, ref uint state)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetKeypadState(key, ref state);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.23. Function: SetKeypadState
        // Set keycode value for a button.
        // Parameters:
        //      key [IN] - Key type. Bit-OR combination of either of these: KEY_GENERAL, KEY_ALPHA, KEY_FN, KEY_SCAN, KEY_POWER, KEY_LSTRIGGER, KEY_RSTRIGGER and KEY_SHIFT.
        //      state [IN] - Keycode byte value.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetKeypadState(uint key, uint state)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetKeypadState(key, state);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.24. Function: GetKeylightOnOff
        // Query keylight on/off status.
        // Parameters:
        //      onOff [OUT] -
        //          0x01/True - Keylight is on.
        //          0x00/False - Keylight is off.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetKeylightOnOff(ref byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetKeylightOnOff(ref onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.25. Function: SetKeylightOnOff
        // Turn on/off keylight.
        // Parameters:
        //      onOff [IN] -
        //          0x01/True - Turn on keylight.
        //          0x00/False - Turn off keylight.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetKeylightOnOff(byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.SetKeylightOnOff(onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.26. Function: SetButtonAssignment
        // Assign button mapping.
        // Parameters:
        //      buttonID [IN] - Hardware button's ID.
        //      keyCode [IN] - Application hot button's keycode
        //      program [IN] - Program assigned to the button.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetButtonAssignment(int buttonID, int keyCode, string program)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // The native side receives exactly program.Length chars. A null program throws.
            char[] szbTemp = program.ToCharArray();
            rtVal = global::SystemAPI.Function.SetButtonAssignment(buttonID, keyCode, szbTemp);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.27. Function: GetButtonAssignment
        // Retrieve button mapping.
        // Parameters:
        //      buttonID [IN] - hardware button's ID.
        //      keyCode [OUT] - Application hot button's keycode.
        //      program [OUT] - Program assigned to the button.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetButtonAssignment(int buttonID, ref int keyCode, ref string program)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // 256-char receive buffer. The program name is trimmed at the first NUL after the call.
            char[] szbTemp = new char[256];
            rtVal = global::SystemAPI.Function.GetButtonAssignment(buttonID, ref keyCode, szbTemp);
            if (rtVal == 0x00)
            {
                 // program is set only on success. keyCode is passed straight through by ref, so
                 // the native call alone decides what it holds on failure.
                 program = new string(szbTemp);
                 getsubstring(ref program);
                  return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.28. Function: GetHeadsetState
        // Get headset state.
        // Parameters:
        //      state [out] - Headset state.
        //                  0 - Unplug state.
        //                  1 - Normal plug in state.
        //                  2 - Plug in & support microphone state.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetHeadsetState(ref byte state)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetHeadsetState(ref state);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.29. Function: SetVibratorPower
        // Turn on/off vibrator.
        // Parameters:
        //      onOff [IN] - 0 - Turn off vibrator.
        //                   1 - Turn on vibrator.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetVibratorPower(byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The byte value is passed through unchanged.
            rtVal = global::SystemAPI.Function.SetVibratorPower(onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.30. Function: GetVibratorPower
        // Returns current state of vibrator.
        // Parameters:
        //      onOff [OUT] - 0 - vibrator is turned off.
        //                   >0 - vibrator is turned on.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetVibratorPower(ref byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetVibratorPower(ref onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.31. Function: SetWiFiPower
        // Turn on/off WiFi.
        // Parameters:
        //      onOff [IN] - 0 - Turn off WiFi.
        //                   1 - Turn on WiFi.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetWiFiPower(byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // The byte value is passed through unchanged.
            rtVal = global::SystemAPI.Function.SetWiFiPower(onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.32. Function: GetWiFiPower
        // Query WiFi's state.
        // Parameters:
        //      onOff [OUT] - 0 - WiFi is down.
        //                   1 - WiFi is on.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWiFiPower(ref byte onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.GetWiFiPower(ref onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.33. Function: GetWlanIpInfo
        // Query WLAN IP settings.
        // Parameters:
        //      adpt [OUT] - WLAN adapter IP settings.
        // Returns:
        //      1 - successful
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWlanIpInfo(ref WlanAdptInfo adpt)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // Four slots, one per dotted part. The array is reused for every address below, and
            // each loop overwrites all four entries before the join.
            string[] tmpArray = new string[4];
            DataType.DataStruct.WLANADPTINFO info = new DataType.DataStruct.WLANADPTINFO();
            rtVal = global::SystemAPI.Function.GetWlanIpInfo(ref info);
            if (rtVal == 0x00)
            {
                adpt.fUseDHCP = info.fUseDHCP;
                if (info.IPAddr == 0x0)
                    adpt.IPAddr = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.IPAddr, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.IPAddr = String.Join(".", tmpArray);
                }
                if (info.SubnetMask == 0x0)
                    adpt.SubnetMask = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.SubnetMask, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.SubnetMask = String.Join(".", tmpArray);
                }
                if (info.Gateway == 0x0)
                    adpt.Gateway = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.Gateway, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.Gateway = String.Join(".", tmpArray);
                }

                if (info.DNSAddr == 0x0)
                    adpt.DNSAddr = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.DNSAddr, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.DNSAddr = String.Join(".", tmpArray);
                }
                if (info.DNSAltAddr == 0x0)
                    adpt.DNSAltAddr = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.DNSAltAddr, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.DNSAltAddr = String.Join(".", tmpArray);
                }
                if (info.WINSAddr == 0x0)
                    adpt.WINSAddr = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.WINSAddr, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.WINSAddr = String.Join(".", tmpArray);
                }
                if (info.WINSAltAddr == 0x0)
                    adpt.WINSAltAddr = "0.0.0.0";
                else
                {
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpArray[i] = Convert.ToInt32(Convert.ToString(info.WINSAltAddr, 16).PadLeft(8, '0').Substring(i * 2, 2), 16).ToString();
                    }
                    adpt.WINSAltAddr = String.Join(".", tmpArray);
                }
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.34. Function: SetWlanIpInfo
        // Set WLAN IP settings.
        // Parameters:
        //      adpt [IN] - WLAN adapter IP settings.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to be determine what happened.
        public static int SetWlanIpInfo(WlanAdptInfo adpt)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            string[] tmpArray;
            DataType.DataStruct.WLANADPTINFO info = new DataType.DataStruct.WLANADPTINFO();
            // The DHCP flag is copied as given. All seven addresses are still converted and sent
            // whatever its value.
            info.fUseDHCP = adpt.fUseDHCP;
            // A null address is sent as 0. An empty string is not null: it splits into one empty
            // part, and that part throws when parsed.
            if (adpt.IPAddr == null)
                info.IPAddr = 0x00;
            else
            {
                // The parts are taken in written order, so the first dotted part ends up in the
                // most significant byte. This mirrors the reading done in GetWlanIpInfo.
                tmpArray = adpt.IPAddr.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                // The concatenated hex string is parsed as a signed 32-bit value and then cast to
                // uint. Eight hex digits with the top bit set parse as a negative int, and the
                // cast restores the same bits. Example: "c0a80001" gives -1062731775, which casts
                // to 0xC0A80001.
                info.IPAddr = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.SubnetMask == null)
                info.SubnetMask = 0x00;
            else
            {
                tmpArray = adpt.SubnetMask.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.SubnetMask = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.Gateway == null)
                info.Gateway = 0x00;
            else
            {
                tmpArray = adpt.Gateway.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.Gateway = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.DNSAddr == null)
                info.DNSAddr = 0x00;
            else
            {
                tmpArray = adpt.DNSAddr.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.DNSAddr = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.DNSAltAddr == null)
                info.DNSAltAddr = 0x00;
            else
            {
                tmpArray = adpt.DNSAltAddr.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.DNSAltAddr = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.WINSAddr == null)
                info.WINSAddr = 0x00;
            else
            {
                tmpArray = adpt.WINSAddr.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.WINSAddr = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }

            if (adpt.WINSAltAddr == null)
                info.WINSAltAddr = 0x00;
            else
            {
                tmpArray = adpt.WINSAltAddr.Split(new char[] { '.' });
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    if (Convert.ToInt32(tmpArray[i]) < 0x10)
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16).Insert(0, "0");
                    else
                        tmpArray[i] = Convert.ToString(Convert.ToInt32(tmpArray[i]), 16);
                }
                info.WINSAltAddr = (uint)Convert.ToInt32(String.Concat(tmpArray), 16);
            }
            rtVal = global::SystemAPI.Function.SetWlanIpInfo(ref info);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.35. Function: AddWlanSsidToPreferredList
        // To add a WLAN SSID into preferred SSID list.
        // Parameters:
        //      wlanCtl [IN] - The WLAN configuration parameters.
        //
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int AddWlanSsidToPreferredList(WlanCtl wlanCtl1)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            DataType.DataStruct.WLANCTL info = new DataType.DataStruct.WLANCTL();
            // The native SSID field is a fixed 32-byte array. Shorter SSIDs leave the remaining
            // bytes zero.
            info.SSID = new byte[32];
           
            // At most 32 characters are copied. Each char is cast to byte, so only its low 8 bits
            // are kept: 'A' (0x41) stays 0x41, while U+0141 becomes 0x41. A null SSID throws here.
            for (int i = 0; i < wlanCtl1.SSID.Length && i < 32; i++)
            {
                info.SSID[i] = (byte)wlanCtl1.SSID[i];
            }
            info.authentication = wlanCtl1.authentication;
            info.encryption = wlanCtl1.encryption;
            info.adhoc = wlanCtl1.adhoc;
            info.eap = wlanCtl1.eap;
            // The key is passed as a string, unlike SSID, which is converted to bytes.
            info.key = wlanCtl1.key;

            rtVal = global::SystemAPI.Function.AddWlanSsidToPreferredList(ref info);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.36. Function: GetWlanPreferredList
        // Get preferred SSID list that is used to associate when Wi-Fi power on
        // Parameters:
        //      preferredList [OUT] - The preferred list data. (This is a binary block and the format is NDIS 802_11_SSID_LIST.)
        //      DataLength [IN, OUT] - OUT: The length of required buffer (BYTE).
        //                        IN: The length of specified buffer (BYTE).
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWlanPreferredList(ref Raw_Data preferredList)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            DataType.DataStruct.RAW_DATA info = new DataType.DataStruct.RAW_DATA();
            // The buffer size comes from the caller's dwDataLen. The native call fills at most
            // that many bytes, so set it before calling. Zero gives an empty buffer.
            info.dwDataLen = preferredList.dwDataLen;
            byte[] srcPacket = new byte[info.dwDataLen];
            unsafe
            {
                // The managed buffer is pinned only for the duration of the native call. Its
                // address is meaningless once the fixed block ends, so the native side must not
                // keep it.
                fixed (byte* ptr = srcPacket)
                {
                    info.pData = (IntPtr)ptr;
                    rtVal = global::SystemAPI.Function.GetWlanPreferredList(ref info);
                }
            }
            // dwDataLen comes back as the length the device needs, on success and failure alike.
            preferredList.dwDataLen = info.dwDataLen;
            // On failure pData is left unchanged and the filled buffer is dropped.
            if (rtVal == 0x00)
            {
                // On success pData is the pinned buffer itself, as long as the caller's buffer.
                preferredList.pData = srcPacket;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.37. Function: GetWlanAvailableList
        // Retrieve available SSID list which AP broadcasts around.
        // Parameters:
        //      availableList [OUT] - The basic list data. (This is a binary block and the format is NDIS 802_11_BSSID_LIST.)
        //      DataLength [IN, OUT] - [OUT] The length of required buffer (BYTE).
        //                        [IN] The length of specified buffer (BYTE).
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWlanAvailableList(ref Raw_Data availableList)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            DataType.DataStruct.RAW_DATA info = new DataType.DataStruct.RAW_DATA();
            // Same contract as GetWlanPreferredList: the caller's dwDataLen fixes the buffer size.
            // The array is pinned only while the native call runs.
            info.dwDataLen = availableList.dwDataLen;
            byte[] srcPacket = new byte[info.dwDataLen];
            unsafe
            {
                fixed (byte* ptr = srcPacket)
                {
                    info.pData = (IntPtr)ptr;
                    rtVal = global::SystemAPI.Function.GetWlanAvailableList(ref info);
                }
            }
            availableList.dwDataLen = info.dwDataLen;
            if (rtVal == 0x00)
            {
                // pData receives the filled buffer; dwDataLen is the length the device needs.
                availableList.pData = srcPacket;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.38. Function: GetWlanConnectedStatus
        // Query connected AP status.
        // Parameters:
        //      wlanConnSt [OUT] - Indicate connect status.
        // Returns:
        //      1 - successful
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWlanConnectedStatus(ref WlanConnectedSt wlanConnSt)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            DataType.DataStruct.WLANCONNECTEDST info = new DataType.DataStruct.WLANCONNECTEDST();
            rtVal = global::SystemAPI.Function.GetWlanConnectedStatus(ref info);
            if (rtVal == 0x00)
            {
                // The SSID is decoded from exactly 32 ASCII bytes and cut at the first NUL.
                // SSIDLength is copied separately from the native value, so it may differ from the
                // trimmed string's length.
                wlanConnSt.SSID = System.Text.Encoding.ASCII.GetString(info.SSID,0,32);
                getsubstring(ref wlanConnSt.SSID);
                wlanConnSt.SSIDLength = info.SSIDLength;
                // BSSID refers to the array from the native struct.
                wlanConnSt.BSSID = info.BSSID;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.39. Function: ResetWlanPreferredList
        // Clear "all" preferred list set in memory.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int ResetWlanPreferredList()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // Clears the preferred list entries added with AddWlanSsidToPreferredList.
            rtVal = global::SystemAPI.Function.ResetWlanPreferredList();

            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }

        }
        // III.40. Function: ReconnectWlanPreferredList
        // Force to reconnect current SSID list.
        // Parameters:
        //      None.
        // Returns:
        //      1 - successful
        //      0 - failed, call Member.GetErrorCode() to determine what happened.
        public static int ReconnectWlanPreferredList()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Reconnects using the current preferred list.
            rtVal = global::SystemAPI.Function.ReconnectWlanPreferredList();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.41. Function: GetWiFiMac
        // Get device's WiFi MAC address.
        // Parameters:
        //      wifiMac [OUT] - Device's WiFi MAC Address.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWiFiMac(ref ulong wifiMac)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The address comes back packed in a ulong, exactly as the native call wrote it.
            rtVal = global::SystemAPI.Function.GetWiFiMac(ref wifiMac);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.42. Function: GetWiFiBSSIDList
        // Get BSSID list.
        // Parameters:
        //      buffer [OUT] - buffer that receives the list.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetWiFiBSSIDList(byte[] buffer)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The caller owns and sizes the buffer. It is passed as given, with no length
            // argument.
            rtVal = global::SystemAPI.Function.GetWiFiBSSIDList(buffer);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.43. Function: ScanWiFiBSSID
        // Start a search process on active SSID and BSSID.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int ScanWiFiBSSID()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Starts a scan. The results are read through GetWiFiBSSIDList.
            rtVal = global::SystemAPI.Function.ScanWiFiBSSID();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.44. Function: StartBluetooth
        // Start Bluetooth radio.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartBluetooth()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Starts the Bluetooth radio.
            rtVal = global::SystemAPI.Function.StartBluetooth();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.45. Function: StopBluetooth
        // Stop Bluetooth radio.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StopBluetooth()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            rtVal = global::SystemAPI.Function.StopBluetooth();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.46. Function: StartFindingDevice
        // Start searching Bluetooth device.
        // Parameters:
        //      None.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartFindingDevice()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Begins device discovery. Call FindNextBTDevice repeatedly to get each device handle.
            rtVal = global::SystemAPI.Function.StartFindingDevice();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.47. Function: FindNextBTDevice
        // Searching next Bluetooth device.
        // Parameters:
        //    deviceInfo [OUT] - Bluetooth device handle.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int FindNextBTDevice(ref int deviceInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Returns a handle for later calls such as FindService, GetDeviceName and
            // StartPairing.
            rtVal = global::SystemAPI.Function.FindNextBTDevice(ref deviceInfo);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.48. Function: FindService
        // Find specific Bluetooth service under the Bluetooth device.
        // Parameters:
        //    targetService [IN] - Specific Bluetooth service SYSAPI_BT_SERVICE_TYPE.
        //    deviceInfo [IN] - Bluetooth device information structure that is acquired by search Bluetooth device.
        //    serviceInfo [OUT] - Bluetooth service handle.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int FindService(int targetService, int deviceInfo, ref int serviceInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // targetService takes one of the BT_*_SERVICE values.
            rtVal = global::SystemAPI.Function.FindService(targetService, deviceInfo, ref serviceInfo);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.49. Function: GetBTConnStatus
        // Retrieve specific Bluetooth device connection status.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    status [OUT] - Bluetooth device status: tri-state:
        //                  0x00 - Not pairing yet.
        //                  0x01 - Pairing, but not connect yet.
        //                  0x02 - Pairing and finish physical connect.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetBTConnStatus(int serviceInfo, ref int status)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // status is written through ref: 0, 1 or 2 as listed above.
            rtVal = global::SystemAPI.Function.GetBTConnStatus(serviceInfo, ref status);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.50. Function: SetBTConnStatus
        // Set Bluetooth device connection status
        // Parameters:
        //    serviceType [IN] - Bluetooth service.
        //    onOff [IN] - Bluetooth device status. (0: turn off, 1: turn on.)
        //    deviceInfo [IN] - Bluetooth device handle. (Should input this only when reset FTP server)
        //    serviceInfo [IN] - Bluetooth service handle. (Should input this only when reset FTP server)
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetBTConnStatus(int serviceType, int onOff, int deviceInfo, int serviceInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Both handles are passed through as given. The native side decides whether they are
            // used.
            rtVal = global::SystemAPI.Function.SetBTConnStatus(serviceType, onOff, deviceInfo, serviceInfo);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.51. Function: StartBrowse
        // Search the target file path in PPC's storage.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    targetPath [IN] - A path of PPC's storage.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartBrowse(int serviceInfo, string targetPath)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The path is encoded as ASCII, so non-ASCII characters become '?'. No terminating
            // zero byte is appended.
            rtVal = global::SystemAPI.Function.StartBrowse(serviceInfo, System.Text.Encoding.ASCII.GetBytes(targetPath));
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.52. Function: GetNextFile
        // Serach next file in target path.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    fileInfo [OUT] - Ftp file information.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetNextFile(int serviceInfo, ref Ftp_File_Info fileInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // fileInfo is written only when the native call returns 0. Otherwise it keeps its
            // previous contents.
            DataType.DataStruct.FTP_FILE_INFO info = new DataType.DataStruct.FTP_FILE_INFO();
            // Each successful call returns the next entry of the browse started with StartBrowse.
            rtVal = global::SystemAPI.Function.GetNextFile(serviceInfo, ref info);
            if (rtVal == 0x00)
            {
                fileInfo.fileType = info.fileType;
                fileInfo.filePath = info.filePath;
                fileInfo.fileName = info.fileName;
                fileInfo.fileSize = info.fileSize;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.53. Function: PutFile
        // Put file to remote device by OBEX server-BlueTooth.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    filePath [IN] - Command and file path being put.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int PutFile(int serviceInfo, string filePath)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The path is sent as ASCII bytes. The third argument is always IntPtr.Zero here.
            rtVal = global::SystemAPI.Function.PutFile(serviceInfo, System.Text.Encoding.ASCII.GetBytes(filePath), System.IntPtr.Zero);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.54. Function: GetFile
        // Get file from remote device by OBEX server-BlueTooth.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    fileInfo [IN] - Data structure for getting 'file type' and 'file path'.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetFile(int serviceInfo, ref Ftp_File_Info fileInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // All four fields are copied in for the native call. Results written into the native
            // struct are not copied back to fileInfo.
            DataType.DataStruct.FTP_FILE_INFO info = new DataType.DataStruct.FTP_FILE_INFO();
            info.fileType = fileInfo.fileType;
            info.filePath = fileInfo.filePath;
            info.fileName = fileInfo.fileName;
            info.fileSize = fileInfo.fileSize;
            // The third argument is always IntPtr.Zero here.
            rtVal = global::SystemAPI.Function.GetFile(serviceInfo, ref info, System.IntPtr.Zero);
            if (rtVal == 0x00)
            {
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.55. Function: GetDeviceName
        // Retrieve Bluetooth device name.
        // Parameters:
        //    deviceInfo [IN] - Bluetooth device handle.
        //    deviceName [OUT] - Bluetooth device name.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetDeviceName(int deviceInfo, ref string deviceName)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // 100-byte receive buffer for the name. The name is decoded as ASCII and cut at the
            // first NUL, so a name that fills all 100 bytes with no NUL keeps all of them.
            byte[] nameBuf = new byte[100];
            rtVal = global::SystemAPI.Function.GetDeviceName(deviceInfo, nameBuf, nameBuf.Length);
            if (rtVal == 0x00)
            {
                deviceName = System.Text.Encoding.ASCII.GetString(nameBuf, 0, nameBuf.Length);
                getsubstring(ref deviceName);
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.56. Function: GetServiceType
        // Retrieve Bluetooth service type.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    serviceType [OUT] - Bluetooth device's service type.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetServiceType(int serviceInfo, ref int serviceType)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // serviceType is written through ref; it corresponds to the BT_*_SERVICE values.
            rtVal = global::SystemAPI.Function.GetServiceType(serviceInfo, ref serviceType);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.57. Function: GetDeviceAddress
        // Returns the address of Bluetooth device.
        // Parameters:
        //    deviceInfo [IN] - Bluetooth device handle.
        //    btAddr [OUT] - Bluetooth address.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetDeviceAddress(int deviceInfo, ref ulong btAddr)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The address is returned as the native call packed it into the ulong, not formatted.
            rtVal = global::SystemAPI.Function.GetDeviceAddress(deviceInfo, ref btAddr);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.58. Function: StartPairing
        // Pairing with target Bluetooth device.
        // Parameters:
        //    deviceInfo [IN] - Bluetooth device handle.
        //    pinCode [IN] - Pin code for target Bluetooth device pairing.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartPairing(int deviceInfo, string pinCode)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The pin is sent as ASCII bytes, with the char count as its length. For ASCII text
            // that equals the byte count. A null pin throws before the native call.
            rtVal = global::SystemAPI.Function.StartPairing(deviceInfo, System.Text.Encoding.ASCII.GetBytes(pinCode), pinCode.Length);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.59. Function: StartUnpairing
        // Stop pairing with target Bluetooth device.
        // Parameters:
        //    deviceInfo [IN] - Bluetooth device handle.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartUnpairing(int deviceInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The handle is passed as given.
            rtVal = global::SystemAPI.Function.StartUnpairing(deviceInfo);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.60. Function: GetSppComPort
        // Get SPP service com port.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    comPort [OUT] - Communication port of SPP service.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetSppComPort(int serviceInfo, ref int comPort)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // comPort is written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetSppComPort(serviceInfo, ref comPort);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.61. Function: SetSppComPort
        // Set SPP service com port.
        // Parameters:
        //    serviceInfo [IN] - Bluetooth service handle.
        //    comPort [IN] - Communication port of SPP service.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetSppComPort(int serviceInfo, int comPort)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Both values are passed as given.
            rtVal = global::SystemAPI.Function.SetSppComPort(serviceInfo, comPort);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.62. Function: ConnectByMacAddr
        // Connect to the target Bluetooth device and target Bluetooth service by Bluetooth MAC address.
        // Parameters:
        //    deviceMacAddr [IN] - Bluetooth MAC address.
        //    targetService [IN] - Specific Bluetooth service.
        //    pinCode [IN] - Pin code for target Bluetooth device pairing.
        //    sppComPort [IN] - Communication port of SPP service.
        //    deviceInfo [OUT] - Bluetooth device handle.
        //    serviceInfo [OUT] - Bluetooth service handle.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int ConnectByMacAddr(ulong deviceMacAddr, int targetService, string pinCode, int sppComPort, ref int deviceInfo, ref int serviceInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The pin goes as ASCII bytes with no separate length argument. Non-ASCII characters
            // become '?' under ASCII encoding. deviceInfo and serviceInfo are written through by
            // ref by the native call.
            rtVal = global::SystemAPI.Function.ConnectByMacAddr(deviceMacAddr, targetService, System.Text.Encoding.ASCII.GetBytes(pinCode), sppComPort, ref deviceInfo, ref serviceInfo);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.87. Function: SetLEDLight
        // Set the LED Light(Green/Red/Blue).
        // Parameters:
        //      color [IN] - The color of the LED. Shall be one of the following SYSAPI_LED_COLOR value.
        //      onOff [IN] - Controls the LED light is on or off.
        //                   0x00 - off
        //                   0x01 - on
        // Return:
        //      1 - Successful
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetLEDLight(int color, int onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Both values are passed as given.
            rtVal = global::SystemAPI.Function.SetLEDLight(color, onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.88. Function: EnableCamera
        // Turn on/off video graph.
        // Parameters:
        //      wnd [IN] - Window handle.
        //      onOff [IN] - 0x0000 - Turn off the video graph.
        //                   0x0001 - Turn on the video graph.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int EnableCamera(IntPtr wnd, int onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The window handle is passed as given.
            rtVal = global::SystemAPI.Function.EnableCamera(wnd, onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.89. Function: EnablePreviewWindow
        // Turn on/off video graph video window.
        // Parameters:
        //      onOff [IN] - Show or hide the preview window.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int EnablePreviewWindow(int onOff)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // onOff is passed as given.
            rtVal = global::SystemAPI.Function.EnablePreviewWindow(onOff);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.90. Function: SetPreviewLocation
        // Set the video window location.
        // Parameters:
        //      posX [IN] - Left position of frame, in screen coordinates.
        //      posY [IN] - Top position of frame, in screen coordinates.
        // Returns:
        //      None.
        public static void SetPreviewLocation(Int32 posX, Int32 posY)
        {
            // The native result is not checked here, and errCode is not touched. GetErrorCode
            // therefore still reports whatever the previous call left.
            global::SystemAPI.Function.SetPreviewLocation(posX, posY);
        }
        // III.91. Function: GetPreviewLocation
        // Retrieve the video window location.
        // Parameters:
        //      posX [OUT] - X coordinate of the upper left corner of preview window.
        //      posY [OUT] - Y coordinate of the upper left corner of preview window.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetPreviewLocation(ref Int32 posX, ref Int32 posY)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Both coordinates are written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetPreviewLocation(ref posX, ref posY);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.92. Function: StartStillCapture
        // Start capturing still image and save it to a specified location.
        // Parameters:
        //      playSound [IN] - if play a sound when capturing still image.
        //              0x02 - Play sound
        //              0x00 - Doesn't play sound.
        // Returns:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartStillCapture(int playSound)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The value is passed as given.
            rtVal = global::SystemAPI.Function.StartStillCapture(playSound);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.93. Function: SetStillCaptureState
        // Set still image capturing parameters.
        // Parameters:
        //      autoExposure [IN] - Enable auto exposure.
        //              0x01 - Enable
        //              0x00 - Disable
        //              0x02 - Not supported
        //      autoWhiteBalance [IN] - Enable auto white balance.
        //              0x01 - Enable
        //              0x00 - Disable
        //              0x02 - Not supported
        //      imageFormat [IN] - Image format that controls how to save an image.
        //              0x00 - JPEG file
        //              0x01 - BMP file (Not support since 1.0.6 version)
        //      lpPathName [IN] - file storage directory
        //      PathSize [IN] - pathname size.
        //      fileName [IN] - file name.
        //      FileSize [IN] - file name size.
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetStillCaptureState(ref PicState picInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // The native struct is built from a copy of every field. picInfo is passed by ref but
            // is never written here.
            DataType.DataStruct.PICSTATE picStruct = new DataType.DataStruct.PICSTATE();
            picStruct.AutoExposure = picInfo.AutoExposure;
            picStruct.AutoWhiteBalance = picInfo.AutoWhiteBalance;
            picStruct.ImageFormat = picInfo.ImageFormat;
            // The path and file name strings are passed along with the caller's own size values.
            // The sizes are not checked against the strings here.
            picStruct.lpPathName = picInfo.lpPathName;
            picStruct.PathSize = picInfo.PathSize;
            picStruct.lpFileName = picInfo.lpFileName;
            picStruct.FileSize = picInfo.FileSize;

            rtVal = global::SystemAPI.Function.SetStillCaptureState(ref picStruct);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }

        }
        // III.94. Function: GetStillCaptureState
        // Retrieve current setting of still image capturing.
        //      autoExposure [OUT] - Enable auto exposure.
        //              0x01 - Enable
        //              0x00 - Disable
        //              0x02 - Not supported
        //      autoWhiteBalance [OUT] - Enable auto white balance.
        //              0x01 - Enable
        //              0x00 - Disable
        //              0x02 - Not supported
        //      imageFormat [OUT] - Image format that controls how to save an image.
        //              0x00 - JPEG file
        //              0x01 - BMP file (Not support since 1.0.6 version)
        //      lpPathName [OUT] - file storage directory
        //      PathSize [OUT] - pathname size.
        //      fileName [OUT] - file name.
        //      FileSize [OUT] - file name size.
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetStillCaptureState(ref PicState picInfo)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;
            // picInfo is filled only when the native call returns 0.
            DataType.DataStruct.PICSTATE picStruct = new DataType.DataStruct.PICSTATE();

            rtVal = global::SystemAPI.Function.GetStillCaptureState(ref picStruct);
            if (rtVal == 0x00)
            {
                picInfo.AutoExposure = picStruct.AutoExposure;
                picInfo.AutoWhiteBalance = picStruct.AutoWhiteBalance;
                picInfo.ImageFormat = picStruct.ImageFormat;
                picInfo.lpPathName = picStruct.lpPathName;
                picInfo.PathSize = picStruct.PathSize;
                picInfo.lpFileName = picStruct.lpFileName;
                picInfo.FileSize = picStruct.FileSize;
                return 1;
            }
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.95. Function: SetFeature
        // Set camera's feature.
        // Parameters:
        //      level [IN] - Camera feature,1024x768(3MP),800x600(1.3MP)
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetFeature(int level)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The level is passed as given.
            rtVal = global::SystemAPI.Function.SetFeature(level);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.96. Function: GetFeature
        // Retrieve camera's feature.
        // Parameters:
        //      level [OUT] - Camera feature,1024x768(3MP),800x600(1.3MP)
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetFeature( ref int level)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // level is written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetFeature(ref level);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.97. Function: SetCameraResolution
        // Set the resolution of camera video stream.
        // Parameters:
        //      resValue [IN] - Camera resolution:320x240(0x00),352x288(0x01),640x480(0x02),800x600(0x03),1024x768(0x04)
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int SetCameraResolution(int resValue)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // The resolution value (0x00-0x04 in the comment above) is passed unchecked.
            rtVal = global::SystemAPI.Function.SetCameraResolution(resValue);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.98. Function: GetCameraResolution
        // Retrieve the resolution of camera video stream.
        // Parameters:
        //      resValue [OUT] - Camera resolution:320x240(0x00),352x288(0x01),640x480(0x02),800x600(0x03),1024x768(0x04)
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int GetCameraResolution(ref int resValue)
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // resValue is written by the native call through ref.
            rtVal = global::SystemAPI.Function.GetCameraResolution(ref resValue);
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.99. Function: TerminateGraph
        // Terminate graph and graph builder.
        // Parameters:
        //      none.
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int TerminateGraph()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Shuts down the graph started by StartGraph.
            rtVal = global::SystemAPI.Function.TerminateGraph();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.100. Function: StartGraph
        // Start graph.
        // Parameters:
        //      none.
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int StartGraph()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Starts the graph. Use TerminateGraph to shut it down.
            rtVal = global::SystemAPI.Function.StartGraph();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }
        // III.101. Function: HaltGraph
        // Stops streaming.
        // Parameters:
        //      none.
        // Return:
        //      1 - Successful.
        //      0 - Failed, call Member.GetErrorCode() to determine what happened.
        public static int HaltGraph()
        {
            int rtVal = 0x0000;
            errCode = 0x0000;

            // Stops streaming only. The graph stays built until TerminateGraph.
            rtVal = global::SystemAPI.Function.HaltGraph();
            if (rtVal == 0x00)
                return 1;
            else
            {
                errCode = rtVal;
                return 0;
            }
        }

    }
}
