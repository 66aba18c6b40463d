/*
 * Opens a MEF session through the native library and keeps its handle for the life of the object.
 * From the handle it builds one Channel per native channel, with its name, sample count and a
 * delegate that reads samples by channel index. It also loads sampling frequencies and start and
 * end times. Public reads map a Channel back to its index, fill an int buffer, and convert MEF_NAN
 * samples to float.NaN. The handle is freed by the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MeflibDotnet
{
    public class MefSession
    {
        /// <summary>
        /// The lambdas built in CreateChannel read this field, so they capture this instance. A
        /// live Channel therefore keeps the session from being finalized.
        /// </summary>
        IntPtr session = IntPtr.Zero;
        public IList<Channel> Channels { get; set; }
        public double SamplingFrequency { get; private set; }
        public DateTime StartTime { get; }
        public DateTime EndTime { get; }

        public MefSession(string sessPath, string password)
        {
            session = MefInterface.ReadMEFSession(sessPath, password);

            if (session == IntPtr.Zero)
            {
                throw new InvalidOperationException("Invalid MEF session path or password.");
            }

            IntPtr[] channelNames = new IntPtr[MefInterface.GetNumChannels(session)];

            MefInterface.ReadSessionChannelNames(session, channelNames);

            // The position i becomes the native channel index. Channels keeps native order, which
            // IndexOf in the public reads relies on.
            Channels = channelNames.Select((p, i) => CreateChannel(Marshal.PtrToStringAnsi(p), i)).ToArray();
            // Must run after Channels is assigned, because it iterates over it.
            LoadChannelSamplingFrequencies();

            StartTime = DateTimeUtils.FromUnixTimestampMicroseconds(MefInterface.GetSessionStartTime(session));
            EndTime = DateTimeUtils.FromUnixTimestampMicroseconds(MefInterface.GetSessionEndTime(session));
        }

        private void LoadChannelSamplingFrequencies()
        {
            SamplingFrequency = MefInterface.ReadSamplingFrequency(session);

            if (SamplingFrequency == 0)
            {
                SamplingFrequency = 1;
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                Channels[i].SamplingFrequency = MefInterface.ReadChannelSamplingFrequency(session, i);
            }
            // Worked example: a session frequency of 0 becomes 1, and channel frequencies 0, 256
            // and 512 give 512. The channel reading 0 then inherits 512. With no channels, Max on
            // the empty sequence throws InvalidOperationException.
            SamplingFrequency = Math.Max(SamplingFrequency, Channels.Select(x => x.SamplingFrequency).Max());
            foreach (var channel in Channels)
            {
                if (channel.SamplingFrequency == 0)
                {
                    channel.SamplingFrequency = SamplingFrequency;
                }
            }
        }

        private Channel CreateChannel(string name, int index)
        {
            return new Channel(name, (start, end, buffer) => MefInterface.ReadSamples(session, index, start, end, buffer),
                MefInterface.ReadChannelNumberOfSamples(session, index));
        }

        public long ReadChannelNumberOfSamples(int channelIndex)
        {
            return MefInterface.ReadChannelNumberOfSamples(session, channelIndex);
        }

        public IList<float> ReadSamples(Channel channel, long startSample, long endSample)
        {
            // A Channel not in the list gives index -1, which the private overload rejects with
            // ArgumentOutOfRangeException.
            return ReadSamplesFloat(Channels.IndexOf(channel), startSample, endSample);
        }

        public IList<float> ReadSamplesTime(Channel channel, long startTime, long endTime)
        {
            return ReadSamplesFloatTime(Channels.IndexOf(channel), startTime, endTime);
        }

        private IList<int> ReadSamples(int channelIndex, long start, long end)
        {
            if (channelIndex < 0 || channelIndex >= Channels.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(channelIndex), channelIndex, string.Empty);
            }
            // The buffer length is end - start, so start 100 and end 150 read 50 samples.
            int[] arr = new int[end - start];
            MefInterface.ReadSamples(session, channelIndex, start, end, arr);
            return arr;
        }

        private IList<int> ReadSamplesTime(int channelIndex, long startTime, long endTime)
        {
            if (channelIndex < 0 || channelIndex >= Channels.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(channelIndex), channelIndex, string.Empty);
            }
            double samplingFrequency = Channels[channelIndex].SamplingFrequency;
            // Worked example: 2,000,000 µs at 256 Hz gives 2 s × 256 = 512, truncated, plus one
            // slot, for 513 ints.
            int[] arr = new int[(int)((endTime - startTime) / 1000000.0 * samplingFrequency) + 1];
            MefInterface.ReadSamplesTime(session, channelIndex, startTime, endTime, arr);
            return arr;
        }

        private IList<float> ReadSamplesFloat(int channelIndex, long startSample, long endSample)
        {
            // Samples are widened to float, and only the MEF_NAN sentinel becomes NaN.
            return ReadSamples(channelIndex, startSample, endSample).Select(i => i != MefInterface.MEF_NAN ? i : float.NaN).ToList();
        }

        private IList<float> ReadSamplesFloatTime(int channelIndex, long startTime, long endTime)
        {
            return ReadSamplesTime(channelIndex, startTime, endTime).Select(i => i != MefInterface.MEF_NAN ? i : float.NaN).ToList();
        }

        /// <summary>
        /// Release happens only when the garbage collector finalizes this object. This also covers
        /// a constructor that threw after a non-zero handle was stored, while a zero handle is
        /// skipped.
        /// </summary>
        ~MefSession()
        {
            if (session != IntPtr.Zero)
            {
                MefInterface.FreeMEFSession(session);
            }
        }
    }
}
