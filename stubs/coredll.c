/* Stand-in for PlaySound of coredll.dll, the Windows CE core library: there is no sound device
   here. It plays nothing; it tells whether the sound's file opens and names it on standard error,
   so that a run shows each sound asked for. Built into libcoredll.so beside ExplodeIt.exe. */
#include <stdio.h>

int PlaySound(const char *sound, void *module, int flags)
{
    FILE *file = fopen(sound, "rb");

    fprintf(stderr, "PlaySound: %s\n", sound);
    if (file == NULL)
        return 0;
    fclose(file);
    return 1;
}
