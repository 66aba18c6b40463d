/*
 * Maps value from the min..max range onto 0..100 linearly; 15 in 10..20 gives 50.
 */
namespace plugins_milalor.Display
{
    class LinearScale : ScalingFunction
    {

        public double scale(double value, double min, double max)
        {
            double divisor = (max - min);
            double tmp = value - min;

            return (100 / divisor) * tmp;
        }
    }
}
