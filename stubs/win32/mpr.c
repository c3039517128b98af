/*
 * Stand-in for Windows' mpr.dll (network drives), built as libmpr.so.
 * Like Windows' mpr.dll it has no plain WNetGetUniversalName export, only the ANSI name
 * WNetGetUniversalNameA (strings arrive as UTF-8 char*). It looks the drive of a path up in the
 * file that MPR_STUB_DRIVES names (lines such as "Z: \\fileserver\share") and writes a
 * REMOTE_NAME_INFO: three char pointers followed by the strings they point at.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_MORE_DATA 234
#define ERROR_NOT_CONNECTED 2250

int WNetGetUniversalNameA(const char *localPath, int infoLevel, void *buffer, int *bufferSize)
{
    const char *drives = getenv("MPR_STUB_DRIVES");
    char line[1024];
    const char *share = NULL, *rest;
    size_t shareLength, restLength, needed;
    char **names = buffer;
    char *text;
    FILE *file = drives ? fopen(drives, "r") : NULL;

    if (file == NULL || strlen(localPath) < 2) {
        if (file != NULL)
            fclose(file);
        return ERROR_NOT_CONNECTED;
    }
    while (share == NULL && fgets(line, sizeof line, file) != NULL) {
        line[strcspn(line, "\r\n")] = '\0';
        if (strncasecmp(line, localPath, 2) == 0 && isspace((unsigned char)line[2])) {
            share = line + 2;
            while (isspace((unsigned char)*share))
                share++;
        }
    }
    fclose(file);
    if (share == NULL)
        return ERROR_NOT_CONNECTED;

    rest = localPath + 2;
    shareLength = strlen(share);
    restLength = strlen(rest);
    needed = 3 * sizeof(char *) + (shareLength + restLength + 1) + (shareLength + 1) + (restLength + 1);
    if ((size_t)*bufferSize < needed) {
        *bufferSize = (int)needed;
        return ERROR_MORE_DATA;
    }

    text = (char *)buffer + 3 * sizeof(char *);
    names[0] = text;
    sprintf(text, "%s%s", share, rest);
    text += shareLength + restLength + 1;
    names[1] = text;
    strcpy(text, share);
    text += shareLength + 1;
    names[2] = text;
    strcpy(text, rest);
    return 0;
}
