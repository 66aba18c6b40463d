/*
 * Radix-2 spectral filtering for sampled signals. FFT_filter and FFT_clean_and_exact pad the input
 * to a power-of-two length, call fft, scale the bins of a frequency band by a WindowingFunction
 * while zeroing or keeping the rest, then call ifft, which conjugates, runs fftCplxInput,
 * conjugates back and divides by N. Bin spacing comes from mainView.sampleFrequency, so it must be
 * set before filtering. During transforms the code writes stage text to mainView.footerMessage and
 * a percentage to fftProc, with fft covering 0 to 50 and the inverse pass 50 to 100.
 */
using System;
using System.Linq;

namespace signalViewer.MathUtils
{
    public class FFT
    {
        /// <summary>
        /// Progress of the latest transform in percent, overwritten by fft and fftCplxInput as
        /// their stages advance.
        /// </summary>
        public static float fftProc = 0;

        /// <summary>
        /// Returns preLen filtered samples. Bins from limit1 to limit2 are scaled by the window;
        /// for band-pass, bins outside the band are zeroed, while for band-stop the window is
        /// inverted and bins outside the band are left alone.
        /// </summary>
        public static float[] FFT_filter( float [] inputPre, float limit1, float limit2, bool bandStop, bool doEnvelope, int windowType, int windowParam )
        {
            int preLen = inputPre.Length;
            int len = convertToHigherPow2(inputPre.Length);
            float[] input = new float[len];

            for (int s = 0; s < inputPre.Length; s++)
                input[s] = inputPre[s];


            // Only the first sampleFrequency/50 padding samples repeat the last input value (20
            // samples at 1000 Hz); any padding past them stays zero.
            int og_length = (int)(mainView.sampleFrequency / 50f);
            for (int s = inputPre.Length; s < Math.Min(len, inputPre.Length + og_length); s++)
                input[s] = inputPre[inputPre.Length - 1];

            float min = input[0];
            float max = input[input.Length - 1];
            min = input[0];
            max = input[input.Length - 1];

            double[][] fftArr = FFT.fft(input);
            double[] magnitudes = new double[input.Length];
            for (int i = 0; i < fftArr[0].Length; i++)
                magnitudes[i] = Math.Sqrt(Math.Pow(fftArr[0][i], 2) + Math.Pow(fftArr[1][i], 2));

            double max2 = magnitudes.Max();
            for (int i = 0; i < magnitudes.Length; i++)
                magnitudes[i] = 20 * Math.Log10(magnitudes[i] / max2);

            // magnitudes has len entries, so this is the bin spacing fs/len: 1000 Hz over 1024
            // bins gives about 0.977 Hz. half is the truncated bin index of limit1.
            float freqStep = mainView.sampleFrequency / magnitudes.Length;
            int half = (int)(limit1 / freqStep);

            // One window value per bin between limit1 and limit2; for band-stop each value becomes
            // 1 - w so the band is attenuated rather than kept.
            WindowingFunction window = new WindowingFunction((int)(limit2/freqStep) - half, windowType, windowParam);
            if (bandStop)
            {
                for (int i = 0; i < window.window.Count; i++)
                {
                    window.window[i] = (1 - window.window[i]);
                }
            }

            double[][] fftArr2 = new double[2][];
            fftArr2[0] = new double[fftArr[0].Length];
            fftArr2[1] = new double[fftArr[0].Length];

            double[][] fftArrE = new double[2][];
            fftArrE[0] = new double[fftArr[0].Length];
            fftArrE[1] = new double[fftArr[0].Length];

            for (int i = 0; i < fftArr[0].Length; i++)
            {
                fftArr2[0][i] = fftArr[0][i]; //copy the original array
                fftArr2[1][i] = fftArr[1][i];
            }


            // Only the lower half of the bins is visited, and each change is applied both to bin i
            // and to bin j = len - 1 - i. For band-pass, action marks bins outside the band; for
            // band-stop it marks bins inside.
            for (int i = 0; i < (fftArr[0].Length / 2); i++)
            {
                float currentFreq = i * freqStep;
                bool action = (currentFreq >= limit1) && (currentFreq <= limit2);
                if (!bandStop)
                    action = !action;

                int j = fftArr[0].Length - i - 1;

                bool action2 = (currentFreq >= limit1) && (currentFreq <= limit2);

                if (action2)
                {
                    float _win = 0;
                    // The window is indexed from one bin past half, so band bins whose x falls
                    // outside it, such as i == half giving x = -1, keep their original value.
                    int x = i - half - 1;
                    if (x < window.window.Count && x >= 0)
                    {
                        _win = window.window[x];

                        fftArr2[0][i] = fftArr2[0][i] * _win;
                        fftArr2[1][i] = fftArr2[1][i] * _win;
                        fftArr2[0][j] = fftArr2[0][j] * _win;
                        fftArr2[1][j] = fftArr2[1][j] * _win;
                    }
                }


                // True only for band-pass bins outside the band; for band-stop action equals
                // action2, so nothing is zeroed here.
                if (action && !action2)
                {
                    fftArr2[0][i] = 0;
                    fftArr2[1][i] = 0;
                    fftArr2[0][j] = 0;
                    fftArr2[1][j] = 0;
                }
            }

            // Keeps only bins lStart..lEnd, then rotates the spectrum so the band centre lands on
            // bin 0; the inverse is then a complex baseband signal whose magnitude ifft returns.
            if (doEnvelope && !bandStop)
            {
                int middle = (int)(((limit1 + limit2) / 2) / freqStep);
                int lStart = (int)(limit1 / freqStep);
                int lEnd = (int)(limit2 / freqStep);

                for (int i = 0; i < fftArr[0].Length; i++)
                {
                    fftArrE[0][i] = fftArr2[0][i];
                    fftArrE[1][i] = fftArr2[1][i];

                    if (i < lStart || i > lEnd)
                    {
                        fftArrE[0][i] = 0;
                        fftArrE[1][i] = 0;
                    }
                }

                for (int i = 0; i < fftArr2[0].Length; i++)
                {
                    // Circular shift down by middle: with middle = 100 and len = 1024, bin 100
                    // moves to 0 and bin 90 wraps to 1014. Every index is written once, so no
                    // stale values remain.
                    int x = i - middle;
                    if (x < 0)
                        x = fftArr[0].Length + x;

                    fftArr2[0][x] = fftArrE[0][i];
                    fftArr2[1][x] = fftArrE[1][i];
                }
            }
                return FFT.ifft(fftArr2, preLen, doEnvelope);
        }

        /// <summary>Band-pass (or band-stop) through the spectrum, like FFT_filter but with all the padding past the input's end held at its last sample,
        /// the true mirror bin N-i and the window laid exactly over the band; with envelope, the magnitude of the analytic signal of the band.</summary>
        public static float[] FFT_clean_and_exact(float[] inputPre, float limit1, float limit2, bool bandStop, bool doEnvelope, int windowType, int windowParam)
        {
            int preLen = inputPre.Length;
            int len = convertToHigherPow2(preLen);
            float[] input = new float[len];
            Array.Copy(inputPre, input, preLen);
            for (int s = preLen; s < len; s++)
                input[s] = inputPre[preLen - 1];

            double[][] spectrum = FFT.fft(input);
            float freqStep = mainView.sampleFrequency / len;
            // Band edges round inward to whole bins: with fs = 1000 and len = 1024, limit1 = 10
            // gives first = 11 and limit2 = 20 gives last = 20, a 10-point window. An empty band
            // gets a zero-length window.
            int first = (int)Math.Ceiling(limit1 / freqStep);
            int last = (int)Math.Floor(limit2 / freqStep);
            WindowingFunction window = new WindowingFunction(Math.Max(0, last - first + 1), windowType, windowParam);
            bool analytic = doEnvelope && !bandStop;

            // Bins 0..len/2 with their partners j = (len - i) % len cover the whole spectrum once;
            // bin 0 and bin len/2 are their own partners and are scaled a single time.
            for (int i = 0; i <= len / 2; i++)
            {
                // Gain is the window value inside the band and 0 outside; band-stop turns that
                // into 1 - w inside and 1 outside.
                double gain = (i >= first && i <= last && i - first < window.window.Count) ? window.window[i - first] : 0;
                if (bandStop)
                    gain = 1 - gain;
                int j = (len - i) % len;
                if (analytic && j != i)
                    gain *= 2; // the negative frequencies are dropped below, so the positive ones carry the whole amplitude
                spectrum[0][i] *= gain;
                spectrum[1][i] *= gain;
                if (j != i)
                {
                    // In the analytic case the negative-frequency partner is zeroed; otherwise it
                    // gets the same gain as bin i so the result stays real.
                    double gainJ = analytic ? 0 : gain;
                    spectrum[0][j] *= gainJ;
                    spectrum[1][j] *= gainJ;
                }
            }
            return FFT.ifft(spectrum, preLen, doEnvelope);
        }

        /// <summary>
        /// Forward DFT of a real sequence whose length must be a power of two, returning real parts
        /// in [0] and imaginary parts in [1]. Samples are put in bit-reversed order, then M
        /// butterfly stages combine them in place.
        /// </summary>
        public static double[][] fft(float[] input)
        {
            int Nd2, M;
            int N = input.Length;

            double[][] output = new double[2][];
            output[0] = new double[N];
            output[1] = new double[N];

            try
            {
                mainView.footerMessage = "FFT stage 1";

                for (int i = 0; i < input.Length; i++)
                {
                    output[0][i] = input[i];
                    output[1][i] = 0;
                }

                int NM1 = N - 1;
                // Number of butterfly stages, log2 N: 10 for 1024 points.
                M = (int)(Math.Log10(N) / Math.Log10(2));

                //prepare the bit field, swap vals
                Nd2 = N / 2;
                // j holds the bit-reversed counterpart of i; swapping only when i < j exchanges
                // each pair once. For N = 8, 1 swaps with 4 and 3 with 6.
                int j = Nd2;
                mainView.footerMessage = "FFT stage 2";
                for (int i = 1; i <= N - 2; i++)
                {
                    if (i < j)
                    {
                        double realTemp = output[0][j];
                        double imgTemp = output[1][j];
                        output[0][j] = output[0][i];
                        output[1][j] = output[1][i];
                        output[0][i] = realTemp;
                        output[1][i] = imgTemp;
                    }                        

                    // Bit-reversed increment: clear the set high bits from the top down, then set
                    // the first clear one.
                    int AdjRang = Nd2;
                    while (AdjRang <= j)
                    {
                        j = j - AdjRang;
                        AdjRang = AdjRang / 2;
                    }

                    j = j + AdjRang;
                }

                mainView.footerMessage = "FFT stage 3";

                // Stage L merges blocks of LE2 into blocks of LE. The twiddle (x1, x2) starts at 1
                // and rotates by -pi/LE2 per j through the cosT/sinT recurrence; the negative sine
                // gives the forward transform's sign.
                for (int L = 1; L <= M; L++)
                {
                    double x1 = 1;
                    double x2 = 0;
                    int LE = (int)Math.Pow(2.0, L);
                    int LE2 = LE / 2;
                    double theta_n = Math.PI / LE2;
                    double cosT = Math.Cos(theta_n);
                    double sinT = -Math.Sin(theta_n);
                    double tp = 0;
                    double tpi = 0;

                    for (j = 1; j <= LE2; j++)
                    {
                        mainView.footerMessage = "FFT stage 3.1 (L/M="+L+"/"+M+";J="+j+"/LE2="+LE2+")";
                        fftProc = ((float)L) / ((float)M) * 50;

                        // Butterfly: bins i and i + LE2 become top + twiddle*bottom and top -
                        // twiddle*bottom.
                        for (var i = j - 1; i <= NM1; i += LE)
                        {
                            int i2 = i + LE2;
                            tp = (output[0][i2] * x1) - (output[1][i2] * x2);
                            tpi = (output[0][i2] * x2) + (output[1][i2] * x1);
                            output[0][i2] = output[0][i] - tp;
                            output[1][i2] = output[1][i] - tpi;
                            output[0][i] = output[0][i] + tp;
                            output[1][i] = output[1][i] + tpi;
                        }

                        double multiplier = x1;
                        x1 = (multiplier * cosT) - (x2 * sinT);
                        x2 = (multiplier * sinT) + (x2 * cosT);
                    }
                }
            }
            catch (Exception)
            {

            }

            return output;
        }

        /// <summary>
        /// Same algorithm as fft for complex input, which is copied first so its arrays are not
        /// modified here.
        /// </summary>
        public static double[][] fftCplxInput(double[][] input)
        {
            int Nd2, M;
            int N = input[0].Length;

            double[][] output = new double[2][];
            output[0] = new double[N];
            output[1] = new double[N];

            try
            {
                mainView.footerMessage = "cplxFFT stage 1";

                for (int i = 0; i < N; i++)
                {
                    output[0][i] = input[0][i];
                    output[1][i] = input[1][i];
                }

                int NM1 = N - 1;
                M = (int)(Math.Log10(N) / Math.Log10(2));

                //prepare the bit field, swap vals
                Nd2 = N / 2;
                int j = Nd2;
                mainView.footerMessage = "cplxFFT stage 2";
                for (int i = 1; i <= N - 2; i++)
                {
                    if (i < j)
                    {
                        double realTemp = output[0][j];
                        double imgTemp = output[1][j];
                        output[0][j] = output[0][i];
                        output[1][j] = output[1][i];
                        output[0][i] = realTemp;
                        output[1][i] = imgTemp;
                    }

                    int AdjRang = Nd2;
                    while (AdjRang <= j)
                    {
                        j = j - AdjRang;
                        AdjRang = AdjRang / 2;
                    }

                    j = j + AdjRang;
                }

                mainView.footerMessage = "cplxFFT stage 3";

                for (int L = 1; L <= M; L++)
                {
                    double x1 = 1;
                    double x2 = 0;
                    int LE = (int)Math.Pow(2.0, L);
                    int LE2 = LE / 2;
                    double theta_n = Math.PI / LE2;
                    double cosT = Math.Cos(theta_n);
                    double sinT = -Math.Sin(theta_n);
                    double tp = 0;
                    double tpi = 0;

                    for (j = 1; j <= LE2; j++)
                    {
                        mainView.footerMessage = "cplxFFT stage 3.1 (L/M=" + L + "/" + M + ";J=" + j + "/LE2=" + LE2 + ")";
                        fftProc = (((float)L) / ((float)M)) * 50 + 50;

                        for (var i = j - 1; i <= NM1; i += LE)
                        {
                            int i2 = i + LE2;
                            tp = (output[0][i2] * x1) - (output[1][i2] * x2);
                            tpi = (output[0][i2] * x2) + (output[1][i2] * x1);
                            output[0][i2] = output[0][i] - tp;
                            output[1][i2] = output[1][i] - tpi;
                            output[0][i] = output[0][i] + tp;
                            output[1][i] = output[1][i] + tpi;
                        }

                        double multiplier = x1;
                        x1 = (multiplier * cosT) - (x2 * sinT);
                        x2 = (multiplier * sinT) + (x2 * cosT);
                    }
                }
            }
            catch (Exception)
            {
                

            }

            return output;
        }

        /// <summary>
        /// Smallest power of two not below val: 1000 gives log2 about 9.97, rounded up to 10, so
        /// 1024; an exact 1024 stays 1024 and 1 gives 1.
        /// </summary>
        public static int convertToHigherPow2(double val)
        {
            double log = Math.Log(val, 2);
            double pow = (int)log;
            if (pow < log)
                pow++;

            return (int)(Math.Pow(2, pow));

        }

        /// <summary>
        /// Inverse transform through the forward one: conjugate, transform, conjugate again and
        /// divide by N. The caller's imaginary array is negated in place before the copy. Only the
        /// first originalLength samples are returned, as the real part or, with envelope, as the
        /// complex magnitude.
        /// </summary>
        public static float[] ifft(double[][] FFTcomplex,  int originalLength ,bool envelope)
        {
            int length = FFTcomplex[0].Length;
            float[] output = new float[originalLength];

            for (int i = 0; i < length; i++) FFTcomplex[1][i] = -FFTcomplex[1][i];

            FFTcomplex = fftCplxInput(FFTcomplex);

            int N = length;
            for (int i = 0; i < N; i++)
            {
                FFTcomplex[0][i] = FFTcomplex[0][i] / (float)N; // re[]/N
                FFTcomplex[1][i] = -FFTcomplex[1][i] / (float)N; // im[]/N multiplied by -1

                if ( i < originalLength)
                {
                    if (envelope)
                    {
                        float r = (float)FFTcomplex[0][i];
                        float im = (float)FFTcomplex[1][i];
                        output[i] = (float)Math.Sqrt((r * r) + (im * im));
                    }
                    else
                        output[i] = (float)FFTcomplex[0][i];
                }
           
            }

            return output;
        }

        /// <summary>
        /// Direct O(N^2) DFT giving magnitudes of the bins below N/2 for even-length input, without
        /// windowing or scaling.
        /// </summary>
        double[] dftMagnitude(float[] input)
        {
            double N = input.Length;
            double[] spectrum = new double[(int)N / 2];

            for (int k = 0; k < (N / 2.0); k++)
            {
                double real = 0;
                double imaginary = 0;
                for (int n = 0; n < N; n++)
                {
                    real += input[n] * Math.Cos((-2 * Math.PI * k * n) / N);
                    imaginary += input[n] * Math.Sin((-2 * Math.PI * k * n) / N);
                }

                spectrum[k] = Math.Sqrt(Math.Pow(real, 2) + Math.Pow(imaginary, 2));
            }

            return spectrum;
        }

        /// <summary>
        /// Direct O(N^2) DFT over all N bins; row 0 holds magnitude and row 1 the Atan2 phase in
        /// radians, between -pi and pi.
        /// </summary>
        double[,] dftMagPhase(double[] input)
        {
            int N = input.Length;
            double[,] spectrum = new double[2, N];

            for (int k = 0; k < N; k++)
            {
                double real = 0;
                double imaginary = 0;
                for (int n = 0; n < N; n++)
                {
                    real += input[n] * Math.Cos((-2 * Math.PI * k * n) / N);
                    imaginary += input[n] * Math.Sin((-2 * Math.PI * k * n) / N);
                }

                spectrum[0, k] = Math.Sqrt(Math.Pow(real, 2) + Math.Pow(imaginary, 2));
                spectrum[1, k] = Math.Atan2(imaginary, real);
            }

            return spectrum;
        }



    }

}
