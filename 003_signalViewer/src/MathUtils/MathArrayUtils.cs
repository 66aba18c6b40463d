namespace signalViewer.MathUtils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;

    /// <summary>
    /// Class for referencing methods for array calculations.
    /// Should have at least from &lt; to.
    /// Should be not null.
    /// Should be not empty.
    /// </summary>
    public class MathArrayUtils
    {

        /// <summary>
        /// A helper class for minMaxSlope.
        /// </summary>
        /// <typeparam name="T1">Generic template for first parameter</typeparam>
        /// <typeparam name="T2">Generic template for second parameter</typeparam>
        public class MutableTuple<T1, T2>
        {
            /// <summary>
            /// x holds an index and y a value in minMaxSlope; both are settable so the running
            /// minimum and maximum are updated in place.
            /// </summary>
            public T1 x { get; set; }
            public T2 y { get; set; }

            public MutableTuple(T1 x, T2 y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static float min(List<float> a, int from, int to)
        {
            // The range is half-open, [from, to). Bad indices throw from minKV; this overload does
            // not turn them into NaN.
            return minKV(a, from, to).Value;
        }

        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double min(List<double> a, int from, int to)
        {
            // This overload reports null, empty and out-of-order input as NaN instead of letting
            // minKV throw.
            if (a == null)
                return double.NaN;

            if (a.Count == 0)
                return double.NaN;

            if (from < 0)
                return double.NaN;

            if (to > a.Count)
                return double.NaN;

            if (to < from)
                return double.NaN;


            return minKV(a, from, to).Value;
        }


        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <returns></returns>
        public static double min(List<double> a)
        {
            if (a == null)
                return double.NaN;

            if (a.Count == 0)
                return double.NaN;

            return minKV(a, 0, a.Count).Value;
        }


        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <returns></returns>
        public static float min(List<float> a)
        {
            // Unlike the List<double> overload, null or empty input is not turned into NaN here;
            // the call into minKV throws.
            return minKV(a, 0, a.Count).Value;
        }


        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns>KeyValuePair, where KEY is index an array, and VALUE is min value of array.</returns>
        public static KeyValuePair<int, float> minKV(List<float> a, int from, int to)
        {
            if (from > a.Count)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Count)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            // The element at from seeds the result, so from must be a valid index of a.
            int indexOfMin = from;
            float minValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                // NaN elements are skipped, so they never replace the current minimum.
                if (float.IsNaN(a[i]))
                    continue;

                // A NaN seed is replaced by the first non-NaN value. Otherwise every later
                // comparison would be false, because any comparison with NaN is false.
                if (float.IsNaN(minValue))
                    minValue = a[i];

                // Only a strictly smaller value replaces the minimum, so ties keep the earliest
                // index.
                if (minValue > a[i])
                {
                    minValue = a[i];
                    indexOfMin = i;
                }
            }
            return new KeyValuePair<int, float>(indexOfMin, minValue);
        }



        /// <summary>
        /// Finds lowest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns>KeyValuePair, where KEY is index an array, and VALUE is min value of array.</returns>
        public static KeyValuePair<int, double> minKV(List<double> a, int from, int to)
        {
            if (from > a.Count)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Count)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMin = from;
            double minValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (double.IsNaN(a[i]))
                    continue;

                if (double.IsNaN(minValue))
                    minValue = a[i];

                if (minValue > a[i])
                {
                    minValue = a[i];
                    indexOfMin = i;
                }
            }
            return new KeyValuePair<int, double>(indexOfMin, minValue);
        }


        /// <summary>
        /// The array overloads follow the same rule: [from, to) is half-open and bad indices throw.
        /// </summary>
        public static float min(float[] a, int from, int to)
        {
            return minKV(a, from, to).Value;
        }

        public static double min(double[] a, int from, int to)
        {
            return minKV(a, from, to).Value;
        }


        public static double min(double[] a)
        {
            return minKV(a, 0, a.Length).Value;
        }


        public static float min(float[] a)
        {
            return minKV(a, 0, a.Length).Value;
        }


        public static KeyValuePair<int, float> minKV(float[] a, int from, int to)
        {
            // This has the same checks and contract as the List<float> overload. The index also
            // moves when a NaN seed is replaced.
            if (from > a.Length)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Length)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMin = from;
            float minValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (float.IsNaN(a[i]))
                    continue;

                // The index moves with the value, so the key points at the first non-NaN element
                // that took over a NaN seed.
                if (float.IsNaN(minValue))
                {
                    minValue = a[i];
                    indexOfMin = i;
                }

                if (minValue > a[i])
                {
                    minValue = a[i];
                    indexOfMin = i;
                }
            }

            // A key of -1 means the range held no non-NaN value.
            if (float.IsNaN(minValue))
                indexOfMin = -1;

            return new KeyValuePair<int, float>(indexOfMin, minValue);
        }


        public static KeyValuePair<int, double> minKV(double[] a, int from, int to)
        {
            if (from > a.Length)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Length)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMin = from;
            double minValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (double.IsNaN(a[i]))
                    continue;

                if (double.IsNaN(minValue))
                    minValue = a[i];

                if (minValue > a[i])
                {
                    minValue = a[i];
                    indexOfMin = i;
                }
            }

            // A key of -1 means the range held no non-NaN value.
            if (double.IsNaN(minValue))
                indexOfMin = -1;

            return new KeyValuePair<int, double>(indexOfMin, minValue);
        }




        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static float max(List<float> a, int from, int to)
        {
            // This has the same range rules as min. Out-of-range indices throw rather than
            // returning NaN.
            return maxKV(a, from, to).Value;
        }

        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double max(List<double> a, int from, int to)
        {
            return maxKV(a, from, to).Value;
        }


        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <returns></returns>
        public static double max(List<double> a)
        {
            // An empty list throws, because the seed reads a[0].
            return maxKV(a, 0, a.Count).Value;
        }


        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <returns></returns>
        public static float max(List<float> a)
        {
            return maxKV(a, 0, a.Count).Value;
        }


        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns>KeyValuePair, where KEY is index an array, and VALUE is max value of array.</returns>
        public static KeyValuePair<int, float> maxKV(List<float> a, int from, int to)
        {
            if (from > a.Count)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Count)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            // The element at from seeds the search. Only a strictly greater value replaces it, so
            // ties keep the earliest index.
            int indexOfMax = from;
            float maxValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (float.IsNaN(a[i]))
                    continue;

                // A NaN seed gives way to the first non-NaN value, since comparisons with NaN are
                // always false.
                if (float.IsNaN(maxValue))
                    maxValue = a[i];

                if (maxValue < a[i])
                {
                    maxValue = a[i];
                    indexOfMax = i;
                }
            }

            // A key of -1 signals that every value in the range was NaN.
            if (float.IsNaN(maxValue))
                indexOfMax = -1;

            return new KeyValuePair<int, float>(indexOfMax, maxValue);
        }



        /// <summary>
        /// Finds highest value in subset of Spectrum.
        /// </summary>
        /// <param name="a">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns>KeyValuePair, where KEY is index an array, and VALUE is max value of array.</returns>
        public static KeyValuePair<int, double> maxKV(List<double> a, int from, int to)
        {
            if (from > a.Count)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Count)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMax = from;
            double maxValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (double.IsNaN(a[i]))
                    continue;

                if (double.IsNaN(maxValue))
                    maxValue = a[i];

                if (maxValue < a[i])
                {
                    maxValue = a[i];
                    indexOfMax = i;
                }
            }

            if (double.IsNaN(maxValue))
                indexOfMax = -1;

            return new KeyValuePair<int, double>(indexOfMax, maxValue);
        }



        public static float max(float[] a, int from, int to)
        {
            return maxKV(a, from, to).Value;
        }

        public static double max(double[] a, int from, int to)
        {
            return maxKV(a, from, to).Value;
        }


        public static double max(double[] a)
        {
            return maxKV(a, 0, a.Length).Value;
        }


        public static float max(float[] a)
        {
            return maxKV(a, 0, a.Length).Value;
        }


        public static KeyValuePair<int, float> maxKV(float[] a, int from, int to)
        {
            if (from > a.Length)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Length)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMax = from;
            float maxValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (float.IsNaN(a[i]))
                    continue;

                if (float.IsNaN(maxValue))
                    maxValue = a[i];

                if (maxValue < a[i])
                {
                    maxValue = a[i];
                    indexOfMax = i;
                }
            }

            if (float.IsNaN(maxValue))
                indexOfMax = -1;

            return new KeyValuePair<int, float>(indexOfMax, maxValue);
        }


        public static KeyValuePair<int, double> maxKV(double[] a, int from, int to)
        {
            if (from > a.Length)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Length)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMax = from;
            double maxValue = a[from];
            for (int i = from + 1; i < to; i++)
            {
                if (double.IsNaN(a[i]))
                    continue;

                if (double.IsNaN(maxValue))
                    maxValue = a[i];

                if (maxValue < a[i])
                {
                    maxValue = a[i];
                    indexOfMax = i;
                }
            }

            if (double.IsNaN(maxValue))
                indexOfMax = -1;

            return new KeyValuePair<int, double>(indexOfMax, maxValue);
        }








        /// <summary>
        /// This compares magnitudes. The key is the index of the element with the largest absolute
        /// value, and the value is that magnitude, not the signed element. For example, {3, -7, 5}
        /// gives (1, 7).
        /// </summary>
        public static KeyValuePair<int, float> maxAbsKV(List<float> a, int from, int to)
        {
            if (from > a.Count)
                throw new IndexOutOfRangeException("Index FROM is greater than length of array!");
            if (to > a.Count)
                throw new IndexOutOfRangeException("Index TO is greater than length of array!");
            if (from < 0)
                throw new IndexOutOfRangeException("Index FROM is less than zero!");
            if (to < 0)
                throw new IndexOutOfRangeException("Index TO is less than zero!");
            if (from > to)
                throw new ArgumentException("FROM index is greater than TO index");

            int indexOfMax = from;
            float maxValue = Math.Abs(a[from]);
            for (int i = from + 1; i < to; i++)
            {
                if (float.IsNaN(a[i]))
                    continue;

                if (float.IsNaN(maxValue))
                    maxValue = Math.Abs(a[i]);

                if (maxValue < Math.Abs(a[i]))
                {
                    maxValue = Math.Abs(a[i]);
                    indexOfMax = i;
                }
            }

            if (float.IsNaN(maxValue))
                indexOfMax = -1;

            return new KeyValuePair<int, float>(indexOfMax, maxValue);
        }

        /// <summary>
        /// Sum for subset of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double sum(List<float> array, int from, int to)
        {
            // There are no range checks. An empty range returns 0, and indices outside the list
            // throw. Accumulating in double keeps float rounding from compounding.
            double sum = 0;
            for (int i = from; i < to; i++) {
                sum += array[i];
            }
            return sum;
        }

        /// <summary>
        /// Product for subset of Spectrum. Multiplies elements of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double product(List<float> array, int from, int to)
        {
            double prod = 1; // Identity for multiplication
            // An empty range returns 1. No range checks are made.
            for (int i = from; i < to; i++) {
                prod *= array[i];
            }

            return prod;
        }

        /// <summary>
        /// Sum of Spectrums elements in power of ${power}.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <param name="power">How exponential is needed sum.</param>
        /// <returns></returns>
        public static double powerSum(List<float> array, int from, int to, double power)
        {
            double sum = 0;
            for (int i = from; i < to; i++) {
                // Math.Pow of a negative value to a non-integer power is NaN, which makes the
                // whole sum NaN.
                sum += Math.Pow(array[i], power);
            }

            return sum;
        }


        public static double normalizedPowerSum(List<float> array, int from, int to, double normalizationFactor, double power)
        {
            // Each element is shifted by normalizationFactor before it is raised to the power.
            // xthMoment passes -mean, which makes this the sum of central deviations. For example,
            // {1, 2, 3} with factor -2 and power 2 gives 1 + 0 + 1 = 2.
            double sum = 0;
            for (int i = from; i < to; i++) {
                sum += Math.Pow(array[i] + normalizationFactor, power);
            }

            return sum;
        }

        /// <summary>
        /// Mean (mathematical expectation) of subset of Spectrum. 
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double mean(List<float> array, int from, int to, double sum = double.NaN)
        {
            // to is not checked against Count; indices past the end throw inside sum.
            if (array == null || array.Count == 0 || from > to || from < 0 || to < 0)
                return double.NaN;

            // A precomputed sum may be passed to skip the loop, with NaN meaning compute it. It
            // must cover the same [from, to) range.
            sum = double.IsNaN(sum) ? MathArrayUtils.sum(array, from, to) : sum;
            // from == to gives 0 / 0, which is NaN in double arithmetic.
            return sum / (double)(to - from); // exception will never be thrown
        }

        /// <summary>
        /// Variance of subset of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double variance(List<float> array, int from, int to, double secondMoment = double.NaN)
        {
            if (array == null || array.Count == 0 || from > to || from < 0 || to < 0)
                return double.NaN;

            // This is the population variance: the second central moment divided by N, not N - 1.
            // For example, {1, 2, 3} gives 2 / 3. A supplied value is returned unchanged.
            secondMoment = double.IsNaN(secondMoment) ? xthMoment(array, from, to, 2.0, double.NaN, double.NaN) : secondMoment;

            return secondMoment;
        }


        public static double unbiasedVariance(List<float> array, int from, int to, double unbaised2ndMoment = double.NaN)
        {
            if (array == null || array.Count == 0 || from > to || from < 0 || to < 0)
                return double.NaN;


            // This divides by N - 1, so {1, 2, 3} gives 2 / 2 = 1. A one-element range gives 0 /
            // 0, which is NaN.
            unbaised2ndMoment = double.IsNaN(unbaised2ndMoment) ? unbiasedXthMoment(array, from, to, 2.0, double.NaN, double.NaN) : unbaised2ndMoment;

            return unbaised2ndMoment;
        }


        /// <summary>
        /// Standard deviation of subset of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double std(List<float> array, int from, int to, double variance = double.NaN)
        {
            if (array == null || array.Count == 0 || from > to || from < 0 || to < 0)
                return double.NaN;

            // This uses the population variance, so the result is the N-divided standard
            // deviation.
            variance = double.IsNaN(variance) ? MathArrayUtils.variance(array, from, to, double.NaN) : variance;
            // sqrt is defined

            return Math.Sqrt(variance);
        }

        /// <summary>
        /// x-th normed central moment of subset of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <param name="x">Parameter of power.</param>
        /// <param name="mean">Precalculated mean value. Leave NaN, to do automatically.</param>
        /// <param name="normalizedPowerSum">Precalculated normalized power sum. Leave NaN, to do automatically.</param>
        /// <returns></returns>
        public static double xthMoment(List<float> array, int from, int to, double x, double mean = double.NaN, double normalizedPowerSum = double.NaN)
        {
            if (array == null || array.Count == 0 || from > to || from < 0 || to < 0)
                return double.NaN;

            // Mean and power sum may be passed in precomputed, with NaN meaning compute. A
            // supplied power sum must be of (value - mean)^x over the same range, because it is
            // divided by to - from here.
            mean = double.IsNaN(mean) ? MathArrayUtils.mean(array, from, to, double.NaN) : mean;
            normalizedPowerSum = double.IsNaN(normalizedPowerSum) ? MathArrayUtils.normalizedPowerSum(array, from, to, -mean, x) : normalizedPowerSum;
            return normalizedPowerSum / (double)(to - from);
        }


        public static double unbiasedXthMoment(List<float> array, int from, int to, double x, double mean = double.NaN, double normalizedPowerSum = double.NaN)
        {
            // This divides by N - 1 instead of N, and unlike xthMoment it does not check its
            // arguments first.
            mean = double.IsNaN(mean) ? MathArrayUtils.mean(array, from, to, double.NaN) : mean;
            normalizedPowerSum = double.IsNaN(normalizedPowerSum) ? MathArrayUtils.normalizedPowerSum(array, from, to, -mean, x) : normalizedPowerSum;
            double d = (double)(to - from);
            return normalizedPowerSum / (d - 1.0);
        }


        public static double signalEnergy(List<float> array, int from, int to)
        {
            // This is the sum of squares over [from, to). For example, {1, -2, 2} gives 9.
            return MathArrayUtils.powerSum(array, from, to, 2.0);
        }


        public static double signalPower(List<float> array, int from, int to)
        {
            // Energy is divided by 2N + 1, where N = to - from. For 4 samples with energy 18 this
            // gives 18 / 9 = 2.
            return 1.0 / (2.0 * (double)(to - from) + 1.0) * MathArrayUtils.signalEnergy(array, from, to);
        }

        /// <summary>
        /// Kurtosis of subset of Spectrum.
        /// </summary>
        /// <param name="array">Wide set of data</param>
        /// <param name="from">Subset from where data is analyzed.</param>
        /// <param name="to">Subset to where data is analyzed.</param>
        /// <returns></returns>
        public static double kurtosis(List<float> array, int from, int to, double fourthMoment = double.NaN, double variance = double.NaN)
        {
            // This is the population fourth moment over the squared population variance, not the
            // excess kurtosis. For example, {-1, 1} gives 1 / 1 = 1. Either input may be
            // precomputed, with NaN meaning compute. Constant data gives 0 / 0, which is NaN.
            fourthMoment = double.IsNaN(fourthMoment) ? MathArrayUtils.xthMoment(array, from, to, 4.0, double.NaN, double.NaN) : fourthMoment;
            variance = double.IsNaN(variance) ? MathArrayUtils.variance(array, from, to, double.NaN) : variance;
            return fourthMoment / (variance * variance);
        }


        public static double smallKurtosis(List<float> array, int from, int to, double g2 = double.NaN)
        {
            // g2 is the excess kurtosis (kurtosis - 3). A supplied g2 must already have 3
            // subtracted.
            g2 = double.IsNaN(g2) ? MathArrayUtils.kurtosis(array, from, to, double.NaN, double.NaN) - 3.0 : g2;
            // Sample-size correction with n = to - from: ((n - 1)((n + 1)g2 + 6)) / ((n - 2)(n -
            // 3)). n must be above 3, because n of 2 or 3 zeroes the divisor. For example, n = 4
            // and g2 = 0 give 3 * 6 / 2 = 9.
            return ((double)((to - from) - 1) * ((double)((to - from) + 1) * g2 + 6.0)) / ((double)((to - from) - 2) * (double)((to - from) - 3));
        }

        public static double largeKurtosis(List<float> array, int from, int to, double fourthMoment = double.NaN, double variance = double.NaN)
        {
            // This puts the N-divided fourth moment over the square of the N - 1 variance.
            fourthMoment = double.IsNaN(fourthMoment) ? MathArrayUtils.xthMoment(array, from, to, 4.0, double.NaN, double.NaN) : fourthMoment;
            variance = double.IsNaN(variance) ? MathArrayUtils.unbiasedVariance(array, from, to, double.NaN) : variance;
            return fourthMoment / (variance * variance);
        }

        public static double skew(List<float> array, int from, int to)
        {
            // This is the third central moment over the population variance raised to 1.5, that
            // is, over the cube of the population standard deviation. Symmetric data such as {1,
            // 2, 3} gives 0. Constant data gives 0 / 0, which is NaN.
            double thirdMoment = MathArrayUtils.xthMoment(array, from, to, 3.0, double.NaN, double.NaN);
            double stdDevCubed = Math.Pow(MathArrayUtils.variance(array, from, to, double.NaN), 1.5);
            return thirdMoment / stdDevCubed;
        }


        /// <summary>
        /// Slope calculated using minimal and maximal value of input signal.
        /// </summary>
        /// <param name="array">Signal</param>
        /// <param name="from">From index</param>
        /// <param name="to">To index</param>
        /// <returns></returns>
        public static double minMaxSlope(List<float> array, int from, int to)
        {
            // The seeds sit at the extremes, so the first non-NaN element replaces both. Index -1
            // survives only for an empty range or one holding only NaN, since NaN fails every
            // comparison.
            MutableTuple<int, float> minKV = new MutableTuple<int, float>(-1, float.MaxValue);
            MutableTuple<int, float> maxKV = new MutableTuple<int, float>(-1, float.MinValue);
            for (int i = from; i < to; i++) {
                // Strict comparisons keep the earliest index of a repeated minimum or maximum.
                if (minKV.y > array[i]) {
                    minKV.x = i;
                    minKV.y = array[i];
                }
                if (maxKV.y < array[i]) {
                    maxKV.x = i;
                    maxKV.y = array[i];
                }
            }

            // This is the index distance from the minimum to the maximum. It is negative when the
            // maximum comes first, which makes the slope negative. A constant range puts both at
            // from and gives 0.
            int numerator = maxKV.x - minKV.x;

            // avoiding zero division
            if (numerator == 0) return 0;

            // For example, a minimum of 1 at index 2 and a maximum of 5 at index 4 give (5 - 1) /
            // 2 = 2. The division is done in float before the result widens to double.
            return (maxKV.y - minKV.y) / (numerator);
        }



        /// <summary>
        /// Slope calculated using minimal and maximal value of input signal and presented in degrees, 
        /// not as a coefficient.
        /// </summary>
        /// <param name="array">Signal</param>
        /// <param name="from">From index</param>
        /// <param name="to">To index</param>
        /// <returns></returns>
        public static double minMaxSlopeDeg(List<float> array, int from, int to)
        {
            // This uses the same minimum and maximum search as minMaxSlope, with the same -1 seeds
            // and earliest-index ties.
            MutableTuple<int, float> minKV = new MutableTuple<int, float>(-1, float.MaxValue);
            MutableTuple<int, float> maxKV = new MutableTuple<int, float>(-1, float.MinValue);
            for (int i = from; i < to; i++) {
                if (minKV.y > array[i]) {
                    minKV.x = i;
                    minKV.y = array[i];
                }
                if (maxKV.y < array[i]) {
                    maxKV.x = i;
                    maxKV.y = array[i];
                }
            }

            // atan keeps the result within (-90, 90) degrees; a slope of 1 gives 45.
            int numerator = maxKV.x - minKV.x;

            // avoiding zero division
            if (numerator != 0) return Math.Atan((maxKV.y - minKV.y) / numerator) * 180.0 / Math.PI;
            else return 0;
        }


        /// <summary>
        /// Finds percentile values with help of following link: https://support.office.com/en-ie/article/PERCENTILE-function-91b43a53-543c-4708-93de-d626debdddca?CorrelationId=2ac82580-e8b6-4810-a4ec-6d947e28ed64&ui=en-US&rs=en-IE&ad=IE
        /// </summary>
        /// <param name="array"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="percentiles"></param>
        /// <returns></returns>
        public static float[] percentiles(List<float> array, int from, int to, double[] percentiles)
        {
            // ConvertAll builds a new decimal array, so the in-place normalization in the decimal
            // overload does not rewrite the caller's doubles.
            return MathArrayUtils.percentiles(array, from, to, Array.ConvertAll(percentiles, x => (decimal)x)).Values.ToArray();
        }


        public static Dictionary<decimal, float> percentiles(List<float> array, int from, int to, decimal[] percentiles)
        {
            // bring percentiles to 0.0-1.0 float format

            for (int i = 0; i < percentiles.Length; ++i) {
                // Normalization rewrites the passed array in place. Negatives take their
                // magnitude, values above 1 are read as percents and divided by 100, and anything
                // still above 1 is clamped to 1. For example, -25 becomes 0.25 and 150 becomes 1.
                if (percentiles[i] < decimal.Zero)
                    percentiles[i] = Math.Abs(percentiles[i]);

                if (percentiles[i] > decimal.One)
                    percentiles[i] /= (decimal)100;

                if (percentiles[i] > decimal.One)
                    percentiles[i] = 1.0m;
            }


            // This copies [from, to) so sorting leaves the caller's list untouched. CopyTo throws
            // if the range runs past the list.
            var a = new float[to - from];
            array.CopyTo(from, a, 0, to - from);

            return MathArrayUtils.percentiles(a.OrderBy(x => x).ToArray(), percentiles);
        }


        public static Dictionary<decimal, float> percentiles(float[] orderedArray, decimal[] percentiles)
        {
            // The input must already be sorted ascending. NaNs are removed here, so length counts
            // only real values, and an all-NaN input returns an empty dictionary.
            orderedArray = orderedArray.Where(r => !float.IsNaN(r)).ToArray();

            int length = orderedArray.Length;
            var returnDictionary = new Dictionary<decimal, float>();

            if (length == 0)
                return returnDictionary;

            for (int i = 0; i < percentiles.Length; ++i) {
                // This takes the lower nearest rank with no interpolation: index = (length - 1) *
                // p, truncated. For example, 5 values at p = 0.3 give 1.2, so index 1. Keys are
                // rounded to 4 places, so two requests that are equal after rounding, such as 0.5
                // and 50, make Add throw.
                returnDictionary.Add(Math.Round(percentiles[i], 4), orderedArray[(int)(((decimal)(length - 1)) * percentiles[i])]);
            }

            // if entries are even, then 0.5 need to be interpolated (avg of two neighbours), calculation is done in the very top cycle and need to be overwritten
            if (length % 2 == 0 && percentiles.Contains((decimal)0.5)) {
                // For an even count the median becomes the mean of the two middle values. For
                // example, 4 values give (v[1] + v[2]) / 2 instead of v[1].
                returnDictionary.Remove((decimal)0.5);
                int half = length / 2;
                returnDictionary.Add((decimal)0.5, (orderedArray[half] + orderedArray[half - 1]) / 2);
            }

            return returnDictionary;
        }



        public static double percentile(List<float> array, int from, int to, double percentile)
        {
            // Indexing [0] throws when the range holds no non-NaN value, because the result array
            // is then empty.
            return percentiles(array, from, to, new double[1] { percentile })[0];
        }


        public static float percentile(List<float> array, int from, int to, float percentile)
        {
            return percentiles(array, from, to, new double[1] { percentile })[0];
        }


        public static Dictionary<decimal, float> percentilesUniformlyDistributed(List<float> array, int from, int to, decimal percentileStart, decimal percentileStop, decimal percentileStep)
        {
            // The generated values pass through the same normalization, so percent-style bounds
            // such as 10 to 90 are accepted.
            decimal[] percentiles = ArraysUtils.linspace(percentileStart, percentileStop, percentileStep);
            return MathArrayUtils.percentiles(array, from, to, percentiles);
        }

        /// <summary>
        /// Calculates difference between value of signal for given input percentiles.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="perc1"></param>
        /// <param name="perc2"></param>
        /// <returns></returns>
        public static double twoPercentileDiff(List<float> array, int from, int to, double perc1, double perc2)
        {
            float[] result = percentiles(array, from, to, new double[] { perc1, perc2 });
            // An empty result, when the range has no non-NaN value, yields NaN instead of
            // throwing.
            if (result == null || result.Length != 2)
                return double.NaN;

            else return result[1] - result[0];
        }

        /// <summary>
        /// Finds percentile values with help of following link: https://support.office.com/en-ie/article/PERCENTILE-function-91b43a53-543c-4708-93de-d626debdddca?CorrelationId=2ac82580-e8b6-4810-a4ec-6d947e28ed64&ui=en-US&rs=en-US&ad=IE
        /// <p>
        /// Modifications of how to get 50% from the page: "If entries are even, then 0.5 need to be interpolated (avg of two neighbours)
        /// <p>
        /// </summary>
        /// <param name="array"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="percentiles"></param>
        /// <returns></returns>
        public static double[] percentiles(List<double> array, int from, int to, double[] percentiles)
        {
            return MathArrayUtils.percentiles(array, from, to, Array.ConvertAll(percentiles, x => (decimal)x)).Values.ToArray();
        }


        public static Dictionary<decimal, double> percentiles(List<double> array, int from, int to, decimal[] percentiles)
        {
            // bring percentiles to 0.0-1.0 double format

            for (int i = 0; i < percentiles.Length; ++i) {
                // This follows the same in-place normalization as the float overload: magnitude
                // first, then percent scaling, then clamping to 1.
                if (percentiles[i] < decimal.Zero)
                    percentiles[i] = Math.Abs(percentiles[i]);

                if (percentiles[i] > decimal.One)
                    percentiles[i] /= (decimal)100;

                if (percentiles[i] > decimal.One)
                    percentiles[i] = 1.0m;
            }

            var a = new double[to - from];
            array.CopyTo(from, a, 0, to - from);

            return MathArrayUtils.percentiles(a.OrderBy(x => x).ToArray(), percentiles);
        }

        public static Dictionary<decimal, double> percentiles(double[] orderedArray, decimal[] percentiles)
        {
            orderedArray = orderedArray.Where(r => !double.IsNaN(r)).ToArray();

            int length = orderedArray.Length;
            var returnDictionary = new Dictionary<decimal, double>();

            if (length == 0)
                return returnDictionary;

            for (int i = 0; i < percentiles.Length; ++i) {
                // This uses the same truncated nearest rank as the float overload, and keys are
                // rounded to 4 places, so duplicates after rounding throw.
                returnDictionary.Add(Math.Round(percentiles[i], 4), orderedArray[(int)(((decimal)(length - 1)) * percentiles[i])]);
            }

            // if entries are even, then 0.5 need to be interpolated (avg of two neighbours), calculation is done in the very top cycle and need to be overwritten
            if (length % 2 == 0 && percentiles.Contains((decimal)0.5)) {
                returnDictionary.Remove((decimal)0.5);
                int half = length / 2;
                returnDictionary.Add((decimal)0.5, (orderedArray[half] + orderedArray[half - 1]) / 2);
            }

            return returnDictionary;
        }


        public static double percentile(List<double> array, int from, int to, double percentile)
        {
            return percentiles(array, from, to, new double[1] { percentile })[0];
        }


        public static Dictionary<decimal, double> percentilesUniformlyDistributed(List<double> array, int from, int to, decimal percentileStart, decimal percentileStop, decimal percentileStep)
        {
            decimal[] percentiles = ArraysUtils.linspace(percentileStart, percentileStop, percentileStep);
            return MathArrayUtils.percentiles(array, from, to, percentiles);
        }

        /// <summary>
        /// Calculates regression coefficient, if lienar function passes
        /// trough (0, 0) coordinate.
        /// </summary>
        /// <param name="data">X and Y coordinates of two dimensional graph.</param>
        /// <returns>Linear regression coefficient for given input data.</returns>
        public static float linearRegressionThroughZero(PointF[] data)
        {
            double dividend = 0,
                divider = 0;

            for (int i = 0; i < data.Length; ++i)
            {
                // This fits the slope of y = kx through the origin as Σxy / Σx². For example, (1,
                // 2) and (2, 4) give 10 / 5 = 2. Products are formed in float before being added
                // to the double sums.
                dividend += data[i].X * data[i].Y;
                divider += data[i].X * data[i].X;
            }

            // Empty input, or every X equal to zero, gives 0 / 0, which is NaN.
            return (float)(dividend / divider);
        }


        public static double linearRegressionThroughZero(double[] xvalues, double[] yvalues)
        {
            double dividend = 0,
                   divider  = 0;

            // yvalues must be at least as long as xvalues; extra y values are ignored.
            for (int i = 0; i < xvalues.Length; ++i)
            {
                dividend += xvalues[i] * yvalues[i];
                divider  += xvalues[i] * xvalues[i];
            }

            return dividend / divider;
        }
        /// <summary>
        /// Calculates linear regression.
        /// </summary>
        /// <param name="data">X and Y coordinates of two dimensional graph.</param>
        /// <returns>PointF containing constants 'a' and 'b' for linear regression function y = ax + b.</returns>
        public static PointF linearRegression(PointF[] data)
        {
            // squares and multiplications are sum of x-th powers or (x * y).
            double sxy = 0,   // sum            of x * y
                   sx  = 0,   // sum            of x elements
                   sy  = 0,   // sum            of y elements
                   sxx = 0;   // sum of squares of x elements

            // Least squares: a = (NΣxy - ΣxΣy) / (NΣx² - (Σx)²) and b = (Σx²Σy - ΣxΣxy) over the
            // same divisor. For example, (0, 1), (1, 3) and (2, 5) give a divisor of 6, a = 12 / 6
            // = 2 and b = 6 / 6 = 1.
            for (int i = 0; i < data.Length; ++i)
            {
                sxy += data[i].X * data[i].Y;
                sx += data[i].X;
                sy += data[i].Y;
                sxx += data[i].X * data[i].X;
            }

            // do calculations (least squares)
            float a = (float)((data.Length * sxy - (sx * sy)) / (data.Length * sxx - (sx * sx)));
            float b = (float)((sxx * sy - sx * sxy) / (data.Length * sxx - (sx * sx)));
            
            // X holds the slope a and Y the intercept b. Fewer than two distinct X values zero the
            // divisor, which gives NaN or infinity.
            return new PointF(a, b);
        }



        /// <summary>
        /// Calculates linear regression.
        /// </summary>
        /// <param name="xvalues">X values df the signal.</param>
        /// <param name="yvalues">Y values of the signal.</param>
        /// <returns>Array with 2 elements with constants 'a' and 'b' for linear regression function y = ax + b.</returns>
        public static double[] linearRegression(double[] xvalues, double[] yvalues)
        {
            // squares and multiplications are sum of x-th powers or (x * y).
            double sxy = 0,   // sum            of x * y
                   sx  = 0,   // sum            of x    elements
                   sy  = 0,   // sum            of y    elements
                   sxx = 0;   // sum of squares of x    elements

            // This uses the same formulas as the PointF overload. yvalues must be at least as long
            // as xvalues.
            double N   = (double)xvalues.Length;

            for (int i = 0; i < xvalues.Length; ++i)
            {
                sxy += xvalues[i] * yvalues[i];
                sx  += xvalues[i];
                sy  += yvalues[i];
                sxx += xvalues[i] * xvalues[i];
            }

            // do calculations (least squares)
            double a = (N * sxy - (sx * sy)) / (N * sxx - (sx * sx)),
                   b = (sxx * sy -   sx * sxy) / (N * sxx - (sx * sx));

            return new double[2] { a, b };
        }


        public static double[] differences(double[] a, double[] b)
        {
            if (a == null || b == null)
            {
                // Callers see NullReferenceException here, not ArgumentNullException.
                throw new NullReferenceException("One of parameters were null.");
            }

            if (a.Length != b.Length)
            {
                throw new ArgumentException("Arrays differ in size.");
            }

            // calculate difference
            double[] result = new double[a.Length];
            for (int i = 0; i < a.Length; ++i)
            {
                // The order is b minus a, so a positive entry means b is larger at that position.
                result[i] = b[i] - a[i];
            }
            // return result

            return result;
        }



        public static double[] signDifferences(double[] a, double[] b)
        {
            if (a == null || b == null)
            {
                throw new NullReferenceException("One of parameters were null.");
            }

            if (a.Length != b.Length)
            {
                throw new ArgumentException("Arrays differ in size.");
            }

            double[] result = new double[a.Length];
            for (int i = 0; i < a.Length; ++i)
            {
                // Math.Sign gives -1, 0 or 1, stored as double. A NaN difference makes Math.Sign
                // throw ArithmeticException.
                result[i] = Math.Sign(b[i] - a[i]);
            }

            return result;
        }


        public static double[] absDifferences(double[] a, double[] b)
        {
            if (a == null || b == null)
            {
                throw new NullReferenceException("One of parameters were null.");
            }

            if (a.Length != b.Length)
            {
                throw new ArgumentException("Arrays differ in size.");
            }

            double[] result = new double[a.Length];
            for (int i = 0; i < a.Length; ++i)
            {
                result[i] = Math.Abs(b[i] - a[i]);
            }

            return result;
        }
    }
}
