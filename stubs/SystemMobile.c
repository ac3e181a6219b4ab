/*
 * SystemMobile.c: a plain stand-in for the handheld's native library SystemMobile.dll.
 *
 * It is not the device. It exports the calls that SystemAPI.Function declares, with the same
 * names and arguments, keeps the device's state in memory, and reads the device and what is
 * around it (networks and Bluetooth devices in range, their storage) from the text file named by
 * the environment variable SYSTEMMOBILE_DEVICE (see stubs/device.txt), read at the first call.
 * The build compiles it with gcc into SystemMobile.dll.so beside each program that runs the
 * library. Return codes are those of DataType.DataStruct.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ALLNOERROR 0
#define ERROR_NOSPACE 2
#define ERROR_PARAMETER 4
#define ALLERROR (-1)

#define MAX_TEXT 256
#define MAX_PATH_LEN 1024
#define MAX_AP 16
#define MAX_BT 16

/* SYSINFO as the runtime marshals it on Linux: one byte a char, 320 bytes. */
typedef struct {
    char DevDesc[16];
    char DevCFG[16];
    char SerialNum[16];
    char SerialNumReadOnly[16];
    char SerialNumPCBA[16];
    char Manufactory[32];
    char ManuDate[16];
    char OsVer[32];
    char BootloaderVer[32];
    char MicroPVer[32];
    unsigned char BTAddress[32];
    unsigned char WiFiAddress[32];
    char IMEI[32];
} SYSINFO;

typedef struct {
    unsigned char bssid[6];
    int rssi;
    int channel;
    int privacy;
    char ssid[33];
} AccessPoint;

typedef struct {
    unsigned char addr[6];
    char pin[MAX_TEXT];          /* "" when the device takes any PIN */
    int services[9];             /* services[type] is 1 when the device offers BT_*_SERVICE type */
    char folder[MAX_PATH_LEN];   /* its storage, "" for none */
    char name[MAX_TEXT];
    int paired;
    int connected[9];
    int comPort[9];
} BtDevice;

static int loaded;
static uint16_t devName[MAX_TEXT];
static unsigned char uuid[16];
static SYSINFO sysInfo;
static unsigned char btMac[6];
static unsigned char wifiMac[6];
static int headset;
static char store[MAX_PATH_LEN];
static AccessPoint aps[MAX_AP];
static int apCount;
static BtDevice bts[MAX_BT];
static int btCount;
static char loaderBind[MAX_TEXT];

static void copyText(char *dst, size_t size, const char *src)
{
    size_t n = strnlen(src, size - 1);
    memcpy(dst, src, n);
    dst[n] = '\0';
}

/* Reads "xx:xx:xx:xx:xx:xx" into six octets in written order. */
static int parseMac(const char *text, unsigned char *mac)
{
    unsigned int b[6];
    if (sscanf(text, "%2x:%2x:%2x:%2x:%2x:%2x",
               &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) != 6)
        return 0;
    for (int i = 0; i < 6; i++)
        mac[i] = (unsigned char)b[i];
    return 1;
}

/* The GUID text's 32 hex digits, stored in the Guid's own byte layout. */
static void parseUuid(const char *text)
{
    unsigned char b[16];
    int n = 0;
    for (const char *p = text; *p && n < 32; p++) {
        unsigned int v;
        if (*p == '-')
            continue;
        if (sscanf(p, "%1x", &v) != 1)
            return;
        if (n % 2 == 0)
            b[n / 2] = (unsigned char)(v << 4);
        else
            b[n / 2] |= (unsigned char)v;
        n++;
    }
    if (n != 32)
        return;
    static const int order[16] = {3, 2, 1, 0, 5, 4, 7, 6, 8, 9, 10, 11, 12, 13, 14, 15};
    for (int i = 0; i < 16; i++)
        uuid[i] = b[order[i]];
}

static void setDevName(const char *text)
{
    int i = 0;
    for (; text[i] && i < MAX_TEXT - 1; i++)
        devName[i] = (unsigned char)text[i];
    devName[i] = 0;
}

/* A path of the device file, relative to the file's own folder unless it is absolute. */
static void resolvePath(char *dst, const char *dir, const char *path)
{
    if (path[0] == '/' || dir[0] == '\0')
        copyText(dst, MAX_PATH_LEN, path);
    else
        snprintf(dst, MAX_PATH_LEN, "%s/%s", dir, path);
}

/* Splits off the next field: skips blanks, ends the field at the next blank. */
static char *nextField(char **rest)
{
    char *p = *rest;
    while (*p == ' ' || *p == '\t')
        p++;
    if (*p == '\0')
        return NULL;
    char *start = p;
    while (*p && *p != ' ' && *p != '\t')
        p++;
    if (*p)
        *p++ = '\0';
    *rest = p;
    return start;
}

/* The rest of the line, the last field, without its leading blanks. */
static char *restField(char **rest)
{
    char *p = *rest;
    while (*p == ' ' || *p == '\t')
        p++;
    return *p ? p : NULL;
}

static void readLine(char *line, const char *dir)
{
    static const struct { const char *key; char *field; size_t size; } texts[] = {
        {"desc", sysInfo.DevDesc, 16}, {"cfg", sysInfo.DevCFG, 16},
        {"serial", sysInfo.SerialNum, 16}, {"serialro", sysInfo.SerialNumReadOnly, 16},
        {"serialpcba", sysInfo.SerialNumPCBA, 16}, {"maker", sysInfo.Manufactory, 32},
        {"date", sysInfo.ManuDate, 16}, {"os", sysInfo.OsVer, 32},
        {"boot", sysInfo.BootloaderVer, 32}, {"micro", sysInfo.MicroPVer, 32},
        {"imei", sysInfo.IMEI, 32},
    };
    char *rest = line;
    char *key = nextField(&rest);
    if (key == NULL || key[0] == '#')
        return;
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++) {
        if (strcmp(key, texts[i].key) == 0) {
            char *text = restField(&rest);
            copyText(texts[i].field, texts[i].size, text ? text : "");
            return;
        }
    }
    char *value;
    if (strcmp(key, "name") == 0 && (value = restField(&rest)))
        setDevName(value);
    else if (strcmp(key, "uuid") == 0 && (value = nextField(&rest)))
        parseUuid(value);
    else if (strcmp(key, "btmac") == 0 && (value = nextField(&rest)))
        parseMac(value, btMac);
    else if (strcmp(key, "wifimac") == 0 && (value = nextField(&rest)))
        parseMac(value, wifiMac);
    else if (strcmp(key, "headset") == 0 && (value = nextField(&rest)))
        headset = atoi(value);
    else if (strcmp(key, "store") == 0 && (value = restField(&rest)))
        resolvePath(store, dir, value);
    else if (strcmp(key, "ap") == 0 && apCount < MAX_AP) {
        AccessPoint *ap = &aps[apCount];
        char *bssid = nextField(&rest), *rssi = nextField(&rest), *channel = nextField(&rest);
        char *privacy = nextField(&rest), *ssid = restField(&rest);
        if (ssid == NULL || !parseMac(bssid, ap->bssid))
            return;
        ap->rssi = atoi(rssi);
        ap->channel = atoi(channel);
        ap->privacy = atoi(privacy);
        copyText(ap->ssid, sizeof ap->ssid, ssid);
        apCount++;
    } else if (strcmp(key, "bt") == 0 && btCount < MAX_BT) {
        BtDevice *bt = &bts[btCount];
        char *addr = nextField(&rest), *pin = nextField(&rest), *services = nextField(&rest);
        char *folder = nextField(&rest), *name = restField(&rest);
        memset(bt, 0, sizeof *bt);
        if (name == NULL || !parseMac(addr, bt->addr))
            return;
        copyText(bt->pin, sizeof bt->pin, strcmp(pin, "-") == 0 ? "" : pin);
        for (char *s = strtok(services, ","); s; s = strtok(NULL, ",")) {
            int type = atoi(s);
            if (type > 0 && type <= 8)
                bt->services[type] = 1;
        }
        if (strcmp(folder, "-") != 0)
            resolvePath(bt->folder, dir, folder);
        copyText(bt->name, sizeof bt->name, name);
        btCount++;
    }
}

/* Reads the device file once, at the first call. Without a file the device is blank. */
static void load(void)
{
    if (loaded)
        return;
    loaded = 1;
    const char *file = getenv("SYSTEMMOBILE_DEVICE");
    FILE *f = file ? fopen(file, "r") : NULL;
    if (f == NULL)
        return;
    char dir[MAX_PATH_LEN];
    copyText(dir, sizeof dir, file);
    char *slash = strrchr(dir, '/');
    if (slash)
        *slash = '\0';
    else
        dir[0] = '\0';
    char line[2048];
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = '\0';
        readLine(line, dir);
    }
    fclose(f);
}

/* ---- System ---- */

int GetHALUUID(unsigned char *lpGuid)
{
    load();
    if (lpGuid == NULL)
        return ERROR_PARAMETER;
    memcpy(lpGuid, uuid, 16);
    return ALLNOERROR;
}

int GetSysInfo(SYSINFO *psysinfo)
{
    load();
    if (psysinfo == NULL)
        return ERROR_PARAMETER;
    *psysinfo = sysInfo;
    /* The Bluetooth address is stored last octet first, the Wi-Fi address in written order. */
    for (int i = 0; i < 6; i++) {
        psysinfo->BTAddress[i] = btMac[5 - i];
        psysinfo->WiFiAddress[i] = wifiMac[i];
    }
    return ALLNOERROR;
}

int GetSysDevName(uint16_t *pdevname, unsigned char namesize)
{
    load();
    if (pdevname == NULL || namesize == 0)
        return ERROR_PARAMETER;
    int i = 0;
    for (; devName[i] && i < namesize - 1; i++)
        pdevname[i] = devName[i];
    pdevname[i] = 0;
    return ALLNOERROR;
}

/* namesize is the name's size in bytes, two a char. */
int SetSysDevName(const uint16_t *pdevname, unsigned char namesize)
{
    load();
    if (pdevname == NULL || namesize == 0 || pdevname[0] == 0)
        return ERROR_PARAMETER;
    int i = 0;
    for (; i < namesize / 2 && pdevname[i] && i < MAX_TEXT - 1; i++)
        devName[i] = pdevname[i];
    devName[i] = 0;
    return ALLNOERROR;
}

int SetInitLoaderBind(const char *pKEYBIND)
{
    load();
    if (pKEYBIND == NULL || pKEYBIND[0] == '\0')
        return ERROR_PARAMETER;
    copyText(loaderBind, sizeof loaderBind, pKEYBIND);
    return ALLNOERROR;
}

/* ---- Backlight: levels 1 (min) to 10 (max), 5 the default ---- */

typedef struct {
    uint32_t batttimeout, lightlevel, actimeout, aclightlevel;
    uint32_t backlightontap, acbacklightontap, usebattery, useext;
} BKLCTL;

static BKLCTL backlight = {0, 5, 0, 5, 0, 0, 0, 0};

static int validLevel(uint32_t level)
{
    return level >= 1 && level <= 10;
}

int GetBacklightCTL(BKLCTL *bklCtl)
{
    if (bklCtl == NULL)
        return ERROR_PARAMETER;
    *bklCtl = backlight;
    return ALLNOERROR;
}

int SetBacklightCTL(const BKLCTL *bklCtl)
{
    if (bklCtl == NULL || !validLevel(bklCtl->lightlevel) || !validLevel(bklCtl->aclightlevel))
        return ERROR_PARAMETER;
    backlight = *bklCtl;
    return ALLNOERROR;
}

int GetBacklightLV(unsigned char byFromAC, unsigned char *byLevel)
{
    if (byLevel == NULL || byFromAC > 1)
        return ERROR_PARAMETER;
    *byLevel = (unsigned char)(byFromAC ? backlight.aclightlevel : backlight.lightlevel);
    return ALLNOERROR;
}

int SetBacklightLV(unsigned char byFromAC, unsigned char byLevel)
{
    if (byFromAC > 1 || !validLevel(byLevel))
        return ERROR_PARAMETER;
    if (byFromAC)
        backlight.aclightlevel = byLevel;
    else
        backlight.lightlevel = byLevel;
    return ALLNOERROR;
}

static int setBothLevels(uint32_t level)
{
    backlight.lightlevel = level;
    backlight.aclightlevel = level;
    return ALLNOERROR;
}

int SetBacklightDefault(void) { return setBothLevels(5); }
int SetBacklightMax(void) { return setBothLevels(10); }
int SetBacklightMin(void) { return setBothLevels(1); }

/* ---- Touch lock, keylight, vibrator, headset, LED: flags of 0 or 1 ---- */

static unsigned char touchLock, keylight, vibrator;
static int ledOn[3];

static int setFlag(unsigned char *flag, unsigned char onOff)
{
    if (onOff > 1)
        return ERROR_PARAMETER;
    *flag = onOff;
    return ALLNOERROR;
}

static int getFlag(unsigned char flag, unsigned char *onOff)
{
    if (onOff == NULL)
        return ERROR_PARAMETER;
    *onOff = flag;
    return ALLNOERROR;
}

int SetTchLock(unsigned char onOff) { return setFlag(&touchLock, onOff); }
int GetTchLock(unsigned char *onOff) { return getFlag(touchLock, onOff); }
int SetKeylightOnOff(unsigned char onOff) { return setFlag(&keylight, onOff); }
int GetKeylightOnOff(unsigned char *onOff) { return getFlag(keylight, onOff); }
int SetVibratorPower(unsigned char onOff) { return setFlag(&vibrator, onOff); }
int GetVibratorPower(unsigned char *onOff) { return getFlag(vibrator, onOff); }

int GetHeadsetState(unsigned char *state)
{
    load();
    return getFlag((unsigned char)headset, state);
}

/* color: 0 green, 1 red, 2 blue. */
int SetLEDLight(int color, int onOff)
{
    if (color < 0 || color > 2 || onOff < 0 || onOff > 1)
        return ERROR_PARAMETER;
    ledOn[color] = onOff;
    return ALLNOERROR;
}

/* ---- Keypad: sensitivity 0-7; lock, mode and key code kept per KEY_* key ---- */

static const uint32_t keyBits[8] = {0x01, 0x02, 0x04, 0x20, 0x40, 0x80, 0x100, 0x200};
static uint32_t sensitivity;
static uint32_t keyLock[8], keyMode[8], keyState[8];

int SetKeypadSensitivity(uint32_t value)
{
    if (value > 7)
        return ERROR_PARAMETER;
    sensitivity = value;
    return ALLNOERROR;
}

int GetKeypadSensitivity(uint32_t *value)
{
    if (value == NULL)
        return ERROR_PARAMETER;
    *value = sensitivity;
    return ALLNOERROR;
}

/* A Set writes every key in the mask. */
static int setPerKey(uint32_t *table, uint32_t key, uint32_t value)
{
    int found = 0;
    for (int i = 0; i < 8; i++) {
        if (key & keyBits[i]) {
            table[i] = value;
            found = 1;
        }
    }
    return found ? ALLNOERROR : ERROR_PARAMETER;
}

/* A Get reads the lowest key in the mask. */
static int getPerKey(const uint32_t *table, uint32_t key, uint32_t *value)
{
    if (value == NULL)
        return ERROR_PARAMETER;
    for (int i = 0; i < 8; i++) {
        if (key & keyBits[i]) {
            *value = table[i];
            return ALLNOERROR;
        }
    }
    return ERROR_PARAMETER;
}

int SetKeypadLock(uint32_t key, uint32_t onOff) { return setPerKey(keyLock, key, onOff); }
int GetKeypadLock(uint32_t key, uint32_t *onOff) { return getPerKey(keyLock, key, onOff); }
int SetKeypadMode(uint32_t key, uint32_t mode) { return setPerKey(keyMode, key, mode); }
int GetKeypadMode(uint32_t key, uint32_t *mode) { return getPerKey(keyMode, key, mode); }
int SetKeypadState(uint32_t key, uint32_t state) { return setPerKey(keyState, key, state); }
int GetKeypadState(uint32_t key, uint32_t *state) { return getPerKey(keyState, key, state); }

/* ---- Buttons: IDs 0-15, each a key code and a program of at most 255 chars ---- */

static int buttonKey[16];
static char buttonProgram[16][MAX_TEXT];

int SetButtonAssignment(int ButtonID, int KeyCode, const char *pProgram)
{
    if (ButtonID < 0 || ButtonID > 15 || pProgram == NULL || strnlen(pProgram, MAX_TEXT) == MAX_TEXT)
        return ERROR_PARAMETER;
    buttonKey[ButtonID] = KeyCode;
    strcpy(buttonProgram[ButtonID], pProgram);
    return ALLNOERROR;
}

/* pProgram is the caller's 256-char buffer. */
int GetButtonAssignment(int ButtonID, int *pKeyCode, char *pProgram)
{
    if (ButtonID < 0 || ButtonID > 15 || pKeyCode == NULL || pProgram == NULL)
        return ERROR_PARAMETER;
    *pKeyCode = buttonKey[ButtonID];
    strcpy(pProgram, buttonProgram[ButtonID]);
    return ALLNOERROR;
}

/* ---- Wi-Fi: the radio starts off ---- */

typedef struct {
    uint32_t fUseDHCP, IPAddr, SubnetMask, Gateway, DNSAddr, DNSAltAddr, WINSAddr, WINSAltAddr;
} WLANADPTINFO;

typedef struct {
    unsigned char SSID[32];
    uint32_t authentication, encryption, adhoc, eap;
    char key[80];
} WLANCTL;

typedef struct {
    unsigned char SSID[32];
    uint32_t SSIDLength;
    unsigned char BSSID[6];
} WLANCONNECTEDST;

typedef struct {
    uint32_t dwDataLen;
    unsigned char *pData;
} RAW_DATA;

/* One network of NDIS_802_11_BSSID_LIST, 104 bytes. */
typedef struct {
    uint32_t Length;
    unsigned char MacAddress[6];
    unsigned char Reserved[2];
    uint32_t SsidLength;
    unsigned char Ssid[32];
    uint32_t Privacy;
    int32_t Rssi;
    uint32_t NetworkTypeInUse;
    uint32_t ConfigLength, BeaconPeriod, ATIMWindow, DSConfig, FHConfig[4];
    uint32_t InfrastructureMode;
    unsigned char SupportedRates[8];
} NDIS_WLAN_BSSID;

/* One record of GetWiFiBSSIDList, 76 bytes. */
typedef struct {
    unsigned char macAddress[6];
    unsigned char ssid[32];
    int32_t privacy, rssi, networkTypeInUse, configFreq, infrastructureMode;
    unsigned char supportedRates[16];
} BSSIDINFO;

#define MAX_PREFERRED 32

static unsigned char wifiPower;
static WLANADPTINFO wlanIp;
static WLANCTL preferred[MAX_PREFERRED];
static int preferredCount;
static int connectedAp = -1;          /* index in aps, -1 when not connected */
static AccessPoint scanned[MAX_AP];
static int scannedCount = -1;         /* -1 before any scan */
static const unsigned char rates[8] = {0x82, 0x84, 0x8b, 0x96, 0x0c, 0x12, 0x18, 0x24};

int SetWiFiPower(unsigned char onOff)
{
    load();
    if (onOff > 1)
        return ERROR_PARAMETER;
    wifiPower = onOff;
    if (!onOff) {
        connectedAp = -1;
        scannedCount = -1;
    }
    return ALLNOERROR;
}

int GetWiFiPower(unsigned char *onOff) { return getFlag(wifiPower, onOff); }

int GetWlanIpInfo(WLANADPTINFO *pWlanAdptInfo)
{
    if (pWlanAdptInfo == NULL)
        return ERROR_PARAMETER;
    *pWlanAdptInfo = wlanIp;
    return ALLNOERROR;
}

int SetWlanIpInfo(const WLANADPTINFO *pWlanAdptInfo)
{
    if (pWlanAdptInfo == NULL)
        return ERROR_PARAMETER;
    wlanIp = *pWlanAdptInfo;
    return ALLNOERROR;
}

/* The preferred entry with this SSID (at most 32 bytes), or -1. */
static int preferredIndex(const char *ssid)
{
    size_t len = strnlen(ssid, 32);
    for (int i = 0; i < preferredCount; i++)
        if (strnlen((const char *)preferred[i].SSID, 32) == len && memcmp(preferred[i].SSID, ssid, len) == 0)
            return i;
    return -1;
}

int AddWlanSsidToPreferredList(const WLANCTL *wlanCtl)
{
    if (wlanCtl == NULL || wlanCtl->SSID[0] == 0)
        return ERROR_PARAMETER;
    int i = preferredIndex((const char *)wlanCtl->SSID);
    if (i < 0)
        i = preferredCount;
    if (i == MAX_PREFERRED)
        return ERROR_NOSPACE;
    preferred[i] = *wlanCtl;
    if (i == preferredCount)
        preferredCount++;
    return ALLNOERROR;
}

/* A ULONG count, then per entry {ULONG SsidLength; UCHAR Ssid[32]}. */
int GetWlanPreferredList(RAW_DATA *pPreferredList)
{
    if (pPreferredList == NULL)
        return ERROR_PARAMETER;
    uint32_t need = 4 + 36 * (uint32_t)preferredCount;
    if (pPreferredList->pData == NULL || pPreferredList->dwDataLen < need) {
        pPreferredList->dwDataLen = need;
        return ERROR_NOSPACE;
    }
    unsigned char *p = pPreferredList->pData;
    uint32_t count = (uint32_t)preferredCount;
    memcpy(p, &count, 4);
    for (int i = 0; i < preferredCount; i++) {
        uint32_t len = (uint32_t)strnlen((const char *)preferred[i].SSID, 32);
        memcpy(p + 4 + 36 * i, &len, 4);
        memcpy(p + 8 + 36 * i, preferred[i].SSID, 32);
    }
    pPreferredList->dwDataLen = need;
    return ALLNOERROR;
}

int ResetWlanPreferredList(void)
{
    preferredCount = 0;
    return ALLNOERROR;
}

/* Joins the strongest network in range whose SSID is on the preferred list. */
int ReconnectWlanPreferredList(void)
{
    load();
    if (!wifiPower)
        return ALLERROR;
    connectedAp = -1;
    for (int i = 0; i < apCount; i++)
        if (preferredIndex(aps[i].ssid) >= 0 && (connectedAp < 0 || aps[i].rssi > aps[connectedAp].rssi))
            connectedAp = i;
    return connectedAp < 0 ? ALLERROR : ALLNOERROR;
}

int GetWlanConnectedStatus(WLANCONNECTEDST *pWlanConnSt)
{
    if (pWlanConnSt == NULL)
        return ERROR_PARAMETER;
    if (!wifiPower || connectedAp < 0)
        return ALLERROR;
    memset(pWlanConnSt, 0, sizeof *pWlanConnSt);
    pWlanConnSt->SSIDLength = (uint32_t)strlen(aps[connectedAp].ssid);
    memcpy(pWlanConnSt->SSID, aps[connectedAp].ssid, pWlanConnSt->SSIDLength);
    memcpy(pWlanConnSt->BSSID, aps[connectedAp].bssid, 6);
    return ALLNOERROR;
}

/* The channel's centre frequency in kHz. */
static uint32_t channelKHz(int channel)
{
    if (channel == 14)
        return 2484000;
    return (uint32_t)(channel < 14 ? 2407 + 5 * channel : 5000 + 5 * channel) * 1000;
}

int GetWlanAvailableList(RAW_DATA *pAvailableList)
{
    load();
    if (pAvailableList == NULL)
        return ERROR_PARAMETER;
    if (!wifiPower)
        return ALLERROR;
    uint32_t need = 4 + (uint32_t)(sizeof(NDIS_WLAN_BSSID) * apCount);
    if (pAvailableList->pData == NULL || pAvailableList->dwDataLen < need) {
        pAvailableList->dwDataLen = need;
        return ERROR_NOSPACE;
    }
    uint32_t count = (uint32_t)apCount;
    memcpy(pAvailableList->pData, &count, 4);
    for (int i = 0; i < apCount; i++) {
        NDIS_WLAN_BSSID b;
        memset(&b, 0, sizeof b);
        b.Length = sizeof b;
        memcpy(b.MacAddress, aps[i].bssid, 6);
        b.SsidLength = (uint32_t)strlen(aps[i].ssid);
        memcpy(b.Ssid, aps[i].ssid, b.SsidLength);
        b.Privacy = (uint32_t)aps[i].privacy;
        b.Rssi = aps[i].rssi;
        b.NetworkTypeInUse = 1;      /* direct sequence */
        b.ConfigLength = 32;
        b.BeaconPeriod = 100;
        b.DSConfig = channelKHz(aps[i].channel);
        b.InfrastructureMode = 1;    /* infrastructure */
        memcpy(b.SupportedRates, rates, 8);
        memcpy(pAvailableList->pData + 4 + sizeof b * i, &b, sizeof b);
    }
    pAvailableList->dwDataLen = need;
    return ALLNOERROR;
}

/* Packed first octet most significant. */
static uint64_t packMac(const unsigned char *mac)
{
    uint64_t v = 0;
    for (int i = 0; i < 6; i++)
        v = (v << 8) | mac[i];
    return v;
}

int GetWiFiMac(uint64_t *WiFimac)
{
    load();
    if (WiFimac == NULL)
        return ERROR_PARAMETER;
    *WiFimac = packMac(wifiMac);
    return ALLNOERROR;
}

int ScanWiFiBSSID(void)
{
    load();
    if (!wifiPower)
        return ALLERROR;
    memcpy(scanned, aps, sizeof aps);
    scannedCount = apCount;
    return ALLNOERROR;
}

/* An Int32 count, then a BSSIDINFO per network of the last scan: 1220 bytes at most. */
int GetWiFiBSSIDList(unsigned char *buffer)
{
    if (buffer == NULL)
        return ERROR_PARAMETER;
    if (!wifiPower || scannedCount < 0)
        return ALLERROR;
    int32_t count = scannedCount;
    memcpy(buffer, &count, 4);
    for (int i = 0; i < scannedCount; i++) {
        BSSIDINFO b;
        memset(&b, 0, sizeof b);
        memcpy(b.macAddress, scanned[i].bssid, 6);
        memcpy(b.ssid, scanned[i].ssid, strlen(scanned[i].ssid));
        b.privacy = scanned[i].privacy;
        b.rssi = scanned[i].rssi;
        b.networkTypeInUse = 1;
        b.configFreq = scanned[i].channel;
        b.infrastructureMode = 1;
        memcpy(b.supportedRates, rates, 8);
        memcpy(buffer + 4 + sizeof b * i, &b, sizeof b);
    }
    return ALLNOERROR;
}

/* ---- Bluetooth: the radio starts off and every other call needs it on ---- */

#define BT_SPP_SERVICE 3
#define BT_OPP_SERVICE 4
#define BT_FTP_SERVICE 8

typedef struct {
    int fileType;                /* 0 file, 1 folder */
    char filePath[1024];
    char fileName[200];
    int fileSize;
} FTP_FILE_INFO;

static int btPower;
static int discovered = -1;      /* devices found in this discovery pass, -1 before any */
static int browseService;        /* the service handle of the browse, 0 for none */
static char browsePath[1024];    /* as the caller gave it */
static char browseDir[MAX_PATH_LEN * 2 + 2];
static struct dirent **browseEntries;
static int browseCount, browseNext;

/* Device handles are their line's number in the device file. */
static BtDevice *deviceOf(int devInfo)
{
    return devInfo >= 1 && devInfo <= btCount ? &bts[devInfo - 1] : NULL;
}

/* A service handle is its device's handle times 16 plus its BT_*_SERVICE type. */
static BtDevice *serviceOf(int serviceInfo, int *type)
{
    BtDevice *bt = deviceOf(serviceInfo >> 4);
    *type = serviceInfo & 15;
    return bt && *type <= 8 && bt->services[*type] ? bt : NULL;
}

static void endBrowse(void)
{
    for (int i = 0; i < browseCount; i++)
        free(browseEntries[i]);
    free(browseEntries);
    browseEntries = NULL;
    browseCount = browseNext = 0;
    browseService = 0;
}

static void disconnect(BtDevice *bt)
{
    memset(bt->connected, 0, sizeof bt->connected);
    if (browseService && deviceOf(browseService >> 4) == bt)
        endBrowse();
}

/* A PIN of pinLen bytes, or up to its NUL when pinLen is negative. */
static int pinMatches(const BtDevice *bt, const char *pin, int pinLen)
{
    if (bt->pin[0] == '\0')
        return 1;
    if (pin == NULL)
        return 0;
    size_t len = pinLen < 0 ? strnlen(pin, MAX_TEXT) : (size_t)pinLen;
    return len == strlen(bt->pin) && memcmp(pin, bt->pin, len) == 0;
}

int StartBluetooth(void)
{
    load();
    btPower = 1;
    return ALLNOERROR;
}

int StopBluetooth(void)
{
    if (!btPower)
        return ALLERROR;
    btPower = 0;
    discovered = -1;
    for (int i = 0; i < btCount; i++)
        disconnect(&bts[i]);
    return ALLNOERROR;
}

int StartFindingDevice(void)
{
    if (!btPower)
        return ALLERROR;
    discovered = 0;
    return ALLNOERROR;
}

int FindNextBTDevice(int32_t *devInfo)
{
    if (!btPower)
        return ALLERROR;
    if (devInfo == NULL)
        return ERROR_PARAMETER;
    if (discovered < 0 || discovered >= btCount)
        return ALLERROR;
    *devInfo = ++discovered;
    return ALLNOERROR;
}

int FindService(int32_t targetService, int32_t devInfo, int32_t *serviceInfo)
{
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = deviceOf(devInfo);
    if (bt == NULL || serviceInfo == NULL || targetService < 1 || targetService > 8)
        return ERROR_PARAMETER;
    if (!bt->services[targetService])
        return ALLERROR;
    *serviceInfo = devInfo * 16 + targetService;
    return ALLNOERROR;
}

int GetServiceType(int32_t serviceInfo, int32_t *servType)
{
    int type;
    if (!btPower)
        return ALLERROR;
    if (serviceOf(serviceInfo, &type) == NULL || servType == NULL)
        return ERROR_PARAMETER;
    *servType = type;
    return ALLNOERROR;
}

/* 0 not paired, 1 paired, 2 connected. */
int GetBTConnStatus(int32_t serviceInfo, int32_t *status)
{
    int type;
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = serviceOf(serviceInfo, &type);
    if (bt == NULL || status == NULL)
        return ERROR_PARAMETER;
    *status = bt->connected[type] ? 2 : bt->paired ? 1 : 0;
    return ALLNOERROR;
}

/* Connects (1) or disconnects (0) the service that serviceInfo names. */
int SetBTConnStatus(int32_t serviceType, int32_t onOff, int32_t devInfo, int32_t serviceInfo)
{
    int type;
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = serviceOf(serviceInfo, &type);
    if (bt == NULL || onOff < 0 || onOff > 1)
        return ERROR_PARAMETER;
    if (onOff && !bt->paired)
        return ALLERROR;
    bt->connected[type] = onOff;
    if (!onOff && browseService == serviceInfo)
        endBrowse();
    return ALLNOERROR;
}

int GetDeviceName(int32_t devInfo, char *outBuf, int bufSize)
{
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = deviceOf(devInfo);
    if (bt == NULL || outBuf == NULL)
        return ERROR_PARAMETER;
    if ((int)strlen(bt->name) + 1 > bufSize)
        return ERROR_NOSPACE;
    strcpy(outBuf, bt->name);
    return ALLNOERROR;
}

int GetDeviceAddress(int32_t deviceInfo, uint64_t *btAddr)
{
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = deviceOf(deviceInfo);
    if (bt == NULL || btAddr == NULL)
        return ERROR_PARAMETER;
    *btAddr = packMac(bt->addr);
    return ALLNOERROR;
}

int StartPairing(int32_t deviceInfo, const char *pinCode, int32_t pinCodeLen)
{
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = deviceOf(deviceInfo);
    if (bt == NULL || pinCodeLen < 0)
        return ERROR_PARAMETER;
    if (!pinMatches(bt, pinCode, pinCodeLen))
        return ALLERROR;
    bt->paired = 1;
    return ALLNOERROR;
}

int StartUnpairing(int32_t deviceInfo)
{
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = deviceOf(deviceInfo);
    if (bt == NULL)
        return ERROR_PARAMETER;
    bt->paired = 0;
    disconnect(bt);
    return ALLNOERROR;
}

int GetSppComPort(int32_t serviceInfo, int32_t *comPort)
{
    int type;
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = serviceOf(serviceInfo, &type);
    if (bt == NULL || type != BT_SPP_SERVICE || comPort == NULL)
        return ERROR_PARAMETER;
    *comPort = bt->comPort[type];
    return ALLNOERROR;
}

int SetSppComPort(int32_t serviceInfo, int32_t comPort)
{
    int type;
    if (!btPower)
        return ALLERROR;
    BtDevice *bt = serviceOf(serviceInfo, &type);
    if (bt == NULL || type != BT_SPP_SERVICE)
        return ERROR_PARAMETER;
    bt->comPort[type] = comPort;
    return ALLNOERROR;
}

/* Finds the device by address, pairs with the PIN, connects the service. */
int ConnectByMacAddr(uint64_t deviceMacAddr, int32_t targetService, const char *pinCode, int32_t sppComPort,
                     int32_t *deviceInfo, int32_t *serviceInfo)
{
    if (!btPower)
        return ALLERROR;
    if (deviceInfo == NULL || serviceInfo == NULL || targetService < 1 || targetService > 8)
        return ERROR_PARAMETER;
    int i = 0;
    while (i < btCount && packMac(bts[i].addr) != deviceMacAddr)
        i++;
    if (i == btCount || !bts[i].services[targetService] || !pinMatches(&bts[i], pinCode, -1))
        return ALLERROR;
    bts[i].paired = 1;
    bts[i].connected[targetService] = 1;
    if (targetService == BT_SPP_SERVICE)
        bts[i].comPort[targetService] = sppComPort;
    *deviceInfo = i + 1;
    *serviceInfo = (i + 1) * 16 + targetService;
    return ALLNOERROR;
}

/* The connected service's device, with storage, or NULL with the code to return. */
static BtDevice *storageOf(int serviceInfo, int *type, int *code)
{
    BtDevice *bt = serviceOf(serviceInfo, type);
    *code = !btPower ? ALLERROR : bt == NULL ? ERROR_PARAMETER
          : !bt->connected[*type] || bt->folder[0] == '\0' ? ALLERROR : ALLNOERROR;
    return *code == ALLNOERROR ? bt : NULL;
}

static int copyFile(const char *from, const char *folder, const char *name)
{
    char to[MAX_PATH_LEN + 256];
    snprintf(to, sizeof to, "%s/%s", folder, name);
    FILE *in = fopen(from, "rb");
    FILE *out = in ? fopen(to, "wb") : NULL;
    char buf[4096];
    size_t n;
    int ok = out != NULL;
    while (ok && (n = fread(buf, 1, sizeof buf, in)) > 0)
        ok = fwrite(buf, 1, n, out) == n;
    if (in)
        fclose(in);
    if (out && fclose(out) != 0)
        ok = 0;
    return ok ? ALLNOERROR : ALLERROR;
}

static int notDots(const struct dirent *e)
{
    return strcmp(e->d_name, ".") != 0 && strcmp(e->d_name, "..") != 0;
}

/* Opens a folder of the device's storage, its path relative to the storage. */
int StartBrowse(int32_t serviceInfo, const char *targetPath)
{
    int type, code;
    BtDevice *bt = storageOf(serviceInfo, &type, &code);
    if (bt == NULL)
        return code;
    if (type != BT_FTP_SERVICE || targetPath == NULL)
        return ERROR_PARAMETER;
    endBrowse();
    copyText(browsePath, sizeof browsePath, targetPath);
    snprintf(browseDir, sizeof browseDir, "%s/%s", bt->folder, browsePath);
    int n = scandir(browseDir, &browseEntries, notDots, alphasort);
    if (n < 0) {
        browseEntries = NULL;
        return ALLERROR;
    }
    browseCount = n;
    browseService = serviceInfo;
    return ALLNOERROR;
}

int GetNextFile(int32_t serviceInfo, FTP_FILE_INFO *fileInfo)
{
    if (!btPower)
        return ALLERROR;
    if (fileInfo == NULL)
        return ERROR_PARAMETER;
    if (serviceInfo != browseService || browseNext >= browseCount)
        return ALLERROR;
    const char *name = browseEntries[browseNext++]->d_name;
    char full[MAX_PATH_LEN * 3];
    struct stat st;
    snprintf(full, sizeof full, "%s/%s", browseDir, name);
    if (stat(full, &st) != 0)
        return ALLERROR;
    memset(fileInfo, 0, sizeof *fileInfo);
    fileInfo->fileType = S_ISDIR(st.st_mode) ? 1 : 0;
    copyText(fileInfo->filePath, sizeof fileInfo->filePath, browsePath);
    copyText(fileInfo->fileName, sizeof fileInfo->fileName, name);
    fileInfo->fileSize = S_ISDIR(st.st_mode) ? 0 : (int)st.st_size;
    return ALLNOERROR;
}

/* Copies a local file into the browsed folder (FTP) or the storage's top (OPP). */
int PutFile(int32_t serviceInfo, const char *filePath, void *progressBar)
{
    int type, code;
    BtDevice *bt = storageOf(serviceInfo, &type, &code);
    if (bt == NULL)
        return code;
    if ((type != BT_FTP_SERVICE && type != BT_OPP_SERVICE) || filePath == NULL)
        return ERROR_PARAMETER;
    const char *slash = strrchr(filePath, '/');
    const char *folder = type == BT_FTP_SERVICE && browseService == serviceInfo ? browseDir : bt->folder;
    return copyFile(filePath, folder, slash ? slash + 1 : filePath);
}

/* Copies the remote file named by filePath and fileName into the handheld's store. */
int GetFile(int32_t serviceInfo, FTP_FILE_INFO *fileInfo, void *progressBar)
{
    int type, code;
    BtDevice *bt = storageOf(serviceInfo, &type, &code);
    if (bt == NULL)
        return code;
    if (type != BT_FTP_SERVICE || fileInfo == NULL || fileInfo->fileName[0] == '\0')
        return ERROR_PARAMETER;
    if (store[0] == '\0')
        return ALLERROR;
    char from[MAX_PATH_LEN * 3];
    snprintf(from, sizeof from, "%s/%s/%s", bt->folder, fileInfo->filePath, fileInfo->fileName);
    return copyFile(from, store, fileInfo->fileName);
}

/* ---- Camera ---- */

typedef struct {
    int AutoExposure;
    int AutoWhiteBalance;
    int ImageFormat;             /* 0 JPEG; 1, BMP, is not supported */
    char lpPathName[500];
    int PathSize;
    char lpFileName[500];
    int FileSize;
} PICSTATE;

/* A blank placeholder picture: a baseline JPEG of one white 8x8 greyscale block, with one-code
   Huffman tables (DC category 10 for the value 1016, AC end of block). */
static const unsigned char blankJpeg[] = {
    0xFF, 0xD8,
    0xFF, 0xDB, 0x00, 0x43, 0x00,
    1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
    1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
    0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08, 0x00, 0x08, 0x01, 0x01, 0x11, 0x00,
    0xFF, 0xC4, 0x00, 0x14, 0x00, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x0A,
    0xFF, 0xC4, 0x00, 0x14, 0x10, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x00,
    0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00,
    0x7F, 0x0F,
    0xFF, 0xD9,
};

static int cameraOn, previewOn, previewX, previewY, feature, resolution;
static int graph;                /* 0 none, 1 built and halted, 2 running */
static PICSTATE picState;

int EnableCamera(void *wnd, int32_t onOff)
{
    if (onOff < 0 || onOff > 1)
        return ERROR_PARAMETER;
    cameraOn = onOff;
    if (!onOff)
        previewOn = graph = 0;
    return ALLNOERROR;
}

int EnablePreviewWindow(int32_t onOff)
{
    if (!cameraOn)
        return ALLERROR;
    if (onOff < 0 || onOff > 1)
        return ERROR_PARAMETER;
    previewOn = onOff;
    return ALLNOERROR;
}

void SetPreviewLocation(int32_t posX, int32_t posY)
{
    previewX = posX;
    previewY = posY;
}

int GetPreviewLocation(int32_t *posX, int32_t *posY)
{
    if (posX == NULL || posY == NULL)
        return ERROR_PARAMETER;
    *posX = previewX;
    *posY = previewY;
    return ALLNOERROR;
}

int SetStillCaptureState(const PICSTATE *picInfo)
{
    if (picInfo == NULL || picInfo->ImageFormat != 0)
        return ERROR_PARAMETER;
    picState = *picInfo;
    return ALLNOERROR;
}

int GetStillCaptureState(PICSTATE *picInfo)
{
    if (picInfo == NULL)
        return ERROR_PARAMETER;
    *picInfo = picState;
    return ALLNOERROR;
}

/* Writes the placeholder picture to lpPathName joined with lpFileName. */
int StartStillCapture(int32_t playSound)
{
    if (!cameraOn || picState.lpFileName[0] == '\0')
        return ALLERROR;
    char path[1024];
    snprintf(path, sizeof path, "%s/%s", picState.lpPathName, picState.lpFileName);
    FILE *f = fopen(path, "wb");
    if (f == NULL)
        return ALLERROR;
    size_t n = fwrite(blankJpeg, 1, sizeof blankJpeg, f);
    return fclose(f) == 0 && n == sizeof blankJpeg ? ALLNOERROR : ALLERROR;
}

int SetFeature(int32_t level)
{
    feature = level;
    return ALLNOERROR;
}

int GetFeature(int32_t *level)
{
    if (level == NULL)
        return ERROR_PARAMETER;
    *level = feature;
    return ALLNOERROR;
}

int SetCameraResolution(int32_t resValue)
{
    if (resValue < 0 || resValue > 4)
        return ERROR_PARAMETER;
    resolution = resValue;
    return ALLNOERROR;
}

int GetCameraResolution(int32_t *resValue)
{
    if (resValue == NULL)
        return ERROR_PARAMETER;
    *resValue = resolution;
    return ALLNOERROR;
}

int StartGraph(void)
{
    if (!cameraOn || graph == 2)
        return ALLERROR;
    graph = 2;
    return ALLNOERROR;
}

int HaltGraph(void)
{
    if (graph != 2)
        return ALLERROR;
    graph = 1;
    return ALLNOERROR;
}

int TerminateGraph(void)
{
    if (graph == 0)
        return ALLERROR;
    graph = 0;
    return ALLNOERROR;
}

/* ---- Reboot ---- */

/* What runs goes off, the settings stay. */
int SystemSoftReset(void)
{
    load();
    vibrator = 0;
    SetWiFiPower(0);
    StopBluetooth();
    EnableCamera(NULL, 0);
    return ALLNOERROR;
}
