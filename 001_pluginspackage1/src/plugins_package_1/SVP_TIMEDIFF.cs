/*
 * Pairs each "base" mark with the nearest following "second" mark inside a time window, then shows
 * the resulting delays as a graph, a table and summary statistics. Choosing marks or changing the
 * window offsets calls runBW, which starts the BackgroundWorker or cancels it and flags a rerun.
 * bgw_DoWork builds delaysList, unusedBaseMarks and delayStats, which the completion handler, the
 * paint handler and refrControls then read on the UI thread. Mouse movement over the graph picks
 * the pair nearest the cursor, and a click scrolls the main view to it. Pairs whose delay falls in
 * a chosen range can have text appended to their marks' info field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using signalViewer;
using System.Threading;

namespace plugins_package_1
{
    public partial class SVP_TIMEDIFF : UserControl
    {
        
        /// <summary>
        /// Channels chosen by drag-and-drop or the channel dialog; only their count and name are
        /// shown on btChannels.
        /// </summary>
        List<graphPanel> linkedChannels = new List<graphPanel>();
        /// <summary>
        /// Base and second mark lists; the button handlers replace them with lists sorted by
        /// leftIndex.
        /// </summary>
        List<selectionMember> baseMarks;
        List<selectionMember> seccMarks;
        List<selectionMember> usedSeccMarks;
        /// <summary>
        /// Base marks left without a partner in the last run; drawn as short red ticks and counted
        /// as orphans.
        /// </summary>
        List<selectionMember> unusedBaseMarks;
        /// <summary>
        /// Filter texts last used in the marker dialogs, passed back into the dialog so the next
        /// selection starts from the same filter.
        /// </summary>
        string baseMarksFilter = "";
        string seccMarksFilter = "";
        /// <summary>
        /// Result of the last worker run: one entry per matched pair, in base-mark order. It stays
        /// null until the first run and is read by painting, the grid and hit-testing.
        /// </summary>
        List<delayListMember> delaysList;
        /// <summary>
        /// Last progress percentage reported by the worker, shown by pbx_Paint while the worker is
        /// busy.
        /// </summary>
        float bgwPercentDone;
        private mainView mv;

        /// <summary>
        /// Pairing window limits in samples; bgw_DoWork overwrites both from the numeric boxes at
        /// the start of every run, so these initial values are not used for pairing.
        /// </summary>
        int maximalRightOffsetSamples = 1000;
        int maximalLeftOffsetSamples = 100;
        /// <summary>
        /// Signalled at the end of a completed worker run.
        /// </summary>
        ManualResetEvent COMRE = new ManualResetEvent(false);
        bool rerunBW = false;   // settings changed while the worker was busy: compute again when it ends

        /// <summary>
        /// Statistics over delaySecs of all pairs; null until a run finishes, which refrControls
        /// uses to choose between the stats text and "No data".
        /// </summary>
        statistics delayStats;
        /// <summary>
        /// preSelectedPair is the pair nearest the mouse, set in pbx_MouseMove, highlighted in
        /// pbx_Paint and used by pbx_MouseClick.
        /// </summary>
        delayListMember selectedPair;
        delayListMember preSelectedPair;

        public string getDeveloperInfo() { return "Jan Novak, Example Institute, 2013"; }
        public string getDescription() { return "Plugin for analysis of time differencies between consecutive marks"; }
        public string getCategory() { return "Analysis"; }
        public string getName() { return "Time difference"; }



        /// <summary>
        /// Plot margins in pixels inside pbx; the mouse handlers use the same values so hit-testing
        /// matches the drawing.
        /// </summary>
        int leftBorder = 100;
        int rightBorder = 30;
        int topBorder = 50;


        /// <summary>
        /// Host refresh hook: updates button texts and stats, then repaints the graph.
        /// </summary>
        public void doExternalRefresh()
        {
            refrControls();
            doPreviewWork();

            
        }

        public void presetBeforeLoaded()
        {
        }

        /// <summary>
        /// Called after a preset is loaded, so the button captions reflect the restored state.
        /// </summary>
        public void presetLoaded()
        {
            refrControls();
        }

        public class delayListMember 
        {
            public selectionMember baseMark;
            public selectionMember seccMark;
            public int samplePosBase { get; set; }
            public int samplePosSecc { get; set; }
            public int delaySamples { get; set; }
            public float delaySecs { get; set; }
            /// <summary>
            /// Delay is measured between the left indexes and is signed: base at 1000 and second at
            /// 1250 give delaySamples 250, and a second mark before the base gives a negative
            /// delay. mainView.sampleToTime converts that count to seconds.
            /// </summary>
            public delayListMember(selectionMember mBase, selectionMember mSecc)
            {
                    baseMark = mBase;
                    seccMark = mSecc;
                
                samplePosBase = mBase.leftIndex;
                samplePosSecc = mSecc.leftIndex;
                delaySamples = samplePosSecc - samplePosBase;
                delaySecs = mainView.sampleToTime(delaySamples);
            }
        }

        /// <summary>
        /// Builds the marker dialog without showing it, applies the empty filters and takes its
        /// result as both mark lists. Unlike the button handlers, this does not sort them. It then
        /// starts a first run.
        /// </summary>
        public SVP_TIMEDIFF()
        {
            InitializeComponent();

            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(baseMarksFilter);
            baseMarks = smf.result;
            smf.setFilter(seccMarksFilter);
            seccMarks = smf.result;
            runBW();
        }

        /// <summary>
        /// Runs on the UI thread. Stores the percentage for the "Working" text and repaints the
        /// graph so the text updates.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bgwPercentDone = e.ProgressPercentage;
            pgb.Value = e.ProgressPercentage;
            pbx.Refresh();
        }

        /// <summary>
        /// Draws one of three messages (worker busy, no run finished, no pairs) or the graph. The
        /// graph has the base-mark row at the bottom, the second-mark row above it and the delay
        /// plot above both.
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            if (bgw.IsBusy)
            {
                e.Graphics.DrawString("Working " + bgwPercentDone.ToString("00.0") + "%", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
            }
            else
            {
                if (delaysList == null)
                {
                    e.Graphics.DrawString("No result was achieved", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                    return;
                }
                if (delaysList.Count==0)
                {
                    e.Graphics.DrawString("No results. Please review settings, especially limits", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                    return;
                }
                // Layout from the bottom up. For a 497 px high box: pozUp 477, pozDown 453,
                // trueMiddle 418. heightAvailable works out to trueMiddle - topBorder = 368, so
                // the plot spans y 50 to 418.
                int pozUp = pbx.Height - 20;
                int pozUpHeight = 20;

                int pozDown = pozUp - pozUpHeight - 4;
                int pozDownHeight = 15;

                int trueMiddle = pozDown - pozDownHeight - 20;
                int heightAvailable = pbx.Height - topBorder - (pbx.Height - trueMiddle);
                e.Graphics.DrawLine(Pens.Black, leftBorder, pozUp, this.Width - rightBorder, pozUp);
                // Horizontal scale: the width between the margins divided by the sample count of
                // the first channel's first cache. An x position is therefore sample *
                // pixelsPerSample + leftBorder.
                float pixelsPerSample = (float)(pbx.Width - leftBorder - rightBorder) / (float)mv.gpList[0].dataCache[0].data.Count;
                e.Graphics.DrawRectangle(new Pen(Color.DarkGray, 3), leftBorder, trueMiddle - heightAvailable, (pbx.Width - leftBorder - rightBorder), heightAvailable);
                e.Graphics.DrawString("Max " + delayStats.max.ToString() +" sec", SystemFonts.DefaultFont, Brushes.Black, leftBorder - 4, trueMiddle - heightAvailable+4, mainView.sfr);
                e.Graphics.DrawString("Min " + delayStats.min.ToString(), SystemFonts.DefaultFont, Brushes.Black, leftBorder - 4, trueMiddle - 20, mainView.sfr);

                e.Graphics.DrawString("Base mark" , SystemFonts.DefaultFont, Brushes.Black, 2, pozUp - 16);
                e.Graphics.DrawString("Secc.mark" , SystemFonts.DefaultFont, Brushes.Green, 2, pozDown - 16);
                

                // Pads the value range by 10% of each limit's magnitude, away from the data. Max 2
                // and min 1 become 2.2 and 0.9; max -1 becomes -0.9. A limit of exactly 0 stays 0.
                float drawMax = delayStats.max;
                float drawMin = delayStats.min;
                if (drawMax > 0) drawMax *= 1.1f;
                else drawMax *= 0.9f;
                if (drawMin > 0) drawMin *= 0.9f;
                else drawMin *= 1.1f;
                // drawRange is min minus max, so it is negative and higher delays map to smaller
                // y. With drawMax 2.2, drawMin 0.9 and height 368: scale -283.1, so 2.2 maps to y
                // 50 and 0.9 maps to y 418. If both limits are equal the scale falls back to 1 to
                // avoid dividing by zero.
                float drawRange = (drawMin - drawMax);

                float multiplyMagnitude = 0;
                if (drawRange != 0) multiplyMagnitude = heightAvailable / drawRange;
                else multiplyMagnitude = 1;
                float additOffset = -drawMax * multiplyMagnitude;


                int pixelsLineWidth = 2;
                float precBase = -1;
                float precDelay = -1;
                // Violet horizontal line at the median delay, using the same value-to-y mapping as
                // the points.
                float medHeight = delayStats.med * multiplyMagnitude + additOffset + trueMiddle - heightAvailable;
                e.Graphics.DrawLine(Pens.Violet, leftBorder, medHeight, pbx.Width - rightBorder, medHeight);


                // The zero line is drawn only when the padded range spans both signs. A delay of 0
                // maps to additOffset plus the plot top.
                if (drawMin < 0 && drawMax > 0)
                {
                    float zeroHeight = additOffset + trueMiddle - heightAvailable;
                    e.Graphics.DrawLine(Pens.Black, leftBorder, zeroHeight, pbx.Width - rightBorder, zeroHeight);
                    e.Graphics.DrawString("0", SystemFonts.DefaultFont, Brushes.Black, leftBorder - 5, zeroHeight, mainView.sfrc);
                }

                // Each pair draws a black tick for the base mark and a green tick for the second
                // mark, plus a small cross at (base x, delay y). The cross is joined to the
                // previous pair's cross in list order. precBase starts at -1 as a "no previous
                // point" marker, since real x values are at least leftBorder.
                foreach (delayListMember dlm in delaysList)
                {
                    float pozBase = dlm.samplePosBase * pixelsPerSample + leftBorder;
                    e.Graphics.DrawLine(Pens.Black, pozBase, pozUp, pozBase, pozUp - pozUpHeight);
                    float pozSecc = dlm.samplePosSecc * pixelsPerSample + leftBorder;
                    e.Graphics.DrawLine(Pens.Green, pozSecc, pozDown, pozSecc, pozDown - pozDownHeight);

                    float delayDraw = dlm.delaySecs;
                    delayDraw = delayDraw * multiplyMagnitude + additOffset + trueMiddle - heightAvailable;
                    e.Graphics.DrawLine(Pens.CadetBlue, pozBase - pixelsLineWidth, delayDraw, pozBase + pixelsLineWidth, delayDraw);
                    e.Graphics.DrawLine(Pens.CadetBlue, pozBase, delayDraw - pixelsLineWidth, pozBase, delayDraw + pixelsLineWidth);
                    if (precBase >= 0)
                    {
                        e.Graphics.DrawLine(Pens.CadetBlue, pozBase, delayDraw, precBase, precDelay);
                    }

                    // For the pair under the mouse, adds a gray vertical guide, the delay above
                    // the plot, and the base mark's time below it.
                    if (preSelectedPair == dlm)
                    {
                        e.Graphics.DrawLine(Pens.Gray, pozBase, topBorder, pozBase, trueMiddle);
                        e.Graphics.DrawString("delay = " + preSelectedPair.delaySecs.ToString(), SystemFonts.DefaultFont, Brushes.Gray, pozBase,
                            trueMiddle - heightAvailable - 24, mainView.sfc);
                        e.Graphics.DrawString(mainView.sampleToTime(preSelectedPair.samplePosBase).ToString() + " sec", SystemFonts.DefaultFont, Brushes.Gray, pozBase,
                            trueMiddle + 4, mainView.sfc);
                    }
                    precBase = pozBase;
                    precDelay = delayDraw;
                }
                // Orphan base marks get red ticks at half height in the base row, so they can be
                // told apart from paired ones.
                foreach (selectionMember unused in unusedBaseMarks)
                {
                    float pozUnused = unused.leftIndex * pixelsPerSample + leftBorder;
                    e.Graphics.DrawLine(Pens.Red, pozUnused, pozUp, pozUnused, pozUp - pozUpHeight / 2);
                }
            }

            

            
        }

        /// <summary>
        /// Runs on the worker thread. Walks base marks in list order and gives each one the
        /// unclaimed second mark with the smallest absolute delay inside the window. The window
        /// runs from bm.leftIndex plus the left offset to bm.rightIndex plus the right offset, both
        /// in samples.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            delaysList = new List<delayListMember>();
            unusedBaseMarks = new List<selectionMember>();
            int pocVs = baseMarks.Count;
            int pocV = 0;
            // Working copy of the second marks; a matched mark is removed from it, so each second
            // mark joins at most one pair.
            List<selectionMember> warehouseSecc = new List<selectionMember>();
            warehouseSecc.AddRange(seccMarks);

            maximalLeftOffsetSamples = mainView.timeToSample((float)nudLeftOffset.Value);
            maximalRightOffsetSamples = mainView.timeToSample((float)nudRightOffset.Value);
            // Collects left indexes of second marks that were within the right limit but started
            // before the window. A later base mark whose leftIndex equals one of them is counted
            // as an orphan without searching.
            HashSet<int> usedSecondTest = new HashSet<int>();
            foreach (selectionMember bm in baseMarks)
            {
                // Honours CancelAsync between base marks. It returns with whatever delaysList
                // holds so far and without updating delayStats.
                if (bgw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (usedSecondTest.Contains(bm.leftIndex))
                {
                    unusedBaseMarks.Add(bm);
                    continue;
                }
                int left = bm.leftIndex + maximalLeftOffsetSamples;
                int right = bm.rightIndex + maximalRightOffsetSamples;

                delayListMember suitable = null;
                foreach (selectionMember sm in warehouseSecc)
                {
                    if (sm != bm)
                        if (sm.leftIndex <= right)
                        {
                            if (sm.leftIndex >= left)
                            {
                                delayListMember candidate = new delayListMember(bm, sm);
                                if (suitable == null)
                                {
                                    suitable = candidate;
                                }
                                else
                                {
                                    // Strict comparison, so among equal absolute delays the first
                                    // candidate in the working list wins. For delays of 300 and
                                    // -300 samples, the one listed first is kept.
                                    if (Math.Abs(candidate.delaySamples) < Math.Abs(suitable.delaySamples))
                                    {
                                        suitable = candidate;
                                    }
                                }
                            }
                            else 
                            {
                                usedSecondTest.Add(sm.leftIndex);
                            }
                        }
                }


                if (suitable != null)
                {
                    delaysList.Add(suitable);
                    warehouseSecc.Remove(suitable.seccMark);
                }
                else
                {
                    unusedBaseMarks.Add(bm);
                }
                Interlocked.Increment(ref pocV);
                // Reports progress every 10 base marks: after 30 of 120 the value is (int)(100 *
                // 0.25) = 25.
                if (pocV % 10 == 0)
                {
                    int perka = (int)(100 * ((float)pocV / (float)pocVs));
                    bgw.ReportProgress(perka);
                }
            }
            // Copies all delays in seconds into an array that feeds the statistics object used by
            // the graph scaling and the stats text.
            float[] vsechnyDelays = new float[delaysList.Count];
            int index = 0;
            foreach (delayListMember dlm in delaysList)
            {
                vsechnyDelays[index] = dlm.delaySecs;
                index++;
            }
            delayStats = new statistics(null, vsechnyDelays.ToList(), 0, vsechnyDelays.Length, "");
            COMRE.Set();
        }

        /// <summary>
        /// On the UI thread. If settings changed during the run (rerunBW), it only starts a new run
        /// and leaves the display for that run. Otherwise it binds the pairs to the grid, refreshes
        /// captions and stats, and resets the progress bar.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (rerunBW)
            {
                rerunBW = false;
                runBW();
                return;
            }
            dgw.AutoGenerateColumns = true;
            dgw.DataSource = delaysList;
            dgw.Refresh();
            refrControls();
            pgb.Value = 0;
            // The mark-modification group is enabled once a run yields at least one pair.
            if (delaysList!=null && delaysList.Count > 0)
            {
                gpMADD.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the marker dialog with the last base filter. On OK it stores the marks sorted by
        /// leftIndex plus the filter, then recomputes. The second-mark handler below does the same
        /// for the other list.
        /// </summary>
        private void btMarks_Click(object sender, EventArgs e)
        {
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(baseMarksFilter);
	        if (smf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
	        {
                baseMarks = smf.result.OrderBy(bm=>bm.leftIndex).ToList();
                baseMarksFilter = smf.filter;
                runBW();
	        }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(seccMarksFilter);
            if (smf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                seccMarks = smf.result.OrderBy(bm => bm.leftIndex).ToList();
                seccMarksFilter = smf.filter;
                runBW();
            }
        }


        /// <summary>
        /// Syncs the UI with the current state: channel caption, process button caption from the
        /// worker state, mark counts, a repaint, and the statistics text. setMV runs first because
        /// painting reads mv.gpList.
        /// </summary>
        void refrControls()
        {
            setMV();

            btChannels.Text = "";
            if (linkedChannels.Count == 0)
            {
                btChannels.Text = "Drag a channel here or click";
            }
            if ((linkedChannels.Count == 1))
            {
                btChannels.Text = "Channel : " + linkedChannels[0].channelName;
            }
            if ((linkedChannels.Count > 1))
            {
                btChannels.Text = linkedChannels.Count.ToString() + " channels were chosen";
            }

            if (bgw.IsBusy && bgw.CancellationPending)
            {
                btProcess.Text = "Wait for cancellation";
            }
            if (bgw.IsBusy && !bgw.CancellationPending)
            {
                btProcess.Text = "Cancel";
            }
            if (!bgw.IsBusy)
            {
                btProcess.Text = "Process";
            }

            if (baseMarks != null && baseMarks.Count > 0)
            {
                btMarks.Text = baseMarks.Count.ToString() + " marks selected";
            }
            else
            {
                btMarks.Text = "(Choose some marks)";
            }

            if (seccMarks != null && seccMarks.Count > 0)
            {
                btSeccMarks.Text = seccMarks.Count.ToString() + " marks selected";
            }
            else
            {
                btSeccMarks.Text = "(Choose some marks)";
            }

            pbx.Refresh();

            // The stats text reads delaysList and unusedBaseMarks as well. It is built only when
            // delayStats exists, and the worker sets that after those two lists.
            if (delayStats!=null)
            {
                tbStats.Text = "Description and statistics:" + Environment.NewLine;
                tbStats.AppendText("Base marks: " + baseMarks.Count.ToString()+" members, filtr: "+baseMarksFilter + Environment.NewLine);
                tbStats.AppendText("Seccond marks: " + seccMarks.Count.ToString() + " members, filtr: " + seccMarksFilter + Environment.NewLine);
                tbStats.AppendText(Environment.NewLine);
                tbStats.AppendText("------------------------- RESULTS----------------------------------------------" + Environment.NewLine);
                tbStats.AppendText("Pairs: " + delaysList.Count.ToString() + Environment.NewLine);
                tbStats.AppendText("Orphans: " + unusedBaseMarks.Count.ToString() + Environment.NewLine);
                tbStats.AppendText(Environment.NewLine);

                tbStats.AppendText("------------------------- DELAY STATS----------------------------------------------" + Environment.NewLine);
                tbStats.AppendText("Min: " + delayStats.min.ToString() + Environment.NewLine);
                tbStats.AppendText("Max: " + delayStats.max.ToString() + Environment.NewLine);

                tbStats.AppendText("Range: " + delayStats.range.ToString() + Environment.NewLine);
                tbStats.AppendText("Average: " + delayStats.avg.ToString() + Environment.NewLine);
                tbStats.AppendText("StDev: " + delayStats.dev.ToString() + Environment.NewLine);
                tbStats.AppendText("Median: " + delayStats.med.ToString() + Environment.NewLine);
                tbStats.AppendText("25th percentil: " + delayStats.perc25.ToString() + Environment.NewLine);
                tbStats.AppendText("75th percentil: " + delayStats.perc75.ToString() + Environment.NewLine);
                tbStats.AppendText("90th percentil: " + delayStats.perc90.ToString() + Environment.NewLine);
                tbStats.AppendText("95th percentil: " + delayStats.perc95.ToString() + Environment.NewLine);
                tbStats.AppendText("Curtosis: " + delayStats.kurtosis.ToString() + Environment.NewLine);

            }
            else
            {
                tbStats.Text = "No data";
            }
        }



        /// <summary>
        /// Only repaints the graph; no preview computation is done here.
        /// </summary>
        private void doPreviewWork()
        {
            
            pbx.Refresh();
        }

        /// <summary>
        /// The dropped text is taken as a channel name and looked up in the main view. Any
        /// exception in that lookup or the refresh is shown in a message box.
        /// </summary>
        private void btChannels_DragDrop(object sender, DragEventArgs e)
        {
            string copyFrom = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                linkedChannels.Add(mv.getGPbyName(copyFrom));
                refrControls();
                doPreviewWork();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Accepts the drag as a copy only when the text names an existing channel panel.
        /// </summary>
        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            string copyFrom = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(copyFrom) != null)
            {
                e.Effect = DragDropEffects.Copy;
                
            }
            else
            {
                e.Effect = DragDropEffects.None;

            }
        }

        /// <summary>
        /// Replaces the linked channels with the items selected in the channel dialog, looked up by
        /// their displayed text.
        /// </summary>
        private void btChannels_Click(object sender, EventArgs e)
        {
            selectChannelForm scf = new selectChannelForm();
            scf.regenerateList(linkedChannels);
            if (scf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                linkedChannels.Clear();
                for (int i = 0; i < scf.lv.SelectedItems.Count; i++)
                {
                    linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
                }
                refrControls();
                doPreviewWork();
            }
        }

        /// <summary>
        /// Single entry point for recomputing. If the worker is idle it starts. If busy, it
        /// requests cancellation and sets rerunBW, and bgw_RunWorkerCompleted then starts a fresh
        /// run. Captions are refreshed either way so the process button shows the new state.
        /// </summary>
        void runBW()
        { 
            if (!bgw.IsBusy)
            {
                bgw.RunWorkerAsync();
            }
            else
            {
                bgw.CancelAsync();
                rerunBW = true;
            }
            refrControls();
        }

        private void btProcess_Click(object sender, EventArgs e)
        {
            runBW();
        }

        /// <summary>
        /// Fetches the main view once, on first use.
        /// </summary>
        void setMV()
        {
            if (mv == null)
            {
                mv = mainView.returnMV();
            }
        }

        /// <summary>
        /// Pressing Enter in these boxes starts a recomputation.
        /// </summary>
        private void tbDelay_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode== Keys.Enter)
            {
                runBW();
            }
        }

        private void tbLeftOffset_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                runBW();
            }
        }

        /// <summary>
        /// Hit-testing for the graph. It clears the selection and repaints if the worker is busy,
        /// there are no pairs, or the pointer is in the left or right margin or above topBorder.
        /// Otherwise it selects the pair whose base-mark x is nearest the pointer, keeping the
        /// earlier pair on ties.
        /// </summary>
        private void pbx_MouseMove(object sender, MouseEventArgs e)
        {
            preSelectedPair = null;
            selectedPair = null;
            if (bgw.IsBusy || delaysList==null || delaysList.Count==0|| e.X < leftBorder || e.X > pbx.Width-rightBorder || e.Y < topBorder)
            {
                pbx.Refresh();
                return;
            }

            preSelectedPair = delaysList[0];
            float pixelsPerSample = (float)(pbx.Width - leftBorder - rightBorder) / (float)mv.gpList[0].dataCache[0].data.Count;
            foreach (delayListMember dlm in delaysList)
            {
                float pozBase = dlm.samplePosBase * pixelsPerSample + leftBorder;
                float currentDistance = preSelectedPair.samplePosBase * pixelsPerSample + leftBorder;
                if (Math.Abs(pozBase-e.X)<Math.Abs(currentDistance-e.X))
                {
                    preSelectedPair = dlm;
                }
            }
            
            if (preSelectedPair!=null)
            {
                pbx.Refresh();
            }
        }

        /// <summary>
        /// Scrolls the main view so the highlighted base mark lands in the middle of the current
        /// visible span. With leftI 1000, rightI 3000 and base at 5000: curWidth 2000, add = -5000
        /// + 1000 = -4000, passed with the unchanged xScale.
        /// </summary>
        private void pbx_MouseClick(object sender, MouseEventArgs e)
        {
            if (preSelectedPair!=null)
            {
                int curWidth = graphPanel.rightI - graphPanel.leftI;
                float add = -preSelectedPair.samplePosBase + curWidth / 2;
                mv.setView(add, mainView.xScale);
            }
        }

        /// <summary>
        /// Cancelling Validating keeps focus in the box until the left offset is strictly below the
        /// right one, and the box is tinted while the rule fails.
        /// </summary>
        private void nudLeftOffset_Validating(object sender, CancelEventArgs e)
        {
            if (!validateNuds())
            {
                e.Cancel = true;
                nudLeftOffset.BackColor = Color.LightCoral;
            }
            else
            {
                nudLeftOffset.BackColor = Color.White;
            }
        }

        /// <summary>
        /// True only when left offset &lt; right offset; equal values fail.
        /// </summary>
        public bool validateNuds()
        {
            return (nudLeftOffset.Value < nudRightOffset.Value);
        }

        private void nudRightOffset_Validating(object sender, CancelEventArgs e)
        {
            if (!validateNuds())
            {
                e.Cancel = true;
                nudLeftOffset.BackColor = Color.LightCoral;
            }
            else
            {
                nudLeftOffset.BackColor = Color.White;
            }
        }

        private void nudRightOffset_Validated(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Enter asks the spin box to validate, so the value typed in it goes through the same
        /// check.
        /// </summary>
        private void nudRightOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                nudRightOffset.Validate();
            }
        }

        private void nudLeftOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                nudLeftOffset.Validate();
            }
        }

        /// <summary>
        /// Each value change of either offset recomputes at once through runBW.
        /// </summary>
        private void nudLeftOffset_ValueChanged(object sender, EventArgs e)
        {
            runBW();
        }

        private void nudRightOffset_ValueChanged(object sender, EventArgs e)
        {
            runBW();
        }

        /// <summary>
        /// Appends tbAddition text to the info field of the base mark, the second mark or both (per
        /// the radio buttons), for every pair whose delay lies in [Range min, Range max] inclusive.
        /// With range 1 to 2, delays of 1.0 and 2.0 are included and 2.01 is not. The message
        /// reports the number of matching pairs, then the main view is rebuilt and redrawn.
        /// </summary>
        private void btModifyMarks_Click(object sender, EventArgs e)
        {
            float rMin = (float)nudRmin.Value;
            float rMax = (float)nudRmax.Value;
            int modded = 0;
            for (int i = 0; i < delaysList.Count; i++)
            {
                delayListMember dlm = delaysList[i];
                if (dlm.delaySecs >= rMin && dlm.delaySecs <= rMax)
                {
                    if (rbM1.Checked || rbM12.Checked) dlm.baseMark.info = dlm.baseMark.info + tbAddition.Text;
                    if (rbM2.Checked || rbM12.Checked) dlm.seccMark.info = dlm.seccMark.info + tbAddition.Text;
                    modded++;
                }
            }
            MessageBox.Show(modded.ToString() + " marks were modified");
            mv.rebuiltAndRedrawAll();
        }


        #region designer code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btChannels;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button btProcess;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Button btMarks;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btSeccMarks;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGrid;
        private System.Windows.Forms.DataGridView dgw;
        private System.Windows.Forms.TabPage tabGraph;
        private System.Windows.Forms.PictureBox pbx;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabStat;
        private System.Windows.Forms.TextBox tbStats;
        private System.Windows.Forms.ProgressBar pgb;
        private System.Windows.Forms.NumericUpDown nudRightOffset;
        private System.Windows.Forms.NumericUpDown nudLeftOffset;
        private System.Windows.Forms.GroupBox gpMADD;
        private System.Windows.Forms.TextBox tbAddition;
        private System.Windows.Forms.NumericUpDown nudRmax;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudRmin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btModifyMarks;
        private System.Windows.Forms.RadioButton rbM12;
        private System.Windows.Forms.RadioButton rbM2;
        private System.Windows.Forms.RadioButton rbM1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. The channel and process buttons are hidden, so
        /// runs start from the mark buttons and the offset boxes. The offsets default to 0.15 s
        /// (left) and 3 s (right), and all numeric boxes allow -10000 to 10000 with two decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.btChannels = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.nudRightOffset = new System.Windows.Forms.NumericUpDown();
            this.nudLeftOffset = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btSeccMarks = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btMarks = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.btProcess = new System.Windows.Forms.Button();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGraph = new System.Windows.Forms.TabPage();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.tabGrid = new System.Windows.Forms.TabPage();
            this.dgw = new System.Windows.Forms.DataGridView();
            this.tabStat = new System.Windows.Forms.TabPage();
            this.tbStats = new System.Windows.Forms.TextBox();
            this.gpMADD = new System.Windows.Forms.GroupBox();
            this.nudRmin = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudRmax = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.tbAddition = new System.Windows.Forms.TextBox();
            this.btModifyMarks = new System.Windows.Forms.Button();
            this.rbM1 = new System.Windows.Forms.RadioButton();
            this.rbM2 = new System.Windows.Forms.RadioButton();
            this.rbM12 = new System.Windows.Forms.RadioButton();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRightOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeftOffset)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.tabGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).BeginInit();
            this.tabStat.SuspendLayout();
            this.gpMADD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRmax)).BeginInit();
            this.SuspendLayout();
            // 
            // btChannels
            // 
            this.btChannels.AllowDrop = true;
            this.btChannels.Location = new System.Drawing.Point(1021, 10);
            this.btChannels.Name = "btChannels";
            this.btChannels.Size = new System.Drawing.Size(55, 35);
            this.btChannels.TabIndex = 15;
            this.btChannels.Text = "(Choose channel)";
            this.btChannels.UseVisualStyleBackColor = true;
            this.btChannels.Visible = false;
            this.btChannels.Click += new System.EventHandler(this.btChannels_Click);
            this.btChannels.DragDrop += new System.Windows.Forms.DragEventHandler(this.btChannels_DragDrop);
            this.btChannels.DragEnter += new System.Windows.Forms.DragEventHandler(this.btChannels_DragEnter);
            // 
            // topPanel
            // 
            this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topPanel.Controls.Add(this.gpMADD);
            this.topPanel.Controls.Add(this.nudRightOffset);
            this.topPanel.Controls.Add(this.nudLeftOffset);
            this.topPanel.Controls.Add(this.label4);
            this.topPanel.Controls.Add(this.label3);
            this.topPanel.Controls.Add(this.label2);
            this.topPanel.Controls.Add(this.btSeccMarks);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.btMarks);
            this.topPanel.Controls.Add(this.btChannels);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1084, 104);
            this.topPanel.TabIndex = 1;
            // 
            // nudRightOffset
            // 
            this.nudRightOffset.DecimalPlaces = 2;
            this.nudRightOffset.Location = new System.Drawing.Point(501, 71);
            this.nudRightOffset.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudRightOffset.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudRightOffset.Name = "nudRightOffset";
            this.nudRightOffset.Size = new System.Drawing.Size(90, 20);
            this.nudRightOffset.TabIndex = 24;
            this.nudRightOffset.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudRightOffset.ValueChanged += new System.EventHandler(this.nudRightOffset_ValueChanged);
            this.nudRightOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudRightOffset_KeyPress);
            this.nudRightOffset.Validating += new System.ComponentModel.CancelEventHandler(this.nudRightOffset_Validating);
            this.nudRightOffset.Validated += new System.EventHandler(this.nudRightOffset_Validated);
            // 
            // nudLeftOffset
            // 
            this.nudLeftOffset.DecimalPlaces = 2;
            this.nudLeftOffset.Location = new System.Drawing.Point(501, 29);
            this.nudLeftOffset.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudLeftOffset.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudLeftOffset.Name = "nudLeftOffset";
            this.nudLeftOffset.Size = new System.Drawing.Size(90, 20);
            this.nudLeftOffset.TabIndex = 23;
            this.nudLeftOffset.Value = new decimal(new int[] {
            15,
            0,
            0,
            131072});
            this.nudLeftOffset.ValueChanged += new System.EventHandler(this.nudLeftOffset_ValueChanged);
            this.nudLeftOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudLeftOffset_KeyPress);
            this.nudLeftOffset.Validating += new System.ComponentModel.CancelEventHandler(this.nudLeftOffset_Validating);
            this.nudLeftOffset.Validated += new System.EventHandler(this.nudRightOffset_Validated);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(500, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Left max. offset [s]";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(498, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Right max. offset [s]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(329, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Seccond mark in pair";
            // 
            // btSeccMarks
            // 
            this.btSeccMarks.Location = new System.Drawing.Point(267, 26);
            this.btSeccMarks.Name = "btSeccMarks";
            this.btSeccMarks.Size = new System.Drawing.Size(227, 54);
            this.btSeccMarks.TabIndex = 18;
            this.btSeccMarks.Text = "(Choose marks)";
            this.btSeccMarks.UseVisualStyleBackColor = true;
            this.btSeccMarks.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(89, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Base mark in pair";
            // 
            // btMarks
            // 
            this.btMarks.Location = new System.Drawing.Point(6, 26);
            this.btMarks.Name = "btMarks";
            this.btMarks.Size = new System.Drawing.Size(255, 54);
            this.btMarks.TabIndex = 16;
            this.btMarks.Text = "(Choose marks)";
            this.btMarks.UseVisualStyleBackColor = true;
            this.btMarks.Click += new System.EventHandler(this.btMarks_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomPanel.Controls.Add(this.pgb);
            this.bottomPanel.Controls.Add(this.btProcess);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 633);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(1084, 37);
            this.bottomPanel.TabIndex = 3;
            // 
            // pgb
            // 
            this.pgb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgb.Location = new System.Drawing.Point(143, 0);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(939, 35);
            this.pgb.TabIndex = 21;
            // 
            // btProcess
            // 
            this.btProcess.Dock = System.Windows.Forms.DockStyle.Left;
            this.btProcess.Location = new System.Drawing.Point(0, 0);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(143, 35);
            this.btProcess.TabIndex = 20;
            this.btProcess.Text = "Compute";
            this.btProcess.UseVisualStyleBackColor = true;
            this.btProcess.Visible = false;
            this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGraph);
            this.tabControl1.Controls.Add(this.tabGrid);
            this.tabControl1.Controls.Add(this.tabStat);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 104);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1084, 529);
            this.tabControl1.TabIndex = 4;
            // 
            // tabGraph
            // 
            this.tabGraph.Controls.Add(this.pbx);
            this.tabGraph.Location = new System.Drawing.Point(4, 22);
            this.tabGraph.Name = "tabGraph";
            this.tabGraph.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraph.Size = new System.Drawing.Size(1076, 503);
            this.tabGraph.TabIndex = 1;
            this.tabGraph.Text = "Graph";
            this.tabGraph.UseVisualStyleBackColor = true;
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(3, 3);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(1070, 497);
            this.pbx.TabIndex = 5;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseClick);
            this.pbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseMove);
            // 
            // tabGrid
            // 
            this.tabGrid.Controls.Add(this.dgw);
            this.tabGrid.Location = new System.Drawing.Point(4, 22);
            this.tabGrid.Name = "tabGrid";
            this.tabGrid.Padding = new System.Windows.Forms.Padding(3);
            this.tabGrid.Size = new System.Drawing.Size(1076, 503);
            this.tabGrid.TabIndex = 0;
            this.tabGrid.Text = "Table";
            this.tabGrid.UseVisualStyleBackColor = true;
            // 
            // dgw
            // 
            this.dgw.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgw.Location = new System.Drawing.Point(3, 3);
            this.dgw.Name = "dgw";
            this.dgw.Size = new System.Drawing.Size(1070, 497);
            this.dgw.TabIndex = 0;
            // 
            // tabStat
            // 
            this.tabStat.Controls.Add(this.tbStats);
            this.tabStat.Location = new System.Drawing.Point(4, 22);
            this.tabStat.Name = "tabStat";
            this.tabStat.Size = new System.Drawing.Size(1076, 503);
            this.tabStat.TabIndex = 2;
            this.tabStat.Text = "Statistics";
            this.tabStat.UseVisualStyleBackColor = true;
            // 
            // tbStats
            // 
            this.tbStats.BackColor = System.Drawing.Color.Gainsboro;
            this.tbStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbStats.Location = new System.Drawing.Point(0, 0);
            this.tbStats.Multiline = true;
            this.tbStats.Name = "tbStats";
            this.tbStats.Size = new System.Drawing.Size(1076, 503);
            this.tbStats.TabIndex = 0;
            // 
            // gpMADD
            // 
            this.gpMADD.Controls.Add(this.rbM12);
            this.gpMADD.Controls.Add(this.rbM2);
            this.gpMADD.Controls.Add(this.rbM1);
            this.gpMADD.Controls.Add(this.btModifyMarks);
            this.gpMADD.Controls.Add(this.tbAddition);
            this.gpMADD.Controls.Add(this.nudRmax);
            this.gpMADD.Controls.Add(this.label6);
            this.gpMADD.Controls.Add(this.nudRmin);
            this.gpMADD.Controls.Add(this.label5);
            this.gpMADD.Enabled = false;
            this.gpMADD.Location = new System.Drawing.Point(604, 2);
            this.gpMADD.Name = "gpMADD";
            this.gpMADD.Size = new System.Drawing.Size(386, 95);
            this.gpMADD.TabIndex = 25;
            this.gpMADD.TabStop = false;
            this.gpMADD.Text = "Modify marks in specific distance [s]";
            // 
            // nudRmin
            // 
            this.nudRmin.DecimalPlaces = 2;
            this.nudRmin.Location = new System.Drawing.Point(285, 15);
            this.nudRmin.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudRmin.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudRmin.Name = "nudRmin";
            this.nudRmin.Size = new System.Drawing.Size(90, 20);
            this.nudRmin.TabIndex = 25;
            this.nudRmin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(219, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Range min";
            // 
            // nudRmax
            // 
            this.nudRmax.DecimalPlaces = 2;
            this.nudRmax.Location = new System.Drawing.Point(285, 41);
            this.nudRmax.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudRmax.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudRmax.Name = "nudRmax";
            this.nudRmax.Size = new System.Drawing.Size(90, 20);
            this.nudRmax.TabIndex = 27;
            this.nudRmax.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(219, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "Range max";
            // 
            // tbAddition
            // 
            this.tbAddition.Location = new System.Drawing.Point(284, 66);
            this.tbAddition.Name = "tbAddition";
            this.tbAddition.Size = new System.Drawing.Size(91, 20);
            this.tbAddition.TabIndex = 28;
            this.tbAddition.Text = "_special";
            // 
            // btModifyMarks
            // 
            this.btModifyMarks.Location = new System.Drawing.Point(155, 64);
            this.btModifyMarks.Name = "btModifyMarks";
            this.btModifyMarks.Size = new System.Drawing.Size(122, 23);
            this.btModifyMarks.TabIndex = 29;
            this.btModifyMarks.Text = "Add this to info field:";
            this.btModifyMarks.UseVisualStyleBackColor = true;
            this.btModifyMarks.Click += new System.EventHandler(this.btModifyMarks_Click);
            // 
            // rbM1
            // 
            this.rbM1.AutoSize = true;
            this.rbM1.Checked = true;
            this.rbM1.Location = new System.Drawing.Point(7, 21);
            this.rbM1.Name = "rbM1";
            this.rbM1.Size = new System.Drawing.Size(98, 17);
            this.rbM1.TabIndex = 30;
            this.rbM1.TabStop = true;
            this.rbM1.Text = "modify 1st mark";
            this.rbM1.UseVisualStyleBackColor = true;
            // 
            // rbM2
            // 
            this.rbM2.AutoSize = true;
            this.rbM2.Location = new System.Drawing.Point(7, 43);
            this.rbM2.Name = "rbM2";
            this.rbM2.Size = new System.Drawing.Size(102, 17);
            this.rbM2.TabIndex = 31;
            this.rbM2.Text = "modify 2nd mark";
            this.rbM2.UseVisualStyleBackColor = true;
            // 
            // rbM12
            // 
            this.rbM12.AutoSize = true;
            this.rbM12.Location = new System.Drawing.Point(7, 66);
            this.rbM12.Name = "rbM12";
            this.rbM12.Size = new System.Drawing.Size(110, 17);
            this.rbM12.TabIndex = 32;
            this.rbM12.Text = "modify both marks";
            this.rbM12.UseVisualStyleBackColor = true;
            // 
            // SVP_TIMEDIFF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "SVP_TIMEDIFF";
            this.Size = new System.Drawing.Size(1084, 670);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRightOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeftOffset)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.tabGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).EndInit();
            this.tabStat.ResumeLayout(false);
            this.tabStat.PerformLayout();
            this.gpMADD.ResumeLayout(false);
            this.gpMADD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRmax)).EndInit();
            this.ResumeLayout(false);

        }

            #endregion
    }

   
}
