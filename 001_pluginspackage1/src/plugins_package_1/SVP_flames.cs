/*
 * Computes and shows a time-frequency map of the first linked channel, over a range around the
 * cursor or over the visible window. doWork settles the sample range, draws the raw trace into pbc
 * and starts the background worker. The worker runs a windowed FFT every timeStep samples and
 * resamples the result to the pixel grid. It then optionally smooths it, divides rows by their
 * medians, normalizes and quantizes, and paints resultBMP with the selected color map. pbx_Paint
 * then draws that bitmap with a frequency axis and a crosshair. UI handlers and the worker share
 * fields such as pos, toLeft, toRight, FFTWinSize, FFTdiv, resultMap and computeFrom; computeFrom
 * lets a run skip earlier stages when the range and bitmap size are unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using signalViewer;

namespace plugins_package_1
{

    public partial class SVP_flames : UserControl
    {
        

        private class flameRow
        {
            public double[] column;
        }


        public string helpNamedDest = "SignalPlant.indd:TFA - Time Frequency Analysis:323";
        public string helpFile = "SignalPlant.pdf";
        /// <summary>
        /// Main form, taken from Application.OpenForms[0] in Load; used to resolve channel names to
        /// graph panels for the dialog and drag-and-drop.
        /// </summary>
        private mainView mv;

        #region interface and external parts

        /// <summary>
        /// Metadata accessors that return fixed strings describing the plugin to its host.
        /// </summary>
        public string getDeveloperInfo() { return "Example Developer, Example Institute, 2015"; }
        public string getDescription() { return "TFA"; }
        public string getCategory() { return "Analysis"; }
        public string getName() { return "TFA"; }

        /// <summary>
        /// Host-triggered refresh; it recomputes only while the Actualize box is checked and is
        /// otherwise ignored.
        /// </summary>
        public void doExternalRefresh()
        {
            if (chbAkt.Checked) doWork();
        }

        public void presetBeforeLoaded()
        {
        }

        /// <summary>
        /// Controls are refreshed before doWork so the text boxes show the loaded values while the
        /// map is recomputed.
        /// </summary>
        public void presetLoaded()
        {
            refrControls();
            doWork();
        }


        /// <summary>
        /// Channels chosen by the dialog or by drag-and-drop; only element 0 supplies data, and the
        /// count only changes the button caption.
        /// </summary>
        List<graphPanel> linkedChannels = new List<graphPanel>();


        List<float> FFTavgWindow;

        #endregion
        /// <summary>
        /// Reset to 0 at the start of each worker run and read by pbx_Paint; at 0 or 100 the
        /// painter shows workingMessage instead of a percentage.
        /// </summary>
        float donePerc = 0;

        /// <summary>
        /// Divides FFTWinSize to get the number of frequency bins kept, and sets the top of the
        /// frequency axis to sampleFrequency / FFTdiv; e.g. window 1024 and FFTdiv 4 keep 256 bins.
        /// </summary>
        int FFTdiv = 4;

        /// <summary>
        /// Last left-button position in pbx pixels; both paint handlers draw the crosshair from it.
        /// </summary>
        int traceX, traceY;

        /// <summary>
        /// Rebuilt at the start of every worker run so its length always matches the current
        /// FFTWinSize.
        /// </summary>
        signalViewer.WindowingFunction winFunc;

        /// <summary>
        /// Holds the chosen window type and parameter; only winType and winParam are read from it
        /// when winFunc is built.
        /// </summary>
        signalViewer.WindowingFunction inputWindow;

        /// <summary>
        /// filter type for marker selection
        /// </summary>
        string currentFilter = "";

        /// <summary>
        /// selection areas
        /// </summary>
        List<selectionMember> sms = signalViewer.graphPanel.selectionAreas;

        /// <summary>
        /// Set by the manual-limit and normalization radio handlers and cleared at the end of each
        /// run; the worker's skip decision itself reads computeFrom.
        /// </summary>
        public bool processNormalizationOnly;


        /// <summary>
        /// Extremes over all rows of resultMap after any median division; shown in lbglbs and used
        /// as limits in global normalization mode.
        /// </summary>
        double globMax;
        double globMin;

        /// <summary>
        /// Limits used when Manual normalization is selected; edited through tbMax and tbMin.
        /// </summary>
        double manualMax = 20;
        double manualMin = 1;

        /// <summary>
        /// Text painted in place of the percentage while the worker is busy and donePerc is 0 or
        /// 100.
        /// </summary>
        string workingMessage = "";

        /// <summary>
        /// Field initializers run before this body, so linkedChannels is already empty and any
        /// doWork fired by setting cbjet returns at once.
        /// </summary>
        public SVP_flames()
        {
            // Created before InitializeComponent because button3's dialog and the worker both read
            // its type and parameter.
            inputWindow = new signalViewer.WindowingFunction(10, signalViewer.WindowingFunction.windowsType.Nuttal, 0f);
            InitializeComponent();
            cbFD.Items.Clear();
            // Fills the division list with n = 2, 4, 8, 16, 32 and the frequency each keeps; e.g.
            // at 1000 Hz the first entry reads "2 => up to 500 Hz". The list order matches FFTdiv
            // = 2^(index+1) in cbFD_SelectedIndexChanged.
            for (int i = 1; i < 6; i++)
            {
                float n = (float)Math.Pow(2, i);
                float s = signalViewer.mainView.sampleFrequency / n;
                string str = n.ToString("0") + " => up to " + s.ToString() + " Hz";
                cbFD.Items.Add(str);
            }


            cbFD.SelectedItem = 2;

            for (int i = 0; i < signalViewer.mainView.jetMaps.Count; i++)
            {
                cbjet.Items.Add(mainView.jetMaps[i]);
            }

            // The color map index is only set when at least one map exists, since the painting
            // loop indexes jetMaps with selectedJetMap.
            if (signalViewer.mainView.jetMaps.Count > 0)
            {
                cbjet.SelectedIndex = selectedJetMap;
            }

        }


        /// <summary>
        /// Magnitudes at sample resolution, indexed [sample offset from dataLeft][frequency bin];
        /// columns not reached by any FFT stay 0.
        /// </summary>
        float[][] finalImage;
        /// <summary>
        /// Tick length in pixels for the frequency axis and the pbc time ruler.
        /// </summary>
        int largeTick = 5;
        bool invertJetMap = false;


        /// <summary>
        /// Filtered copy of resultMap; after filtering it replaces resultMap, so the original is
        /// not kept.
        /// </summary>
        float[][] smoothedMap;


        float[][] computedMap;
        /// <summary>
        /// Values after normalization, indexed [x][y] at pixel resolution; they lie in 0..1 only
        /// when quantizing clamps them, and the final coloring loop reads them.
        /// </summary>
        float[][] quantizedNormalizedMap;

        /// <summary>
        /// "redraw" makes the worker only recolor, and "normalization" makes it skip the FFT,
        /// resampling and filter stages. Either is honored only if resultMap still fits resultBMP
        /// and the sample range matches dataLO and dataWO, and the worker clears it at the end.
        /// </summary>
        string computeFrom = "";

        /// <summary>
        /// Width and first sample of the last computed range; compared with the new range to decide
        /// whether earlier stages can be reused.
        /// </summary>
        int dataWO = 0;
        int dataLO = 0;

        /// <summary>
        /// Magnitude map at plot-pixel resolution, [bW][bH]; it feeds the median division, extremes
        /// and normalization.
        /// </summary>
        float[][] resultMap;

        /// <summary>
        /// Converts sample counts to seconds by dividing by sampleFrequency, e.g. toLeft -500 at
        /// 1000 Hz shows "-0.500 s". It also writes the current values back to the text boxes, so a
        /// clamped or rounded entry becomes visible.
        /// </summary>
        public void refrControls()
        {
            double t = signalViewer.graphPanel.traceDataIndex / signalViewer.mainView.sampleFrequency;
            labPos.Text = pos.ToString();
            labPs.Text = t.ToString("0.000") + " s";
            t = (double)toLeft / mainView.sampleFrequency;
            labL.Text = t.ToString("0.000") + " s";
            t = (double)toRight / mainView.sampleFrequency;
            labR.Text = t.ToString("0.000") + " s";

            t = (double)FFTWinSize / (double)mainView.sampleFrequency;
            labF.Text = "=" + t.ToString("0.000") + " s";

            tbw.Text = FFTWinSize.ToString();
            tbl.Text = toLeft.ToString();
            tbr.Text = toRight.ToString();

            button1.Text = "";

            if (linkedChannels.Count == 0)
                button1.Text = "Drag a channel here or click";
            if (linkedChannels.Count == 1)
                button1.Text = "Channel : " + linkedChannels[0].channelName;
            if (linkedChannels.Count > 1)
                button1.Text = linkedChannels.Count.ToString() + " channels were chosen";


            button2.Text = "Markers: " + sms.Count.ToString() + "\r\n" + currentFilter;



            tbMax.Text = manualMax.ToString();
            tbMin.Text = manualMin.ToString();




        }


        /// <summary>
        /// Output image of bW x bH pixels, built in the worker and stretched into the plot area by
        /// pbx_Paint.
        /// </summary>
        Bitmap resultBMP = null;

        float freqBinWidth;

        /// <summary>
        /// Draws the raw signal of the current range into pbcBMP and sets it as pbc's image, with a
        /// white line at pos. The first loop finds min and max; the second maps each sample to a
        /// point and joins it to the previous one.
        /// </summary>
        public void generatePBCbmp()
        {

            if (linkedChannels == null || linkedChannels.Count == 0) return;

            if (Width == 0 && Height == 0) return;

            float scaleH = 0;
            float mindata = 0;
            float maxdata = 0;

            // min and max are seeded from the first sample of the range; if the range starts
            // before sample 0 that sample is skipped and both start from 0.
            for (int i = pos + toLeft; i < pos + toRight; i++)
            {
                if (i >= 0)
                {
                    float val = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[i];
                    if (i - pos - toLeft == 0)
                    {
                        maxdata = val;
                        mindata = val;
                    }
                    if (val > maxdata) maxdata = val;
                    if (val < mindata) mindata = val;
                }
            }

            // The difference is negative, so scaleH is negative and larger values go up. With pbc
            // height 86 and 20-pixel borders, max maps to y 20 and min to y 66.
            float AplusB = mindata - maxdata;
            if (AplusB != 0)
            {
                scaleH = ((float)pbc.Height - topBorder - botBorder) / AplusB;
            }
            else
            {
                // A flat signal gives zero range; a scale of 1 keeps every point at topBorder
                // instead of dividing by zero.
                scaleH = 1;
            }


            // Offset that moves the maximum onto topBorder: max*scaleH + Hsum is 0.
            float Hsum = -(maxdata) * scaleH;

            pbcBMP = new Bitmap(pbc.Width, pbx.Height);




            Graphics lb = Graphics.FromImage(pbcBMP);
            lb.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            lb.SmoothingMode = SmoothingMode.AntiAlias;




            float recy = 0;


            float recx2 = 0;

            for (int i = pos + toLeft; i < pos + toRight; i++)
            {
                if (i >= 0)
                {

                    float val = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[i];

                    float yl = (val * scaleH + Hsum + topBorder);


                    // Horizontal position grows linearly with the offset from the range start;
                    // with toLeft -500 and toRight 500, offset 500 lands halfway between
                    // leftBorder and the right edge.
                    float dl = i - pos - toLeft;
                    float perc = dl / (toRight - toLeft);
                    float xl = (pbc.Width - leftBorder) * perc + leftBorder;

                    // The first point has no predecessor, so a segment is drawn only from the
                    // second point on.
                    if (dl > 0)
                    {
                        lb.DrawLine(Pens.Black, xl, yl, recx2, recy);
                    }

                    // Marks the center sample pos with linePen.
                    if (i == pos)
                    {
                        lb.DrawLine(linePen, xl, 0, xl, pbc.Height);
                    }

                    recy = yl;
                    recx2 = xl;

                }
            }
            lb.Dispose();

            pbc.Image = pbcBMP;

            pbc.Refresh();


        }

        /// <summary>
        /// Sets pos and the range, refreshes labels and the trace, then starts the worker. A call
        /// made while the worker is busy is dropped, not queued.
        /// </summary>
        public void doWork()
        {
            // Handlers set doNotAct while they change a radio button themselves, so that button's
            // CheckedChanged does not start a second run.
            if (doNotAct) return;

            if (linkedChannels.Count == 0) return;

            if (radCursor.Checked)
            {
                // In cursor mode pos is clamped to keep the range inside the data; e.g. toLeft
                // -500 and cursor 200 give pos 500, and with 10000 samples, toRight 500 and cursor
                // 9800 give pos 9500.
                pos = (int)signalViewer.graphPanel.traceDataIndex;

                int sampleCount = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count;

                if (pos + toLeft < 0) pos = -toLeft;
                if (pos + toRight >= sampleCount) pos = sampleCount - toRight;
            }

            // Window mode comes after the cursor block and overrides it: the range becomes the
            // visible span from leftI to rightI, starting at pos.
            if (rbWin.Checked)
            {
                pos = signalViewer.graphPanel.leftI;
                toLeft = 0;
                toRight = signalViewer.graphPanel.rightI - signalViewer.graphPanel.leftI;
            }

            if (bgw.IsBusy) return;

            refrControls();
            // The trace and labels are redrawn on the UI thread before the worker starts.
            generatePBCbmp();

            processWatch.Restart();
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the map pipeline: FFT columns, resampling to pixels, optional filter, optional
        /// median division, extremes, normalization with optional quantization, and coloring.
        /// Earlier stages are skipped according to computeFrom.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            donePerc = 0;


            // Plot area in pixels without the axis borders; resultMap, smoothedMap and resultBMP
            // all have this size.
            float bW = pbx.Width - leftBorder;
            float bH = pbx.Height - topBorder;


            winFunc = new signalViewer.WindowingFunction(FFTWinSize, inputWindow.winType, inputWindow.winParam);

            // Bins kept from each FFT, e.g. 1024 / 4 = 256, so the map covers 0 up to
            // sampleFrequency / FFTdiv.
            int fftBinsHeight = (int)((float)FFTWinSize / (float)FFTdiv);


            int dataLeft = pos + toLeft;
            int dataRight = pos + toRight;


            int dataWidth = dataRight - dataLeft;


            // final image that consist of [x][y] values

            finalImage = new float[dataWidth][];
            for (int i = 0; i < dataWidth; i++) finalImage[i] = new float[fftBinsHeight];


            // Integer division drops the tail: dataWidth 1000 and timeStep 16 give 62 positions,
            // the last at dataLeft + 976.
            int[] positions = new int[dataWidth / timeStep];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = dataLeft + i * timeStep;
            }

            float possDone = 0;

            bool redrawOnly = false;
            bool normalizationOnly = false;

            // Reuse needs a previous map whose pixel size matches the bitmap and an unchanged
            // sample range; otherwise everything is recomputed whatever computeFrom says.
            if (resultMap != null && resultBMP != null)
            {


                if (resultMap.Length.Equals(resultBMP.Width))
                {
                    if (resultMap[0].Length.Equals(resultBMP.Height))
                    {
                        if (dataWO == dataWidth && dataLO == dataLeft)
                        {
                            if (computeFrom.Equals("redraw")) redrawOnly = true;
                            if (computeFrom.Equals("normalization")) normalizationOnly = true;
                        }
                    }
                }
            }

            float pointsDone = 0;

            if (!redrawOnly && !normalizationOnly)
            {
                // Positions run in parallel; each one writes only its own column and the copies
                // that follow it, so the writes do not overlap.
                Parallel.ForEach(positions, i =>
                {


                    // for each position from dataLeft to dataRight with timeStep make FFT
                    float[] dblData = new float[FFTWinSize];

                    // The window is centered on the position; a window that would start before
                    // sample 0 or reach the end of the data is skipped and leaves a zero column,
                    // e.g. window 1024 at position 300 gives offset -212.
                    int offset = i - FFTWinSize / 2;

                    if (offset >= 0 && offset + FFTWinSize < linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count)
                    {
                        linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.CopyTo(offset, dblData, 0, FFTWinSize);





                        // chbDetrend is checked, disabled and hidden in the designer and not
                        // changed here, so every window goes through this step. It subtracts a
                        // ramp with slope (last - first) / length; e.g. first 0, last 10 and
                        // length 1024 remove about 0.0098 per sample.
                        if (chbDetrend.Checked)
                        {
                            double bal = dblData[dblData.Length - 1];
                            double zac = dblData[0];

                            double scal = (bal - zac) / dblData.Length;

                            for (int k = 0; k < FFTWinSize; k++)
                            {
                                dblData[k] -= (float)(scal * k);
                            }

                        }







                        // perform windowing
                        for (int k = 0; k < FFTWinSize; k++) dblData[k] *= winFunc.window[k];


                        // rpy[0] and rpy[1] are used as the real and imaginary parts of the
                        // spectrum; only the first fftBinsHeight bins are read.
                        double[][] rpy = signalViewer.MathUtils.FFT.fft(dblData);


                        // Column peak, needed as the log-scale reference.
                        float mVal = 0;

                        for (int k = 0; k < fftBinsHeight; k++)
                        {
                            // Magnitude of each bin; squared as well when Power is checked.
                            float val = (float)Math.Sqrt(Math.Pow(rpy[0][k], 2) + Math.Pow(rpy[1][k], 2));
                            if (doPower) val *= val;
                            finalImage[i - dataLeft][k] = val;
                            if (val > mVal) mVal = val;
                        }



                        // if logarithmic scale, recompute

                        if (chbLogScale.Checked)
                        {
                            // Converts to dB relative to the column peak, so the peak becomes 0
                            // and the others negative; a bin of exactly 0 becomes negative
                            // infinity.
                            for (int k = 0; k < fftBinsHeight; k++)
                            {
                                finalImage[i - dataLeft][k] = (float)(20 * Math.Log10(finalImage[i - dataLeft][k] / mVal));
                            }
                        }


                        // perform inter-smoothing - in time domain
                        int interFrom = i - dataLeft + 1;
                        // Copies this column into the next timeStep - 1 columns so the gaps
                        // between FFT positions are filled; e.g. column 32 with timeStep 16 fills
                        // 33..48. The copy stops before dataWidth - 1.
                        int interTo = interFrom + timeStep;
                        if (interTo >= dataWidth) interTo = dataWidth - 1;
                        for (int k = interFrom; k < interTo; k++)
                        {
                            for (int j = 0; j < fftBinsHeight; j++)
                            {
                                finalImage[k][j] = finalImage[interFrom - 1][j];
                            }
                        }




                        possDone = possDone + 1;


                        int pers = (int)(possDone / positions.Length * 100);

                        // Progress is reported only on multiples of 5 percent to limit messages to
                        // the UI thread.
                        if (pers % 5 == 0)
                        {
                            bgw.ReportProgress(pers, "Computing FFT");
                        }







                    }
                });


                // max and min values in the map
                globMin = double.PositiveInfinity;
                globMax = double.NegativeInfinity;


                resultBMP = new Bitmap((int)bW, (int)bH);

                // Samples and bins per pixel, e.g. 1000 samples over 633 pixels gives 1.58; each
                // pixel takes the nearest lower sample and bin.
                float xRatio = dataWidth  / bW;
                float yRatio = fftBinsHeight  / bH;


                resultMap = new float[(int)bW][];

                for (int i = 0; i < bW; i++) resultMap[i] = new float[(int)bH];

                pointsDone = 0;

                Parallel.For(0, (long)bW, x =>
                {

                    for (int y = 0; y < bH; y++)
                    {
                        int st = (int)(x * xRatio);
                        int sy = (int)(y * yRatio);

                        List<float> vals = new List<float>();


                        // With more than two samples per pixel, neighbors within half the ratio
                        // are averaged in; e.g. xRatio 6 adds offsets ±1 and ±2, up to five
                        // values. chbSmooth is checked, disabled and hidden in the designer and
                        // not changed here, so only the ratio decides.
                        if (xRatio > 2 && chbSmooth.Checked)
                        {
                            for (int i = 1; i < xRatio / 2; i++)
                            {
                                // reference finalImage[st][sy] <= fftBinsHeight  a  finalImage[st][sy] <= dataWidth
                                if (st + i < dataWidth && sy < fftBinsHeight) vals.Add(finalImage[st + i][sy]);
                                if (st - i > 0 && sy < fftBinsHeight) vals.Add(finalImage[st - i][sy]);
                            }
                        }

                        if (st < dataWidth && sy < fftBinsHeight) vals.Add(finalImage[st][sy]);


                        resultMap[x][y] = vals.Average();

                        pointsDone = pointsDone + 1;

                        int perc = (int)((pointsDone / (bH * bW)) * 100);
                        if (perc % 20 == 0)
                        {
                            bgw.ReportProgress(perc, "Resampling");
                        }




                    }
                });






                pointsDone = 0;

                // smoothedMap is reset first so a run with filter None leaves resultMap
                // unfiltered.
                smoothedMap = null;
                // smoothing phase
                if (rbFAVG.Checked || rbFM.Checked)
                {
                    // generate a smoothed result map as a new array
                    smoothedMap = new float[(int)bW][];
                    for (int i = 0; i < bW; i++) smoothedMap[i] = new float[(int)bH];

                    // Radius in pixels, from 1 to 500 as the control allows.
                    int radius = (int)nudFilterSize.Value;

                    Parallel.For(0, (long)bH, y =>
                    {
                        List<float> window = new List<float>(); // window vals
                        statistics st = null;
                        for (int x = 0; x < bW; x++)
                        {
                            window.Clear();


                            // Circular kernel with weight 1 - dist/radius; for radius 2 the center
                            // weighs 1, a direct neighbor 0.5, a diagonal about 0.29 and cells at
                            // distance 2 weigh 0. The average counts the zero-weight cells too.
                            for (int j = -radius; j <= radius; j++)
                            {
                                for (int i = -radius; i <= radius; i++)
                                {
                                    int gx = x + j;
                                    int gy = (int)y + i;


                                    // compute the distance from the center - circular filter

                                    if (gx >= 0 && gx < bW)
                                        if (gy >= 0 && gy < bH)
                                        {

                                            double dist = Math.Sqrt(j * j + i * i);

                                            if (dist <= radius)
                                                window.Add((float)(resultMap[gx][gy] * (1 - dist / radius)));
                                        }

                                }
                            }


                            if (rbFAVG.Checked)
                                smoothedMap[x][y] = window.Average();


                            // The median option takes the med value of a statistics object built
                            // over the weighted window.
                            if (rbFM.Checked)
                            {
                                st = new statistics(null, window, 0, 0, "");
                                smoothedMap[x][y] = st.med;
                            }


                            pointsDone = pointsDone + 1;
                            int perc = (int)((pointsDone / (bH * bW)) * 100.0f);
                            if (perc % 5 == 0)
                            {
                                bgw.ReportProgress(perc, "Smoothing");
                            }
                        }


                    });




                }



                if (smoothedMap != null)
                {
                    resultMap = smoothedMap;
                }
            }



            // Median division, extremes and normalization run for full and normalization-only
            // requests; a redraw only recolors the previous quantizedNormalizedMap.
            if (!redrawOnly)
            {
                // X holds each row's minimum and Y its maximum; row-wise normalization reads them.
                PointF[] rowExtrems = new PointF[(int)bH];

                pointsDone = 0;




                float[] rowMedians = new float[(int)bH];


                // compute row medians
                if (chbMedNorm.Checked)
                {
                    // Each frequency row gets its own median across all x.
                    Parallel.For(0, (long)bH, y =>
                     {
                         float[] data = new float[(int)bW];
                         for (int x = 0; x < bW; x++)
                         {
                             data[x] = resultMap[x][y];
                         }

                         statistics st = new statistics(null, data.ToList(), 0, 0, "");

                         rowMedians[y] = st.med;
                     });


                    // linear approximation

                    if (chbLAPP.Checked)
                    {
                        float mind = rowMedians.Min();
                        float maxd = rowMedians.Max();
                        float step = (maxd - mind) / bH;
                        for (int i = 0; i < bH; i++)
                        {
                            rowMedians[i] = maxd - step * i;
                        }
                    }

                    // perform normalization



                    Parallel.For(0, (long)bH, y =>
                    {
                        for (int x = 0; x < bW; x++)
                        {
                            // Every value is divided in place by its row's median, so resultMap
                            // holds relative values from here on.
                            resultMap[x][y] /= rowMedians[y];
                        }


                    });



                }






                Parallel.For(0, (long)bH, y =>
                {

                    float min = float.PositiveInfinity;
                    float max = float.NegativeInfinity;
                    for (int x = 0; x < bW; x++)
                    {
                        float val = resultMap[x][y];

                        if (val < min) min = val;
                        if (val > max) max = val;

                    }

                    rowExtrems[y] = new PointF(min, max);
                    // Row extremes are written without locking because each row owns its slot; the
                    // global extremes are shared and need the lock.
                    lock (rowExtrems)
                    {
                        if (min < globMin) globMin = min;
                        if (max > globMax) globMax = max;
                    }

                    pointsDone = pointsDone + 1;
                    int perc = (int)((pointsDone / (bH * bW)) * 100.0f);

                    if (perc % 5 == 0)
                    {
                        bgw.ReportProgress(perc, "Finding of extrems");
                    }
                });



                // do normalization 


                PointF limits = new PointF((float)globMin, (float)globMax);

                // Manual limits replace the global ones here; row mode replaces them again per row
                // in the loop below.
                if (rbManualNorm.Checked)
                {
                    limits.X = (float)manualMin;
                    limits.Y = (float)manualMax;
                }



                double division = 1;





                quantizedNormalizedMap = new float[(int)bW][];
                for (int i = 0; i < bW; i++) quantizedNormalizedMap[i] = new float[(int)bH];


                pointsDone = 0;


                Parallel.For(0, (long)bH, y =>
                {

                    PointF limits2 = new PointF(limits.X, limits.Y);

                    // The global and row radio buttons share one handler, and which one is checked
                    // decides here between per-row and map-wide limits.
                    if (rbNormRow.Checked)
                    {
                        limits2 = rowExtrems[y];
                    }


                    for (int x = 0; x < bW; x++)
                    {
                        // normalize at the first time

                        float normVal = (resultMap[x][y] - limits2.X) / (limits2.Y - limits2.X);



                        // Snaps to 1/levels steps after subtracting half a step, with truncation
                        // toward zero. With 10 levels 0.57 becomes 0.5, 0.04 becomes 0 and 1.0
                        // becomes 0.9; results are clamped to 0..1.
                        if (chbQuant.Checked)
                        {
                            division = 1 / (double)nudQuant.Value;


                            int divis = (int)((normVal - division / 2f) / division);

                            normVal = (float)(division * divis);

                            if (normVal > 1) normVal = 1;
                            if (normVal < 0) normVal = 0;
                        }

                        quantizedNormalizedMap[x][y] = normVal;



                        pointsDone = pointsDone + 1;
                        int perc = (int)((pointsDone / (bH * bW)) * 100);
                        if (perc % 5 == 0)
                        {
                            bgw.ReportProgress(perc, "Normalizing");
                        }


                    }
                });
            }




            // Rows are flipped when painted so bin 0 (0 Hz) is at the bottom; pbx_Paint does not
            // draw the bitmap while the worker is busy.
            for (int y = 0; y < bH; y++)
            {
                for (int x = 0; x < bW; x++)
                {

                    // get normalized and quantized value

                    float srcVal = quantizedNormalizedMap[x][(int)bH - y - 1];

                    // assign the jet color

                    Color bitColor = mainView.jetMaps[selectedJetMap].getColor01(srcVal, invertJetMap);

                    resultBMP.SetPixel(x, y, bitColor);
                }

            }



            processNormalizationOnly = false;

            // Saves the range for the next reuse check and clears computeFrom, so later requests
            // are full runs unless a handler sets it again.
            dataLO = dataLeft;
            dataWO = dataWidth;
            computeFrom = "";
        }



        private Color returnJET(float val)
        {


            val = (float)((JETmap.count) + val);

            if (val < 0) val = 0;

            if (val >= JETmap.count) val = JETmap.count - 1;

            return mainView.jetMaps[0].colorArray[(int)val];
        }

        /// <summary>
        /// Last progress value shown; repeated reports with the same value are ignored.
        /// </summary>
        int oldPercs = 0;
        Stopwatch processWatch = new Stopwatch();

        string theError = "";
        /// <summary>
        /// Center sample in cursor mode, left edge in window mode; the range is pos + toLeft up to
        /// pos + toRight.
        /// </summary>
        int pos;
        /// <summary>
        /// Offsets from pos in samples; the text handlers keep toLeft at or below 0 and toRight at
        /// or above 0.
        /// </summary>
        int toLeft = -500, toRight = 500;
        /// <summary>
        /// Always a power of two of at least 16 after tbw input; the default is 1024.
        /// </summary>
        int FFTWinSize = 1024;
        /// <summary>
        /// Samples between FFT positions; tbTS keeps it at least 1.
        /// </summary>
        int timeStep = 16;

        bool doNotAct = false;

        /// <summary>
        /// Runs on the UI thread; it updates the progress bar and label only when the percentage
        /// changes.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage != oldPercs)
            {
                oldPercs = e.ProgressPercentage;
                pgb.Value = e.ProgressPercentage;

                if (e.UserState is string)
                {
                    pglbl.Text = (string)e.UserState + " - " + oldPercs.ToString() + " %";
                }
            }

        }





        Brush fillBrush = new SolidBrush(Color.FromArgb(64, 255, 255, 255));
        /// <summary>
        /// Used for the center-sample line in the pbc trace.
        /// </summary>
        Pen linePen = new Pen(Color.White);

        Pen gridPen = new Pen(Color.FromArgb(64, 255, 255, 255));

        /// <summary>
        /// Gray crosshair line; a black line one pixel over gives it a shadow.
        /// </summary>
        Pen tracePen = new Pen(Color.Gray);


        Brush traceBrush = new SolidBrush(Color.Yellow);

        /// <summary>
        /// leftBorder holds the frequency labels and topBorder the time label; botBorder only
        /// affects the trace scale in pbc.
        /// </summary>
        int leftBorder = 50;
        int topBorder = 20;
        int botBorder = 20;
        Color borderBack = Color.White;



        float rullerFreq;



        /// <summary>
        /// Stops the timer, repaints the map and shows the global extremes as (max , min) with four
        /// decimals.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            string format = "0.0000";

            processWatch.Stop();

            pbx.Refresh();

            lbglbs.Text = "(" + globMax.ToString(format) + " , " + globMin.ToString(format) + ")";

            pgb.Value = 0;


            pglbl.Text = "";
        }

        Bitmap pbcBMP;

        int selectedJetMap = 0;

        /// <summary>
        /// Only draws; while the worker is busy it shows a status text instead of the map, and with
        /// no result yet it shows "No result".
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            // here do only drawing without computing!!!

            // if computing, print text "Computing ..."

            if (bgw.IsBusy)
            {
                string dr = "Computing... " + donePerc.ToString("0") + "%";

                if ((int)donePerc == 0 || (int)donePerc == 100) dr = workingMessage;

                e.Graphics.DrawString(dr, SystemFonts.DefaultFont, Brushes.White, pbx.Width / 2, pbx.Height / 2);
                return;
            }
            else
            {


                if (resultBMP == null)
                {
                    string dr = "No result";
                    e.Graphics.DrawString(dr, SystemFonts.DefaultFont, Brushes.White, pbx.Width / 2, pbx.Height / 2);
                    return;
                }




                e.Graphics.Clear(borderBack);


                // draw a result bitmap


                e.Graphics.DrawImage(resultBMP, leftBorder, topBorder, pbx.Width - leftBorder, pbx.Height - topBorder);

                Pen borderLinePen = new Pen(Brushes.Black, 1);


                float tos = pbx.Height - topBorder;

                int x = leftBorder - 5;
                e.Graphics.DrawLine(borderLinePen, x, topBorder, x, pbx.Height - 1);

                int partsN = 10;

                // Eleven ticks from 0 up to sampleFrequency / FFTdiv; at 1000 Hz and FFTdiv 4 the
                // labels are 0, 25, 50 ... 250.
                for (float i = 0; i <= partsN; i++)
                {
                    float yi = pbx.Height - 1 - i * (tos / partsN);

                    e.Graphics.DrawLine(borderLinePen, x - largeTick, yi, x, yi);

                    float freqs = (float)i / (float)partsN * (float)(mainView.sampleFrequency / FFTdiv);


                    if (i > 0) e.Graphics.DrawString(freqs.ToString("G4"), SystemFonts.DefaultFont, Brushes.Black, x - 5, yi, mainView.sfrc);
                    else
                        e.Graphics.DrawString("0", SystemFonts.DefaultFont, Brushes.Black, x - 5, yi, mainView.sfrd);

                }



                // The crosshair is drawn only when the last click lies inside the plot area.
                if (traceX > leftBorder && traceY > topBorder && traceY < pbx.Height)
                {
                    e.Graphics.DrawLine(Pens.Black, traceX + 1, 0, traceX + 1, pbx.Height);
                    e.Graphics.DrawLine(Pens.Black, 0, traceY + 1, pbx.Width, traceY + 1);

                    e.Graphics.DrawLine(tracePen, traceX, 0, traceX, pbx.Height);
                    e.Graphics.DrawLine(tracePen, 0, traceY, pbx.Width, traceY);


                    // Maps y back to frequency: topBorder gives the axis top and the bottom edge
                    // gives 0; with height 574, top 20, traceY 297 and a 250 Hz top, it reads 125
                    // Hz.
                    float freq = (1 - (float)(traceY - topBorder) / (float)(pbx.Height - topBorder)) * (float)(mainView.sampleFrequency / FFTdiv);

                    string fr = freq.ToString("0.0") + " Hz";
                    SizeF sp = e.Graphics.MeasureString(fr, SystemFonts.DefaultFont);
                    Brush transBrush = new SolidBrush(Color.FromArgb(128, 0, 0, 0));
                    e.Graphics.FillRectangle(transBrush, traceX + 1, traceY - 16, sp.Width + 2, sp.Height + 2);
                    e.Graphics.DrawString(fr, SystemFonts.DefaultFont, Brushes.White, traceX, traceY - 14);



                    // Time fraction across the plot; pbc and pbx are docked to the same width, so
                    // using pbc.Width gives the same scale, e.g. x 366.5 with width 683 is the
                    // center sample.
                    float perc = (float)(traceX - leftBorder) / (float)(pbc.Width - leftBorder);

                    int ie = pos + toLeft;
                    int ia = pos + toRight;

                    string ime = mainView.sampleToDisplay(perc * (ia - ie) + ie, "G4");
                    e.Graphics.DrawString(ime, SystemFonts.DefaultFont, Brushes.Black, traceX + 2, 5);
                }

                // Repaints the trace panel so its crosshair line follows the map's.
                pbc.Refresh();

            }
        }

        /// <summary>
        /// Redraws the trace at the new size; the map itself keeps its old pixel size until the
        /// next computation.
        /// </summary>
        private void SVP_flames_SizeChanged(object sender, EventArgs e)
        {
            generatePBCbmp();
            pbx.Refresh();
        }

        private void SVP_flames_Load(object sender, EventArgs e)
        {
            mv = (mainView)(Application.OpenForms[0]);



            // Selecting index 1 sets FFTdiv to 4 through the change handler.
            cbFD.SelectedIndex = 1;
        }

        private void cbFD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 gives 2 and index 4 gives 32, matching the labels built in the constructor.
            FFTdiv = (int)Math.Pow(2, cbFD.SelectedIndex + 1);

            doWork();

        }

        private void pbx_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                traceX = e.X;
                traceY = e.Y;
                pbx.Refresh();
            }

        }

        private void pbx_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                traceX = e.X;
                traceY = e.Y;
                pbx.Refresh();
            }

        }

        /// <summary>
        /// Draws a time ruler with both range ends, the channel name, the current file name and the
        /// crosshair over the trace image.
        /// </summary>
        private void pbc_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            int fromSample = pos + toLeft;
            int toSample = pos + toRight;

            string fromText = mainView.sampleToDisplay(fromSample, "G4");
            string toText = mainView.sampleToDisplay(toSample, "G4");

            // time ruler with ticks at both ends
            float rulerY = 5;
            e.Graphics.DrawLine(Pens.Black, leftBorder, rulerY, pbc.Width, rulerY);
            e.Graphics.DrawLine(Pens.Black, leftBorder, rulerY + largeTick, leftBorder, rulerY);
            e.Graphics.DrawLine(Pens.Black, pbc.Width - 1, rulerY + largeTick, pbc.Width - 1, rulerY);

            e.Graphics.DrawString(fromText, SystemFonts.DefaultFont, Brushes.Black, leftBorder, 7);
            e.Graphics.DrawString(toText, SystemFonts.DefaultFont, Brushes.Black, pbc.Width - 2, 7, mainView.sfr);

            if (linkedChannels != null && linkedChannels.Count > 0)
            {
                e.Graphics.DrawString(linkedChannels[0].channelName, SystemFonts.DefaultFont, Brushes.Black, leftBorder, pbc.Height - 16);
            }

            e.Graphics.DrawString(mainView.currentFile, SystemFonts.DefaultFont, Brushes.Black, pbc.Width - 4, pbc.Height - 16, mainView.sfr);

            if (traceX > leftBorder)
            {
                e.Graphics.DrawLine(tracePen, traceX, 0, traceX, pbc.Height);
                e.Graphics.DrawLine(Pens.Black, traceX + 1, 0, traceX + 1, pbc.Height);
            }
        }

        private void SVP_flames_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                refrControls();
            }
        }

        /// <summary>
        /// On Enter the size is floored to a power of two of at least 16, e.g. 1500 gives 1024;
        /// text that fails to parse keeps the current size.
        /// </summary>
        private void tbw_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                double val = 0;
                try { val = Convert.ToDouble(tbw.Text); if (val < 16) val = 16; }
                catch { val = FFTWinSize; }

                double pow = Math.Log(val, 2);
                FFTWinSize = (int)Math.Pow(2, (int)pow);

                refrControls();
                doWork();
            }

        }

        private void tbl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int val = 0;
                // A positive left offset is forced to 0; text that fails to parse or lies outside
                // the Int16 range keeps the current value.
                try { val = Convert.ToInt16(tbl.Text); if (val > 0) val = 0; }
                catch { val = toLeft; }

                toLeft = val;
                refrControls();
                doWork();
            }
        }

        private void tbr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int val = 0;
                // A negative right offset is forced to 0; text that fails to parse or lies outside
                // the Int16 range keeps the current value.
                try { val = Convert.ToInt16(tbr.Text); if (val < 0) val = 0; }
                catch { val = toRight; }

                toRight = val;
                refrControls();
                doWork();
            }

        }

        /// <summary>
        /// Replaces the whole channel list with the dialog's selection; only the first selected
        /// channel feeds the map.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            selectChannelForm scf = new selectChannelForm();

            scf.regenerateList(linkedChannels);

            if (scf.ShowDialog() == DialogResult.OK)
            {
                linkedChannels.Clear();
                for (int i = 0; i < scf.lv.SelectedItems.Count; i++)
                {
                    linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
                }

                refrControls();
                doWork();
            }


        }

        /// <summary>
        /// A drop adds the channel to the existing list instead of replacing it; errors are shown
        /// in a message box.
        /// </summary>
        private void button1_DragDrop(object sender, DragEventArgs e)
        {
            string drag = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                linkedChannels.Add(mv.getGPbyName(drag));
                refrControls();
                doWork();
            }
            catch (Exception xe)
            {
                MessageBox.Show(xe.Message);
            }
        }

        /// <summary>
        /// Accepts the drag only when its text names an existing channel.
        /// </summary>
        private void button1_DragEnter(object sender, DragEventArgs e)
        {
            object dragData = e.Data.GetData(DataFormats.Text);
            if (dragData == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            string drag = dragData.ToString();
            if (mv.getGPbyName(drag) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Opens the window-function dialog next to button3; on OK the button shows the window
        /// name, plus its parameter when the type takes one, and a full run starts.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            windowFunc wf = new windowFunc();
            wf.wf.winType = inputWindow.winType;
            wf.wf.winParam = inputWindow.winParam;
            wf.Location = new Point(button3.Left + ParentForm.Location.X, button3.Top + ParentForm.Location.Y);

            if (wf.ShowDialog() == DialogResult.OK)
            {

                string nao = WindowingFunction.windowNames[wf.wf.winType];

                if (WindowingFunction.numParams[wf.wf.winType] > 0)
                {
                    nao += " (" + wf.wf.winParam.ToString() + ")";
                }


                button3.Text = nao;

                inputWindow.winType = wf.wf.winType;
                inputWindow.winParam = wf.wf.winParam;

                doWork();
            }

        }

        private void tbMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // A failed parse leaves manualMax at 0, since TryParse always assigns its out
                // argument.
                if (double.TryParse(tbMax.Text, out manualMax))
                {
                    refrControls();
                }

                processNormalizationOnly = true;

                // Selecting Manual is wrapped in doNotAct so its handler does not start a run of
                // its own; the doWork below starts the only one.
                doNotAct = true;
                rbManualNorm.Checked = true;
                doNotAct = false;

                doWork();
            }
        }

        private void tbMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // A failed parse leaves manualMin at 0, since TryParse always assigns its out
                // argument.
                if (double.TryParse(tbMin.Text, out manualMin))
                {
                    refrControls();
                }

                processNormalizationOnly = true;

                doNotAct = true;
                rbManualNorm.Checked = true;
                doNotAct = false;


                doWork();
            }
        }



        private void tbTS_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int val = 0;
                // Values below 1 become 1; text that fails to parse sets half the FFT window size.
                try { val = Convert.ToInt16(tbTS.Text); if (val < 1) val = 1; }
                catch { val = FFTWinSize / 2; }

                timeStep = val;
                refrControls();
                doWork();
            }
        }

        private void cbjet_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedJetMap = cbjet.SelectedIndex;
            // Only the colors change, so the worker can recolor the existing normalized map.
            computeFrom = "redraw";
            doWork();
        }

        /// <summary>
        /// Stores the chosen markers and filter and updates the caption; no computation starts.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            selectMarkersForm em = new selectMarkersForm();

            em.setFilter(currentFilter);

            if (em.ShowDialog() == DialogResult.OK)
            {
                sms = em.result;
                currentFilter = em.filter;
                refrControls();
            }

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // The marker button is enabled only in marker mode.
            button2.Enabled = radioButton1.Checked;
            doWork();
        }

        private void rbNormGlobal_CheckedChanged(object sender, EventArgs e)
        {
            processNormalizationOnly = true;
            doWork();
        }

        /// <summary>
        /// Both automated radio buttons use this handler, so one switch fires it twice; the second
        /// request is dropped if the first run is still busy.
        /// </summary>
        private void rbNormRow_CheckedChanged(object sender, EventArgs e)
        {
            processNormalizationOnly = true;
            doWork();
        }

        private void rbManualNorm_CheckedChanged(object sender, EventArgs e)
        {


            processNormalizationOnly = true;
            doWork();
        }

        private void rbWin_CheckedChanged(object sender, EventArgs e)
        {
            doWork();
        }

        /// <summary>
        /// Runs with computeFrom as left by the last completed run, which clears it, so this is
        /// normally a full recomputation.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            doWork();
        }

        private void rbFAVG_CheckedChanged(object sender, EventArgs e)
        {
            doWork();
        }

        private void rbFNone_CheckedChanged(object sender, EventArgs e)
        {
            doWork();
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            doWork();
        }

        private void nudFilterSize_ValueChanged(object sender, EventArgs e)
        {
            doWork();
        }

        private void chbQuant_CheckedChanged(object sender, EventArgs e)
        {
            // Quantizing acts only on the normalization stage, so the FFT and resampling results
            // are reused.
            computeFrom = "normalization";
            doWork();
        }

        private void nudQuant_ValueChanged(object sender, EventArgs e)
        {
            computeFrom = "normalization";
            doWork();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // The trace panel goes on top and the map below it in one image on the clipboard.
            using (Bitmap mmp = new Bitmap(pbx.Width, pbc.Height + pbx.Height))
            {
                pbc.DrawToBitmap(mmp, new Rectangle(new Point(0, 0), pbc.Size));
                pbx.DrawToBitmap(mmp, new Rectangle(new Point(0, pbc.Height), pbx.Size));
                Clipboard.SetImage(mmp);
            }
        }

        /// <summary>
        /// Log scaling is applied per FFT column, so it needs a full run.
        /// </summary>
        private void chbLogScale_CheckedChanged(object sender, EventArgs e)
        {
            doWork();
        }

        private void chbInvert_CheckedChanged(object sender, EventArgs e)
        {
            // Inversion only changes the color lookup, so a redraw is enough.
            invertJetMap = chbInvert.Checked;
            computeFrom = "redraw";
            doWork();
        }

        bool doPower = false;

        private void chbPower_CheckedChanged(object sender, EventArgs e)
        {

            doPower = chbPower.Checked;
            doWork();
        }

        private void chbMedNorm_CheckedChanged(object sender, EventArgs e)
        {
            // Linear approximation is only used with median division, so its box is enabled only
            // then; no computation starts here.
            chbLAPP.Enabled = chbMedNorm.Checked;
        }
    }
}
