/*
 * Small numeric helpers over lists and arrays: shifting every value by a constant, building evenly
 * spaced ranges by step or by count, and finding local maxima and minima in a sampled signal. The
 * methods are static, share no state, and return new collections without changing their input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace signalViewer.MathUtils
{
    public class ArraysUtils
    {
        /// <summary>
        /// Returns null for null input; otherwise a new list of the same length with value
        /// subtracted from each element, leaving data unchanged.
        /// </summary>
        public static List<float> substractValue(List<float> data, float value)
        {
            if (data == null)
                return null;

            List<float> newofsetted = new List<float>(data.Count);

            for (int i = 0; i < data.Count; i++)
                newofsetted.Add(data[i] - value);

            return newofsetted;

        }

        public static float[] nonSortingUpperPercentiles(List<float> array, int from, int to, float[] percentiles)
        {
            throw new NotImplementedException("Method is not implemented because sorted set removes duplicates... needs to define own comparator or use another structure where we can store duplicates and remove values, even duplicates just one by one...");
        }

        /// <summary>
        /// Steps while the value stays at or below end, so end is included when hit exactly: (0, 1,
        /// 0.25) yields 0, 0.25, 0.5, 0.75, 1. A step of zero or less never leaves the loop when
        /// start &lt;= end.
        /// </summary>
        public static decimal[] linspace(decimal start, decimal end, decimal step)
        {
            List<decimal> result = new List<decimal>();
            for (decimal value = start; value <= end; value = value + step)
                result.Add(value);
            return result.ToArray();
        }
        /// <summary>
        /// Same stepping in integers; end is kept only if reached exactly, so (0, 10, 3) yields 0,
        /// 3, 6, 9.
        /// </summary>
        public static int[] linspace(int start, int end, int step)
        {
            List<int> result = new List<int>();
            for (int value = start; value <= end; value = value + step)
                result.Add(value);
            return result.ToArray();
        }

        /// <summary>
        /// Spreads elementsCount values evenly with both ends included, so (0, 1, 5) yields 0,
        /// 0.25, 0.5, 0.75, 1; a count of 1 gives just start and 0 an empty array.
        /// </summary>
        public static decimal[] linspace(decimal start, decimal end, int elementsCount)
        {
            return Enumerable.Range(0, elementsCount).Select(i => elementsCount == 1 ? start : start + (end - start) * i / (elementsCount - 1)).ToArray();
        }

        /// <summary>
        /// A rise then fall marks a maximum and a fall then rise a minimum; the first and last
        /// samples are never reported.
        /// </summary>
        public static int[] getPeaks( float [] data, bool detectMax, bool detectMin)
        {
            List<int> positions = new List<int>();
            float first = data[0];
            float delta = 0;
            float deltaNext = 0;
            for(int i = 1; i < (data.Length -1); i++)
            {
                delta = data[i]-data[i-1];
                deltaNext = data[i+1] - data[i];

                if ((delta > 0) && (deltaNext < 0) && (detectMax))
                    positions.Add(i);
                else if ((delta < 0) && (deltaNext > 0) && (detectMin))
                    positions.Add(i);
                else
                {
                    // A rise into a flat run: cnt walks to the first differing sample. A run
                    // lasting to the end stops the scan; a further climb means no peak; otherwise
                    // the run's middle is reported. For 0,1,2,2,2,1 at i = 2, cnt stops at 5 and
                    // index 3 is added.
                    if ((delta > 0) && (deltaNext == 0) && (detectMax))
                    {
                        int cnt = i+1; 
                        while((cnt < data.Length) && (data[cnt] == data[i]))
                            cnt++;

                        if (cnt == data.Length)
                            break;

                        if (data[cnt] > data[i])
                            i = cnt - 1; //continue to main cycle where we will start "detection" again
                        else
                        {
                            i = ((cnt - i)/2)+i;
                            positions.Add(i);
                        }                        
                    }
                    
                    // Mirror of the plateau case for a fall into a flat run: its middle is a
                    // minimum only if the signal rises after it.
                    if ((delta < 0) && (deltaNext == 0) && (detectMin))
                    {
                        int cnt = i + 1;
                        while ((cnt < data.Length) && (data[cnt] == data[i]))
                            cnt++;

                        if (cnt == data.Length)
                            break;

                        if (data[cnt] < data[i])
                            i = cnt - 1; //continue to main cycle where we will start "detection" again
                        else
                        {
                            i = ((cnt - i) / 2) + i;
                            positions.Add(i);
                        }
                    } 
                }



            }
                return positions.ToArray();
        }
    }
}
