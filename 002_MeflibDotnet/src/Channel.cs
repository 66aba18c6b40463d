/*
 * Represents a named signal channel whose integer samples are read on demand through a callback,
 * not held in memory; the sampling frequency defaults to 1.
 */
using System;

namespace MeflibDotnet
{
    public class Channel
    {
        public string Name { get; set; }
        public double SamplingFrequency { get; set; } = 1;
        public LongList<int> Samples { get; set; }

        public Channel(string name, 
                       Action<long, long, int[]> itemGetter, long samples)
        {
            Name = name;
            Samples = new LongList<int>(itemGetter, samples);
        }
    }
}
