/*
 * Computes discrete Fourier transforms of real or complex signals, each complex signal held as a
 * pair of arrays where index 0 is the real part and index 1 the imaginary part. dft is a direct
 * quadratic sum. The fft overloads use an in-place radix-2 transform that first reorders samples
 * by bit reversal and then combines them in butterfly stages. The real-input fft overloads build
 * the pair and zero-pad to a power of two with ceilPow2. ifft reuses the forward transform by
 * conjugating before and after it and dividing by n.
 */
using System;

namespace plugins_milalor
{
    class Fourier
    {
        /// <summary>
        /// Each output bin k sums every input sample times e^(-2πikt/n), so the cost is n*n
        /// trigonometric evaluations; it uses the same sign convention as the fft overloads.
        /// </summary>
        public double[][] dft(double[] input)
        {
            int n = input.Length;
            double[][] res = new double[2][]; // 0-real 1-imaginary
            res[0] = new double[n];
            res[1] = new double[n];
            for (int k = 0; k < n; k++)
            { // For each output element
                for (int t = 0; t < n; t++)
                { // For each input element
                    res[0][k] += input[t] * Math.Cos(-2 * Math.PI * k * t / n);
                    res[1][k] += input[t] * Math.Sin(-2 * Math.PI * k * t / n);
                }
            }
            return res;
        }

        /// <summary>
        /// Rounds up to the next power of two through log base 2. For example, x=3 gives log2 of
        /// about 1.58, ceiling 2, and 1&lt;&lt;2 = 4.
        /// </summary>
        public int ceilPow2(int x)
        {
            return 1 << (int)Math.Ceiling(Math.Log(x) / Math.Log(2));
        }

        /// <summary>
        /// The result pair has the same length as the input: non-power-of-two input is zero-padded
        /// for the transform and then cut back to n bins.
        /// </summary>
        public float[][] fft(float[] real)
        {
            float[][] cmplx;
            int n = real.Length;
            // n & -n keeps only the lowest set bit, so it equals n only for a power of two (or
            // zero). In that case the caller's array becomes the real part and is transformed in
            // place.
            if(n==(n & -n))
            {
                cmplx = new float[2][];
                cmplx[0] = real;
                cmplx[1] = new float[real.Length];
                return fft(cmplx);
            }
            else
            {
                cmplx = new float[2][];
                // For example, n=12 fails the test above (12 & -12 = 4) and is padded to 16 with
                // zeros at indices 12 to 15.
                int newSize = ceilPow2(n);
                cmplx[0] = new float[newSize];
                cmplx[1] = new float[newSize];
                Array.Copy(real, 0, cmplx[0], 0, n);
                float[][] output = fft(cmplx);
                // Truncates the 16-point spectrum of the example back to its first 12 bins.
                Array.Resize(ref output[0], n);
                Array.Resize(ref output[1], n);
                return output;
            }         
            
        }

        /// <summary>
        /// Transforms the pair in place and returns the same arrays; arithmetic is done in double
        /// and cast back to float on each store.
        /// </summary>
        public float[][] fft(float[][] complex) // real + img = complex
        {
            int length = complex[0].Length;
            // (length & (length-1)) clears the lowest set bit, leaving zero only for powers of
            // two.
            if (length != 0 && (length & (length - 1)) != 0)
                throw new ArgumentException("Data has to have length of power of two.");
            try
            {
                int lm1 = length - 1;
                int ld2 = length / 2;
                // The number of butterfly stages; for example, length 8 gives 3.
                int LOG2_N = (int)(Math.Log10(length) / Math.Log10(2));
                double t1 = 0, t2 = 0;
                // k walks through the bit-reversed counterpart of i. Indices 0 and length-1 are
                // their own reversals, so the loop covers only 1 to length-2.
                int k = ld2;
                for (int i = 1; i <= length - 2; i++)
                {
                    // Swapping only when i < k exchanges each pair once. For length 8, i=1 swaps
                    // with k=4 and i=3 swaps with k=6.
                    if (i < k)
                    {
                        t1 = complex[0][k];
                        t2 = complex[1][k];
                        complex[0][k] = complex[0][i];
                        complex[1][k] = complex[1][i];
                        complex[0][i] = (float)t1;
                        complex[1][i] = (float)t2;
                    }
                    // This is a reversed-bit increment: leading 1 bits of k are cleared from the
                    // top down, then the first 0 bit is set. For example, k=4 goes to k=2.
                    var j = ld2;
                    while ((j <= k) && (j > 0))
                    {
                        k = k - j;
                        j = j / 2;
                    }
                    k = k + j;
                }
                // Each stage i merges blocks of size le/2 into blocks of size le (2, 4, 8 and so
                // on).
                for (int i = 1; i <= LOG2_N; i++)
                {
                    int le = (int)Math.Pow(2, i);
                    int le2 = le / 2;
                    double ur = 1, ui = 0;
                    double sr = Math.PI / le2;
                    // The sine is negated so each rotation multiplies by e^(-iπ/le2), matching the
                    // sign used in dft. For le=4 the twiddles are 1 and -i.
                    double sin = -Math.Sin(sr);
                    double cos = Math.Cos(sr);
                    double tr = 0, ti = 0;
                    for (int j = 1; j <= le2; j++)
                    {
                        int jm1 = j - 1;
                        // Applies twiddle j-1 to every block of the stage: the lower element gets
                        // ip + twiddle times l, and the upper element gets ip minus it.
                        for (int ip = jm1; ip <= lm1; ip = ip + le)
                        {
                            int l = ip + le2;
                            tr = (complex[0][l] * ur - complex[1][l] * ui);
                            ti = (complex[0][l] * ui + complex[1][l] * ur);
                            complex[0][l] = (float)(complex[0][ip] - tr);
                            complex[1][l] = (float)(complex[1][ip] - ti);
                            complex[0][ip] = (float)(complex[0][ip] + tr);
                            complex[1][ip] = (float)(complex[1][ip] + ti);
                        }
                        t1 = ur;
                        t2 = ui;
                        // The complex product with (cos, sin) advances the twiddle to the next
                        // power of the stage's root of unity.
                        ur = (t1 * cos - t2 * sin);
                        ui = (t2 * cos + t1 * sin);
                    }
                }
            }
            catch (Exception e)
            { }
            return complex;
        }

        /// <summary>
        /// Unlike the float overload, a padded result keeps its power-of-two length and is not
        /// trimmed back to n.
        /// </summary>
        public double[][] fft(double[] real)
        {
            double[][] cmplx;
            int n = real.Length;
            if (n == (n & -n))
            {
                cmplx = new double[2][];
                cmplx[0] = real;
                cmplx[1] = new double[real.Length];
                return fft(cmplx);
            }
            else
            {
                cmplx = new double[2][];
                int newSize = ceilPow2(n);
                cmplx[0] = new double[newSize];
                cmplx[1] = new double[newSize];
                Array.Copy(real, 0, cmplx[0], 0, n);
                return fft(cmplx);
            }        
            
        }
        
        /// <summary>
        /// This is the double-precision twin of the float in-place transform; it reuses j for both
        /// the bit-reversal step and the twiddle index.
        /// </summary>
        public double[][] fft(double[][] complex) // real + img = complex
        {
            int length = complex[0].Length;
            if (length != 0 && (length & (length - 1)) != 0)
                throw new ArgumentException("Data has to have length of power of two.");
            try
            {
                int lm1 = length - 1;
                int ld2 = length / 2;
                int LOG2_N = (int)(Math.Log10(length) / Math.Log10(2));
                int j = -1;
                double t1 = 0, t2 = 0;
                int k = ld2;
                for (int i = 1; i <= length - 2; i++)
                {
                    if (i < k)
                    {
                        t1 = complex[0][k];
                        t2 = complex[1][k];
                        complex[0][k] = complex[0][i];
                        complex[1][k] = complex[1][i];
                        complex[0][i] = t1;
                        complex[1][i] = t2;
                    }
                    j = ld2;
                    while (j <= k)
                    {
                        k = k - j;
                        j = j / 2;
                    }
                    k = k + j;
                }
                for (int i = 1; i <= LOG2_N; i++)
                {
                    int le = (int)Math.Pow(2, i);
                    int le2 = le / 2;
                    double ur = 1, ui = 0;
                    double sr = Math.PI / le2;
                    double sin = -Math.Sin(sr);
                    double cos = Math.Cos(sr);
                    double tr = 0, ti = 0;
                    for (j = 1; j <= le2; j++)
                    {
                        int jm1 = j - 1;
                        for (int ip = jm1; ip <= lm1; ip = ip + le)
                        {
                            int l = ip + le2;
                            tr = (complex[0][l] * ur - complex[1][l] * ui);
                            ti = (complex[0][l] * ui + complex[1][l] * ur);
                            complex[0][l] = (complex[0][ip] - tr);
                            complex[1][l] =  (complex[1][ip] - ti);
                            complex[0][ip] =  (complex[0][ip] + tr);
                            complex[1][ip] =  (complex[1][ip] + ti);
                        }
                        t1 = ur;
                        t2 = ui;
                        ur = (t1 * cos - t2 * sin);
                        ui = (t2 * cos + t1 * sin);
                    }
                }
            }
            catch (Exception e)
            { }
            return complex;
        }

        /// <summary>
        /// Uses the identity ifft(X) = conj(fft(conj(X)))/n. The imaginary part of the input is
        /// negated in place, so the caller's arrays are modified and also returned.
        /// </summary>
        public float[][] ifft(float[][] complex)
        {
            int n = complex[0].Length;
            for (int i = 0; i < n; i++)
            { complex[1][i] = -complex[1][i]; }
            float[][] raw = fft(complex);
            for (int i = 0; i < n; i++)
            {
                raw[0][i] = raw[0][i] / n;
                // Dividing by -n both scales the result and undoes the conjugation on the
                // imaginary part.
                raw[1][i] = raw[1][i] / -n;
            }
            return raw;
        }

        /// <summary>
        /// Works the same way as the float overload: conjugate, forward transform, then conjugate
        /// and scale.
        /// </summary>
        public double[][] ifft(double[][] complex)
        {
            int n = complex[0].Length;
            for (int i=0; i<n; i++)
            {  complex[1][i] = - complex[1][i]; }   

            double[][] raw = fft(complex);

            for (int i=0; i<n; i++)
            { 
                raw[0][i] = raw[0][i]/n;
                // For a spectrum produced from a real signal, this returns the signal in index 0,
                // with an imaginary part near zero up to rounding.
                raw[1][i] = raw[1][i]/(-n);
            }

            return raw;
        }
    }
}
