/*
 * Declares the native entry points of meflib.dll, all called with the Cdecl convention.
 * ReadMEFSession returns an opaque session handle that every other call takes as its first
 * argument, and FreeMEFSession releases it. The channel-name and sample calls write into arrays
 * the caller allocates, so the caller decides their size.
 */
using System;
using System.Runtime.InteropServices;

namespace MeflibDotnet
{
    internal static class MefInterface
    {
        /// <summary>
        /// Sentinel sample value. MefSession turns every sample equal to it into float.NaN.
        /// </summary>
        internal static readonly int MEF_NAN = Int32.MinValue;

        /// <summary>
        /// The strings are marshalled as ANSI, the DllImport default. MefSession treats a returned
        /// IntPtr.Zero as a failed open.
        /// </summary>
        [DllImport("meflib.dll", EntryPoint = "DLL_read_MEF_session", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ReadMEFSession(string sessPath, string password);
        
        [DllImport("meflib.dll", EntryPoint = "DLL_free_session", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FreeMEFSession(IntPtr session);

        [DllImport("meflib.dll", EntryPoint = "DLL_get_sampling_frequency", CallingConvention = CallingConvention.Cdecl)]
        internal static extern double ReadSamplingFrequency(IntPtr session);

        [DllImport("meflib.dll", EntryPoint = "DLL_get_channel_sampling_frequency", CallingConvention = CallingConvention.Cdecl)]
        internal static extern double ReadChannelSamplingFrequency(IntPtr session, int channelIndex);

        [DllImport("meflib.dll", EntryPoint = "DLL_read_session_start_time", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long GetSessionStartTime(IntPtr session);

        [DllImport("meflib.dll", EntryPoint = "DLL_read_session_end_time", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long GetSessionEndTime(IntPtr session);

        [DllImport("meflib.dll", EntryPoint = "DLL_get_num_channels", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetNumChannels(IntPtr session);

        /// <summary>
        /// The array must already have one slot per channel (GetNumChannels). Each slot receives a
        /// pointer that MefSession reads with Marshal.PtrToStringAnsi. The int result is not used
        /// by MefSession.
        /// </summary>
        [DllImport("meflib.dll", EntryPoint = "DLL_read_session_channel_names", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ReadSessionChannelNames(IntPtr session, [Out] IntPtr[] channelNames);

        [DllImport("meflib.dll", EntryPoint = "DLL_read_channel_number_of_samples", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long ReadChannelNumberOfSamples(IntPtr session, int channelIndex);

        /// <summary>
        /// No buffer length is passed, so the output array must have room for the whole range.
        /// MefSession allocates exactly endSample - startSample ints.
        /// </summary>
        [DllImport("meflib.dll", EntryPoint = "DLL_read_samples", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long ReadSamples(IntPtr session, int channelIndex, long startSample, long endSample,
                                                [Out] int[] output);
        
        /// <summary>
        /// Times are microseconds, the same unit as the session start and end times. MefSession
        /// sizes the buffer from the duration and the channel's sampling frequency.
        /// </summary>
        [DllImport("meflib.dll", EntryPoint = "DLL_read_samples_time", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long ReadSamplesTime(IntPtr session, int channelIndex, long startTime, long endTime,
                                                [Out] int[] output);
    }
}
