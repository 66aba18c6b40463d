/*
 * Runs a Wilcoxon signed-rank test on two paired samples. Both overloads take absolute and signed
 * differences and sort the absolute values ascending, with the signs reordered alongside. They
 * then rank the non-zero differences, with tied values sharing their mean rank, and sum the ranks
 * of positive differences. W is the smaller of that sum and its complement from N(N+1)/2, where N
 * counts the non-zero differences. One overload compares W against a critical-value table for a
 * chosen level; the other turns W into a two-sided p-value with a normal approximation.
 */
using System;

namespace signalViewer.MathUtils
{
    internal class WilcoxonTest
    {
        /// <summary>
        /// Indexed by N, the number of non-zero differences; each of the three tables has 32
        /// entries.
        /// </summary>
        public double[] WILCOX_TABLE_05 = 
        {
            double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN,
            0.0, 2.1, 3.7, 5.5, 8.1, 10.7, 13.8, 17.2, 21.1, 25.3, 29.9, 34.9, 40.3, 46.1, 52.3, 
            59.0, 66.0, 73.4, 81.3, 89.5, 137.1, 195.3, 264.2, 343.9, 434.5
        };

        public double[] WILCOX_TABLE_01 = 
        {
            double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN,
            0.3, 1.6, 3.1, 5.1, 7.2, 9.8, 12.7, 15.9, 19.5, 23.4, 27.7, 32.4, 37.4, 42.7, 48.6, 54.8, 61.3, 68.3, 
            109.0, 159.7, 220.4, 291.5, 373.0
        };

        public double[] WILCOX_TABLE_001 = 
        {
            double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
            double.NaN, double.NaN, double.NaN, 1.0, 2.5, 4.4, 6.5, 9.0, 11.7, 14.8, 18.2, 21.9, 26.0, 30.4, 35.2, 40.3, 45.8, 
            78.5, 120.5, 172.1, 233.3, 304.5
        };

        public enum SIGNIFICANCE
        {
            SIGN_05,
            SIGN_01,
            SIGN_001
        };

        public bool signedRankTest(double[] a, double[] b, SIGNIFICANCE significance)
        {
            // d[i] = x[i] - y[i]
            double[] absDiff = MathArrayUtils.absDifferences(a, b);
            double[] sgnDiff = MathArrayUtils.signDifferences(a, b);

            // Sorting moves zero differences to the front, which rankPairs relies on to drop them,
            // and keeps each sign at the same index as its absolute difference.
            Sort.multiQuickSort(absDiff, Sort.ASCENDANT, sgnDiff);

            // let Nint be the number of non-zero absDiff
            var ranks = rankPairs(absDiff);
            // With 32 table entries, any N above 31 is rejected; the check uses WILCOX_TABLE_01,
            // but all three tables have the same length.
            if (ranks.Length >= WILCOX_TABLE_01.Length)
                throw new ArgumentException("Number of non-zero absolute differences overreached!");

            double positiveRanks = positiveOrdersCount(ranks, sgnDiff);
            // For example, N = 5 gives a total of 15, and a positive rank sum of 12 gives W =
            // min(3, 12) = 3.
            double W = Math.Min(ranks.Length * (ranks.Length + 1) / 2.0 - positiveRanks, positiveRanks);

            switch(significance)
            {
                case SIGNIFICANCE.SIGN_05:
                    // The result is true only when W is strictly below the critical value. For N
                    // at a NaN entry the comparison is false, so the test returns false.
                    return W < WILCOX_TABLE_05[ranks.Length];
                case SIGNIFICANCE.SIGN_01:
                    return W < WILCOX_TABLE_01[ranks.Length];
                case SIGNIFICANCE.SIGN_001:
                    return W < WILCOX_TABLE_001[ranks.Length];
                default:
                    throw new InvalidOperationException("Operation no supported for this type of significance");
            }
        }

        // sign test p-value
        public double signedRankTest(double[] a, double[] b) {

            double[] absDiff = MathArrayUtils.absDifferences(a, b);
            double[] sgnDiff = MathArrayUtils.signDifferences(a, b);

            Sort.multiQuickSort(absDiff, Sort.ASCENDANT, sgnDiff);

            // let Nint be the number of non-zero absDiff
            var ranks = rankPairs(absDiff);
            double positiveRanks = positiveOrdersCount(ranks, sgnDiff);
            double W = Math.Min(ranks.Length * (ranks.Length + 1) / 2.0 - positiveRanks, positiveRanks);

            // Unlike the table overload, this one applies no upper limit on N.
            return getPValue(W, ranks.Length);
        }

        private double getPValue(double Wmin, int N)
        {
            if (N == 0)
                return 1.0;
            // These are the mean N(N+1)/4 and variance N(N+1)(2N+1)/24 of W. For example, N = 10
            // gives mean 27.5 and variance 96.25, and W = 8 then gives z = (8 − 27.5 − 0.5)/9.81 ≈
            // −2.04 and p ≈ 0.041.
            double Mw = N * (N + 1) / 4.0;
            double Vw = Mw * ((2 * N + 1) / 6.0);
            double zStat = (Wmin - Mw - 0.5) / Math.Sqrt(Vw);

            NormalDistribution nd = new NormalDistribution(0.0, 1.0);
            // W never exceeds N(N+1)/4, so z is negative, and doubling the lower tail gives the
            // two-sided p-value.
            return 2 * nd.cdf(zStat);
        }

        private double positiveOrdersCount(double[] ranks, double[] sgnDiff)
        {
            double positiveRanksSum = 0;
            // ranks covers only the non-zero differences at the end of the sorted arrays, so this
            // offset equals the number of dropped zeros and lines up ranks[i] with its sign.
            int sgnOffset = (sgnDiff.Length - ranks.Length);
            for (int i = 0; i < ranks.Length; i++)
            {
                if (sgnDiff[sgnOffset + i] > 0)
                    positiveRanksSum += ranks[i];
            }

            return positiveRanksSum;
        }

        /// <summary>
        /// Expects absDiff sorted ascending. Returns null for null or empty input, and an empty
        /// array when every difference is zero.
        /// </summary>
        private double[] rankPairs(double[] absDiff)
        {
            if (absDiff == null || absDiff.Length == 0)
                return null;
            // for all zero absolute differences, remove them first
            int zeroCounter = 0;
            for (; zeroCounter < absDiff.Length && absDiff[zeroCounter] == 0; zeroCounter++) ;

            double[] ranks = new double[absDiff.Length - zeroCounter];
            if (ranks.Length == 0)
                return ranks;
            // for the rest of the values
            int previousIndexForRank = 1;
            // The loop stops before the last element, which is handled after it; each pass groups
            // a run of equal values and gives them all their mean rank.
            for(int i = zeroCounter; i < absDiff.Length - 1; i++)
            {
                int numberOfSame = 1;
                for (; i < absDiff.Length - 1 && absDiff[i] == absDiff[i + 1]; i++)
                    numberOfSame++;

                // last index + current Index/2
                double meanRank = (2 * previousIndexForRank + numberOfSame - 1) / 2.0;
                // every occurance of same values will have this mean rank
                for (int j = 0; j < numberOfSame; j++)
                    ranks[j + previousIndexForRank - 1] = meanRank;

                previousIndexForRank += numberOfSame;
            }

            // last two values are special, if they are same, then the last rank have to match the previous one
            if (absDiff.Length > 1 && absDiff[absDiff.Length - 1] == absDiff[absDiff.Length - 2])
                ranks[ranks.Length - 1] = ranks[ranks.Length - 2];
            else
                ranks[ranks.Length - 1] = previousIndexForRank;

            return ranks;
        }
    }
}
