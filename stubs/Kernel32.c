/* Stand-in for Kernel32.dll (Windows timer): QueryPerformanceCounter/QueryPerformanceFrequency from clock_gettime. */
#include <stdint.h>
#include <time.h>

int QueryPerformanceCounter(int64_t *lpPerformanceCount)
{
    struct timespec ts;
    if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0) return 0;
    *lpPerformanceCount = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *lpFrequency)
{
    *lpFrequency = 1000000000;
    return 1;
}
