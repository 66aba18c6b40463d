/*
 * Slides a fixed-length window over the current data of the first attached channel on a background
 * worker and estimates an atrial-fibrillation probability for each window step. Each window passes
 * through DetectorAF feature extraction and a LogisticRegression, and some side features can force
 * the result to zero. recomputeEpochs then groups runs of above-threshold windows into
 * sample-index epochs. The probabilities, dafs and epochsAF fields are shared between the worker,
 * the paint handlers, the mouse handlers and the export buttons, and null checks on probabilities
 * gate most of them. mv is only assigned in the Load handler, so drag and drop, channel selection
 * and both exports need the control to be loaded inside a form first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using signalViewer;

using System.Drawing;

using signalViewer.MathUtils;

namespace plugins_package_1
{
    /// <summary>
    /// plugin to detecting atrial fibrillation in ECG signal
    /// </summary>
    /// 
    public partial class SVP_detectAFIB : UserControl
    {
        // aux variables
        List<selectionMember> marksList;
        /// <summary>
        /// Filter text passed to selectMarkersForm; btMarks_Click stores the dialog's filter back
        /// here so the next dialog opens with it.
        /// </summary>
        string marksFilter = "";
        /// <summary>
        /// Channels attached by drag and drop or by the selection dialog. Analysis, painting and
        /// export read only element 0; the count only changes the button text and enables Process.
        /// </summary>
        List<graphPanel> linkedChannels = new List<graphPanel>();
        /// <summary>
        /// Host view, taken from the first open form in the Load handler; it stays null until then.
        /// </summary>
        private mainView mv;
        /// <summary>
        /// Signalled at the end of each DoWork run that reaches its last line.
        /// </summary>
        ManualResetEvent COMRE = new ManualResetEvent(false);
        /// <summary>
        /// Last percentage received from ReportProgress; pbx_Paint shows it while the worker is
        /// busy.
        /// </summary>
        float bgwPercentDone;
        private object result;

        /// <summary>
        /// One value per window step: index k covers samples k*winStep up to k*winStep+winSize.
        /// Windows that do not fit or fail extraction keep 0. Null means nothing has been computed,
        /// which paint and the handlers test.
        /// </summary>
        float[] probabilities;
        float[] bpms;
        /// <summary>
        /// Detected runs in sample indices of the analysed data, rebuilt by recomputeEpochs and
        /// exported as marks by button1_Click.
        /// </summary>
        List<selectionMember> epochsAF;

        /// <summary>
        /// Map a probability of 0..1 to a pixel row in the upper half. They are set during painting
        /// and reused by the mouse handlers, so hit tests use the geometry from the last paint.
        /// </summary>
        float yScale, yBase;
        /// <summary>
        /// Pixel distance from the threshold line within which a press grabs it.
        /// </summary>
        float rad = 10;
        /// <summary>
        /// Recomputed as half the plot height by both paint handlers: probabilities go above it,
        /// heart rate below it.
        /// </summary>
        int botBorder = 400;
        /// <summary>
        /// True from a MouseDown near the threshold line until MouseUp; while it is true, mouse
        /// moves drag the threshold.
        /// </summary>
        bool catchedRuller;
        /// <summary>
        /// X position of the vertical cursor and its read-outs.
        /// </summary>
        int mouseX;
        /// <summary>
        /// Per-window detectors, the same length as probabilities; an entry is null where the
        /// window was skipped or extractFeatures returned null.
        /// </summary>
        DetectorAF[] dafs;
        /// <summary>
        /// Map beats per minute to pixel rows in the lower half, set in pbx_Paint.
        /// </summary>
        float y2Scale, y2Base;

        public string getDeveloperInfo()//used for plugin dialog
        { return "A.Developer, Example Lab, 2018"; }

        public string getDescription()//used for plugin dialog
        { return "Detection of Atrial Fibrillation - just a prototype"; }

        public string getCategory()//used for creating plugin submenu
        { return "Analysis"; }

        public string getName()//name in plugin menu
        { return "Atrial Fibrillation"; }


        /// <summary>
        /// management of plugin GUI elements
        /// </summary>
        public void doExternalRefresh()
        {
            // Updates the button texts and then repaints through doPreviewWork.
            refrControls();
            doPreviewWork();
        }

        public void presetBeforeLoaded()
        {

        }

        /// <summary>
        /// Only refreshes texts, because the parameters live in the numeric controls themselves.
        /// </summary>
        public void presetLoaded()
        {
            refrControls();
        }

        /// <summary>
        /// Used only by pbaxis_Paint for the two rotated axis labels.
        /// </summary>
        Font bigFont = new Font("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// Derives every button text from the current state. The channel-text branches are mutually
        /// exclusive: for example, 3 linked channels give "3 channels are choosed". The Process
        /// text switches between Process, Cancel and Wait for cancellation from the worker state,
        /// which also replaces the designer's "Compute" as soon as the constructor runs.
        /// </summary>
        private void refrControls()
        {
            btChannels.Text = "";
            if (linkedChannels.Count == 0) btChannels.Text = "Drag a channel here or click";
            if (linkedChannels.Count == 1) btChannels.Text = "Channel : " + linkedChannels[0].channelName;

            if (linkedChannels.Count > 1) btChannels.Text = linkedChannels.Count.ToString() + " channels are choosed";

            btProcess.Enabled = linkedChannels.Count > 0;

            if (bgw.IsBusy && bgw.CancellationPending) btProcess.Text = "Wait for cancellation";
            if (bgw.IsBusy && !bgw.CancellationPending) btProcess.Text = "Cancel";
            if (!bgw.IsBusy) btProcess.Text = "Process";

            if (marksList != null && marksList.Count > 0) btMarks.Text = marksList.Count.ToString() + " marks selected";
            else btMarks.Text = "(Choose some marks)";

            pbx.Refresh();
        }

        private void doPreviewWork()
        {
            pbx.Refresh();
        }

        /// <summary>
        /// creating of plugin protype
        /// </summary>
        public string helpNamedDest = "";
        public string helpFile = "";

        /// <summary>
        /// The constructor creates the markers dialog without showing it, only to take its default
        /// result for the current filter.
        /// </summary>
        public SVP_detectAFIB()
        {
            InitializeComponent();

            //create list of marks
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(marksFilter);
            marksList = smf.result;
            //not work to do... just update UI
            refrControls();
        }

        /// <summary>
        /// ProgressChanged is raised on the UI thread, so storing the value and repainting updates
        /// the "Working xx.x%" text.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bgwPercentDone = e.ProgressPercentage;
            pbx.Refresh();
        }

        /// <summary>
        /// The early returns are ordered: a prompt when no channel is attached, the progress text
        /// while computing, and a ready message until probabilities exist. After that the
        /// probability plot, heart-rate band, epochs and cursor are drawn.
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            if (linkedChannels == null || linkedChannels.Count == 0)
            {
                e.Graphics.DrawString("Please attach any channels first", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                return;
            }
            if (bgw.IsBusy)
            {//draw progress

                e.Graphics.DrawString("Working " + bgwPercentDone.ToString("00.0") + "%", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                return;
            }

            if (linkedChannels.Count > 0 && probabilities == null)
            {
                e.Graphics.DrawString("Ready to compute. Press PROCESS button when everything is set", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                return;
            }

            Pen bluePen = Pens.Blue;
            Pen blackPen = Pens.Black;

            botBorder = pbx.Height / 2;

            if (probabilities != null)
            {

                if (catchedRuller)
                {
                    bluePen = new Pen(Color.Blue, 2);
                }

                // yScale is negative, so 0 lands on the middle border and 1 lands on the top edge.
                // Example: height 600 gives botBorder 300, yScale -300 and yBase 300, so p=0.5 is
                // drawn at row 150.
                yScale = -(pbx.Height - botBorder);
                yBase = pbx.Height - botBorder;

                // Windows per pixel; dividing a window index by it gives its x. Example: 1000
                // windows on a width of 500 gives xscal 2, so window 400 is drawn at x 200.
                float xscal = (float)(probabilities.Length) / ((float)pbx.Width);
                PointF[] pps = new PointF[probabilities.Length];
                for (int k = 0; k < probabilities.Length; k++)
                {
                    pps[k] = new PointF(k / xscal, probabilities[k] * yScale + yBase);
                }

                e.Graphics.DrawLines(Pens.SkyBlue, pps);

                // The curve is closed along the zero line from x 0 to the full width so
                // FillPolygon shades the area under it.
                List<PointF> pBack = new List<PointF>();
                pBack.Add(new PointF(0, yBase));
                pBack.AddRange(pps);
                pBack.Add(new PointF(pbx.Width, yBase));
                e.Graphics.FillPolygon(Brushes.LightSkyBlue, pBack.ToArray());

                //rulers
                e.Graphics.DrawLine(Pens.Black, 0, 0f * yScale + yBase, pbx.Width, 0f * yScale + yBase);

                e.Graphics.DrawLine(Pens.Silver, 0, 0.5f * yScale + yBase, pbx.Width, 0.5f * yScale + yBase);

                e.Graphics.DrawLine(Pens.Black, 0, 1f * yScale + yBase, pbx.Width, 1f * yScale + yBase);

                //threshold
                e.Graphics.DrawLine(bluePen, 0, (float)nudTHR.Value * yScale + yBase, pbx.Width, (float)nudTHR.Value * yScale + yBase);

                Pen mid = new Pen(Color.DarkGray, 1);

                // The pps array is reused for each diagnostic curve; entries whose detector is
                // null keep the point written by the previous curve.
                if (shPAC.Checked)
                {
                    for (int k = 0; k < dafs.Length; k++)
                    {
                        if (dafs[k] != null)
                        {
                            pps[k] = new PointF(k / xscal, dafs[k].stdRR * yScale + yBase);
                        }
                    }
                    e.Graphics.DrawLines(Pens.Violet, pps);

                    for (int k = 0; k < dafs.Length; k++)
                    {
                        if (dafs[k] != null)
                        {
                            pps[k] = new PointF(k / xscal, dafs[k].meanCorsA * yScale + yBase);
                        }
                    }
                    e.Graphics.DrawLines(Pens.Black, pps);

                    for (int k = 0; k < dafs.Length; k++)
                    {
                        if (dafs[k] != null)
                        {
                            pps[k] = new PointF(k / xscal, dafs[k].corrKesBig * yScale + yBase);
                        }
                    }
                    e.Graphics.DrawLines(mid, pps);
                }

                // Paced-beat ratio per window, drawn in red on the same 0..1 scale.
                if (shPCM.Checked)
                {
                    for (int k = 0; k < dafs.Length; k++)
                    {
                        if (dafs[k] != null)
                        {
                            pps[k] = new PointF(k / xscal, dafs[k].pacedRatio * yScale + yBase);
                        }
                    }
                    e.Graphics.DrawLines(Pens.Red, pps);
                }


                //BPM

                float h2 = pbx.Height - botBorder - 20;
                float maxbpm = 180;
                float minbpm = 30;
                float difbpm = maxbpm - minbpm;


                y2Scale = 0;
                y2Base = 1;
                // difbpm is the fixed value 150, so the first branch is the one used.
                if (difbpm != 0)
                    y2Scale = -(h2) / (difbpm);
                else
                    y2Scale = 1;
                y2Base = -maxbpm * y2Scale + botBorder + 20;

                // Boundary lines at 30 and 180 BpM, each moved one pixel inward.
                e.Graphics.DrawLine(Pens.Black, 0, 30f * y2Scale + y2Base + 1, pbx.Width, 30f * y2Scale + y2Base + 1);
                e.Graphics.DrawLine(Pens.Black, 0, 180f * y2Scale + y2Base - 1, pbx.Width, 180f * y2Scale + y2Base - 1);

                pps = new PointF[probabilities.Length];

                // pbpm holds the clamped median rate. pbpmLimits runs forward along maxBPM and
                // then backward along minBPM, so the filled polygon is the band between the
                // slowest and fastest beat of each window.
                var pbpm = new List<PointF>();
                var pbpmLimits = new List<PointF>();
                for (int k = 0; k < dafs.Length; k++)
                {
                    if (dafs[k] != null)
                    {
                        float q = dafs[k].bpm;
                        if (q < minbpm) q = minbpm;
                        if (q > maxbpm) q = maxbpm;
                        pbpm.Add(new PointF(k / xscal, q * y2Scale + y2Base));

                        float p = dafs[k].maxBPM;
                        if (p > maxbpm) p = maxbpm;
                        if (p < minbpm) p = minbpm;
                        pbpmLimits.Add(new PointF(k / xscal, p * y2Scale + y2Base));
                    }
                }
                for (int k = dafs.Length - 1; k >= 0; k--)
                {
                    if (dafs[k] != null)
                    {
                        float p = dafs[k].minBPM;
                        pbpmLimits.Add(new PointF(k / xscal, p * y2Scale + y2Base));
                    }
                }
                e.Graphics.FillPolygon(Brushes.WhiteSmoke, pbpmLimits.ToArray());
                e.Graphics.DrawLines(Pens.Gray, pbpm.ToArray());
            }

            //aF epochs
            if (epochsAF != null)
            {
                // Samples per pixel of cache 0; dividing an epoch's sample index by it gives its x
                // position.
                float fi = (float)(linkedChannels[0].dataCache[0].data.Count) / (pbx.Width);

                var hbrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal, Color.Black, Color.FromArgb(128, 255, 200, 000));

                foreach (var e1 in epochsAF)
                {
                    float x1 = e1.leftIndex / (fi);
                    float x2 = e1.rightIndex / (fi);
                    float w = x2 - x1;
                    // Epochs are hatched only in the probability half, with black edges on both
                    // sides.
                    Rectangle r = new Rectangle((int)x1, 0, (int)w, pbx.Height - botBorder);
                    e.Graphics.FillRectangle(hbrush, r);
                    e.Graphics.DrawLine(Pens.Black, r.X, 0, r.X, pbx.Height - botBorder);
                    e.Graphics.DrawLine(Pens.Black, r.X + r.Width, 0, r.X + r.Width, pbx.Height - botBorder);
                }
            }

            //cursor
            e.Graphics.DrawLine(blackPen, mouseX, 0, mouseX, pbx.Height - botBorder + 4);
            e.Graphics.DrawLine(blackPen, mouseX, botBorder + 30, mouseX, pbx.Height);

            // The cursor time is its relative x times the sample count, divided by the sampling
            // frequency. Example: mouseX 250 of width 1000 over 360000 samples at 500 Hz gives 180
            // s, shown as "180s (3:0)"; seconds are not zero-padded.
            float rel = (float)mouseX / (float)pbx.Width;
            float tm = (int)(linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count * rel) / mainView.sampleFrequency;
            int tmm = (int)(tm / 60);
            int tms = (int)(tm - tmm * 60f);
            var cur = tm.ToString("0") + "s (" + tmm.ToString() + ":" + tms.ToString() + ")";
            e.Graphics.DrawString(cur, SystemFonts.DefaultFont, Brushes.Black, mouseX, pbx.Height - botBorder + 4, mainView.sfc);

            // Window under the cursor; the range check and the null check skip windows without a
            // detector.
            int k2 = (int)(probabilities.Length * rel);
            DetectorAF des = null;
            if (k2 >= 0 && k2 < dafs.Length)
            {
                des = dafs[k2];
            }

            if (des != null)
            {
                float v = probabilities[k2];
                float q = des.bpm;
                float p1 = des.minBPM;
                float p2 = des.maxBPM;
                float v1 = v * yScale + yBase;
                float q1 = q * y2Scale + y2Base;

                // Windows forced to 0 get no probability marker, but their heart rate and min-max
                // range are still labelled.
                if (v > 0)
                {
                    mainView.drawPointToGraphics(e.Graphics, mainView.pointType.circ, mouseX, v1, 8, Pens.Black, Brushes.Transparent);
                    e.Graphics.DrawString(v.ToString("0.000"), SystemFonts.DefaultFont, Brushes.Black, mouseX + 4, v1 + 4);
                }
                mainView.drawPointToGraphics(e.Graphics, mainView.pointType.circ, mouseX, q1, 8, Pens.Black, Brushes.Transparent);
                e.Graphics.DrawString(q.ToString("0") + " BpM\r\n<" + p1.ToString("0") + "-" + p2.ToString("0") + ">", SystemFonts.DefaultFont, Brushes.Black, mouseX + 4, q1 + 4);

            }

            // Repaints the axis strip so its labels follow the current botBorder.
            pbaxis.Refresh();
        }

        /// <summary>
        /// Runs on the worker thread. steps is the sample count divided by the step. Example:
        /// 150000 samples at 250 Hz with a 20 s window and a 10 s step give winSize 5000, winStep
        /// 2500 and 60 steps; window 58 would end at exactly 150000, so it and window 59 are
        /// skipped.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            var acd = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace];
            var winSize = (int)(((float)nudWinSize.Value) * mainView.sampleFrequency);
            var winStep = (int)(((float)nudWinStep.Value) * mainView.sampleFrequency);
            int steps = acd.data.Count / winStep;
            probabilities = new float[steps];
            int done = 0;
            dafs = new DetectorAF[steps];

            // Fixed coefficients handed to each LogisticRegression and applied to that window's
            // features array.
            float[] coeffs = new float[] { 6.23715930608458f, -4.90295118156596f, -5.24534458919038f, -77.6518065967594f, 38.1097794818469f, -22.7519570621863f };

            // Each iteration writes only its own index k of probabilities and dafs, so the arrays
            // can be filled in parallel.
            Parallel.For(0, steps, k =>
            {

                int x1 = k * winStep;
                // The strict comparison also excludes a window that would end exactly at the last
                // sample.
                if (x1 + winSize < acd.data.Count)
                {
                    int n = winSize;
                    var rowPart = new float[n];
                    acd.data.CopyTo(x1, rowPart, 0, rowPart.Length);
                    dafs[k] = new DetectorAF(mainView.sampleFrequency);
                    // extractFeatures returns null when fewer than two QRS peaks are found. The
                    // detector is then dropped so painting skips it, and the probability stays 0.
                    if (dafs[k].extractFeatures(rowPart) == null)
                    {
                        dafs[k] = null;
                        return;
                    }

                    LogisticRegression logReg = new LogisticRegression(coeffs);
                    probabilities[k] = logReg.predict(dafs[k].features);

                    // Three override switches, checked by default even while hidden, force the
                    // probability to 0: meanCorsA above 0.6 or stdRR above 0.5, pacedRatio above
                    // 0.5, or |corrKesBig| above 0.8.
                    if (chbOA.Checked)
                    {
                        if (dafs[k].meanCorsA > 0.6 || dafs[k].stdRR > 0.5)
                        {
                            probabilities[k] = 0f;
                        }
                    }

                    if (chbPCM.Checked && dafs[k].pacedRatio > 0.5)
                    {
                        probabilities[k] = 0f;
                    }

                    if (chbBigemy.Checked && Math.Abs(dafs[k].corrKesBig) > 0.8f)
                    {
                        probabilities[k] = 0f;
                    }

                    // Progress is finished windows over the sample count divided by the step,
                    // which is about the step count. Example: 30 of 60 windows gives 50. cp is a
                    // whole number after the int cast, so every finished window reports.
                    float cp = (int)(((float)(++done) / ((float)acd.data.Count / (float)winStep)) * 100);
                    if (cp % 1 == 0)
                    {
                        bgw.ReportProgress((int)cp);
                    }
                }
            }
            );

            // Epochs are grouped only after all parallel windows are done, still on the worker
            // thread.
            recomputeEpochs();

            // Set only when the run finishes without an exception; RunWorkerCompleted handles the
            // failure path.
            result = new Object();//not null - no error, good end
            COMRE.Set();
        }

        /// <summary>
        /// Hysteresis grouping: er counts consecutive windows above the threshold and erf counts
        /// consecutive ones at or below it. Example with iton 2, itof 3, winStep 2500 and winSize
        /// 5000, where windows 3..8 are above: at k=5 er is 3, so an epoch opens from
        /// (5-2)*2500=7500 to 17500, and k=8 extends it to 25000. With windows 9..12 below, erf
        /// reaches 4 at k=12 and the epoch is closed.
        /// </summary>
        private void recomputeEpochs()
        {
            epochsAF = new List<selectionMember>();
            int iton = (int)nudITON.Value;
            int itof = (int)nudITOFF.Value;
            int er = 0;
            int erf = 0;
            selectionMember sm = null;
            float thr = (float)nudTHR.Value;
            var winSize = (int)(((float)nudWinSize.Value) * mainView.sampleFrequency);
            var winStep = (int)(((float)nudWinStep.Value) * mainView.sampleFrequency);

            for (int k = 0; k < probabilities.Length; k++)
            {
                if (probabilities[k] > thr)
                {
                    er++;
                    erf = 0;
                }
                else
                {
                    er = 0;
                    erf++;
                }

                if (er > iton)
                {
                    if (sm == null)
                    {
                        // The start goes back iton windows to the beginning of the run; the end is
                        // the end of window k.
                        sm = new selectionMember((k - iton) * winStep, k * winStep + winSize, "", linkedChannels[0]);
                    }
                    else
                    {
                        // A short dip resets er, so an open epoch stops growing until er again
                        // exceeds iton, but it stays open until erf exceeds itof.
                        sm.rightIndex = k * winStep + winSize;
                    }
                }
                if (erf > itof && sm != null)
                {
                    // A clone is stored and sm is cleared so the next run starts a new member.
                    epochsAF.Add((selectionMember)sm.Clone());
                    sm = null;
                }

            }
            // An epoch still open at the last window is kept.
            if (sm != null)
            {
                epochsAF.Add((selectionMember)sm.Clone());
            }

        }

        /// <summary>
        /// The dragged text is taken as a channel name and appended. There is no duplicate check
        /// and probabilities are not reset, unlike the selection dialog. Failures are logged and
        /// shown in a message box.
        /// </summary>
        private void btChannels_DragDrop(object sender, DragEventArgs e)
        {//drag and drop
            string droppedName = e.Data.GetData(DataFormats.Text).ToString();

            try
            {
                linkedChannels.Add(mv.getGPbyName(droppedName));

                refrControls();
                doPreviewWork();
            }
            catch (Exception ex)
            {
                mainView.log(ex, "Error while drag&drop", this);
                MessageBox.Show("Error:" + ex.Message);
            }
        }

        /// <summary>
        /// The drop is allowed only when the text names an existing channel; non-text payloads
        /// yield a null name through the null-conditional.
        /// </summary>
        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            string droppedName = e.Data.GetData(DataFormats.Text)?.ToString();

            if (mv.getGPbyName(droppedName) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The dialog opens with the current channels marked. On OK the list is replaced by the
        /// selected item names, and probabilities is cleared so the plot shows the ready message
        /// until the next run.
        /// </summary>
        private void btChannels_Click(object sender, EventArgs e)
        {
            selectChannelForm scf = new selectChannelForm();
            scf.regenerateList(linkedChannels);
            if (scf.ShowDialog() == DialogResult.OK)
            {
                linkedChannels.Clear();
                for (int k = 0; k < scf.lv.SelectedItems.Count; k++)
                {
                    linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[k].Text));
                }
                probabilities = null;
                refrControls();
                doPreviewWork();
            }
        }

        /// <summary>
        /// One button both starts and cancels; refrControls then shows Cancel or Wait for
        /// cancellation.
        /// </summary>
        private void btProcess_Click(object sender, EventArgs e)
        {
            if (!bgw.IsBusy)
                bgw.RunWorkerAsync();
            else
                bgw.CancelAsync();

            refrControls();
        }

        /// <summary>
        /// After an exception in DoWork, both results are cleared so painting falls back to the
        /// ready message; refrControls restores the Process text in either case.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                probabilities = null;
                epochsAF = null;
                MessageBox.Show("Error:" + e.Error.GetBaseException().Message);
            }
            refrControls();
        }

        /// <summary>
        /// Stores the chosen marks and their filter only when the dialog returns OK.
        /// </summary>
        private void btMarks_Click(object sender, EventArgs e)
        {
            //create list of marks
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(marksFilter);
            if (smf.ShowDialog() == DialogResult.OK)
            {
                marksList = smf.result;
                marksFilter = smf.filter;

                refrControls();
            }

        }

        /// <summary>
        /// The cast assumes the first open form is the host mainView; nothing is assigned when the
        /// control has no parent form.
        /// </summary>
        private void SVP_plugin_v3_Load(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                mv = (mainView)Application.OpenForms[0];
            }
        }

        /// <summary>
        /// All plot geometry comes from the box size, so a resize needs a full repaint.
        /// </summary>
        private void pbx_Resize(object sender, EventArgs e)
        {
            pbx.Refresh();
        }

        /// <summary>
        /// Expands per-window values to per-sample values for a new channel. Sample k takes window
        /// floor(k / winStep). Example: with winStep 2500, sample 7600 gets window 3. Samples past
        /// the last window stay 0.
        /// </summary>
        private void btExpProbs_Click(object sender, EventArgs e)
        {
            if (probabilities == null)
            {
                return;
            }
            var v = new float[linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count];
            for (int k = 0; k < v.Length; k++)
            {
                int i = (int)(k / ((float)nudWinStep.Value * mainView.sampleFrequency));
                if (i < probabilities.Length)
                {
                    v[k] = probabilities[i];
                }
            }
            var gp = new graphPanel("AF_Probability", v.ToList(), mv);
            mv.addNewChannel(gp, 0, true);
            mv.rebuiltAndRedrawAll();
            mv.safe_refresh_channel_list();

        }

        /// <summary>
        /// Changing the threshold only regroups epochs from the stored probabilities and does not
        /// rerun detection; dragging the threshold line also comes through here.
        /// </summary>
        private void nudTHR_ValueChanged(object sender, EventArgs e)
        {
            if (probabilities != null)
            {
                recomputeEpochs();
                pbx.Refresh();
            }
        }

        /// <summary>
        /// Clones each epoch, tags it "A.Fib" and appends it to the shared static selection list;
        /// pressing again adds the same epochs a second time.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (epochsAF != null)
            {
                foreach (var z in epochsAF)
                {
                    selectionMember sm = (selectionMember)z.Clone();
                    sm.info = "A.Fib";
                    graphPanel.selectionAreas.Add(sm);
                }
                mv.refreshMarks();

                mv.rebuiltAndRedrawAll();
            }
        }

        /// <summary>
        /// Like the threshold handler, it only regroups epochs.
        /// </summary>
        private void nudITON_ValueChanged(object sender, EventArgs e)
        {
            if (probabilities != null)
            {
                recomputeEpochs();
                pbx.Refresh();
            }
        }

        private void nudITOFF_ValueChanged(object sender, EventArgs e)
        {
            if (probabilities != null)
            {
                recomputeEpochs();
                pbx.Refresh();
            }
        }

        /// <summary>
        /// Shows a split cursor within rad pixels of the threshold line.
        /// </summary>
        private void pbx_MouseMove(object sender, MouseEventArgs e)
        {
            if (probabilities == null || bgw.IsBusy)
            {
                return;
            }

            var currentTHR = (float)nudTHR.Value * yScale + yBase;
            if (Math.Abs(e.Y - currentTHR) < rad)
            {
                pbx.Cursor = Cursors.HSplit;
            }
            else
            {
                pbx.Cursor = Cursors.Default;
            }

            if (catchedRuller)
            {
                // Inverts the y mapping. Example: yBase 300, yScale -300 and y 90 give 0.7. Values
                // inside 0..1 set nudTHR, whose handler regroups epochs, and the return keeps the
                // cursor x frozen during a drag.
                var val = (e.Y - yBase) / yScale;
                if (!float.IsNaN(val) && !float.IsInfinity(val) && val <= 1f && val >= 0f)
                {
                    nudTHR.Value = (decimal)val;
                    return;
                }
            }

            mouseX = e.X;
            pbx.Refresh();
        }

        /// <summary>
        /// Grabs the threshold line when the press is within rad pixels of it.
        /// </summary>
        private void pbx_MouseDown(object sender, MouseEventArgs e)
        {
            var currentTHR = (float)nudTHR.Value * yScale + yBase;
            catchedRuller = Math.Abs(e.Y - currentTHR) < rad;
            pbx.Refresh();
        }

        private void pbx_MouseUp(object sender, MouseEventArgs e)
        {
            catchedRuller = false;
            pbx.Refresh();
        }

        /// <summary>
        /// MouseClick is raised before MouseUp, so catchedRuller still shows a threshold grab here
        /// and such clicks do not move the view.
        /// </summary>
        private void pbx_MouseClick(object sender, MouseEventArgs e)
        {
            if (catchedRuller)
            {
                return;
            }
            if (probabilities != null)
            {
                // Centres the main view on the clicked sample. The offset is minus the sample
                // index plus half the visible span, and the current xScale is passed on unchanged.
                int w = (graphPanel.rightI - graphPanel.leftI);
                float rel1 = (float)mouseX / ((float)pbx.Width);
                float ni = (-(int)(linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count * rel1) + w / 2);

                mv.setView(ni, mainView.xScale);
            }
        }

        /// <summary>
        /// The menu items toggle their own Checked state; a repaint applies it.
        /// </summary>
        private void shPCM_Click(object sender, EventArgs e)
        {
            pbx.Refresh();
        }

        private void shPAC_Click(object sender, EventArgs e)
        {
            pbx.Refresh();
        }

        /// <summary>
        /// After a -90° rotation, x in drawing coordinates is minus the screen row. So -botBorder/2
        /// centres a label in the upper half and -1.5*botBorder centres one in the lower half.
        /// botBorder is recomputed here because this box may paint before pbx.
        /// </summary>
        private void pbaxis_Paint(object sender, PaintEventArgs e)
        {
            botBorder = pbx.Height / 2;
            e.Graphics.RotateTransform(-90);
            e.Graphics.DrawString("Probability", bigFont, Brushes.Black, -botBorder / 2, 0f, mainView.sfc);
            e.Graphics.DrawString("Heart rate", bigFont, Brushes.Black, -botBorder * 1.5f, 0f, mainView.sfc);
        }

        /// <summary>
        /// Per-window feature extractor; the public fields keep intermediate signals and statistics
        /// for the plot overlays and the override checks in DoWork.
        /// </summary>
        private class DetectorAF
        {
            /// <summary>
            /// Length of the features array passed to the logistic regression.
            /// </summary>
            int numFeatures = 5;

            public float[] dataLF;
            public float[] dataMF;
            public float[] dataHF;
            public float[] detrended;

            public float[] features;
            float fs;

            public float[] normalized;
            public float[] normalized_raw;

            public int[] peaksQRS;

            public float[] rrs;

            public float[] signalBP1_35;

            public float medRR;
            public float stdRR;
            public float bpm;

            public float meanCorsA;
            public float meanSTDA;
            public float meanABSDRRs;
            public float stdDRRs;
            public float minBPM;
            public float maxBPM;
            /// <summary>
            /// Stays NaN unless at least one beat line is found.
            /// </summary>
            public float lineMax = float.NaN;

            public DetectorAF(float sampling)
            {
                fs = sampling;
            }

            /// <summary>
            /// Detrends the window and filters it with FFT_clean_and_exact between 1 and 35, then
            /// normalizes the result. Three derived signals follow: 1..8 and 10..30 from that
            /// result, and 65..95 from the normalized detrended input.
            /// </summary>
            public float[] extractFeatures(float[] signal)
            {
                features = new float[numFeatures];

                detrended = Utils2.detrend(signal);
                signalBP1_35 = FFT.FFT_clean_and_exact(detrended, 1, 35, false, false, 0, 0);
                normalized = Utils2.normalize(signalBP1_35);

                normalized_raw = Utils2.normalize(detrended);

                dataLF = FFT.FFT_clean_and_exact(normalized, 1, 8, false, true, 0, 0);
                dataMF = FFT.FFT_clean_and_exact(normalized, 10, 30, false, true, 0, 0);
                dataHF = FFT.FFT_clean_and_exact(normalized_raw, 65, 95, false, true, 0, 0);

                // QRS peaks are taken on the 10..30 signal, above its 85th percentile and at least
                // 0.25 s apart (62 samples at 250 Hz).
                float lim1 = 85;
                float min_dist1 = (int)(0.25 * fs);
                float max1 = new statistics(null, dataMF.ToList(), 0, 0, "").getPercentile(lim1);
                peaksQRS = Utils2.findPeaks(dataMF, max1, (int)min_dist1);
                if (peaksQRS.Length < 2) return null; //no RR interval in this window

                //RR intervals
                rrs = new float[peaksQRS.Length - 1];
                for (int k = 1; k < peaksQRS.Length; k++)
                {
                    rrs[k - 1] = (float)(peaksQRS[k] - peaksQRS[k - 1]) / fs;
                }
                var rrStat = new statistics(null, rrs.ToList(), 0, 0, "");

                medRR = rrStat.med;
                stdRR = rrStat.dev;
                features[0] = medRR;
                bpm = 60f / medRR;
                minBPM = 60f / rrStat.max;
                maxBPM = 60f / rrStat.min;

                //Autocorrelation - just first nn
                float minimalDist = (float)(0.135 * medRR * fs);
                float halfWin = (int)(0.074 * fs);
                int k2 = peaksQRS.Length;
                var listA = new List<float>();
                var listAs = new List<float>();
                for (int k = 0; k < k2 - 1; k++)
                {
                    var pos1 = peaksQRS[k];
                    int p1 = pos1 - (int)minimalDist - (int)halfWin;
                    int p2 = (pos1 - (int)halfWin);
                    var pos2 = peaksQRS[k + 1];
                    int p3 = pos2 - (int)minimalDist - (int)halfWin;
                    int p4 = (pos2 - (int)halfWin);

                    // Pairs whose first segment would start before index 1 are skipped.
                    if (p1 >= 1 && p3 <= normalized.Length)
                    {
                        float[] partA = new float[p2 - p1];
                        float[] partB = new float[p4 - p3];
                        Array.Copy(normalized, p1, partA, 0, partA.Length);
                        Array.Copy(normalized, p3, partB, 0, partB.Length);
                        float corr = mainView.Correlation(partA, partB);
                        float stdA = new statistics(null, partA.ToList(), 0, 0, "").dev;

                        listA.Add(corr);
                        listAs.Add(stdA);
                    }
                }

                // Mean correlation and mean deviation over the compared pairs become features 1
                // and 2.
                var meanCorsAstat = new statistics(null, listA, 0, 0, "");
                meanCorsA = meanCorsAstat.avg;
                features[1] = meanCorsA;
                var meanSTDAstat = new statistics(null, listAs, 0, 0, "");

                meanSTDA = meanSTDAstat.avg;
                features[2] = meanSTDA;



                //different RR ints
                var diffsOfRR = Utils2.diff(rrs);
                var absDiffsOfRR = Utils2.arrayAbs(diffsOfRR);
                var meanABSDRRstat = new statistics(null, absDiffsOfRR.ToList(), 0, 0, "");
                meanABSDRRs = meanABSDRRstat.avg;
                features[3] = meanABSDRRs;
                var stdDRRstat = new statistics(null, diffsOfRR.ToList(), 0, 0, "");
                stdDRRs = stdDRRstat.dev;
                features[4] = stdDRRs;

                // PACED

                var winLeft = -0.125f * fs;
                var winRight = -0.015f * fs;

                var winLeft2 = 0 * fs;
                var winRight2 = 0.25f * fs;

                pacedRatio = 0;
                var lpcm = new List<float>();
                var gp = new float[(int)(winRight - winLeft)];
                var gp2 = new float[(int)(winRight2 - winLeft2)];
                int[] dpeak = null;
                float zp1 = 0;
                statistics gp2stat = null;
                for (int k = 1; k < k2 - 1; k++)
                {
                    var currentPeak = peaksQRS[k];
                    var left1 = currentPeak + (int)winLeft;
                    if (left1 >= 0)
                    {
                        var left2 = currentPeak + (int)winLeft2;

                        if (currentPeak + (int)winRight2 <= dataHF.Length)
                        {
                            Array.Copy(dataHF, left1, gp, 0, gp.Length);
                            Array.Copy(dataHF, left2, gp2, 0, gp2.Length);

                            gp2stat = new statistics(null, gp2.ToList(), 0, 0, "");

                            dpeak = Utils2.findPeaks(gp, 0, 1);
                            if (dpeak != null && dpeak.Length > 0)
                            {
                                float max = 0;
                                for (int l = 0; l < dpeak.Length; l++)
                                {
                                    zp1 = gp[dpeak[l]];
                                    if (zp1 > max)
                                    {
                                        max = zp1;
                                    }
                                }
                                // A beat counts as paced when the highest local peak before it
                                // exceeds 3.5 times the median after it; pacedRatio is the paced
                                // fraction, so 8 of 10 gives 0.8.
                                var gg = max / gp2stat.med;
                                lpcm.Add(gg > 3.5f ? 1 : 0);
                            }
                        }
                    }
                }
                if (lpcm.Count > 0)
                {
                    pacedRatio = lpcm.Sum() / lpcm.Count;
                }

                //CROSS-CORRELATION FEATURE
                var stepSize = 0.1f;
                var win_length = 0.2f;

                int cl = (int)(stepSize * fs);
                int cw = (int)(win_length * fs);
                var corrLengt = cl + cw;
                var ccf = new float[peaksQRS.Length - 1];
                var ecgata = new float[corrLengt];
                var ecgband = new float[corrLengt];


                for (int i = 0; i < ccf.Length; i++)
                {
                    int peakpos = peaksQRS[i];
                    int L = peakpos - cl;
                    Array.Copy(dataLF, L, ecgata, 0, ecgata.Length);
                    Array.Copy(dataMF, L, ecgband, 0, ecgband.Length);
                    ccf[i] = ecgata.Sum() / ecgband.Sum();
                }
                // Cross-correlate F-wave amplitude and RR variability
                corrKesBig = mainView.Correlation(ccf, rrs);


                // brady/pausy
                var lineLengths = new List<float>();
                int[] lineIDs = new int[k2];
                for (int l = 0; l < k2; l++)
                {
                    lineIDs[l] = -1;
                }

                int thisLine = 0;
                float bpmDif = 10;
                int wl = k2;
                while (wl != 0)
                {
                    wl = 0;
                    for (int i = 0; i < peaksQRS.Length - 3; i++)
                    {
                        if (lineIDs[i] == -1)
                        {
                            wl++;
                            int beatStart = peaksQRS[i];
                            thisLine++;
                            bool isLine = true;
                            int lineLength = 1;
                            while (isLine && i < peaksQRS.Length - 3)
                            {
                                lineIDs[i] = thisLine;
                                beatStart = peaksQRS[i];
                                int beatNext1 = peaksQRS[i + 1];
                                int beatNext2 = peaksQRS[i + 2];
                                int beatNext3 = peaksQRS[i + 3];
                                float rr1 = 60f / ((beatNext1 - beatStart) / fs);
                                float rr2 = 60f / ((beatNext2 - beatNext1) / fs);
                                float rr3 = 60f / ((beatNext3 - beatNext2) / fs);
                                float dif1 = Math.Abs(rr2 - rr1);
                                float dif2 = Math.Abs(rr3 - rr1);
                                float dif21 = Math.Abs(rr3 - rr2);
                                if (lineIDs[i + 1] > -1)
                                {
                                    dif1 = 10000;
                                }
                                if (lineIDs[i + 2] > -1)
                                {
                                    dif2 = 10000;
                                }

                                int isK = 1;
                                if ((dif1 > bpmDif && dif2 > bpmDif) || (i >= peaksQRS.Length - 4))
                                { // end of line
                                    isLine = false;
                                    // The recorded length is 1 plus the number of advancing steps
                                    // taken before the line ended.
                                    lineLengths.Add(lineLength);
                                }
                                else
                                {
                                    if ((dif2 < dif1) && (dif21 > bpmDif))
                                    {
                                        isK = 2;
                                    }
                                    i += isK;
                                }
                                lineLength++;
                            }
                        }
                    }
                }
                lineStat = new statistics(null, lineLengths, 0, 0, "");
                if (lineLengths.Count > 0)
                {
                    lineMax = lineLengths.Max();
                }

                return features;
            }

            /// <summary>
            /// Set by extractFeatures: pacedRatio and corrKesBig feed the override checks and the
            /// overlays, and lineStat summarizes the line lengths.
            /// </summary>
            public statistics lineStat;

            public float pacedRatio;
            public float corrKesBig;
        }

        /// <summary>
        /// Shows the three override checkboxes. They are checked by default, so their overrides are
        /// already active while hidden.
        /// </summary>
        private void showAdditionalSwitchesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chbPCM.Visible = true;
            chbOA.Visible = true;
            chbBigemy.Visible = true;
        }
    }
}
