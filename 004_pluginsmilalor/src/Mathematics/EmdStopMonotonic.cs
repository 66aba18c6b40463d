/*
 * Stop criterion returning whatever EMD.isMonotonic reports for x.
 */
namespace plugins_milalor.Mathematics
{
    class EmdStopMonotonic : EmdStopCriteria
    {
        public virtual bool stopEMD(double[] x)
        {
            return EMD.isMonotonic(x);
        }
    }
}
