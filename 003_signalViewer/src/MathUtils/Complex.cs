/*
 * Computes the magnitude and the squared magnitude of complex samples held as parallel real and
 * imaginary arrays. Each method returns a new array of the same length, and throws
 * ArgumentException when the two lengths differ.
 */
using System;

namespace signalViewer.MathUtils
{
    class Complex
    {
        public static double[] abs(double [] real, double [] img)
        {
            if (real.Length != img.Length)
                throw new ArgumentException("Length of real an imaginary array should be the same!");

            double[] result = new double[real.Length];

            for(int i = 0; i < real.Length; i++)
            {
                // For example, real 3 and imaginary 4 give 5.
                result[i] = Math.Sqrt((real[i] * real[i]) + (img[i] * img[i]));
            }
            return result;
        }

        public static double[] absSq(double[] real, double[] img)
        {
            if (real.Length != img.Length)
                throw new ArgumentException("Length of real an imaginary array should be the same!");

            double[] result = new double[real.Length];

            for (int i = 0; i < real.Length; i++)
            {
                // No square root is taken, so 3 and 4 give 25.
                result[i] = (real[i] * real[i]) + (img[i] * img[i]);
            }

            return result;
        }

    }
}
