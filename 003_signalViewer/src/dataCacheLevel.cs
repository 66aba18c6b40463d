using System.Collections.Generic;

namespace signalViewer
{
    /// <summary>One data layer of a channel: level 0 is the raw signal, the others are processing results.</summary>
    public class dataCacheLevel
    {
        const int samplesPerBin = 64;

        public string name { get; set; }
        public List<float> data;
        /// <summary>Level of detail: each bin pre-aggregates samplesPerBin consecutive samples; null when not built.</summary>
        public binBase[] zoomedCache;
        /// <summary>Zoomed bins per raw sample.</summary>
        public double zoomedScale = 1.0 / samplesPerBin;

        public dataCacheLevel(string name, List<float> data)
        {
            this.name = name;
            this.data = data ?? new List<float>();
        }

        public void rebuildZoomedCache()
        {
            var cache = new binBase[(data.Count + samplesPerBin - 1) / samplesPerBin];
            for (int b = 0; b < cache.Length; b++)
            {
                var bin = new binBase(float.NaN, b);
                bin.startIndex = b * samplesPerBin;
                int end = System.Math.Min(data.Count, bin.startIndex + samplesPerBin);
                for (int i = bin.startIndex; i < end; i++)
                {
                    float v = data[i];
                    if (float.IsNaN(v)) continue;
                    if (bin.binMembers == 0 || v < bin.min) bin.min = v;
                    if (bin.binMembers == 0 || v > bin.max) bin.max = v;
                    bin.binMembers++;
                }
                cache[b] = bin;
            }
            zoomedCache = cache;
        }
    }
}
