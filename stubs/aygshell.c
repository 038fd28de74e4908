/* Stand-in for aygshell.dll of a Windows Mobile phone: SndSetSound keeps the sound type that it is
   given in sound.txt in the working folder, and SndGetSound returns it, "On" (0) until one is set. */
#include <stdio.h>

/* Mono passes SNDFILEINFO's two 260-character names as one-byte chars, so the sound type follows
   them at byte 520. */
#define SOUND_TYPE(info) (*(int *)((char *)(info) + 520))

int SndGetSound(int soundEvent, void *info)
{
    FILE *f = fopen("sound.txt", "r");
    int type = 0;
    if (f) {
        if (fscanf(f, "%d", &type) != 1)
            type = 0;
        fclose(f);
    }
    SOUND_TYPE(info) = type;
    return 0;
}

int SndSetSound(int soundEvent, void *info, int suppressUI)
{
    FILE *f = fopen("sound.txt", "w");
    if (!f)
        return -1;
    fprintf(f, "%d\n", SOUND_TYPE(info));
    fclose(f);
    return 0;
}
