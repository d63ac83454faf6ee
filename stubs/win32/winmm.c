/* Stand-in for the Windows host's winmm.dll: the wave volume is kept, so that waveOutGetVolume
   returns what waveOutSetVolume set (low word left channel, high word right). */

static unsigned int volume = 0xFFFFFFFF;

unsigned int waveOutSetVolume(void *hwo, unsigned int dwVolume)
{
    volume = dwVolume;
    return 0;
}

unsigned int waveOutGetVolume(void *hwo, unsigned int *pdwVolume)
{
    *pdwVolume = volume;
    return 0;
}
