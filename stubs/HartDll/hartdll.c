/* Stand-in for HartDll.dll, the HART modem library, together with one simulated HART device.
 * Used by the tests on Linux only (tests/Tests.csproj builds it into the test output folder);
 * on Windows the program uses the real HartDll.dll that comes with the modem.
 *
 * The modem sits on COM1. The device answers at polling address 0 under handle 1.
 * Every export is built as _Name_N and renamed to the stdcall name _Name@N by rename.py,
 * since the GNU linkers refuse '@' in a symbol name. Signatures follow src/MyDll.cs.
 * Data offsets exclude the two status bytes; integers and floats are big-endian. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

#define API __attribute__((visibility("default")))
typedef uint32_t u32;
typedef uint8_t u8;

enum { E_OK = 0, E_NOT_OPEN = 1, E_NO_RESPONSE = 2, E_DEVICE = 15 };
enum { HANDLE = 1, SIZE = 256 };

/* modem / library */
static int open_, master = 1, burst_proc, bug_log, pending = -1, known_poll;
static u32 err, sent_handle, sent_count, status;
static u8 req[SIZE], resp[SIZE], burst[SIZE];
static u32 resp_len, burst_len;

/* the device */
static struct {
    u32 poll, burst_cmd, burst_on, fixed;
    float ma;
    u8 tag_desc_date[21];          /* tag packed (6), descriptor packed (12), date (3) */
} dev = { 0, 1, 0, 0, 4.0f,            /* tag "T210", blank descriptor, date 1.1.2024 */
          { 0x53, 0x2C, 0x70, 0x82, 0x08, 0x20, 0x82, 0x08, 0x20, 0x82, 0x08, 0x20,
            0x82, 0x08, 0x20, 0x82, 0x08, 0x20, 1, 1, 124 } };

static u32 get_be(const u8 *b, u32 off, u32 len)
{
    u32 v = 0;
    for (u32 i = 0; i < len && i < 4 && off + i < SIZE; i++)
        v = v << 8 | b[off + i];
    return v;
}

static void set_be(u8 *b, u32 off, u32 len, u32 v)
{
    for (u32 i = 0; i < len && i < 4; i++)
        if (off + len - 1 - i < SIZE)
            b[off + len - 1 - i] = (u8)(v >> (8 * i));
}

static float get_f(const u8 *b, u32 off)
{
    u32 v = get_be(b, off, 4);
    float f;
    memcpy(&f, &v, 4);
    return f;
}

static void set_f(u8 *b, u32 off, float f)
{
    u32 v;
    memcpy(&v, &f, 4);
    set_be(b, off, 4, v);
}

/* HART packed ASCII: 4 characters of 6 bits in 3 bytes. */
static void pack(u8 *b, u32 off, u32 count, const char *s)
{
    size_t n = s ? strlen(s) : 0;
    for (u32 g = 0; g < count / 3; g++) {
        u32 w = 0;
        for (u32 i = 4 * g; i < 4 * g + 4; i++) {
            u32 c = i < n ? (u8)s[i] : ' ';
            w = w << 6 | ((c >= 'a' && c <= 'z' ? c - 32 : c) & 0x3F);
        }
        set_be(b, off + 3 * g, 3, w);
    }
}

static u32 unpack(const u8 *b, u32 off, u32 count, char *s)
{
    for (u32 g = 0; g < count / 3; g++) {
        u32 w = get_be(b, off + 3 * g, 3);
        for (u32 k = 0; k < 4; k++) {
            u32 c = w >> (18 - 6 * k) & 0x3F;
            s[4 * g + k] = (char)(c | (~c & 0x20) << 1);
        }
    }
    s[count / 3 * 4] = 0;
    return count / 3 * 4;
}

static void unit_text(u32 code, char *s)
{
    static const struct { u32 code; const char *text; } units[] = {
        { 32, "degC" }, { 33, "degF" }, { 35, "K" }, { 36, "mV" }, { 37, "Ohm" }, { 39, "mA" }, { 57, "%" } };
    for (size_t i = 0; i < sizeof units / sizeof units[0]; i++)
        if (units[i].code == code) {
            strcpy(s, units[i].text);
            return;
        }
    sprintf(s, "%u", code);
}

/* The device: answers command cmd with request data in[0..n), fills out and *len, returns the
 * response code. */
static u32 answer(u32 cmd, const u8 *in, u32 n, u8 *out, u32 *len)
{
    static const u8 need[256] = { [6] = 1, [18] = 21, [31] = 2, [40] = 4, [108] = 1, [109] = 1 };
    static const u8 identity[22] = { 254, 0xA0, 0x75, 5, 7, 1, 1, 0x08, 0, 0x12, 0x34, 0x56,
                                     5, 4, 0, 1, 0, 0x00, 0xA0, 0x00, 0xA0, 1 };
    memset(out, 0, SIZE);
    *len = 0;
    if (cmd < 256 && n < need[cmd])
        return 5;                             /* too few data bytes received */
    switch (cmd) {
    case 0:
        memcpy(out, identity, *len = 22);
        return 0;
    case 2:
        set_f(out, 0, dev.ma);
        set_f(out, 4, (dev.ma - 4.0f) / 16.0f * 100.0f);
        *len = 8;
        return 0;
    case 13:
        memcpy(out, dev.tag_desc_date, *len = 21);
        return 0;
    case 18:
        memcpy(dev.tag_desc_date, in, 21);
        break;
    case 6:
        dev.poll = in[0];
        break;
    case 40:
        dev.fixed = get_f(in, 0) != 0.0f;
        dev.ma = dev.fixed ? get_f(in, 0) : 4.0f;
        break;
    case 108:
        dev.burst_cmd = n >= 2 ? get_be(in, 0, 2) : in[0];
        break;
    case 109:
        dev.burst_on = in[0] != 0;
        break;
    }
    memcpy(out, in, *len = n);                /* writes, 31 and every other command echo */
    return 0;
}

/* Burst data is there while burst processing is on and the device bursts. */
static int burst_ready(void)
{
    u8 none[SIZE] = { 0 };
    if (!open_ || !burst_proc || !dev.burst_on)
        return 0;
    answer(dev.burst_cmd, none, 0, burst, &burst_len);
    return 1;
}

static void send(u32 command, u32 handle, u32 count)
{
    err = open_ ? E_OK : E_NOT_OPEN;
    pending = open_ ? (int)command : -1;
    sent_handle = handle;
    sent_count = count < SIZE ? count : SIZE;
}

API void _InitHartEx_8(u32 comport, u32 masterMode)
{
    open_ = comport == 1;
    master = (int)masterMode;
    err = open_ ? E_OK : E_NOT_OPEN;
}
API void _InitHart_4(u32 comport) { _InitHartEx_8(comport, 1); }
API void _ShutDownHart_0(void) { open_ = 0; pending = -1; }
API int _ComAvailable_4(u32 comnum) { return comnum == 1; }
API u32 _GetErrorCode_0(void) { return err; }
API u32 _GetMasterMode_0(void) { return (u32)master; }
API intptr_t _GetHandle_0(void) { return open_; }
API void _BugLog_4(int on) { bug_log = on; }
API u32 _ForceRegistration_0(void) { return 1; }
API void _ResetInternalRegistry_0(void) { known_poll = 0; }
API void _ResetStateMachine_0(void) { pending = -1; }

API u32 _DetectInstrumentWithShortAddress_4(u32 address)
{
    if (!open_ || dev.poll != address)
        return 0;
    known_poll = (int)address;
    return HANDLE;
}
API u32 _DetectInstrument_0(void) { return _DetectInstrumentWithShortAddress_4(0); }

API u32 _DetectInstrumentWithTag_4(const char *tag)
{
    u8 packed[6];
    char have[9], want[9];
    pack(packed, 0, 6, tag);
    unpack(packed, 0, 6, want);
    unpack(dev.tag_desc_date, 0, 6, have);
    return open_ && strcmp(have, want) == 0 ? HANDLE : 0;
}

API u32 _GetPollingAddress_4(u32 handle) { return handle == HANDLE ? (u32)known_poll : 0; }
API void _SetPollingAddress_8(u32 handle, u32 address) { if (handle == HANDLE) known_poll = (int)address; }

API void _SetInteger_12(u32 offset, u32 length, u32 number) { set_be(req, offset, length, number); }
API void _SetFloat_8(u32 offset, float value) { set_f(req, offset, value); }
API void _SetString_12(u32 offset, u32 count, const char *s) { pack(req, offset, count, s); }
API u32 _GetInteger_8(u32 offset, u32 length) { return get_be(resp, offset, length); }
API float _GetFloat_4(u32 offset) { return get_f(resp, offset); }
API void _GetString_12(u32 offset, u32 count, char *s) { unpack(resp, offset, count, s); }
API void _GetUnitString_8(u32 offset, char *s) { unit_text(get_be(resp, offset, 1), s); }
/* MyDll.cs declares (offset, hexstr) under the one-argument name _GetLongAddress@4. */
API void _GetLongAddress_4(u32 offset, char *hex)
{
    for (u32 i = 0; i < 5; i++)
        sprintf(hex + 2 * i, "%02X", get_be(resp, offset + i, 1));
}

API void _SendLongCommand_12(u32 command, u32 handle, u32 count) { send(command, handle, count); }
API void _SendShortCommand_12(u32 command, u32 handle, u32 count) { send(command, handle, count); }
/* The address bytes are not looked at: there is one device on the line. */
API void _ManualSendCommand_16(u32 command, u32 addressing, u32 count, u32 address_offset)
{
    (void)addressing;
    (void)address_offset;
    send(command, HANDLE, count);
}

API u32 _WaitForResponse_0(void)
{
    u32 rc;
    status = 0;
    resp_len = 0;
    memset(resp, 0, SIZE);
    if (pending < 0 || sent_handle != HANDLE) {
        err = open_ ? E_NO_RESPONSE : E_NOT_OPEN;
        pending = -1;
        return err;
    }
    rc = answer((u32)pending, req, sent_count, resp, &resp_len);
    status = rc << 8 | (dev.fixed ? 0x08 : 0);   /* 0x08: loop current fixed */
    err = rc ? E_DEVICE : E_OK;
    pending = -1;
    return err;
}

API u32 _GetMessageLength_0(void) { return resp_len; }
API u32 _GetStatusBytes_0(void) { return status; }

API u32 _GetInstrumentError_4(char *s)
{
    u32 rc = status >> 8;
    if (rc == 0)
        strcpy(s, "OK");
    else if (rc == 5)
        strcpy(s, "Too few bytes");
    else
        sprintf(s, "Response %u", rc);
    return rc;
}

API void _GetErrorMessage_4(char *s)
{
    static const char *text[] = { "OK", "No modem", "No response" };
    if (err < 3)
        strcpy(s, text[err]);
    else
        strcpy(s, err == E_DEVICE ? "Device error" : "Error");
}

API void _ProcessBurstMessages_4(int action) { burst_proc = action; }
API int _BurstDataUpdated_0(void) { return burst_ready(); }
API u32 _GetBurstMessageLength_0(void) { return burst_ready() ? burst_len : 0; }
API float _GetBurstFloat_4(u32 offset) { return burst_ready() ? get_f(burst, offset) : 0.0f; }
API u32 _GetBurstInteger_8(u32 offset, u32 length) { return burst_ready() ? get_be(burst, offset, length) : 0; }
API u32 _GetBurstString_12(u32 offset, u32 count, char *s)
{
    if (burst_ready())
        return unpack(burst, offset, count, s);
    s[0] = 0;
    return 0;
}
API void _GetBurstUnitString_8(u32 offset, char *s) { burst_ready(); unit_text(get_be(burst, offset, 1), s); }

API u32 _GetDllVersion_16(u32 *major, u32 *minor, u32 *release, u32 *build)
{
    *major = 1;
    *minor = *release = *build = 0;
    return 1;
}

API u32 _GetDllTicks_0(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (u32)(t.tv_sec * 1000 + t.tv_nsec / 1000000);
}
