/*
 * Builds a list of sample weights for one of nine window shapes, chosen by an integer type whose
 * values follow the order of windowNames, numParams and the windowsType constants. The constructor
 * calls generateWindow once and keeps the samples with the type and parameter used, so callers
 * read window directly. generateWindow computes each sample from its position, uses bessi0 for the
 * Kaiser shape and then rescales Kaiser samples so the largest is 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace signalViewer
{
    public class WindowingFunction
    {
        public List<float> window = new List<float>();
        public int winType;
        public float winParam;

        public static string[] windowNames = { "Rectangular", "Triangular", "Nuttal", "Kaiser", "Hamming", "Hann", "Blackmann", "Barlet", "Welch" };

        /// <summary>
        /// Parameter count for the type at the same index; only Kaiser (index 3) uses winParam.
        /// </summary>
        public static int[] numParams = { 0, 0, 0, 1, 0, 0, 0, 0, 0 };


        public static class windowsType
        {
            public static int Rectangular = 0;
            public static int Triangular = 1;
            public static int Nuttal = 2;          
            public static int Kaiser = 3;
            public static int Hamming = 4;
            public static int Hann = 5;                   
            public static int Blackmann = 6;            
            public static int Barlett = 7;
            public static int Welch = 8;
        }


        public WindowingFunction( int length, int type, float param)
        {
            window = generateWindow(length, type, param);
            winType = type;
            winParam = param;
        }

        private List<float> generateWindow(int length, int type, float param)
        {
            List<float> win = new List<float>();
            // Stepping i from -h to h gives exactly length iterations for even and odd lengths,
            // e.g. length 5 gives i = -2.5 … 1.5; a counts samples 0 … length-1 and drives every
            // formula.
            double i, a = 0, N = length, h = N / 2;
            for (i = -h; i < h; i++)
            {
                // Phase running from 0 at the first sample to 2π at the last, shared by Hamming,
                // Hann and Blackman.
                double v = 1, x = 2.0 * Math.PI * a / (N - 1);

                switch (type)
                {
                    case 0: /* Rectangular */
                        v = 1;
                        break;

                    case 1: /* Triangular */
                        // For N = 5, a = 2 gives 1 and a = 0 gives 1 - 2/3 = 1/3.
                        v = 1 - Math.Abs((a - (N - 1) / 2.0) / ((N + 1) / 2));
                        break;

                    case 2: /* Nuttal */
                        v = 0.355768 - 0.487396 * Math.Cos(2.0 * Math.PI * a / (N - 1)) + 0.144232 * Math.Cos(4.0 * Math.PI * a / (N - 1)) - 0.012604 * Math.Cos(6 * Math.PI * a / (N - 1));
                        break;

                    case 3: /* Kaiser */
                        double alpha, r;
                        // r runs from -1 up to just below 1, so 1 - r² stays within 0..1 and the
                        // square root is real.
                        alpha = param * Math.PI / 120;
                        r = 2d * a / N - 1;
                        v = bessi0(alpha * Math.Sqrt(1 - r * r));
                        break;

                    case 4: /* Hamming */
                        double Hamming_alpha = 0.54;
                        double Hamming_beta = 1.0 - Hamming_alpha;
                        v = Hamming_alpha - Hamming_beta * Math.Cos(x);
                        break;

                    case 5: /* Hann */
                        v = 0.5 - 0.5 * Math.Cos(x);
                        break;


                    case 6: /* Blackmann */
                        double Blackman_alpha = 0.16;
                        // With alpha 0.16 the coefficients are 0.42, 0.5 and 0.08, giving 0 at
                        // both ends.
                        double Blackman_a0 = 0.5 * (1 - Blackman_alpha);
                        double Blackman_a1 = 0.5;
                        double Blackman_a2 = 0.5 * Blackman_alpha;
                        v = Blackman_a0 - Blackman_a1 * Math.Cos(x) + Blackman_a2 * Math.Cos(2 * x);
                        break;

                    case 7: /* Barlett */
                        // For N = 4, h = 2, samples a = 0..3 give 0, 0.5, 1, 0.5.
                        v = a < h ? (a / h) : (2.0 - a / h);
                        break;


                    case 8:  /* Welch */
                        // For N = 4, samples a = 0..3 give 0, 0.75, 1, 0.75.
                        double r2 = (a - h) / h;
                        v = (1.0 - r2 * r2);
                        break;
                    // Any other type keeps v = 1, a rectangular window.
                    default:
                        break;
                }
                win.Add((float)v);
                a++;
            }
            if (type == 3)
            {
                // Normalize to max value, only necessary for Kaiser periodic.
                float max = win.Max();

                for (int j = 0; j < win.Count; j++)
                    win[j] = win[j] / max;
            }
            return win;
        }




        /// <summary>
        /// Approximates the zeroth-order modified Bessel function of the first kind: below 3.75 a
        /// polynomial in (x/3.75)², above it e^|x|/√|x| times a polynomial in 3.75/|x|.
        /// </summary>
        public double bessi0(double x)
        {
            double ax, ans, y;

            if ((ax = System.Math.Abs(x)) < 3.75)
            {
                y = x / 3.75;
                y = y * y;
                ans = 1.0 + y * (3.5156229 + y * (3.0899424 + y * (1.2067492 + y * (0.2659732 + y * (0.0360768 + y * 0.0045813)))));
            }
            else
            {
                y = 3.75 / ax;
                ans = (System.Math.Exp(ax) / System.Math.Sqrt(ax)) * (0.39894228 + y * (0.01328592 + y * (0.00225319 + y * (-0.00157565 + y * (0.00916281 + y * (-0.02057706 + y * (0.02635537 + y * (-0.01647633 + y * 0.00392377))))))));
            }
            return ans;
        }
    }
}
