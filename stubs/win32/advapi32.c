/*
 * Stand-in for Windows' advapi32.dll (sign-in service), built as libadvapi32.so.
 * Like Windows' advapi32.dll it has no plain LogonUser export, only the ANSI name LogonUserA
 * (strings arrive as UTF-8 char*). It accepts an account when "DOMAIN\user:password" (or
 * "user:password" without a domain) is a line of the file that ADVAPI32_STUB_ACCOUNTS names;
 * the token is that line's number.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int LogonUserA(const char *user, const char *domain, const char *password,
              int logonType, int logonProvider, intptr_t *token)
{
    const char *accounts = getenv("ADVAPI32_STUB_ACCOUNTS");
    char wanted[1024], line[1024];
    FILE *file;
    intptr_t lineNumber = 0;

    if (domain != NULL && domain[0] != '\0')
        snprintf(wanted, sizeof wanted, "%s\\%s:%s", domain, user, password);
    else
        snprintf(wanted, sizeof wanted, "%s:%s", user, password);

    file = accounts ? fopen(accounts, "r") : NULL;
    if (file == NULL)
        return 0;
    while (fgets(line, sizeof line, file) != NULL) {
        lineNumber++;
        line[strcspn(line, "\r\n")] = '\0';
        if (strcmp(line, wanted) == 0) {
            fclose(file);
            *token = lineNumber;
            return 1;
        }
    }
    fclose(file);
    return 0;
}
