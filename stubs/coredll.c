/* Stand-in for coredll's CeRunAppAtTime on a Windows Mobile phone: it records the program and the
   time that it is to run at in schedule.txt in the working folder; an all-zero time clears it.
   Nothing here starts the program: see the README. */
#include <stdio.h>
#include <string.h>

typedef struct {
    short year, month, dayOfWeek, day, hour, minute, second, milliseconds;
} SYSTEMTIME;

int CeRunAppAtTime(const char *appName, const SYSTEMTIME *time)
{
    static const SYSTEMTIME none;
    FILE *f;
    if (memcmp(time, &none, sizeof none) == 0) {
        remove("schedule.txt");
        return 1;
    }
    f = fopen("schedule.txt", "w");
    if (!f)
        return 0;
    fprintf(f, "%s\n%04d-%02d-%02d %02d:%02d:%02d\n", appName, time->year, time->month, time->day,
            time->hour, time->minute, time->second);
    fclose(f);
    return 1;
}
