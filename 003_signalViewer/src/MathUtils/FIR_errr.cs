/*
 * Windowed-sinc FIR design and time-domain convolution. The generate methods build low-, high- and
 * band-pass coefficient arrays from an order and cutoffs normalised by the Nyquist frequency;
 * doFIR and doMultiFIR convolve a signal with such an array centred on each sample, so the output
 * has no delay. doFIREnvelopes band-passes a signal, runs it through Hilbert transformer
 * coefficients from getHilbertTransformerFIRCoeffs and combines both results with Complex.abs.
 * doFIR reports through mainView.footerMessage and the shared samplesCounter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace signalViewer.MathUtils
{
    //class will compute FIR filter (low, high and bandpass) risks: CLASS IS VERY SLOW
    class FIR_errr
    {
        public const double TWOPI = 6.283185307179586476925286766559;      // 2 * Pi
        //clas for some reason will not work with any higher array
        public const int MAXPZ = 512;
        /// <summary>
        /// Volatile so other threads can read progress; doFIR adds one per output sample and
        /// nothing here resets it, so it accumulates across calls.
        /// </summary>
        public static volatile int samplesCounter = 0;

        #region CoefficientsGenerator

        /// <summary>
        /// Ideal low-pass taps sin(z*wc*pi)/(z*pi) with wc = cutoff/(fs/2) and the centre tap set
        /// to wc. z runs symmetrically: order 5 gives -2..2, order 4 gives -1.5, -0.5, 0.5, 1.5
        /// with no centre tap.
        /// </summary>
        public static double[] generateLowPass(double order, double cutoff,
      double sampleFrequency)
        {
            double nyquistFrequency = sampleFrequency / 2;
            // normalized frequencies are derived from the sample frequency
            double normalizedCutoff = cutoff / nyquistFrequency;

            double[] coefficients = new double[(int)order];

            int k = 0;
            for (double z = -(order - 1) / 2; z <= (order - 1) / 2; z++)
            {
                double div = z;

                // Avoids dividing by zero; the value computed this way is discarded because the
                // centre tap is overwritten below.
                if (div == 0)
                    div = Double.MinValue;

                double h = (Math.Sin(div * normalizedCutoff * Math.PI) / (div * Math.PI));

                if (z == 0)
                    h = normalizedCutoff;

                coefficients[k] = h;

                k++;
            }

            double sum = coefficients.Sum();

            return coefficients;
        }

        /// <summary>
        /// High-pass as an all-pass impulse minus a low-pass: tap (sin(z*pi) -
        /// sin(z*wc*pi))/(z*pi), centre 1 - wc.
        /// </summary>
        public static double[] generateHighPass(double order, double cutoff,
      double sampleFrequency)
        {
            double nyquistFrequency = sampleFrequency / 2;
            // normalized frequencies are derived from the sample frequency
            double normalizedCutoff = cutoff / nyquistFrequency;

            double[] coefficients = new double[(int)order];

            int k = 0;
            for (double z = -(order - 1) / 2; z <= (order - 1) / 2; z++)
            {
                double div = z;

                if (div == 0)
                    div = Double.MinValue;

                double h = (Math.Sin(div * Math.PI)
                    - Math.Sin(div * normalizedCutoff * Math.PI)) / (div * Math.PI);

                if (z == 0)
                    h = 1 - normalizedCutoff;

                double w = 1; // rectangular window is applied. 

                coefficients[k] = h * w;

                k++;
            }

            return coefficients;
        }

        /// <summary>
        /// Band-pass as the difference of two low-pass designs at freq2 and cutoff; the centre tap
        /// is wc2 - wc, so freq2 above cutoff gives a positive pass band.
        /// </summary>
        public static double[] generateBandPass(double order, double cutoff,
      double sampleFrequency, double freq2)
        {
            double nyquistFrequency = sampleFrequency / 2;
            // normalized frequencies are derived from the sample frequency
            double normalizedCutoff = cutoff / nyquistFrequency;
            double normalizedCutoff2 = freq2 / nyquistFrequency;

            double[] coefficients = new double[(int)order];

            int k = 0;
            for (double z = -(order - 1) / 2; z <= (order - 1) / 2; z++)
            {
                double div = z;

                if (div == 0)
                    div = Double.MinValue;

                double h = (Math.Sin(div * normalizedCutoff2 * Math.PI)
                    / (div * Math.PI))
                    - (Math.Sin(div * normalizedCutoff * Math.PI) / (div * Math.PI));

                if (z == 0)
                    h = normalizedCutoff2 - normalizedCutoff;

                double w = 1; // rectangular window is applied.

                coefficients[k] = h * w;

                k++;
            }

            return coefficients;
        }

        #endregion



        /// <summary>
        /// This function calculates the output of the FIR filter.
        /// </summary>
        /// <param name="inputSignal">Array of input values.</param>
        /// <param name="firCoefficients">Array of filter coefficients.</param>
        public static double[] doFIR(double[] inputSignal, double[] firCoefficients)
        {
            int firSize = firCoefficients.Length;
            int signalSize = inputSignal.Length;

            mainView.footerMessage = "Computing FIR filter...";

            double[] outputSignal = new double[inputSignal.Length];

            // Determine the midpoint of the FIR filter.
            // We aren't interested in real-time applications. 
            // Therefore, we can apply the filter in a symmetrical 
            // manner to produce a filter with zero delay.
            int midPoint = firSize / 2;

            // Loop through each sample in the signal.
            for (int n = 0; n < signalSize; ++n)
            {
                // Set the individual sample to zero.
                outputSignal[n] = 0;

                // Loop through each coefficient and multiply it 
                // by its corresponding signal sample.
                for (int k = 0; k < firSize; ++k)
                {
                    // Tap k applies to sample n - (k - midPoint), centring the filter on n. With 5
                    // taps, midPoint = 2 and n = 0, taps 0..2 read samples 2, 1, 0 and taps 3 and
                    // 4 fall before the start and are skipped, treating the signal as zero outside
                    // its bounds.
                    int offset = k - midPoint;
                    int i = n - offset;

                    if ((i >= 0) && (i < inputSignal.Length))
                        outputSignal[n] = outputSignal[n] + (firCoefficients[k]
                          * inputSignal[i]);

                }
                samplesCounter++;

            }

            mainView.footerMessage = "Computing FIR filter completed";

            return outputSignal;
        }


        /// <summary>
        /// Applies the filter times times, each pass reading the previous pass's output. The
        /// buffers swap roles each pass so no pass overwrites data it still reads; with times = 0
        /// an unchanged copy of the input comes back.
        /// </summary>
        public static double[] doMultiFIR(double[] inputSignal, double[] firCoefficients, int times)
        {
            int firSize = firCoefficients.Length;
            int signalSize = inputSignal.Length;

            double[] outputSignal = new double[signalSize];
            double[] tempInput = new double[signalSize];
            inputSignal.CopyTo(outputSignal, 0);

            Array.Copy(inputSignal, 0, outputSignal, 0, signalSize);

            int midPoint = firSize / 2;

            for (int t = 0; t < times; t++)
            {
                // Loop through each sample in the signal.
                double[] tmp = outputSignal;
                outputSignal = tempInput;
                tempInput = tmp;

                for (int n = 0; n < signalSize; ++n)
                {
                    double temp = 0;
                    // Loop through each coefficient and multiply it 
                    // by its corresponding signal sample.
                    for (int k = 0; k < firSize; ++k)
                    {
                        int offset = k - midPoint;

                        int i = n - offset;

                        if ((i >= 0) && (i < inputSignal.Length))
                            temp += firCoefficients[k] * tempInput[i];
                    }
                    outputSignal[n] = temp;
                }

            }

            return outputSignal;
        }

        /// <summary>
        /// The signal is band-passed bpTimes times through doFIR, then filtered with the Hilbert
        /// coefficients; the filtered signal and its Hilbert output go to Complex.abs as a pair.
        /// </summary>
        public static double[] doFIREnvelopes(double[] inputSignal, double[] firBP, double[] hilbertCoefficients, int bpTimes)
        {
            double[] input = inputSignal;

            for (int i = 0; i < bpTimes; i++)
                input = doFIR(input, firBP);

            double[] m = doFIR(input, hilbertCoefficients);

            return Complex.abs(input, m);
        }

        /// <summary>
        /// Hilbert taps from compute_ht, shaped by apply_window and copied to exactly numCoeffs
        /// entries.
        /// </summary>
        public static double[] getHilbertTransformerFIRCoeffs(int numCoeffs)
        {
            double[] xhden = compute_ht(numCoeffs);
            xhden = apply_window(numCoeffs,xhden);

            double[] a = new double[numCoeffs];
            Array.Copy(xhden, 0, a, 0, a.Length);

            return a;
        }

        /// <summary>
        /// As above, with taps also rounded to truncbits-bit values by trunc_coeffs.
        /// </summary>
        public static double[] getHilbertTransformerFIRCoeffs(int numCoeffs, int truncbits)
        {
            double[] xhden = compute_ht(numCoeffs);
            xhden = apply_window(numCoeffs, xhden);
            xhden = trunc_coeffs(numCoeffs, xhden, truncbits);

            double[] a = new double[numCoeffs];
            Array.Copy(xhden, 0, a, 0, a.Length);

            return a;
        }

        /// <summary>
        /// Antisymmetric taps around iHalf: odd offsets i get 1/i on the left and -1/i on the
        /// right, while even offsets and the centre are zero.
        /// </summary>
        private static double[] compute_ht(int numCoeffs)
        {
            int iHalf = (numCoeffs - 1) / 2;
            double[] xhden = new double[MAXPZ+1];
            xhden[iHalf] = 0;

            for (int i = 1; i <= iHalf; i++)
            {
                double d = (i & 1) == 1 ? 1.0 / i : 0;
                xhden[iHalf + i] = -d;
                xhden[iHalf - i] = d;
            }

            return xhden;
        }

        /// <summary>
        /// Hamming weights 0.54 - 0.46 cos(2pi(iHalf+i)/(numCoeffs-1)); for odd numCoeffs this
        /// equals the weight at iHalf - i, so one value serves both sides, falling to 0.08 at the
        /// outer taps.
        /// </summary>
        private static double[] apply_window(int numCoeffs,double[] xcoeffs)
        {
            int iHalf = (numCoeffs - 1) / 2;
            for (int i = 1; i <= iHalf; i++)
            {
                double w = 0.540 - 0.460 * Math.Cos(TWOPI * (iHalf + i) / (numCoeffs - 1));
                xcoeffs[iHalf + i] *= w;
                xcoeffs[iHalf - i] *= w;
            }

            return xcoeffs;
        }

        /// <summary>
        /// Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3.
        /// </summary>
        private static double fix(double x)
        {
            return x < 0 ? -Math.Floor(0.5 - x) : Math.Floor(0.5 + x);
        }

        private static double[] trunc_coeffs(int numCoeffs, double[] xcoeffs, int truncbits)
        {
            // d = 2^(truncbits-1). Taps are scaled so the one just left of centre becomes (d-1)/d,
            // then rounded to multiples of 1/d; with truncbits = 8 that tap becomes 127/128.
            double d = Math.Pow(2, truncbits - 1);
            int iHalf = (numCoeffs - 1) / 2;
            double xmax = (xcoeffs[iHalf - 1]);
            double nrm = (d - 1) / (d * xmax);

            for (int i = 0; i < numCoeffs; i++)
            {
                double x = xcoeffs[i] * nrm;
                xcoeffs[i] = (fix(x * d) / d);
            }
            return xcoeffs;
        }

    }
}
