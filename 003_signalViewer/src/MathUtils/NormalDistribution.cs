namespace signalViewer.MathUtils
{
    using System;


    /// <summary>
    /// Calculates the cumulative distribution function of a normal distribution.
    /// </summary>
    class NormalDistribution
    {
        private double mean;
        private double standardDeviation;

        private const int CDF_MAX_ITERATIONS = 1000;

        /// <summary>
        /// With no arguments this is the standard normal: mean 0 and standard deviation 1.
        /// </summary>
        public NormalDistribution() : this(0.0, 1.0) { }

        public NormalDistribution(double mean, double sd)
        {
            this.mean = mean;
            this.standardDeviation = sd;
        }

        public double cdf(double x)
        {
            double xStd = x - mean;

            /*
            * If X is too far from the mean, computation error in smallCDF()
            * will receive a 0 / 0 error in division.
            */
            if (Math.Abs(xStd) > 40 * standardDeviation)
            {
                return (xStd < 0) ? 0 : 1;
            }

            // The standard deviation must be positive for this scaling and the 40-deviation cutoff
            // to hold.
            return smallCDF(xStd / standardDeviation);
        }

        private double smallCDF(double x)
        {
            double sum = x,
                   term = x;

            double result;
            /*
             * Implementation : Using formula (26.2.5) on p935 of Abramowitz M, Stegun I.A,
             * Handbook of Mathematical Functions with Formulas, Graphs, and Mathematical Tables
             */
            for (int i = 1; i < NormalDistribution.CDF_MAX_ITERATIONS; ++i)
            {
                // Each term is the previous one times x² / (2i + 1), giving x + x³/3 + x⁵/15 + ...
                // At the mean the sum is 0, so cdf returns 0.5.
                term *= x * x / (2 * i + 1);
                sum += term;
            }

            result = 0.5 + sum / Math.Sqrt(2 * Math.PI) * Math.Exp(-x * x / 2);

            // for special case 'x / standardDeviation' = infinity
            if (double.IsInfinity(result))
            {
                return 1;
            }

            return result;
        }
    }
}
