/*
 * Decides whether sifting of x2 may stop, using extrema counts, zero crossings and an
 * envelope-mean test. Two or fewer extrema, or an extrema count within one of the zero-crossing
 * count, stop at once. Otherwise EMD.getCcSpline builds envelopes over t from the maxima and the
 * minima. Their mean, normalised by half the average envelope spread, is checked against sd and
 * sd2, and EMD.isIMF must also hold.
 */
using System;
using System.Collections.Generic;

namespace plugins_milalor.Mathematics
{
    class ImfStopBy2Sd : ImfIterationStoppingCriteria
    {

        /// <summary>
        /// The fraction of normalised-mean samples above sd must not exceed alpha.
        /// </summary>
        private double sd = 0.05;
        /// <summary>
        /// No normalised-mean sample may exceed sd2, so even one such sample blocks the stop.
        /// </summary>
        private double sd2 = 0.5;
        private double alpha = 0.95;


        public ImfStopBy2Sd()
        {

        }

        public ImfStopBy2Sd(double sd, double sd2, double alpha)
        {
            this.sd = sd;
            this.sd2 = sd2;
            this.alpha = alpha;
        }

        public bool stopImf(double[] x1, double[] x2, double[] t, out string imfStopReport)
        {
            imfStopReport = "ERROR";
            double[] MinSpline;
            double[] MaxSpline;
            double[] meanSpline;
            double SDHis;
            imfStopReport = "ERROR";

            //CONDITION 1 + 3 join
            KeyValuePair<int[], double[]> maxima = EMD.getAllMaximaWithIndexes(x2);
            KeyValuePair<int[], double[]> minima = EMD.getAllMinimaWithIndexes(x2);

            int minMaxCount = maxima.Key.Length + minima.Key.Length;
            if (minMaxCount <= 2)    //if extrema count <= 2 -> STOP
            {
                imfStopReport = "minMaxCout <= 2";
                return true;
            }


            // zero crossings must == extrems +- 1 ->first and last 
            int zeroCrossings = EMD.zeroCrossingsCount(x2, 0, x2.Length);
            // This branch also returns true; 5 extrema and 4 crossings differ by 1 and stop here.
            if (Math.Abs(minMaxCount - zeroCrossings) <= 1)
            {
                imfStopReport = "Abs(minMaxCount - zeroCrossings) <= 1";
                return true;
            }


            MaxSpline = EMD.getCcSpline(EMD.setSplineBoundaryValues(maxima, -1, x2.Length, 0d, 0d), t);
            MinSpline = EMD.getCcSpline(EMD.setSplineBoundaryValues(minima, -1, x2.Length, 0d, 0d), t);

            //mean
            meanSpline = new double[MinSpline.Length];

            double SD_Num = 0;

            for (int i = 0; i < MaxSpline.Length; i++)
            {
                meanSpline[i] = (MinSpline[i] + MaxSpline[i]) / 2;
                SD_Num += Math.Abs(MaxSpline[i] - MinSpline[i]);
            }

            // Half the average envelope spread; envelopes of 3 and −1 everywhere give 4n/(2n) = 2.
            SD_Num = SD_Num / (MaxSpline.Length * 2d);

            //sd
            SDHis = 0;
            int Gt_SDsum = 0;

            for (int i = 0; i < meanSpline.Length; i++)
            {
                // Overwrites the mean in place; mean 1 with SD_Num 2 gives 0.5, above the default
                // sd 0.05 but not above sd2 0.5.
                meanSpline[i] = Math.Abs(meanSpline[i]) / SD_Num;

                if (meanSpline[i] > sd2)
                {
                    Gt_SDsum++;
                }

                if (meanSpline[i] > sd)
                {
                    SDHis++;
                }
            }
            // SDHis becomes the fraction of samples above sd, which c1 compares with alpha.
            SDHis = SDHis / meanSpline.Length;
            //short output explain
            bool c1 = (SDHis <= alpha);
            bool c2 = (Gt_SDsum < 1);
            bool c3 = EMD.isIMF(x2);
            imfStopReport = String.Format("SD={0:0.00}; \tSD 2={1:###0}; \tSD<{2:0.00}:{3}; \tis IMF:{4}", sd, Gt_SDsum, alpha, c2, c3);
            return (c1 && c2 && c3);
        }
    }
}
