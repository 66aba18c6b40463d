/*
 * Helpers over jagged float matrices and double arrays: smallest and largest element across all
 * rows, and element-wise in-place addition.
 */
namespace plugins_milalor.Mathmatics
{
    public class MatrixUtils
    {
        public static float min(float[][] data)
        {
            // Starting at positive infinity lets any element replace it; with no elements at all,
            // positive infinity is returned.
            var min = float.PositiveInfinity;
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = 0; j < data[i].Length; j++)
                {
                    if (min > data[i][j])
                    {
                        min = data[i][j];
                    }
                }
            }
            return min;
        }

        public static float max(float[][] data)
        {
            // Mirrors min: with no elements, negative infinity is returned.
            var max = float.NegativeInfinity;
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = 0; j < data[i].Length; j++)
                {
                    if (max < data[i][j])
                    {
                        max = data[i][j];
                    }
                }
            }
            return max;
        }

        public static void inc(double[] array, double[] by)
        {
            // Runs over array's length, so by needs at least that many items.
            for (int i = 0; i < array.Length; i++)
            {
                array[i] += by[i];
            }
        }
    }
}
