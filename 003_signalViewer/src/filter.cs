/*
 * Builds, loads and applies digital filters for sampled signal data. The FIR generators turn
 * cutoff frequencies, using mainView.sampleFrequency, into windowed-sinc coefficient lists. Each
 * generator returns a new filter_FIR and leaves the instance it is called on unchanged. The doFIR
 * methods convolve input with those coefficients and add to one counter shared by every instance.
 * Both loaders fill coefficient lists from text files marked by header lines. filter_IIR's
 * filtering method takes its coefficients as array arguments rather than reading the lists its
 * loader fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace signalViewer
{
    /// <summary>
    /// Holds one FIR filter as a coefficient list. coeffs must be filled by loadFromFile or copied
    /// from a generator's result before any doFIR call, because those read coeffs.Count.
    /// </summary>
    public class filter_FIR
    {
        /// <summary>
        /// Stays null until set by loadFromFile or a generator; the doFIR methods read its Count,
        /// so calling them first throws NullReferenceException.
        /// </summary>
        public List<double> coeffs = null;
        /// <summary>
        /// Set only when loadFromFile reaches the end of the file without an exception.
        /// </summary>
        public String filename = null;

        /// <summary>
        /// Static, so every filter instance and thread adds to the same running total; the doFIR
        /// methods add one per output sample through Interlocked.Add.
        /// </summary>
        public static volatile int samplesProcessed = 0;

        /// <summary>
        /// loadFromFile appends each '%' line here with no separator and never clears it, so
        /// loading twice on one instance joins both files' text.
        /// </summary>
        public string description = "";

        /// <summary>
        /// Generate low-pass filter coefficients
        /// </summary>
        /// <param name="order">filter order</param>
        /// <param name="cutoff">cutoff frequency in Hz</param>
        /// <returns>Generated filter coefficients</returns>
        public filter_FIR generateLowPass(double order, double cutoff, WindowingFunction wfi)
        {
            //input normalized to nyquist
            double fc = cutoff / (mainView.sampleFrequency / 2.0f);
            // fc is the cutoff as a fraction of Nyquist, so 0 to 1 covers 0 Hz to half the
            // sampling rate.
            var filter = new filter_FIR();
            
            filter.coeffs = new List<double>();
           
            // i runs from -(order-1)/2 to +(order-1)/2 in steps of 1, giving order taps for an
            // integer order. An odd order centres a tap on 0, where the sinc limit fc is used. An
            // even order gives half-integer positions, e.g. -1.5 to 1.5 for order 4, and never
            // reaches 0.
            for (double i = -(order - 1) / 2; i <= (order - 1) / 2; i++)
                filter.coeffs.Add(i == 0 ? fc : Math.Sin(i * fc * Math.PI) / (i * Math.PI));

            // With no window given, a rectangular one is used in its place, so the taps stay
            // unweighted.
            if (wfi == null)
                wfi = new WindowingFunction(filter.coeffs.Count, WindowingFunction.windowsType.Rectangular, 0);

            // A fresh window of the tap count is built from wfi's type and parameter, so the
            // length of the window passed in does not matter.
            WindowingFunction wf = new WindowingFunction(filter.coeffs.Count, wfi.winType, wfi.winParam);
            //apply window function to coeffs
            for (int i = 0; i < filter.coeffs.Count; i++)
                filter.coeffs[i] = wf.window[i] * filter.coeffs[i];

            //normalization to unity gain
            double sum = filter.coeffs.Sum();
            
            // Dividing by the tap sum makes the coefficients add to 1, so a constant input passes
            // at gain 1. Example: order 3, cutoff 1000 Hz, 8000 Hz sampling: fc = 0.25, taps
            // 0.2251, 0.25, 0.2251, sum 0.7002, normalized to 0.3215, 0.3570, 0.3215.
            for (int i = 0; i < filter.coeffs.Count; i++)
                filter.coeffs[i] = filter.coeffs[i] / sum;

            return filter;
        }

        public filter_FIR generateHighPass(double order, double cutoff, WindowingFunction wfi)
        {
            //input normalized to nyquist
            double fc = cutoff / (mainView.sampleFrequency / 2.0);

            // Spectral inversion: a full-band sinc minus a low-pass sinc, both windowed and each
            // scaled to unit sum. The resulting coefficients add to 0, so a constant input is
            // removed.
            filter_FIR filter = new filter_FIR();
            filter.coeffs = new List<double>();

            List<double> sinc_x = new List<double>();
            List<double> sinc_y = new List<double>();

            for (double i = -(order - 1) / 2; i <= (order - 1) / 2; i++)
            {
                // sinc_x uses cutoff 1, the whole band. For an odd order it is 1 at the centre and
                // sin(i·π)/(i·π), near zero, elsewhere, i.e. an impulse. For an even order the
                // half-integer positions give non-zero values such as 0.6366 at i = ±0.5.
                sinc_x.Add(i == 0 ? 1 : Math.Sin(i * Math.PI) / (i * Math.PI));
                sinc_y.Add(i == 0 ? fc : Math.Sin(i * fc * Math.PI) / (i * Math.PI));
            }

            //apply window function to coeffs
            if (wfi == null)
                wfi = new WindowingFunction((int)order, WindowingFunction.windowsType.Rectangular, 0);

            // The window and the loops below use (int)order rather than the list count; for an
            // integer order both equal order.
            WindowingFunction wf = new WindowingFunction((int)order, wfi.winType, wfi.winParam);

            for (int i = 0; i < order; i++)
            {
                sinc_x[i] *= wf.window[i];
                sinc_y[i] *= wf.window[i];
            }

            //normalization
            double sum1 = sinc_x.Sum(), sum2 = sinc_y.Sum();


            // Each kernel is brought to unit sum before subtracting, so the difference sums to 0.
            for (int i = 0; i < order; i++)
            {
                sinc_x[i] = sinc_x[i] / sum1;
                sinc_y[i] = sinc_y[i] / sum2;
            }

            for (int i = 0; i < order; i++)
                    filter.coeffs.Add(sinc_x[i] - sinc_y[i]);

            return filter;
        }

        public filter_FIR generateBandPass(double order, double cutoff, double freq2, WindowingFunction wfi)
        {
            //input normalized to nyquist
            double fc = cutoff / (mainView.sampleFrequency / 2.0f);
            double fc2 = freq2 / (mainView.sampleFrequency / 2.0f);
            // Band-pass is the difference of two unit-sum low-pass kernels at fc2 and fc, so its
            // coefficients sum to 0. It passes the band between cutoff and freq2 when freq2 is the
            // higher. Example: 8000 Hz sampling, cutoff 500 Hz, freq2 1500 Hz give fc 0.125 and
            // fc2 0.375.
            filter_FIR filter = new filter_FIR();
            filter.coeffs = new List<double>();

            List<double> sinc_h = new List<double>();
            List<double> sinc_l = new List<double>();
            for (double i = -(order - 1) / 2; i <= (order - 1) / 2; i++)
            {
                sinc_h.Add(i == 0 ? fc2 : Math.Sin(i * fc2 * Math.PI) / (i * Math.PI));
                sinc_l.Add(i == 0 ? fc : Math.Sin(i * fc * Math.PI) / (i * Math.PI));
            }

            //apply window function to coeffs
            if (wfi == null)
                wfi = new WindowingFunction((int)order, WindowingFunction.windowsType.Rectangular, 0);

            WindowingFunction wf = new WindowingFunction((int)order, wfi.winType, wfi.winParam);
            
            for (int i = 0; i < order; i++)
            {
                sinc_h[i] *= wf.window[i];
                sinc_l[i] *= wf.window[i];
            }
            //normalization
            double sum_h = sinc_h.Sum();
            double sum_l = sinc_l.Sum();

            for (int i = 0; i < order; i++)
            {
                sinc_h[i] /= sum_h;
                sinc_l[i] /= sum_l;
            }

            // The fc2 low-pass keeps everything below freq2; subtracting the fc low-pass removes
            // what lies below cutoff.
            for (int i = 0; i < order; i++)
                    filter.coeffs.Add(sinc_h[i] - sinc_l[i]);

            return filter;
        }

        public filter_FIR generateBandStop(double order, double cutoff, double freq2, WindowingFunction wfi)
        {
            //input normalized to nyquist

            double fc = cutoff / (mainView.sampleFrequency / 2.0f);
            double fc2 = freq2 / (mainView.sampleFrequency / 2.0f);
            // Band-stop is the full band minus the fc2 low-pass plus the fc low-pass, i.e. the
            // full band minus generateBandPass's result. The three unit-sum kernels give
            // coefficients summing to 1 - 1 + 1 = 1, so a constant input passes at gain 1.
            filter_FIR filter = new filter_FIR();
            filter.coeffs = new List<double>();

            List<double> sinc_h = new List<double>();
            List<double> sinc_l = new List<double>();
            List<double> sinc_unity = new List<double>();

            for (double i = -(order - 1) / 2; i <= (order - 1) / 2; i++)
            {
                sinc_h.Add(i == 0 ? fc2 : Math.Sin(i * fc2 * Math.PI) / (i * Math.PI));
                sinc_l.Add(i == 0 ? fc : Math.Sin(i * fc * Math.PI) / (i * Math.PI));
                sinc_unity.Add(i == 0 ? 1 : Math.Sin(i * Math.PI) / (i * Math.PI));
            }

            //apply window function to coeffs
            if (wfi == null)
                wfi = new WindowingFunction((int)order, WindowingFunction.windowsType.Rectangular, 0);

            WindowingFunction wf = new WindowingFunction((int)order, wfi.winType, wfi.winParam);

            for (int i = 0; i < order; i++)
            {
                sinc_h[i] *= wf.window[i];
                sinc_l[i] *= wf.window[i];
                sinc_unity[i] *= wf.window[i];
            }
            //normalization
            double sum_h = sinc_h.Sum();
            double sum_l = sinc_l.Sum();
            double sum_unity = sinc_unity.Sum();

            for (int i = 0; i < order; i++)
            {
                sinc_h[i] /= sum_h;
                sinc_l[i] /= sum_l;
                sinc_unity[i] /= sum_unity;
            }

            for (int i = 0; i < order; i++)
                    filter.coeffs.Add(sinc_unity[i] - sinc_h[i] + sinc_l[i]);

            return filter;
        }

        /// <summary>
        /// Perform fir filter operation on given input data
        /// </summary>
        /// <param name="input">input array to fir filter</param>
        /// <returns>filtered result</returns>
        public float[] doFIR(float[] input)
        {
            // The output has the input's length, and the convolution is centred so the result is
            // not shifted in time.
            float[] output = new float[input.Length];
            int filterOrder = this.coeffs.Count;

            for (int i = 0, ilen = input.Length; i < ilen; i++)
            {
                double sum = 0.0;

                for (int j = 0; j < filterOrder; j++)
                {
                    // Integer division puts the middle coefficient at offset 0. Example with
                    // filterOrder 5: j = 0 reads input[i+2], j = 2 reads input[i], j = 4 reads
                    // input[i-2]. output[i] is therefore centred on input[i] instead of lagging by
                    // half the filter length.
                    int k = j - (filterOrder / 2);
                    int index = i - k;

                    // Samples beyond either end count as zero, so the first and last filterOrder/2
                    // outputs are built from fewer samples.
                    if (index >= 0 && index < input.Length)
                    {
                        sum += coeffs[j] * input[index];
                    }
                }
                output[i] = (float)sum;
                // Atomic because the counter is static and may be updated by several threads at
                // once.
                System.Threading.Interlocked.Add(ref samplesProcessed, 1);
            }
            
            return output;
        }

        /// <summary>
        /// Perform fir filter operation on given input data
        /// </summary>
        /// <param name="input">input array to fir filter</param>
        /// <returns>filtered result</returns>
        public List<float> doFIR(List<float> input)
        {
            // Same centred, zero-padded convolution as the array overload; it reads the list and
            // returns a new list.
            float[] output = new float[input.Count];
            int filterOrder = this.coeffs.Count;
            for (int i = 0, ilen = input.Count; i < ilen; i++)
            {
                double sum = 0.0;
                for (int j = 0; j < filterOrder; j++)
                {
                    int k = j - (filterOrder / 2);
                    int index = i - k;

                    if (index >= 0 && index < input.Count)
                        sum += coeffs[j] * input[index];
                }
                output[i] = (float)sum;
                System.Threading.Interlocked.Add(ref samplesProcessed, 1);
            }
                
            return output.ToList() ;
        }

        public List<float> doFIR_envelopes(List<float> input, WindowingFunction averagingWF)
        {
            // Two passes form an envelope. First the centred FIR result is rectified with Math.Abs
            // into temp, then temp is smoothed with averagingWF's weights.
            float[] output = new float[input.Count];
            float[] temp = new float[input.Count];
            int filterOrder = this.coeffs.Count;
            int inputSize = input.Count;
            for (int i = 0; i < inputSize; i++)
            {
                double sum = 0.0;
                for (int j = 0; j < filterOrder; j++)
                {
                    int k = j - (filterOrder / 2);
                    int index = i - k;

                    if (index >= 0 && index < input.Count)
                        sum += coeffs[j] * input[index];
                }
                temp[i] = (float)Math.Abs(sum);
                System.Threading.Interlocked.Add(ref samplesProcessed, 1);
            }
            // tempArr holds filterOrder samples and the loop below reads averagingWF.window.Count
            // of them, so the averaging window must be no longer than the filter.
            float[] tempArr = new float[filterOrder];
            for (int i = 0; i < inputSize; i++)
            {
                int i_beg = i - (filterOrder / 2);
                int i_end = i_beg + (filterOrder);
                // Near the ends the rectified sample is passed through unsmoothed. Example:
                // filterOrder 5, 10 samples: i_beg = i-2 and i_end = i+3, so only i = 2..6 are
                // averaged. Because i_end is one past the copied range, i = 7, whose window would
                // end exactly at the last sample, is also passed through.
                if (i_beg < 0 || i_end >= inputSize)
                    output[i] = temp[i];
                else
                {
                    Array.Copy(temp,i_beg,tempArr, 0, filterOrder);
                    float sum = 0;
                    // Dividing by the number of weights rather than their sum gives a plain mean
                    // only when every weight is 1.
                    float invCoeffSize = 1.0f / averagingWF.window.Count;
                    for(int j = 0; j < averagingWF.window.Count; j++)
                    {
                        sum += averagingWF.window[j] * tempArr[j] * invCoeffSize;
                    }
                    output[i] = sum;
                }
            }

            return output.ToList();
        }

        /// <summary>
        /// Load filter coefficients from FIR filter txt file
        /// </summary>
        /// <param name="filter_filename">filename and path of .txt file</param>
        public void loadFromFile(string filter_filename)
        {
            // Any exception from opening, reading or converting is passed to mainView.log and not
            // rethrown. coeffs then keeps what was read so far, and filename is left unchanged.
            try {
                using (TextReader tr = File.OpenText(filter_filename)) {
                    string line = "";
                    bool coeffData = false;
                    int lineNumber = 0;
                    // coeffs is replaced before reading, so a failed load still discards the
                    // earlier coefficients.
                    coeffs = new List<double>();

                    while (true)
                    {
                        line = tr.ReadLine();
                        if (line == null)
                            break;

                        if (line.Length == 1 && line[0] == '\r')
                            continue;

                        // '%' lines are tested before spaces are removed and are collected into
                        // description, not parsed.
                        if (line.Length > 0 && (line.Substring(0, 1).Equals("%")))
                        {
                            description += line;
                            continue;
                        }

                        line = line.Replace(" ", "");
                        if (line.Equals(""))
                            continue;
                        //we got number of coeffs
                        if (line.Length > 2 && line.Substring(0, 2).Equals("Nu"))
                        {
                            // The "Nu" header line itself is not parsed; the filter length is the
                            // number of value lines that follow it.
                            coeffData = true;
                            lineNumber = 0;
                            continue;
                        }

                        // Every other line is converted, including lines before the header, but
                        // only values after a "Nu" line are kept.
                        double value = mainView.convertToDoubleGeneral(line);
                        //load now data coefficients
                        if (coeffData) {
                            coeffs.Add(value);
                        }
                        lineNumber++;
                    }
                    filename = filter_filename;
                }
            }
            catch (Exception e) { mainView.log(e, "Loading filter", this); }
        }
    }

    /// <summary>
    /// Holds IIR coefficients read from a text file into two lists. doCompleteIIR_v3 works only on
    /// the arrays passed to it.
    /// </summary>
    public class filter_IIR
    {
        public string filename = "";
        public string description = "";
        
        public List<double> A_coeff;
        public List<double> B_coeff;

        /// <summary>
        /// Load filter coefficients from IIR filter txt file
        /// </summary>
        /// <param name="filter_filename">filename and path of .txt file</param>
        public void loadFromFile(string filter_filename)
        {
            // Lines follow the same rules as filter_FIR.loadFromFile. Exceptions are logged and
            // not rethrown, leaving both lists with what was read so far.
            try
            {
                using (TextReader tr = File.OpenText(filter_filename)) {
                    string line = "";
                    bool denCoeffData = false;
                    bool numCoeffData = false;
                    int lineNumber = 0;
                    A_coeff = new List<double>();
                    B_coeff = new List<double>();

                    while (true)
                    {
                        line = tr.ReadLine();
                        if (line == null)
                            break;

                        if (line.Length == 1 && line[0] == '\r')
                            continue;

                        if (line.Length > 0 && (line.Substring(0, 1).Equals("%")))
                        {
                            description += line;
                            continue;
                        }

                        line = line.Replace(" ", "");
                        if (line.Equals(""))
                            continue;
                        //we got number of coeffs
                        if (line.Length > 2 && line.Substring(0, 2).Equals("Nu"))
                        {
                            // After a "Nu" header, values go to A_coeff.
                            denCoeffData = true;
                            lineNumber = 0;
                            continue;
                        }
                        //load den coeffs
                        if (line.Length > 2 && line.Substring(0, 2).Equals("De"))
                        {
                            // After a "De" header, values go to B_coeff only.
                            denCoeffData = false;
                            numCoeffData = true;
                            lineNumber = 0;
                            continue;
                        }

                        double value = mainView.convertToDoubleGeneral(line);
                        //load now data coefficients
                        if (denCoeffData) {
                            A_coeff.Add(value);
                        }

                        if (numCoeffData) {
                            B_coeff.Add(value);
                        }
                        lineNumber++;
                    }
                    filename = filter_filename;
                }
            }
            catch (Exception e) { mainView.log(e, "Loading filter", this); }
        }

        /// <summary>
        /// For each input sample it adds a feed-forward sum over coefA and the current and past
        /// inputs, then subtracts coefB[1..] times earlier outputs. coefB must hold at least
        /// coefA.Length entries; coefB[0] is never read.
        /// </summary>
        public List<float> doCompleteIIR_v3(double[] coefA, double[] coefB, int ignoreFirst, float[] data)
        {
            /* implements
                |       |                    ↑
            data→   A   →→|→→→→→→→         |
                |       |        ↑         B
            y(n)↓       D        |         |
                |       |        ↓         ↓
                ↓       ↓        out←←←←←←←←
             */
           
            List<float> outputData = new List<float>();
            int order = coefA.Length;
            for (int i = 0; i < data.Length; i++)
            {
                double FIR_output = 0.0;
                //doing convolution of A coefficients
                for (int j = 0; j < order; j++)
                {
                    int index = i - j;
                    // Clamping to 0 repeats data[0] for positions before the start, instead of
                    // treating them as zero as doFIR does.
                    if (index < 0) index = 0;
                    FIR_output += coefA[j] * data[index];
                }

                //doing negative convolution of B coefficients
                //multiplication with external outputData, and first B coeff it's not used really
                for (int j = 1; j < order; j++)
                {
                    // Only samples after ignoreFirst are kept, so output slot m belongs to input
                    // sample m + ignoreFirst + 1. i - j - 1 - ignoreFirst is therefore the output
                    // for input sample i - j. Example: ignoreFirst 0, i 5, j 2 reads slot 2, the
                    // output for input 3.
                    int index = i - j - 1 - ignoreFirst;
                    if (index < 0) index = 0;

                    // Outputs not yet produced are skipped, so no feedback applies while
                    // outputData is empty. Once it is not, clamped index 0 reuses the first kept
                    // output.
                    if (index < outputData.Count)
                        FIR_output -= coefB[j] * outputData[index];
                }
                //check for illegal values
                if (double.IsNaN(FIR_output) || double.IsInfinity(FIR_output))
                    FIR_output = 0.0f;
                // Results for i = 0..ignoreFirst are dropped. Afterwards the last element is
                // duplicated, giving data.Length - ignoreFirst entries, e.g. 4 for 4 inputs with
                // ignoreFirst 0. If nothing was kept, reading outputData[Count - 1] throws
                // ArgumentOutOfRangeException.
                if (i > ignoreFirst)
                    outputData.Add((float)FIR_output);
            }
            //filling gap
            outputData.Add(outputData[outputData.Count - 1]);
            return outputData;
        }
    }
}
