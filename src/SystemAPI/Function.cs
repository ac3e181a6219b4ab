/*
 * Declares SystemMobile.dll's system info, backlight, touch screen, keypad, Wi-Fi, Bluetooth and
 * camera functions as static P/Invoke methods, with no managed logic around the native calls.
 * Every import except SetPreviewLocation hands back the native int unchanged, and nothing here
 * checks it. Structured data goes through the DataStruct types by ref, and text goes through char
 * or byte arrays. Bluetooth calls chain through Int32 values: FindNextBTDevice or ConnectByMacAddr
 * yields a devInfo, FindService turns a devInfo into a serviceInfo, and the status, browse, file
 * and port calls take that serviceInfo.
 */
using System;
using DataType ;
using System.Runtime.InteropServices;

namespace SystemAPI
{
    class Function
    {
        #region System
        /// <summary>
        /// Guid is a blittable 16-byte struct, so ref passes its address and the native code fills
        /// it in place.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetHALUUID(ref System.Guid lpGuid);

        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int GetSysInfo(ref DataStruct.SYSINFO psysinfo);

        /// <summary>
        /// The native code writes the name into pdevname as UTF-16 characters, and the [Out] char
        /// array brings it back to the caller. namesize is a byte, so the size passed cannot
        /// exceed 255.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Unicode)]
        public static extern int GetSysDevName([Out] char[] pdevname, byte namesize);

        /// <summary>
        /// Under CharSet.Auto this char array is marshaled as Unicode on Unicode platforms; no
        /// length goes with it.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int SetInitLoaderBind(char[] pKEYBIND);

        /// <summary>
        /// LPWStr fixes UTF-16 for this string whatever the CharSet says.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int SetSysDevName([MarshalAs(UnmanagedType.LPWStr)]string pdevname, byte namesize);

        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int SystemSoftReset();
        #endregion
        #region Backlight
        // Backlight Control
        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int GetBacklightCTL(ref DataStruct.BKLCTL bklCtl);

        /// <summary>
        /// Unlike GetBacklightCTL, this import sets no CharSet, but BKLCTL holds only uints, so
        /// both marshal it the same way.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int SetBacklightCTL(ref DataStruct.BKLCTL bklCtl);

        /// <summary>
        /// The level comes back through the ref byte; byFromAC is a plain byte rather than a bool,
        /// so exactly the byte given is sent.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetBacklightLV(byte byFromAC, ref byte byLevel);

        [DllImport("SystemMobile.dll")]
        public static extern int SetBacklightLV(byte byFromAC, byte byLevel);

        [DllImport("SystemMobile.dll")]
        public static extern int SetBacklightDefault();

        [DllImport("SystemMobile.dll")]
        public static extern int SetBacklightMax();

        [DllImport("SystemMobile.dll")]
        public static extern int SetBacklightMin();

        // End of Backlight Control
        #endregion
        #region Touch-screen
        // The screen lock when must. Calling at the time of the drawing
        [DllImport("SystemMobile.dll")]
        public static extern int SetTchLock(byte onOff);

        // The result to whether or touch sreen was locked
        [DllImport("SystemMobile.dll")]
        public static extern int GetTchLock(ref byte onOff);
        #endregion

        #region KeyPad
        // KeyPad Control
        [DllImport("SystemMobile.dll")]
        public static extern int SetKeypadSensitivity(uint value);

        [DllImport("SystemMobile.dll")]
        public static extern int GetKeypadSensitivity(ref uint value);

        /// <summary>
        /// Lock, mode and state are each read and written per key, with the current value returned
        /// through a ref uint.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetKeypadLock(uint key, ref uint onOff);

        [DllImport("SystemMobile.dll")]
        public static extern int SetKeypadLock(uint key, uint onOff);

        [DllImport("SystemMobile.dll")]
        public static extern int GetKeypadMode(uint key, ref uint mode);

        [DllImport("SystemMobile.dll")]
        public static extern int SetKeypadMode(uint key, uint mode);

        [DllImport("SystemMobile.dll")]
        public static extern int GetKeypadState(uint key, ref uint state);

        [DllImport("SystemMobile.dll")]
        public static extern int SetKeypadState(uint key, uint state);

        [DllImport("SystemMobile.dll")]
        public static extern int GetKeylightOnOff(ref byte OnOff);
        
        [DllImport("SystemMobile.dll")]
        public static extern int SetKeylightOnOff(byte OnOff);
        
        /// <summary>
        /// No CharSet is set here, so pProgram is marshaled under the default CharSet rather than
        /// the fixed Unicode of GetSysDevName, and no buffer size is passed.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int SetButtonAssignment(System.Int32 ButtonID, System.Int32 KeyCode, char[] pProgram);
        
        /// <summary>
        /// [Out] brings the text written into pProgram back to the managed array; the key code
        /// returns through the ref Int32.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetButtonAssignment(System.Int32 ButtonID, ref System.Int32 pKeyCode, [Out] char[] pProgram);
        
        [DllImport("SystemMobile.dll")]
        public static extern int GetHeadsetState(ref byte state);
        
        [DllImport("SystemMobile.dll")]
        public static extern int SetVibratorPower(byte onOff);
        
        [DllImport("SystemMobile.dll")]
        public static extern int GetVibratorPower(ref byte onOff);

        [DllImport("SystemMobile.dll")]
        public static extern int SetWiFiPower(byte onOff);
        
        [DllImport("SystemMobile.dll")]
        public static extern int GetWiFiPower(ref byte onOff);
        

        // WLAN Control
        [DllImport("SystemMobile.dll")]
        public static extern int GetWlanIpInfo(ref DataStruct.WLANADPTINFO pWlanAdptInfo);

        [DllImport("SystemMobile.dll")]
        public static extern int SetWlanIpInfo(ref DataStruct.WLANADPTINFO pWlanAdptInfo);

        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int AddWlanSsidToPreferredList(ref DataStruct.WLANCTL wlanCtl);

        /// <summary>
        /// Both lists come back as a RAW_DATA length and pointer rather than managed arrays, so the
        /// caller has to copy the bytes out.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetWlanPreferredList(ref DataStruct.RAW_DATA pPreferredList);

        [DllImport("SystemMobile.dll")]
        public static extern int GetWlanAvailableList(ref DataStruct.RAW_DATA pAvailableList);

        [DllImport("SystemMobile.dll")]
        public static extern int GetWlanConnectedStatus(ref DataStruct.WLANCONNECTEDST pWlanConnSt);

        [DllImport("SystemMobile.dll")]
        public static extern int ResetWlanPreferredList();

        [DllImport("SystemMobile.dll")]
        public static extern int ReconnectWlanPreferredList();

        /// <summary>
        /// A 48-bit MAC fits inside the 64-bit value, and the native code decides where its six
        /// bytes sit; CharSet has no effect on a UInt64.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWiFiMac(ref UInt64 WiFimac);

        /// <summary>
        /// The byte array is pinned during the call, so native writes land in it, but no size is
        /// passed, so the callee is not told its capacity.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int GetWiFiBSSIDList(byte[] buffer);

        [DllImport("SystemMobile.dll")]
        public static extern int ScanWiFiBSSID();

        #endregion

        #region BlueTooth
        // Bluetooth P.S.
        [DllImport("SystemMobile.dll")]
        public static extern int StartBluetooth();

        [DllImport("SystemMobile.dll")]
        public static extern int StopBluetooth();

        [DllImport("SystemMobile.dll")]
        public static extern int StartFindingDevice();

        /// <summary>
        /// The devInfo returned here is the value that FindService, GetDeviceName,
        /// GetDeviceAddress, StartPairing and SetBTConnStatus take.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int FindNextBTDevice(ref Int32 devInfo);

        /// <summary>
        /// The serviceInfo written here is the value that GetBTConnStatus, StartBrowse,
        /// GetNextFile, PutFile, GetFile, GetServiceType and the SPP port calls take.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int FindService(Int32 targetService, Int32 devInfo, ref Int32 serviceInfo);

        [DllImport("SystemMobile.dll")]
        public static extern int GetBTConnStatus(Int32 serviceInfo, ref Int32 status);

        [DllImport("SystemMobile.dll")]
        public static extern int SetBTConnStatus(Int32 serviceType, Int32 onOff, Int32 devInfo, Int32 serviceInfo);

        /// <summary>
        /// Paths go as raw bytes, so the caller chooses the encoding and any terminator.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int StartBrowse(Int32 serviceInfo, byte[] targetPath);

        /// <summary>
        /// GetNextFile and GetFile share FTP_FILE_INFO, so an entry filled while browsing has the
        /// type GetFile takes.
        /// </summary>
        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int GetNextFile(Int32 serviceInfo, ref DataStruct.FTP_FILE_INFO fileInfo);

        /// <summary>
        /// progressBar is a native handle passed through as is; the managed side does nothing with
        /// it.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int PutFile(Int32 serviceInfo, Byte[] filePath, IntPtr progressBar);

        [DllImport("SystemMobile.dll", CharSet = CharSet.Auto)]
        public static extern int GetFile(Int32 serviceInfo, ref DataStruct.FTP_FILE_INFO fileInfo, IntPtr progressBar);

        /// <summary>
        /// bufSize tells the native code how much of outBuf it may write; it is not derived from
        /// the array's length.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int GetDeviceName(Int32 devInfo, byte[] outBuf, int bufSize);

        [DllImport("SystemMobile.dll")]
        public static extern int GetServiceType(Int32 serviceInfo, ref Int32 servType);

        [DllImport("SystemMobile.dll")]
        public static extern int GetDeviceAddress(Int32 deviceInfo, ref UInt64 btAddr);

        /// <summary>
        /// StartPairing passes the PIN length explicitly, whereas ConnectByMacAddr below takes a
        /// PIN array with no length.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int StartPairing(Int32 deviceInfo, byte[] pinCode, Int32 pinCodeLen);

        [DllImport("SystemMobile.dll")]
        public static extern int StartUnpairing(Int32 deviceInfo);

        [DllImport("SystemMobile.dll")]
        public static extern int GetSppComPort(Int32 serviceInfo, ref Int32 comPort);

        [DllImport("SystemMobile.dll")]
        public static extern int SetSppComPort(Int32 serviceInfo, Int32 comPort);

        /// <summary>
        /// Produces the same devInfo and serviceInfo values as the find calls, starting from a MAC
        /// address given as a UInt64.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int ConnectByMacAddr(UInt64 deviceMacAddr, Int32 targetService, byte[] pinCode, Int32 sppComPort, ref Int32 deviceInfo, ref Int32 serviceInfo);
        #endregion
        #region Camera
        // Camera LED
        [DllImport("SystemMobile.dll")]
        public static extern int SetLEDLight(Int32 color, Int32 onOff);

        // Camera
        [DllImport("SystemMobile.dll")]
        public static extern int EnableCamera(IntPtr wnd, Int32 onOff);

        [DllImport("SystemMobile.dll")]
        public static extern int EnablePreviewWindow(Int32 onOff);

        /// <summary>
        /// This is the only import that returns void, so there is no result to check.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern void SetPreviewLocation(Int32 posX, Int32 posY);

        [DllImport("SystemMobile.dll")]
        public static extern int GetPreviewLocation(ref Int32 posX, ref Int32 posY);

        [DllImport("SystemMobile.dll")]
        public static extern int StartStillCapture(Int32 playSound);

        /// <summary>
        /// These imports set no CharSet; PICSTATE's own StructLayout CharSet governs its string
        /// fields.
        /// </summary>
        [DllImport("SystemMobile.dll")]
        public static extern int SetStillCaptureState(ref DataStruct.PICSTATE picInfo);

        [DllImport("SystemMobile.dll")]
        public static extern int GetStillCaptureState(ref DataStruct.PICSTATE picInfo);

        [DllImport("SystemMobile.dll")]
        public static extern int SetFeature(Int32 level);

        [DllImport("SystemMobile.dll")]
        public static extern int GetFeature(ref Int32 level);

        [DllImport("SystemMobile.dll")]
        public static extern int SetCameraResolution(Int32 resValue);

        [DllImport("SystemMobile.dll")]
        public static extern int GetCameraResolution(ref Int32 resValue);

        // Graph Union
        [DllImport("SystemMobile.dll")]
        public static extern int TerminateGraph();

        [DllImport("SystemMobile.dll")]
        public static extern int StartGraph();

        [DllImport("SystemMobile.dll")]
        public static extern int HaltGraph();
        #endregion
    }
}
