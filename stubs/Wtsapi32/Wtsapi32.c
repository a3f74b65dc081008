/* Stand-in for Windows' Wtsapi32.dll (terminal services session information) under Mono: the
   build compiles it to libWtsapi32.so beside BelvaVik.dll. WTSQuerySessionInformation answers the
   user name, the host name as the domain, and "" for every other class. */
#include <pwd.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { WTSUserName = 5, WTSDomainName = 7 };

int WTSQuerySessionInformation(void *server, int sessionId, int infoClass, char **buffer, unsigned int *bytesReturned)
{
    char text[256] = "";
    (void)server;
    (void)sessionId;
    if (infoClass == WTSUserName) {
        struct passwd *pw = getpwuid(getuid());
        if (pw != NULL) strncpy(text, pw->pw_name, sizeof text - 1);
    } else if (infoClass == WTSDomainName) {
        gethostname(text, sizeof text - 1);
    }
    *buffer = strdup(text);
    *bytesReturned = (unsigned int)strlen(text) + 1;
    return 1;
}
