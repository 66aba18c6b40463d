using System;
using System.Collections.Generic;
using System.Linq;

namespace signalViewer.MathUtils
{
    public class Utils2
    {
        /// <summary>
        /// Plain pair of doubles; linearRegresion also uses it to return the slope in X and the
        /// intercept in Y.
        /// </summary>
        public class PointD
        {
            public PointD(double xv, double yv)
            {
                X = xv;
                Y = yv;
            }
            public double X;
            public double Y;
        }


        /// <summary>
        /// Returns the indices of local maxima at or above minHeight, each more than minDistSamples
        /// after the previously accepted peak and not exceeded by the samples that follow it within
        /// that distance; returns null for fewer than three samples.
        /// </summary>
        public static int[] findPeaks(float[] signal, float minHeight, int minDistSamples)
        {
            if (signal == null || signal.Length < 3)
            {
                return null;
            }
            var n = signal.Length;

            List<int> peaksIndexList = new List<int>();
            // Starting at 0 means a peak is only accepted once i exceeds minDistSamples.
            int lastPeakIndex = 0;

            for (int i = 1; i < n - 1; i++)
            {
                float before = signal[i - 1];
                float current = signal[i];
                float after = signal[i + 1];

                if (current < minHeight)
                {
                    continue;
                }

                // The sample must be strictly above its left neighbour but may equal its right
                // one, so on a flat top only the first sample qualifies.
                if (current > before && current >= after)
                {
                    // Example: with minDistSamples 3 and a peak at 5, the next accepted peak must
                    // be at 9 or later.
                    if (i - lastPeakIndex > minDistSamples)
                    {
                        int rangeEnd = i + minDistSamples;

                        if (rangeEnd >= signal.Length)
                        {
                            rangeEnd = signal.Length;
                        }
                        // The window runs from i to i+minDistSamples-1 and is cut short at the
                        // array end; with minDistSamples 3 and i 10 it holds samples 10, 11 and
                        // 12.
                        var range = new float[rangeEnd - i];
                        Array.Copy(signal, i, range, 0, range.Length);
                        float maxValue = range.Max();

                        // Rejects the candidate when a higher sample follows inside the window, so
                        // that later, higher sample can be taken as the peak instead.
                        if (current >= maxValue)
                        {
                            peaksIndexList.Add(i);
                            lastPeakIndex = i;
                        }
                    }
                }
            }
            return peaksIndexList.ToArray();
        }

        public static float[] detrend(float[] input)
        {

            float[] output = new float[input.Length];
            PointD[] vInputData = new PointD[input.Length];

            for (int i = 0; i < input.Length; i++)
            {
                // Points use x positions 1 to n, with the sample values as y.
                vInputData[i] = new PointD(i + 1, input[i]);
            }

            PointD reg = linearRegresion(vInputData);
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(input[i] - (reg.X * (i) + reg.Y));
            }

            return output;
        }

        /// <summary>
        /// Rescales linearly so the smallest sample maps to 0 and the largest to 1; for example, 2,
        /// 4, 6 become 0, 0.5, 1.
        /// </summary>
        public static float[] normalize(float[] input)
        {
            float[] output = new float[input.Length];

            var minValue = input.Min();
            var maxValue = input.Max();

            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(input[i] - minValue) / (maxValue - minValue);
            }

            return output;
        }

        public static float[] arrayAbs(float[] signal)
        {
            float[] output = new float[signal.Length];

            for (int i = 0; i < signal.Length; i++)
            {
                output[i] = Math.Abs(signal[i]);
            }

            return output;
        }

        /// <summary>
        /// Output has one element fewer than the input, with output[k] = signal[k+1] - signal[k].
        /// </summary>
        public static float[] diff(float[] signal)
        {
            float[] output = new float[signal.Length - 1];

            for (int i = 1; i < signal.Length; i++)
            {
                output[i - 1] = signal[i] - signal[i - 1];
            }

            return output;
        }

        #region linear regresion

        /// <summary>
        /// Fits a least-squares line using the closed-form sums, accumulated in decimal; the casts
        /// from double throw OverflowException for NaN, infinity or values beyond decimal range.
        /// </summary>
        public static PointD linearRegresion(PointD[] data)
        {
            decimal SUMx = 0;
            decimal SUMy = 0;
            decimal SUMxy = 0;
            decimal SUMx2 = 0;
            for (int i = 0; i < data.Length; i++)
            {
                SUMxy += (decimal)(data[i].X * data[i].Y);
                SUMx += (decimal)data[i].X;
                SUMy += (decimal)data[i].Y;
                SUMx2 += (decimal)(data[i].X * data[i].X);
            }

            // Both formulas share the denominator n·Σx² − (Σx)².
            decimal slope = ((decimal)data.Length * SUMxy - SUMx * SUMy) / ((decimal)data.Length * SUMx2 - SUMx * SUMx);
            decimal intercept = (SUMx2 * SUMy - SUMx * SUMxy) / ((decimal)data.Length * SUMx2 - SUMx * SUMx);

            // The result is packed as X = slope and Y = intercept, which detrend reads back.
            return new PointD((double)slope, (double)intercept);
        }
        #endregion
    }
}
