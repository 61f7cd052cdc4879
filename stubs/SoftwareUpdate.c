/*
 * Stand-in for SoftwareUpdate.dll, the device's update library, for running the updater away from
 * Windows, built into libSoftwareUpdate.so beside the exe. It holds the three functions the updater
 * calls. The device on COM<port> stands as the file COM<port> in the folder that the environment
 * variable STUB_DEVICES names: opening the device creates or empties it, and writing the firmware
 * puts a line `original=<0|1> type=<fileType>` in it, then each data record as its address and data in hex.
 * Return codes: 0 done, 1 the file can't be opened, 2 a line is not an S-record, 3 a checksum is wrong,
 * 4 no device is open or writing to it fails.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int (*TWindowUpdate)(int *count, const char *promptString, const char *fileString);

static FILE *device;

/* Bytes of address in S0 to S9; S4 is reserved. */
static const int addressBytes[10] = { 2, 2, 3, 4, 0, 2, 3, 4, 3, 2 };

int CloseMicroScan(void)
{
    if (device != NULL)
        fclose(device);
    device = NULL;
    return 0;
}

int OpenMicroScan(int port)
{
    const char *folder = getenv("STUB_DEVICES");
    char path[4096];

    CloseMicroScan();
    if (folder == NULL || port <= 0)
        return 1;
    snprintf(path, sizeof path, "%s/COM%d", folder, port);
    device = fopen(path, "w");
    return device == NULL ? 1 : 0;
}

static int HexByte(const char *text)
{
    if (!isxdigit((unsigned char)text[0]) || !isxdigit((unsigned char)text[1]))
        return -1;
    char pair[3] = { text[0], text[1], 0 };
    return (int)strtol(pair, NULL, 16);
}

/* Checks one line; returns 0, 2 (not an S-record) or 3 (wrong checksum). */
static int CheckRecord(const char *line, int isChkCRC)
{
    size_t length = strlen(line);
    int type, count, sum = 0;

    if (length < 4 || line[0] != 'S' || !isdigit((unsigned char)line[1]) || line[1] == '4' || length % 2 != 0)
        return 2;
    type = line[1] - '0';
    count = HexByte(line + 2);
    if (count < addressBytes[type] + 1 || (size_t)(count + 1) * 2 != length - 2)
        return 2;
    for (size_t i = 2; i < length; i += 2)
    {
        int value = HexByte(line + i);
        if (value < 0)
            return 2;
        sum += value;
    }
    return isChkCRC && (sum & 0xFF) != 0xFF ? 3 : 0;
}

int WriteS19FileForDifferentProducts(const char *localFilePath, unsigned char fileType, TWindowUpdate updateCallback,
                                     int isChkCRC, int isTypeMicroscanOriginal)
{
    char **lines = NULL, buffer[1024], fileString[64];
    int total = 0, result = 0;
    FILE *file = fopen(localFilePath, "r");

    if (file == NULL)
        return 1;
    while (result == 0 && fgets(buffer, sizeof buffer, file) != NULL)
    {
        buffer[strcspn(buffer, "\r\n")] = 0;
        if (buffer[0] == 0)
            continue;
        result = CheckRecord(buffer, isChkCRC);
        lines = realloc(lines, (total + 1) * sizeof *lines);
        lines[total++] = strdup(buffer);
    }
    fclose(file);

    if (result == 0 && (device == NULL || fprintf(device, "original=%d type=%d\n", isTypeMicroscanOriginal ? 1 : 0, fileType) < 0))
        result = 4;
    for (int done = 1; result == 0 && done <= total; done++)
    {
        const char *line = lines[done - 1];
        int type = line[1] - '0', addressDigits = addressBytes[type] * 2;
        int dataDigits = (int)strlen(line) - 4 - addressDigits - 2;
        int percent = done * 100 / total;

        if (type >= 1 && type <= 3 && fprintf(device, "%.*s %.*s\n", addressDigits, line + 4, dataDigits, line + 4 + addressDigits) < 0)
            result = 4;
        snprintf(fileString, sizeof fileString, "Records:%d/%d", done, total);
        if (updateCallback != NULL)
            updateCallback(&percent, "Writing firmware", fileString);
    }
    if (result == 0 && fflush(device) != 0)
        result = 4;

    for (int i = 0; i < total; i++)
        free(lines[i]);
    free(lines);
    return result;
}
