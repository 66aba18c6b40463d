/*
 * Computes summary statistics for linked signal channels, over all samples or only over chosen
 * marks, and shows them as a table, box plots and histograms. Each user action (choosing channels
 * by dialog or drag, choosing marks, toggling options, changing the bin count) updates fields and
 * calls doWork. doWork starts bgw so the work runs off the UI thread, and queues one repeat if a
 * run is already busy. bgw_DoWork fills results and histograms, and bgw_RunWorkerCompleted rebinds
 * the grid and repaints both picture boxes. mv, the main window, is set in the Load handler and is
 * needed for channel lookup and axis rounding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;

namespace plugins_package_special
{
    public partial class SVP_Statistics : UserControl
    {
        /// <summary>
        /// Named destination inside the help document that helpFile points to.
        /// </summary>
        public string helpNamedDest = "SignalPlant.indd:Basic statistics:319";
        public string helpFile = "SignalPlant.pdf";
        /// <summary>
        /// One statistics entry per channel, or per channel and mark when marks are kept separate.
        /// bgw_DoWork replaces the list on each run.
        /// </summary>
        private List<statistics> results = new List<statistics>();
        /// <summary>
        /// Main window, assigned in SVP_Statistics_Load; channel lookups and axis rounding go
        /// through it.
        /// </summary>
        private mainView mv;

        public SVP_Statistics()
        {
            this.InitializeComponent();
        }

        public string getDeveloperInfo()
        {
            return "Jan Example, Example Institute, 2014";
        }

        public string getDescription()
        {
            return "Provide basic statistics";
        }

        public string getCategory()
        {
            return "Statistics";
        }

        public string getName()
        {
            return "Basic Statistics";
        }

        /// <summary>
        /// Recomputes from the current choices when something outside the control has changed.
        /// </summary>
        public void doExternalRefresh()
        {
            this.refrControls();
            this.doWork();
        }

        /// <summary>
        /// Sets the button captions from the linked channels and marks. The mark button and combine
        /// box are enabled only while "Use marks" is on.
        /// </summary>
        private void refrControls()
        {
            this.button1.Text = "";
            if (linkedChannels.Count == 0)
            {
                this.button1.Text = "Drag a channel here or click";
            }
            if (linkedChannels.Count == 1)
            {
                this.button1.Text = "Channel : " + this.linkedChannels[0].channelName;
            }
            if (linkedChannels.Count > 1)
            {
                this.button1.Text = this.linkedChannels.Count.ToString() + " channels were chosen";
            }
            // The caption shows the mark count on one line and the filter text used to pick the
            // marks on the next.
            this.btMarks.Text = "Marks: " + this.sms.Count.ToString() + "\r\n" + currentFilter;
            this.btMarks.Enabled = this.rbMarks.Checked;
            this.chbComb.Enabled = this.rbMarks.Checked;
        }
        public int orderBy = 0;

        private List<graphPanel> linkedChannels = new List<graphPanel>();
        public string currentFilter = "";
        /// <summary>
        /// Starts as graphPanel.selectionAreas and is replaced by the marker dialog's result in
        /// button2_Click.
        /// </summary>
        private List<selectionMember> sms = graphPanel.selectionAreas;
        /// <summary>
        /// Set when a recompute is requested during a run; bgw_RunWorkerCompleted then starts
        /// exactly one more run.
        /// </summary>
        private bool workAgain = false;
        /// <summary>
        /// Coalesces requests: any number of calls during a run lead to a single follow-up run, not
        /// one per call.
        /// </summary>
        private void doWork()
        {
            this.UseWaitCursor = true;
            if (!this.bgw.IsBusy)
            {
                this.bgw.RunWorkerAsync();
            }
            else
            {
                this.workAgain = true; //the choice changed during the run: work again when it ends
            }
        }

        /// <summary>
        /// The dialog is preloaded with the current channels; OK replaces the whole list with the
        /// selected names.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            selectChannelForm scf = new selectChannelForm();
            scf.regenerateList(linkedChannels);
            bool pom = scf.ShowDialog() == DialogResult.OK;
            if (pom)
            {
                linkedChannels.Clear();
                for (int i = 0; i < scf.lv.SelectedItems.Count; i++)
                {
                    linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
                }

                this.refrControls();
                this.doWork();
                // Clearing the axis boxes makes pbx_Paint derive new limits and grid step for the
                // new channels.
                this.tbMin.Text = "";
                this.tbMax.Text = "";
                this.tbGridLarge.Text = "";
            }
        }

        /// <summary>
        /// Adds the dropped channel to the existing list; a channel already linked is added a
        /// second time.
        /// </summary>
        private void button1_DragDrop(object sender, DragEventArgs e)
        {
            string chName = e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString();
            try
            {                
                linkedChannels.Add(mv.getGPbyName(chName));
                this.refrControls();
                this.doWork();
            }
            catch (Exception err)
            {
                MessageBox.Show("Error:" + err.Message);
            }            
        }

        /// <summary>
        /// Accepts a drop only if it carries text that names an existing channel. Anything else
        /// shows the no-drop cursor.
        /// </summary>
        private void button1_DragEnter(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(System.Windows.Forms.DataFormats.Text);
            if (data == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            string chName = data.ToString();
            if (mv.getGPbyName(chName)!=null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Runs on the worker thread. For a channel count C and mark count M, results holds C
        /// entries for all data or combined marks, and C*M entries for separate marks.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            bool useAllData = this.useAllData, combineMarks = this.combineMarks; //the run keeps the options, marks and channels it started with
            List<selectionMember> sms = this.sms.ToList();
            List<graphPanel> linkedChannels = this.linkedChannels.ToList();
            this.results = new List<statistics>();

            object locker = new Object();

            int num = linkedChannels.Count;
            if ((!useAllData)&&(!combineMarks))
            {
                num = sms.Count * num;
            }

            // Pre-filling with nulls lets the parallel loop write by index instead of calling Add
            // from several threads.
            for (int i = 0; i < num; i++)
            {
                this.results.Add(null);
            } //create empty space

            // Channels are processed in parallel; each writes only its own result slots.
            Parallel.For(0, linkedChannels.Count, i =>
            {
                int fi = -1; //each channel's own bounds and label
                int li = -1;
                string minf = "None";
                graphPanel gp = linkedChannels[i];

                if (useAllData)
                {
                    statistics m1stat = new statistics(gp, gp.dataCache[gp.currentDataChace].data, 0, gp.dataCache[gp.currentDataChace].data.Count, minf);
                    lock (locker)
                    {
                        this.results[i] = m1stat;
                    }
                }
                // Joins the samples of every mark into one list. fi and li track the lowest left
                // and highest right index over all marks, e.g. marks 10..20 and 50..60 give 10 and
                // 60.
                if ((!useAllData) && (combineMarks))
                {
                    List<float> ldata = new List<float>();
                    foreach (selectionMember sme in sms)
                    {
                        if (fi == -1)
                        {
                            fi = sme.leftIndex;
                        }
                        if (sme.leftIndex < fi) { fi = sme.leftIndex; }
                        if (sme.rightIndex > li) { li = sme.rightIndex; }
                        // Marks are inclusive at both ends: leftIndex 10 and rightIndex 20 give 11
                        // samples.
                        int siz = sme.rightIndex - sme.leftIndex+1;
                        float[] tempData= new float[siz];
                        gp.dataCache[gp.currentDataChace].data.CopyTo(sme.leftIndex, tempData, 0, siz);
                        ldata.AddRange(tempData);
                    }

                    // Label is the mark's own info for one mark, "N marks" for several, and stays
                    // "None" when there are none.
                    if (sms.Count == 1)
                    {
                        minf = sms[0].info;
                    }
                    if (sms.Count > 1)
                    {
                        minf = sms.Count.ToString() + " marks";
                    }
                    statistics mstat = new statistics(gp, ldata, fi, li, minf);
                    mstat.channel = gp;
                    lock (locker)
                    {
                        this.results[i] = mstat;
                    }
                }
                // One result per mark. For 3 marks, channel 1 mark 0 lands at index 1*3+0 = 3, so
                // each channel's marks stay together in order.
                if ((!useAllData) && (!combineMarks))
                {
                    int k = 0;

                    foreach (selectionMember sme in sms)
                    {
                        List<float> ldata = new List<float>();
                        fi = sme.leftIndex;
                        li = sme.rightIndex;
                        int siz = sme.rightIndex - sme.leftIndex + 1;
                        float[] tempData = new float[siz];
                        gp.dataCache[gp.currentDataChace].data.CopyTo(sme.leftIndex, tempData, 0, siz);
                        ldata.AddRange(tempData);

                        minf = sme.info;

                        statistics mstat = new statistics(gp, ldata, fi, li, minf);

                        mstat.channel = gp;
                        lock (locker)
                        {
                            this.results[i * sms.Count + k] = mstat;
                        }
                        k++;
                    }
                }
            });

            // Builds one histogram per result in the same order, so histograms[h] belongs to
            // results[h] when painting.
            histograms = new List<float[]>();
            for (int i = 0; i < results.Count; i++)
            {
                statistics s = results[i];
                // Length of the sample span recorded in the statistics entry, used to copy that
                // span out of the channel's cache.
                int siz = s.dataEnd - s.dataStart;
                float[] tempData = new float[siz];

                // A result with no channel set falls back to the first linked channel so the copy
                // below has data to read.
                if (s.channel == null)
                {
                    s.channel = linkedChannels[0];
                }

                s.channel.dataCache[s.channel.currentDataChace].data.CopyTo(s.dataStart, tempData, 0, siz);
                // In combined mode the copied span runs from the first to the last mark, gaps
                // included. It is replaced by only the samples inside the marks, in mark order.
                if ((!useAllData) && (combineMarks)) tempData = sms.SelectMany(m => s.channel.dataCache[s.channel.currentDataChace].data.GetRange(m.leftIndex, m.rightIndex - m.leftIndex + 1)).ToArray(); //the samples inside the marks, as in the statistics
                histograms.Add(computeHistogram(tempData, histoNumBins,s));
            }
        }
        public int histoNumBins = 30;
        private List<float[]> histograms = new List<float[]>();
        /// <summary>
        /// Splits min..max of the statistics entry into numBins equal bins and counts samples per
        /// bin. Example: min 0, max 10, 5 bins give width 2, so 3 goes to bin 1. The value 10
        /// computes bin 5 and is clamped into bin 4. Values outside min..max are clamped to the
        /// first or last bin.
        /// </summary>
        public float[] computeHistogram(float[] data, int numBins,statistics stat)
        {
            float[] result = new float[numBins];

            float range = (stat.max-stat.min) / (float)numBins;
            // When all samples share one value the width is 0, so a single bin holding the sample
            // count is returned instead of numBins bins.
            if (range == 0)
            {
                result = new float[1];
                result[0] = (float)data.Length;
            }
            else
            {
                for (int i = 0; i < data.Length; i++)
                {
                    int binN = (int)((data[i] - stat.min) / range);
                    if (binN >= numBins) { binN = numBins - 1;}
                    if (binN<0) { binN=0;}
                    try
                    {
                        result[binN]++;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Binds the grid only when channels are linked, wrapping results in a BindingList as its
        /// data source.
        /// </summary>
        private void reBoundList()
        {
            if (linkedChannels.Count > 0)
            {
                BindingList<statistics> binding2 = new BindingList<statistics>(this.results);
                this.dgv.DataSource = binding2;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. The paint handlers skip drawing while busy,
        /// so the refreshes here show the new results.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.reBoundList();
            this.pbx.Refresh();
            this.pbh.Refresh();
            this.UseWaitCursor = false;
            if (this.workAgain)
            {
                this.workAgain = false;
                this.doWork();
            }
        }

        /// <summary>
        /// On OK, takes the chosen marks and filter. A non-empty choice switches to "Use marks".
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            selectMarkersForm smf = new selectMarkersForm();            
            smf.setFilter(currentFilter);
            bool pom = smf.ShowDialog() == DialogResult.OK;
            if (pom)
            {
                sms = smf.result;
                currentFilter = smf.filter;
                if (sms.Count > 0)
                {
                    // Checking the radio button can raise rbMarks_CheckedChanged, which starts a
                    // run. The doWork call below then queues one repeat through workAgain if that
                    // run is still busy.
                    rbMarks.Checked = true;
                }
                useAllData = rbAll.Checked;
                this.refrControls();
                this.doWork();
            }
        }

        public bool useAllData = true;
        public bool combineMarks = true;
        /// <summary>
        /// Fires for both radio buttons' switch, since checking one unchecks the other.
        /// </summary>
        private void rbMarks_CheckedChanged(object sender, EventArgs e)
        {
            useAllData = !rbMarks.Checked;
            this.refrControls();
            this.doWork();
        }

        private void chbComb_CheckedChanged(object sender, EventArgs e)
        {
            combineMarks = chbComb.Checked;
            refrControls();
            this.doWork();
        }

        private void dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.orderBy = e.ColumnIndex;
            this.reBoundList();
        }

        /// <summary>
        /// Maps a data value to a pixel row, with y growing downward. Example: axisMin 0, yscale
        /// 0.25 units per pixel, bottom at 450: value 50 maps to 450 - 200 = 250.
        /// </summary>
        private float getYpx(float realVal, float yscale, float yAxisMin, float yAxisBottomPX)
        {
            return yAxisBottomPX - ((realVal - yAxisMin) / yscale);
        }
        /// <summary>
        /// Draws one box plot per result, left to right, after an axis column. Values are read from
        /// results, so painting is skipped while the worker is rebuilding that list.
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            if (this.bgw.IsBusy)
            {
                return;
            }
            if ((this.results == null) || (this.results.Count == 0))
            {
                e.Graphics.DrawString("None to draw", SystemFonts.DefaultFont, Brushes.Black, (float)(this.pbx.Width / 2), (float)(this.pbx.Height / 2));
            }
            else
            {
                try
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // Data range over all results; it is only used when the min or max box holds
                    // no number.
                    float dataMin = this.results[0].min;
                    float dataMax = this.results[0].max;
                    foreach (statistics s in this.results)
                    {
                        if (s.min < dataMin)
                        {
                            dataMin = s.min;
                        }
                        if (s.max > dataMax)
                        {
                            dataMax = s.max;
                        }
                    }
                    float axisMin = dataMin;
                    float axisMax = dataMax;

                    // An empty or unparsable box is filled with a rounded value. Later paints keep
                    // that value until the box is cleared again.
                    if (!float.TryParse(this.tbMin.Text, out axisMin))
                    {
                        axisMin = mv.makeNiceNumber(dataMin, false);
                        this.tbMin.Text = axisMin.ToString();
                    }
                    if (!float.TryParse(this.tbMax.Text, out axisMax))
                    {
                        axisMax = mv.makeNiceNumber(dataMax, true);
                        this.tbMax.Text = axisMax.ToString();
                    }
                    Font plotFont = this.fd.Font;
                    float ys = axisMax - axisMin;
                    // Column 0 holds the axis and column j+1 holds result j. Width and height are
                    // ints here, so the divisions truncate. Example: width 900 with 2 results
                    // gives 3 columns of 300 px, and height 500 gives a 50 px margin at top and
                    // bottom.
                    int num = results.Count+1;
                    float columnWidth = this.pbx.Width / num;
                    float yPxTop = this.pbx.Height / 10;
                    float yPxBottom = ((float)this.pbx.Height) - yPxTop;
                    float availableYPx = yPxBottom - yPxTop;
                    // Data units per pixel. Example: axis 0..100 over 400 px gives 0.25.
                    float yscale = ys / availableYPx;
                    float markerWidth = columnWidth / 15;
                    float rectangleWidth = columnWidth / 5f;
                    float medianWidth = rectangleWidth * 1f;
                    float medianDotSize = markerWidth / 2f;
                    if (medianDotSize < 2f)
                    {
                        medianDotSize = 2f;
                    }
                    float gridLarge = 5f;
                    if (!float.TryParse(this.tbGridLarge.Text, out gridLarge) || gridLarge <= 0) //a step of 0 would never reach the top of the axis
                    {   
                        gridLarge = mv.makeNice125(ys/10);
                        this.tbGridLarge.Text = gridLarge.ToString();
                    }
                    int wdLen = 5;
                    float gridMinStart = columnWidth / 10f;
                    float lastColumn = num * columnWidth - gridMinStart;
                    for (int i = 0; i < num; i++)
                    {
                        float offSet = (i * columnWidth) + (columnWidth / 2f);
                        if (i == 0)
                        {
                            e.Graphics.DrawLine(new Pen(Color.Black, 2f), offSet, yPxTop, offSet, yPxBottom);
                            // First grid value at or above axisMin. Example: axisMin 3, step 2:
                            // truncation gives 2, and since 3 is not a multiple the step is added,
                            // giving 4.
                            float gridStart = (float)((int)(axisMin / gridLarge));
                            gridStart *= gridLarge;
                            if (axisMin % gridLarge != 0f)
                            {
                                gridStart += gridLarge;
                            }
                            Pen gridP = Pens.Black;
                            e.Graphics.DrawLine(gridP, offSet - wdLen, yPxBottom, lastColumn, yPxBottom);
                            // axisMin is labelled separately only when no grid tick falls on it;
                            // otherwise the tick loop already labels it.
                            if (axisMin % gridLarge != 0f)
                            {
                                e.Graphics.DrawString(axisMin.ToString(), plotFont, Brushes.Black, (offSet - (wdLen * 2)), yPxBottom, mainView.sfr);
                            }
                            e.Graphics.DrawLine(gridP, offSet - wdLen, yPxTop, lastColumn, yPxTop);
                            e.Graphics.DrawLine(gridP, lastColumn, yPxTop, lastColumn, yPxBottom);
                            e.Graphics.DrawString(axisMax.ToString(), plotFont, Brushes.Black, (offSet - (wdLen * 2)), yPxTop, mainView.sfrc);
                            // The unit text comes from the first result's channel only.
                            string unit = results[0].channel.unit;
                            e.Graphics.DrawString(unit, plotFont, Brushes.Black, offSet - (wdLen * 2), yPxTop-plotFont.Size*2.5f, mainView.sfr);
                            //plot units
                            for (float val = gridStart; val <= axisMax; val += gridLarge)
                            {
                                float yCoords = getYpx(val, yscale, axisMin, yPxBottom);
                                e.Graphics.DrawLine(gridP, offSet - wdLen, yCoords, offSet + wdLen, yCoords);
                                string str = val.ToString("G3");
                                e.Graphics.DrawString(str, plotFont, Brushes.Black, offSet - (wdLen * 2), yCoords, mainView.sfrc);
                            }
                        }
                        if (i > 0)
                        {
                            int j = i - 1;
                            float minY = getYpx(results[j].min, yscale, axisMin, yPxBottom);
                            float maxY = getYpx(results[j].max, yscale, axisMin, yPxBottom);
                            string lb = "";
                            // The channel name is shown only when several channels are linked. The
                            // mark info is shown only when marks are kept separate.
                            if (this.linkedChannels.Count > 1)
                            {
                                lb = this.results[j].channelName + "\r\n";
                            }
                            if (!combineMarks)
                            {
                                lb += results[j].markerInfo;
                            }
                            if (chbSD.Checked)
                            {
                                lb += "\r\nSD " + results[j].dev.ToString("G4") + "\r\n K " + results[j].kurtosis.ToString("G4");
                            }
                            

                            // Drops the "None" label that all-data results carry.
                            lb = lb.Replace("None","");

                            e.Graphics.DrawString(lb, plotFont, Brushes.Black, offSet, yPxBottom + 5f, mainView.sfc);
                            Pen p = new Pen(Color.Black, 2f);
                            // The whisker runs from min to max with short caps at both ends.
                            e.Graphics.DrawLine(p, offSet, minY, offSet, maxY);
                            e.Graphics.DrawLine(p, offSet - (markerWidth / 2f), minY, offSet + (markerWidth / 2f), minY);
                            e.Graphics.DrawLine(p, offSet - (markerWidth / 2f), maxY, offSet + (markerWidth / 2f), maxY);
                            // The box spans perc25 to perc75. The ptil10 and ptil90 variables hold
                            // those two values.
                            float ptil10 = getYpx(results[j].perc25, yscale, axisMin, yPxBottom);
                            float ptil90 = getYpx(results[j].perc75, yscale, axisMin, yPxBottom);
                            float ptil99 = getYpx(results[j].perc99, yscale, axisMin, yPxBottom);
                            float ptil99_9 = getYpx(results[j].perc99_9, yscale, axisMin, yPxBottom);
                            float ptil99_99 = getYpx(results[j].perc99_99, yscale, axisMin, yPxBottom);
                            float ptil99_999 = getYpx(results[j].perc99_999, yscale, axisMin, yPxBottom);
                            float rectangleHeight = ptil10 - ptil90;
                            Rectangle rect = new Rectangle((int)(offSet - (rectangleWidth / 2f)), (int)ptil90, (int)rectangleWidth, (int)rectangleHeight);
                            // The box is painted white first, then in the channel colour at alpha
                            // 128, so the half-transparent colour does not show grid or background
                            // through it.
                            Brush bc = new SolidBrush(Color.FromArgb(128, this.results[j].channel.linePen.Color));
                            e.Graphics.FillRectangle(Brushes.White, rect);
                            e.Graphics.FillRectangle(bc, rect);
                            e.Graphics.DrawRectangle(p, rect);
                            if (chbAvg.Checked)
                            {
                          
                                float avgy = this.getYpx(results[j].avg, yscale, axisMin, yPxBottom);
                                e.Graphics.DrawLine(p, offSet - (medianWidth / 2f), avgy, offSet + (medianWidth / 2f), avgy);
                            }
                            if (chbMed.Checked)
                            {
                                float medy = this.getYpx(results[j].med, yscale, axisMin, yPxBottom);
                                e.Graphics.FillRectangle(Brushes.Black, offSet - (medianDotSize / 2f), medy-(medianDotSize/2), medianDotSize, medianDotSize);
                            }
                            // The four percentile boxes draw the 99th, 99.9th, 99.99th and
                            // 99.999th percentile as markers: faces for the first two and
                            // asterisks for the last two, each hollow or filled.
                            if (chbP90.Checked)
                            {
                                mainView.drawPointToGraphics(e.Graphics, mainView.pointType.ptFaces, offSet, ptil99, 10f, Pens.Black, Brushes.White);
                            }
                            if (chb95ptil.Checked)
                            {
                                mainView.drawPointToGraphics(e.Graphics, mainView.pointType.ptFaces, offSet, ptil99_9, 10f, Pens.Black, Brushes.Black);
                            }
                            if (chb98ptil.Checked)
                            {
                                mainView.drawPointToGraphics(e.Graphics, mainView.pointType.ptAster, offSet, ptil99_99, 10f, Pens.Black, Brushes.White);
                            }
                            if (chb99ptil.Checked)
                            {
                                mainView.drawPointToGraphics(e.Graphics, mainView.pointType.ptAster, offSet, ptil99_999, 10f, Pens.Black, Brushes.Black);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void presetBeforeLoaded()
        {
        }

        /// <summary>
        /// Refreshes captions and the box plot after stored settings have been applied to the
        /// controls.
        /// </summary>
        public void presetLoaded()
        {
            this.refrControls();
            this.pbx.Refresh();
        }

        /// <summary>
        /// Shared by the min, max and grid boxes: Enter repaints the plot with the typed values.
        /// </summary>
        private void tbMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.pbx.Refresh();
            }
        }

        /// <summary>
        /// Clearing the three boxes makes the next paint derive min, max and grid step from the
        /// data again.
        /// </summary>
        private void butAuto_Click(object sender, EventArgs e)
        {
            this.tbMin.Text = "";
            this.tbMax.Text = "";
            this.tbGridLarge.Text = "";
            this.pbx.Refresh();
        }

        /// <summary>
        /// Renders the box plot control into a bitmap of its size and puts it on the clipboard.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Bitmap image = new Bitmap(this.pbx.Width, this.pbx.Height);
            this.pbx.DrawToBitmap(image, this.pbx.DisplayRectangle);
            Clipboard.SetImage(image);
        }

        /// <summary>
        /// pbx_Paint reads fd.Font on every paint, so the plot picks up whatever font the dialog
        /// holds afterwards.
        /// </summary>
        private void btSetFont_Click(object sender, EventArgs e)
        {
            this.fd.ShowDialog();
            this.pbx.Refresh();
        }

        private void tbMin_TextChanged(object sender, EventArgs e)
        {
        }

        private void SVP_Statistics_Load(object sender, EventArgs e)
        {
            // Takes the first open form as the main window. Handlers that use mv depend on Load
            // having run.
            mv = (mainView)Application.OpenForms[0];
        }

        /// <summary>
        /// Lays out one histogram block per result, row by row. The tallest bin is scaled to the
        /// block height and min and max are printed under the block's corners.
        /// </summary>
        private void pbh_Paint(object sender, PaintEventArgs e)
        {
            int blockW = ((int)this.nudW.Value);
            int blockH= ((int)this.nudH.Value);
            int x=0;
            int offsetLeft=30;
            int offsetRight=30;
            int y=blockH+offsetLeft;
            int colNum = 0;
            int rowNum = 0;
            string tLabel = "G4";
            if (this.bgw.IsBusy) { return; }
            if (histograms == null) { return; }
            if (histograms.Count == 0) { return; }
            for (int h = 0; h < this.histograms.Count; h++)
            {
                // Wraps to a new row when the next block would pass the right edge. Example: width
                // 1000, block 300 plus 30 spacing: blocks at columns 0 to 2 fit (3*330 = 990), and
                // the fourth wraps.
                if((colNum+1)*(blockW+offsetRight)>this.pbh.Width)
                {
                    colNum = 0;
                    rowNum++;
                } 
                x = colNum * (blockW + offsetRight);
                y = (rowNum + 1) * (blockH + offsetLeft);
                // Bar width comes from the configured bin count. Example: a 300 px block with 30
                // bins gives 10 px bars.
                float binWidth = ((float)blockW / (float)this.histoNumBins);
                float maxH = histograms[h].Max();
                // Pixels per count, so the largest bin fills the block height.
                float yReal = (float)blockH / maxH;
                Rectangle border = new Rectangle(x + offsetRight, y - blockH, blockW, blockH);
                e.Graphics.DrawRectangle(Pens.Gray, border);
                Brush br = new SolidBrush(this.results[h].channel.fillPen.Color);
                float lastBlockX = 0;
                float lastBlockY = 0;
                for (int i=0;i<histograms[h].Length;i++)
                {
                    float xBlock = x + (i * binWidth) + offsetLeft;
                    float yBlock = (float)y - (this.histograms[h][i] * yReal);
                    yBlock = (float)(y - (histograms[h][i] * yReal));
                    float wdx = binWidth;
                    if (wdx < 1) { wdx = 1; }
                    Rectangle rect = new Rectangle((int)xBlock, (int)Math.Round(yBlock), (int)wdx, (int)Math.Round((float)y - yBlock));
                    e.Graphics.FillRectangle(br, rect);
                    // Bars wider than 2 px get outlines. Narrower bars instead get a line joining
                    // the tops of neighbouring bars.
                    if (binWidth>2)
                    {
                        e.Graphics.DrawRectangle(Pens.Black, rect);
                    }
                    else if (i > 0)
                    {
                        e.Graphics.DrawLine(Pens.Black, lastBlockX, lastBlockY, xBlock, yBlock);
                    }
                    lastBlockX = xBlock;
                    lastBlockY = yBlock;

                }
                string chname = results[h].channel.channelName;
                // The mark label is appended unless it is the "None" used for all data.
                if(!results[h].markerInfo.Equals("None")) chname+="-"+results[h].markerInfo;
                e.Graphics.DrawString(chname, SystemFonts.DefaultFont, Brushes.Black, x+(blockW/2)+offsetRight, y-blockH, mainView.sfcd);
                e.Graphics.DrawString(results[h].min.ToString(tLabel), SystemFonts.DefaultFont, Brushes.Black, x + offsetRight, y + 2);
                e.Graphics.DrawString(results[h].max.ToString(tLabel), SystemFonts.DefaultFont, Brushes.Black, x+offsetRight+blockW, y + 2, mainView.sfr);
                colNum++;
            }
        }

        private void tbGridSmall_TextChanged(object sender, EventArgs e)
        {
        }

        private void label3_Click(object sender, EventArgs e)
        {
        }

        private void tbMin_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// On Enter, a positive bin count is stored and triggers a recompute, because histograms
        /// are built by the worker. A failed parse yields 0, so the box turns coral and the old
        /// count stays.
        /// </summary>
        private void tbbins_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar=='\r')
            {
                int val = this.histoNumBins;
                int.TryParse(tbbins.Text, out val);
                if (val>0)
                {
                    tbbins.BackColor = Color.White;
                    this.histoNumBins = val;
                    this.doWork();
                }
                else
                {
                    tbbins.BackColor = Color.Coral;
                }
            }
        }

        /// <summary>
        /// Block size only affects layout, so a repaint is enough without recomputing.
        /// </summary>
        private void nudW_ValueChanged(object sender, EventArgs e)
        {
            pbh.Refresh();
        }

        private void nudH_ValueChanged(object sender, EventArgs e)
        {
            pbh.Refresh();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            Bitmap image = new Bitmap(this.pbh.Width, this.pbh.Height);
            this.pbh.DrawToBitmap(image, this.pbh.DisplayRectangle);
            Clipboard.SetImage(image);
        }

        /// <summary>
        /// Shared by all display check boxes; they only change what pbx_Paint draws.
        /// </summary>
        private void chbMed_CheckedChanged(object sender, EventArgs e)
        {
            pbx.Refresh();
        }
    }
}
