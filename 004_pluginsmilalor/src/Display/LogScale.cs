/*
 * Places value between min and max on a signed logarithmic axis, sign(x)·ln|x|, returning 0 when
 * any argument is zero; min 1, max e², value e gives 50.
 */
using System;

namespace plugins_milalor.Display
{
    class LogScale : ScalingFunction
    {

        public double scale(double value, double min, double max)
        {
            if (value == 0 || min == 0 || max == 0)
            {
                return 0;
            }

            double logMin = Math.Sign(min) * Math.Log(Math.Abs(min));   //x*log|x|
            double logMax = Math.Sign(max) * Math.Log(Math.Abs(max));
            double logValue = Math.Sign(value) * Math.Log(Math.Abs(value));
            double divisor = logMax - logMin; 
            double tmp = logValue - logMin;

            return (100 / divisor) * tmp;
        }
    }
}
