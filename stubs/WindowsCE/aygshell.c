/*
 * Stand-in for Windows CE's aygshell.dll: the vibration calls of NiceTrack's PPCLib. This
 * desktop has no vibration motor: each call prints one line to stderr.
 */
#include <stdio.h>
#include <stdint.h>

int Vibrate(int cvn, void *rgvn, uint32_t repeat, uint32_t timeout)
{
	fprintf(stderr, "aygshell: Vibrate(%d, %p, %u, %u)\n", cvn, rgvn, repeat, timeout);
	return 0;
}

int VibrateStop(void)
{
	fprintf(stderr, "aygshell: VibrateStop()\n");
	return 0;
}
