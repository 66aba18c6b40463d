/*
 * Gives the same ratio as the base-10 version because the log base cancels; min 0, max 8, value 4
 * gives 66.67.
 */
using System;

namespace plugins_milalor.Display
{
    class Log2Scale : ScalingFunction
    {
        public double scale(double value, double min, double max)
        {
            double divisor = (Math.Log(max - min) / Math.Log(2));   //nonlinear
            double tmp = (Math.Log(value - min) / Math.Log(2));

            return (100 / divisor) * tmp;
        }
    }
}
