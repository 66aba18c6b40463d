using System.Linq;
using System.Threading.Tasks;

namespace plugins_milalor.Mathematics
{
    class Series
    {
        /// <summary>
        /// i-th item of returned sequence is: i * addConstant + from
        /// </summary>
        public static double[] arithmeticSerie(double from, double addConstant, int numberOfPoints)
        {
            double[] result = new double[numberOfPoints];
            Parallel.For(0, numberOfPoints, i =>
            {
                result[i] = i * addConstant + from;
            });
            return result;
        }

        /// <summary>
        /// i-th item of returned sequence is: i * addConstant + from
        /// </summary>
        public static int[] arithmeticSerie(int from, int addConstant, int numberOfPoints)
        {
            int[] result = new int[numberOfPoints];
            Parallel.For(0, numberOfPoints, i =>
            {
                result[i] = i * addConstant + from;
            });
            return result;
        }
    }
}
