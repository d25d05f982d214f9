/*
 * Stand-in for the phone that WifiLocations runs on: its radio (ril.dll), network adapters
 * (iphlpapi.dll), WiFi adapter (wzcsapi), power manager (coredll.dll), Bluetooth (BthUtil.dll)
 * and sound settings (aygshell.dll). One library serves every name, so the adapter's power state
 * is shared; the Makefile links libril.so, libiphlpapi.so, ... to it.
 *
 * The phone lives in the folder $WIFILOCS_PHONE (else the current folder):
 *   cell        the serving cell, "LAC-CellID" (e.g. 1234-5678); missing or unreadable: radio error
 *   aps         the WiFi networks in range, one a line: "MAC SSID" (e.g. 00-1A-2B-3C-4D-5E HomeNet);
 *               while powered the adapter is on the first of them
 *   nowifi      when present, the phone has no wireless adapter
 *   device.log  a line for each power, Bluetooth and ringer call
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static const char *phone(const char *name)
{
    static __thread char path[4096];
    const char *dir = getenv("WIFILOCS_PHONE");
    snprintf(path, sizeof path, "%s/%s", dir ? dir : ".", name);
    return path;
}

static void logline(const char *line)
{
    FILE *log = fopen(phone("device.log"), "a");
    if (!log) return;
    fprintf(log, "%s\n", line);
    fclose(log);
}

/* ril.dll */
#define RIL_RESULT_OK 1
#define RIL_RESULT_ERROR 3
typedef void (*RILRESULTCALLBACK)(uint32_t code, int32_t cmd, const void *data, uint32_t size, uint32_t param);
static RILRESULTCALLBACK ril_result;
static uint32_t ril_param;
static int32_t ril_commands;

int32_t RIL_Initialize(uint32_t index, RILRESULTCALLBACK result, void *notify, uint32_t classes,
                       uint32_t param, void **ril)
{
    ril_result = result;
    ril_param = param;
    *ril = &ril_result;
    return 0;
}

int32_t RIL_Deinitialize(void *ril)
{
    return 0;
}

/* Answers through the result callback with RILCELLTOWERINFO's leading fields. */
int32_t RIL_GetCellTowerInfo(void *ril)
{
    uint32_t info[6] = { sizeof info };
    int32_t cmd = ++ril_commands;
    FILE *f = fopen(phone("cell"), "r");
    int read = f ? fscanf(f, "%u-%u", &info[4], &info[5]) : 0;
    if (f) fclose(f);
    if (read == 2)
        ril_result(RIL_RESULT_OK, cmd, info, sizeof info, ril_param);
    else
        ril_result(RIL_RESULT_ERROR, cmd, &cmd, sizeof cmd, ril_param);
    return cmd;
}

/* iphlpapi.dll: a wired adapter and a wireless one, in 640-byte blocks with the name at 8. */
#define WIRED "NE20001"
#define WIRELESS "WLAN1"

static int has_wifi(void)
{
    FILE *nowifi = fopen(phone("nowifi"), "r");
    if (nowifi) fclose(nowifi);
    return !nowifi;
}

uint32_t GetAdaptersInfo(uint8_t *info, uint32_t *size)
{
    uint32_t count = has_wifi() ? 2 : 1;
    if (!info || *size < count * 640) {
        *size = count * 640;
        return 111; /* ERROR_BUFFER_OVERFLOW */
    }
    memset(info, 0, count * 640);
    strcpy((char *)info + 8, WIRED);
    if (count == 2) strcpy((char *)info + 640 + 8, WIRELESS);
    return 0;
}

/* coredll.dll: the power manager; the wireless adapter starts off (D4). */
static int wifi_power = 4;

static void power(const char *call, const char *device, int state)
{
    const char *name = strrchr(device, '\\');
    char line[512];
    if (name && strcmp(name + 1, WIRELESS) == 0) wifi_power = state;
    snprintf(line, sizeof line, "%s %s D%d", call, device, state);
    logline(line);
}

int32_t DevicePowerNotify(const char *device, int state, int flags)
{
    power("DevicePowerNotify", device, state);
    return 0;
}

int32_t SetDevicePower(const char *device, int flags, int state)
{
    power("SetDevicePower", device, state);
    return 0;
}

/* wzcsapi */
typedef struct { uint32_t size; uint8_t *data; } RAW_DATA;
typedef struct {
    uint16_t *guid, *descr;
    uint32_t media_state, media_type, physical_media_type;
    int32_t infra_mode, auth_mode, wep_status;
    uint32_t ctl_flags, capabilities;
    RAW_DATA ssid, bssid, bssid_list, st_ssid_list, ctrl_data;
    int32_t initialized;
} INTF_ENTRY;

/* Each network: its length, flags, MAC (6 bytes and 2 reserved), SSID length and 32 SSID bytes. */
#define CONFIG_SIZE 52
static uint8_t ssid[32], list[8 + 64 * CONFIG_SIZE];

static int wireless(const uint16_t *guid)
{
    const char *name = WIRELESS;
    while (guid && *guid && *guid == (uint8_t)*name) guid++, name++;
    return guid && !*guid && !*name;
}

/* A refresh only starts a new scan; it leaves the entry as it was. */
uint32_t WZCRefreshInterface(const char *server, uint32_t flags, INTF_ENTRY *entry, uint32_t *out)
{
    if (!has_wifi() || !wireless(entry->guid)) return 2; /* ERROR_FILE_NOT_FOUND */
    *out = flags;
    return 0;
}

static uint32_t query(INTF_ENTRY *entry, uint32_t flags, uint32_t *out)
{
    uint32_t found = WZCRefreshInterface(NULL, flags, entry, out);
    if (found != 0) return found;
    entry->ssid.data = entry->bssid_list.data = NULL;
    entry->ssid.size = entry->bssid_list.size = 0;
    if (wifi_power > 2) return 0;

    uint32_t count = 0;
    unsigned mac[6];
    char line[256], name[33];
    FILE *aps = fopen(phone("aps"), "r");
    memset(list, 0, sizeof list);
    while (aps && count < 64 && fgets(line, sizeof line, aps)) {
        if (sscanf(line, "%x-%x-%x-%x-%x-%x %32s", &mac[0], &mac[1], &mac[2], &mac[3], &mac[4],
                   &mac[5], name) != 7)
            continue;
        uint8_t *config = list + 8 + count++ * CONFIG_SIZE;
        uint32_t length = CONFIG_SIZE, ssid_length = strlen(name);
        memcpy(config, &length, 4);
        for (int i = 0; i < 6; i++) config[8 + i] = mac[i];
        memcpy(config + 16, &ssid_length, 4);
        memcpy(config + 20, name, ssid_length);
        if (count == 1) {
            memcpy(ssid, name, ssid_length);
            entry->ssid.data = ssid;
            entry->ssid.size = ssid_length;
        }
    }
    if (aps) fclose(aps);
    memcpy(list, &count, 4);
    entry->bssid_list.data = list;
    entry->bssid_list.size = 8 + count * CONFIG_SIZE;
    return 0;
}

uint32_t WZCQueryInterface(const char *server, uint32_t flags, INTF_ENTRY *entry, uint32_t *out)
{
    return query(entry, flags, out);
}

/* BthUtil.dll: 0 off, 1 connectable, 2 discoverable */
int32_t BthSetMode(uint32_t mode)
{
    char line[32];
    snprintf(line, sizeof line, "BthSetMode %u", mode);
    logline(line);
    return 0;
}

/* aygshell.dll: SNDFILEINFO is two 260-character paths, then the sound type. */
int32_t SndSetSound(int32_t event, const uint8_t *info, int32_t suppress)
{
    static const char *types[] = { "on", "file", "vibrate", "none" };
    int32_t type;
    char line[32];
    memcpy(&type, info + 2 * 2 * 260, 4);
    snprintf(line, sizeof line, "SndSetSound %s", type >= 0 && type < 4 ? types[type] : "?");
    logline(line);
    return 0;
}
