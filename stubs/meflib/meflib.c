/*
 * Stand-in for the native meflib (a MEF 3 reader), which can't be had here.
 * It exports the 11 DLL_* functions that MeflibDotnet (002_MeflibDotnet/src/MefInterface.cs) calls,
 * and reads a session from this plain layout instead of MEF 3 files:
 *
 *   <session folder>/<channel name>.txt   one file per channel, channels in name order
 *     line 1: sampling frequency in Hz
 *     line 2: start time in microseconds since 1970-01-01
 *     then:   one integer sample per line
 *
 * The password is not used. A path that is not a folder, or a folder with no channel file, gives NULL,
 * as the real library does for a wrong path.
 */
#include <dirent.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MEF_NAN INT_MIN

typedef struct {
    char *name;
    double frequency;
    long long start_time;
    long long count;
    int *samples;
} channel_t;

typedef struct {
    int num_channels;
    channel_t *channels;
} session_t;

static int by_name(const void *a, const void *b)
{
    return strcmp(((const channel_t *)a)->name, ((const channel_t *)b)->name);
}

static int read_channel(const char *path, channel_t *ch)
{
    FILE *f = fopen(path, "r");
    long long capacity = 1024, value;
    if (!f) return 0;
    if (fscanf(f, "%lf %lld", &ch->frequency, &ch->start_time) != 2) { fclose(f); return 0; }
    ch->count = 0;
    ch->samples = malloc(capacity * sizeof(int));
    while (fscanf(f, "%lld", &value) == 1) {
        if (ch->count == capacity) ch->samples = realloc(ch->samples, (capacity *= 2) * sizeof(int));
        ch->samples[ch->count++] = (int)value;
    }
    fclose(f);
    return 1;
}

static long long channel_end_time(const channel_t *ch)
{
    return ch->start_time + (long long)(ch->count * 1000000.0 / ch->frequency);
}

void *DLL_read_MEF_session(const char *sess_path, const char *password)
{
    DIR *dir = opendir(sess_path);
    struct dirent *entry;
    session_t *s;
    (void)password;
    if (!dir) return NULL;
    s = calloc(1, sizeof(session_t));
    while ((entry = readdir(dir)) != NULL) {
        size_t len = strlen(entry->d_name);
        char path[4096];
        channel_t ch;
        if (len < 5 || strcmp(entry->d_name + len - 4, ".txt") != 0) continue;
        snprintf(path, sizeof(path), "%s/%s", sess_path, entry->d_name);
        if (!read_channel(path, &ch)) continue;
        ch.name = strndup(entry->d_name, len - 4);
        s->channels = realloc(s->channels, (s->num_channels + 1) * sizeof(channel_t));
        s->channels[s->num_channels++] = ch;
    }
    closedir(dir);
    if (s->num_channels == 0) { free(s); return NULL; }
    qsort(s->channels, s->num_channels, sizeof(channel_t), by_name);
    return s;
}

void DLL_free_session(void *session)
{
    session_t *s = session;
    for (int i = 0; i < s->num_channels; i++) {
        free(s->channels[i].name);
        free(s->channels[i].samples);
    }
    free(s->channels);
    free(s);
}

double DLL_get_sampling_frequency(void *session)
{
    session_t *s = session;
    double max = 0;
    for (int i = 0; i < s->num_channels; i++)
        if (s->channels[i].frequency > max) max = s->channels[i].frequency;
    return max;
}

double DLL_get_channel_sampling_frequency(void *session, int channel_index)
{
    return ((session_t *)session)->channels[channel_index].frequency;
}

long long DLL_read_session_start_time(void *session)
{
    session_t *s = session;
    long long start = s->channels[0].start_time;
    for (int i = 1; i < s->num_channels; i++)
        if (s->channels[i].start_time < start) start = s->channels[i].start_time;
    return start;
}

long long DLL_read_session_end_time(void *session)
{
    session_t *s = session;
    long long end = channel_end_time(&s->channels[0]);
    for (int i = 1; i < s->num_channels; i++)
        if (channel_end_time(&s->channels[i]) > end) end = channel_end_time(&s->channels[i]);
    return end;
}

int DLL_get_num_channels(void *session)
{
    return ((session_t *)session)->num_channels;
}

int DLL_read_session_channel_names(void *session, char **channel_names)
{
    session_t *s = session;
    for (int i = 0; i < s->num_channels; i++) channel_names[i] = s->channels[i].name;
    return s->num_channels;
}

long long DLL_read_channel_number_of_samples(void *session, int channel_index)
{
    return ((session_t *)session)->channels[channel_index].count;
}

long long DLL_read_samples(void *session, int channel_index, long long start_sample, long long end_sample, int *output)
{
    channel_t *ch = &((session_t *)session)->channels[channel_index];
    long long n = 0;
    for (long long i = start_sample; i < end_sample; i++, n++)
        output[n] = (i >= 0 && i < ch->count) ? ch->samples[i] : MEF_NAN;
    return n;
}

long long DLL_read_samples_time(void *session, int channel_index, long long start_time, long long end_time, int *output)
{
    channel_t *ch = &((session_t *)session)->channels[channel_index];
    long long first = (long long)((start_time - ch->start_time) / 1000000.0 * ch->frequency);
    long long n = (long long)((end_time - start_time) / 1000000.0 * ch->frequency) + 1;
    return DLL_read_samples(session, channel_index, first, first + n, output);
}
