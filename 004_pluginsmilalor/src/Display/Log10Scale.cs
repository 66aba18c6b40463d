/*
 * Returns 100·log10(value−min)/log10(max−min); min 0, max 1000, value 100 gives 66.67.
 */
using System;

namespace plugins_milalor.Display
{
    class Log10Scale : ScalingFunction
    {

        public double scale(double value, double min, double max)
        {
            double divisor = Math.Log10(max - min); //nonlinear
            double tmp = Math.Log10(value - min);

            return (100 / divisor) * tmp;
        }
    }
}
