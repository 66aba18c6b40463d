/*
 * Computes descriptive statistics once, in the constructor. NaNs are counted and dropped, and the
 * rest are sorted into an array that is kept for getPercentile. Min and max come from the ends of
 * that array, and the deviation, skewness and kurtosis come from population central moments. After
 * construction, the properties are plain values that any code may overwrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace signalViewer
{
    /// <summary>Descriptive statistics of a list of values (NaNs skipped and counted). start/end only record where the values came from.</summary>
    public class statistics
    {
        /// <summary>
        /// Holds the non-NaN values in ascending order, kept so that getPercentile can be called
        /// after construction.
        /// </summary>
        float[] sorted;

        /// <summary>
        /// Hidden from PropertyGrid views.
        /// </summary>
        [Browsable(false)]
        public graphPanel channel { get; set; }
        public string channelName { get; set; }
        public string markerInfo { get; set; }
        public int dataStart { get; set; }
        public int dataEnd { get; set; }
        public int nNAN { get; set; }
        public float min { get; set; }
        public float max { get; set; }
        public float range { get; set; }
        public float sum { get; set; }
        public float avg { get; set; }
        public float med { get; set; }
        public float dev { get; set; }
        public float skewness { get; set; }
        public float kurtosis { get; set; }
        public float perc25 { get; set; }
        public float perc75 { get; set; }
        public float perc90 { get; set; }
        public float perc95 { get; set; }
        public float perc99 { get; set; }
        public float perc99_9 { get; set; }
        public float perc99_99 { get; set; }
        public float perc99_999 { get; set; }

        public statistics(graphPanel gp, List<float> data) : this(gp, data, 0, 0, "None") { }

        public statistics(graphPanel gp, List<float> data, int start, int end) : this(gp, data, start, end, "None") { }

        public statistics(graphPanel gp, List<float> data, int start, int end, string markerInfo)
        {
            channel = gp;
            channelName = gp?.channelName;
            this.markerInfo = markerInfo ?? "None";
            dataStart = start;
            dataEnd = end;

            var vals = new List<float>(data.Count);
            // The sum is accumulated in double to limit rounding over many floats, then narrowed
            // to float. It is 0 for empty or all-NaN input.
            double s = 0;
            foreach (float v in data)
            {
                if (float.IsNaN(v)) { nNAN++; continue; }
                vals.Add(v);
                s += v;
            }
            sorted = vals.ToArray();
            Array.Sort(sorted);
            int n = sorted.Length;
            sum = (float)s;
            if (n == 0)
            {
                // Empty or all-NaN input gives NaN for every statistic except sum, which is 0, and
                // nNAN, which holds the count.
                min = max = range = avg = med = dev = skewness = kurtosis = float.NaN;
                perc25 = perc75 = perc90 = perc95 = perc99 = perc99_9 = perc99_99 = perc99_999 = float.NaN;
                return;
            }

            // These are population moments, divided by n. Skewness is m3/m2^1.5 and kurtosis
            // m4/m2^2, not excess. For 1, 2, 3, 4 the mean is 2.5, m2 = 1.25, dev ≈ 1.118,
            // skewness 0, and kurtosis 2.5625/1.5625 ≈ 1.64. Constant data gives m2 = 0, which
            // makes skewness and kurtosis NaN.
            double mean = s / n, m2 = 0, m3 = 0, m4 = 0;
            foreach (float v in sorted)
            {
                double d = v - mean, d2 = d * d;
                m2 += d2; m3 += d2 * d; m4 += d2 * d2;
            }
            m2 /= n; m3 /= n; m4 /= n;

            min = sorted[0];
            max = sorted[n - 1];
            range = max - min;
            avg = (float)mean;
            dev = (float)Math.Sqrt(m2);
            skewness = (float)(m3 / Math.Pow(m2, 1.5));
            kurtosis = (float)(m4 / (m2 * m2));
            med = getPercentile(50);
            perc25 = getPercentile(25);
            perc75 = getPercentile(75);
            perc90 = getPercentile(90);
            perc95 = getPercentile(95);
            perc99 = getPercentile(99);
            perc99_9 = getPercentile(99.9f);
            perc99_99 = getPercentile(99.99f);
            perc99_999 = getPercentile(99.999f);
        }

        /// <summary>Percentile of the values, pct in percent (0-100), linearly interpolated between neighbouring ranks.</summary>
        public float getPercentile(float pct)
        {
            int n = sorted.Length;
            if (n == 0) return float.NaN;
            // pct is clamped to 0..100 and mapped to a fractional rank. For sorted 10, 20, 30, 40,
            // 50 and pct 90, pos = 3.6, so the result is 40 + 0.6 × 10 = 46.
            double pos = Math.Min(Math.Max(pct, 0), 100) / 100.0 * (n - 1);
            int lo = (int)pos;
            // At pct 100, or with a single value, lo is the last index, and returning here avoids
            // reading past the end of the array.
            if (lo >= n - 1) return sorted[n - 1];
            return (float)(sorted[lo] + (pos - lo) * (sorted[lo + 1] - sorted[lo]));
        }
    }
}
