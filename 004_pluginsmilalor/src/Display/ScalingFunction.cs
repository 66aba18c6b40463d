/*
 * Declares one contract: scaling a value against a minimum and a maximum.
 */
namespace plugins_milalor.Display
{
    interface ScalingFunction
    {
        double scale(double value, double min, double max);
    }
}
