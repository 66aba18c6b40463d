/*
 * Averages a signal around markers and writes that average back around other markers, as a plugin
 * control with a live preview and a batch command. Parameters come either from the numeric
 * controls through doPreview or from a parsed ACCUMULATE command; both turn the left and right
 * borders from seconds into sample offsets fromI and toI and then start bgw. Its DoWork fills
 * globalResults with one result array per linked channel, in linkedChannels order. Interactive
 * runs end in RunWorkerCompleted, which repaints pbx, while a batch call blocks on COMRE until
 * DoWork signals it. button3_Click or the batch command then pushes each result array as a new
 * current data cache level of its channel and asks the main view to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace plugins_package_1
{
    public partial class SVP_accumulate : UserControl
    {
        float yOffsetGen = 0;
        float yScaleGen = 1;
        float addX;
        float addY;

        //params
        int fromI = -100;
        /// <summary>
        /// Sample offsets relative to each mark's leftIndex; the processed window runs from fromI
        /// up to but not including toI.
        /// </summary>
        int toI = 100;
        bool transparency = true;
        public bool useAllMarks = true;
        public Bitmap resBMP = new Bitmap(10,10);
        /// <summary>
        /// Number of neighbouring source marks taken on each side in the sliding mode (useAllMarks
        /// false), so every average spans 2*avgRad+1 marks.
        /// </summary>
        int avgRad = 10;
        //to be called via reflection from main thread
        public string helpNamedDest = "SignalPlant.indd:Accumulate:300";
        //to be looked for within plugin dir
        public string helpFile = "SignalPlant.pdf";
        //communication
        List<graphPanel> linkedChannels = new List<graphPanel>();
        string currentFilter = "";
        string currentTargetFilter = "";
        /// <summary>
        /// Source and target marks both start as the same list object, so until a dialog or a
        /// SOURCE/TARGET parameter replaces one, the targets are the sources.
        /// </summary>
        List<selectionMember> sms = graphPanel.selectionAreas;
        List<selectionMember> sts = graphPanel.selectionAreas;
        public string err = "";
        /// <summary>
        /// One array per entry of linkedChannels, same order; button3_Click and the batch command
        /// index it by channel position.
        /// </summary>
        List<float[]> globalResults = new List<float[]>();
        /// <summary>
        /// Set at the end of every DoWork path so that COMMAND_ACCUMULATE, which waits on it, is
        /// released.
        /// </summary>
        ManualResetEvent COMRE = new ManualResetEvent(false);

        //dev info
        public string getDeveloperInfo()
        {
            return "Example Developer, Example Lab, 2013";
        }

        public string getCategory()
        {
            return "Filters";
        }

        public string getDescription()
        {
            return "Accumulate signal around markers";
        }

        public string getName()
        {
            return "Accumulate";
        }

        public SVP_accumulate()
        {
            InitializeComponent();
            refrControls();
        }

        //calls refresh on main picture viewer
        //no operations can take place here, senseless operations may cause appliction deadlock!
        //just refresh panel :)
        public void doExternalRefresh()
        {
            pbx.Refresh();
        }

        //being called right after preset load via refresh
        public void presetLoaded()
        {
            doPreview();
        }

        ///-------------- batches api ------------------------
        ///----------------------------------------------------
        ///----------------------------------------------------
        ///----------------------------------------------------
        ///----------------------------------------------------

        //command description
        public static string CMDDESCRIPTION_ACCUMULATE()
        {
            return "Accumulates morphology. Use : ACCUMULATE CHANNEL(V1;V2;V3) SOURCE(#Group=1) TARGET(#Group=1) REGION(-0.2;0.2)";
        }

        //command ACCUMULATE
        //---->from Batches
        public string COMMAND_ACCUMULATE(string parameters)
        {
            try
            {
                // The batch path can run without Load having fired, so the main view is looked up
                // here as well.
                mv = (mainView)(Application.OpenForms[0]);
                String[] pms = parameters.Split(' ');
                if (pms.Length < 2) throw new Exception("Include some parameters");
                globalVariables.setVar("@acumErr", 0);

                // Starts at 1 because the first space-separated token is the command word itself.
                for (int i = 1; i < pms.Length; i++)
                {
                    String pr = pms[i];                    
                    //channels
                    if (pr.Substring(0, 8).Equals("CHANNEL("))
                    {
                        // Strips "CHANNEL(" and the closing ")", e.g. "CHANNEL(V1;V2)" gives
                        // "V1;V2"; a channel already linked is not added twice.
                        String chs = pr.Substring(8, pr.Length - 9);
                        for (int j = 0; j < mv.gpList.Count; j++)
                            if (mainView.respectsFilter(mv.gpList[j].channelName, chs) 
                                && linkedChannels.IndexOf(mv.gpList[j])==-1) linkedChannels.Add(mv.gpList[j]);                        
                    }
                    //source marks
                    if (pr.Length > 7 && pr.Substring(0, 7).Equals("SOURCE("))
                    {
                        //modifies nasty control content to selection filter format and sets it
                        currentFilter = mainView.insideAbbrevs(pr);
                        //this peace of code is cloned from -> selectMarksForm_Load
                        selectMarkersForm e = new selectMarkersForm();
                        // The form is never shown; setting the filter fills its result list, which
                        // is read directly.
                        e.setFilter(currentFilter);
                        sms = e.result;
                        // An empty mark set only records the error in @acumErr; parsing and the
                        // run continue.
                        if (e.result.Count == 0) globalVariables.setVar("@acumErr", "No Marks");
                    }
                    //target marks
                    if (pr.Length > 7 && pr.Substring(0, 7).Equals("TARGET("))
                    {
                        //modifies nasty control content to selection filter format and sets it
                        currentTargetFilter = mainView.insideAbbrevs(pr);
                        //this peace of code is cloned from -> selectMarksForm_Load
                        selectMarkersForm e = new selectMarkersForm();
                        e.setFilter(currentTargetFilter);
                        sts = e.result;
                        if (e.result.Count == 0) globalVariables.setVar("@acumErr", "No Marks");
                    }
                    //left and right borders [sec]
                    if (pr.Substring(0, 7).Equals("REGION("))
                    {
                        String[] bnds = pr.Substring(7, pr.Length - 8).Split(';');
                        if (bnds.Length != 2) throw new Exception("Bad number of PARAMS parameters. Must be exactly 2.");
                        // Seconds times sample frequency, truncated toward zero: "-0.2" at 500 Hz
                        // gives -100. The '.' is swapped for mainView.wdp so Convert.ToSingle
                        // parses it with that separator.
                        fromI = (int)((Convert.ToSingle(bnds[0].Replace('.', mainView.wdp))) * mainView.sampleFrequency);
                        toI = (int)((Convert.ToSingle(bnds[1].Replace('.', mainView.wdp))) * mainView.sampleFrequency);
                    }
                }

                if (linkedChannels.Count == 0) throw new Exception("Need some channels...");

                //copypaste
                batchRunning = true;
                // Batch runs always use the all-marks mode, whatever the checkbox says.
                this.useAllMarks = true;
                // Reset must come before RunWorkerAsync, otherwise a signal left from an earlier
                // run would let WaitOne return before this run's results exist.
                COMRE.Reset();
                bgw.RunWorkerAsync();
                COMRE.WaitOne();

                String command = "ACCUM avgRad=" + avgRad;
                // The cache level label names the mode: the mark filter with its count in
                // all-marks mode, the radius otherwise.
                if (this.useAllMarks) command = "ACCUM marks:" + currentFilter + " (" + sms.Count + ")";
                for (int i = 0; i < linkedChannels.Count; i++)
                {
                    // Each channel gets its own result as a new cache level, which is then made
                    // current so the redraw shows it.
                    dataCacheLevel DCL = new dataCacheLevel(command,globalResults[i].ToList());
                    linkedChannels[i].dataCache.Add(DCL);
                    linkedChannels[i].currentDataChace = linkedChannels[i].dataCache.Count - 1;
                }
                mv.rebuiltAndRedrawAll();

            }
            catch (Exception c)
            {
                // Any parsing or processing exception becomes the returned text instead of
                // propagating to the batch runner.
                return " Error:" + c.Message;
            }
            return "Completed Succesfully";
        }

        //channel dragged over the button
        private void panel1_DragEnter(object sender, DragEventArgs e)
        {
            // Only text naming an existing channel is accepted as a drop.
            object dragged = e.Data.GetData(DataFormats.Text);
            if (dragged != null && mv.getGPbyName(dragged.ToString()) != null)
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        //channel dropped on the button
        private void panel1_DragDrop(object sender, DragEventArgs e)
        {
            string channelName = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                // No duplicate check here, so dropping the same channel twice links it twice and
                // it is processed twice.
                linkedChannels.Add(mv.getGPbyName(channelName));
                refrControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //idea drag&drop
        public void refrControls()
        {
            // A newly constructed control has no parent form yet, so the constructor's call
            // returns here; Load calls it again once the control is placed.
            if (this.ParentForm == null) return;

            btChooseC.Text = "";
            if (linkedChannels.Count == 0) btChooseC.Text = "Drag a channel here or click";
            if (linkedChannels.Count == 1) btChooseC.Text = "Channel : "+linkedChannels[0].channelName;
            if (linkedChannels.Count > 1) btChooseC.Text = linkedChannels.Count + " channels";

            btSourceM.Text = "Marks: " + sms.Count + "\r\n" + currentFilter;
            btTargetM.Text = "Marks: " + sts.Count + "\r\n" + currentTargetFilter;
            // Process needs an idle worker, at least one channel and at least one source mark; the
            // last also keeps the all-marks average from dividing by zero.
            if (bgw.IsBusy || linkedChannels.Count == 0 || sms.Count == 0)
                button3.Enabled = false; else button3.Enabled = true;
            // The radius only matters in the sliding mode, so it is editable only when "use all
            // marks" is off.
            nudRad.Enabled = !chbAllMArks.Checked;
            lbRad.Enabled = nudRad.Enabled;
            if(nudRad.Enabled) nudRad.BackColor = Color.White; else nudRad.BackColor = Color.LightGray;
            // Every control refresh also starts a new preview computation.
            doPreview();
        }

        
       
        //select channel by form
        private void button1_Click(object sender, EventArgs e)
        {
            selectChannelForm sc = new selectChannelForm();
            sc.regenerateList(linkedChannels);
            if (sc.ShowDialog() == DialogResult.OK)
            {
                // The previous selection is replaced, not extended.
                linkedChannels.Clear();
                for (int i = 0; i < sc.lv.SelectedItems.Count; i++) linkedChannels.Add(mv.getGPbyName(sc.lv.SelectedItems[i].Text));
                refrControls();
            }
        }

        //select marks
        private void button2_Click(object sender, EventArgs e)
        {
            selectMarkersForm sf = new selectMarkersForm();
            sf.setFilter(this.currentFilter);
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed dialog replaces the source marks and filter text.
                sms = sf.result;
                currentFilter = sf.filter;
                refrControls();
            }
        }

        //getting mark : fromI and toI were already set
        //accumulate all channels
        private void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Both early exits signal COMRE so a waiting batch call is not blocked, and they leave
            // globalResults from the previous run untouched.
            if (err.Length != 0)
            {
                COMRE.Set();
                return;
            }
                
            iter++;
            if (toI - fromI <= 0)
            {
                COMRE.Set();
                return;
            }

            // Total progress units: one per source mark per channel.
            float work = linkedChannels.Count * sms.Count;
            float doneWork = 0;

            globalResults.Clear();
            for (int g = 0; g < linkedChannels.Count; g++)
            {
                graphPanel gp = linkedChannels[g];
                List<float> results = new List<float>();
                // Results start as a copy of the channel's current data, so samples outside every
                // target window keep their original values.
                results.AddRange(gp.dataCache[gp.currentDataChace].data);

                if (!useAllMarks)
                {
                        // Marks closer than avgRad to either end of the list have no full
                        // neighbourhood and are skipped; with 30 marks and avgRad 10, only s =
                        // 10..19 are processed.
                        for (int s = avgRad; s < sms.Count - avgRad; s++ )
                        {
                            selectionMember sm = sms[s];

                            Parallel.For(fromI, toI, (i) =>
                            {
                                /// accumulation around one source mark
                                float sAvg = 0;
                                // For offset i, sums the samples at the same offset from marks
                                // s-avgRad..s+avgRad; with avgRad 2 that is five marks, divided by
                                // 5 below. Samples outside the data add nothing but still count in
                                // the divisor.
                                for (int j = -avgRad; j <= avgRad; j++)
                                {
                                    int vInd = s + j;
                                    int index = sms[vInd].leftIndex + i;
                                    if (index >= 0 && index < gp.dataCache[gp.currentDataChace].data.Count)
                                        sAvg += gp.dataCache[gp.currentDataChace].data[index];
                                }

                                //divide
                                sAvg /= (avgRad * 2 + 1);

                                /// accumulate result
                                int targetIndex = sm.leftIndex + i;
                                // The average replaces the sample at the same offset from the
                                // centre mark; where windows of neighbouring marks overlap,
                                // whichever write happens last remains.
                                if (targetIndex >= 0 && targetIndex < results.Count)
                                {
                                    results[targetIndex] = sAvg;
                                }
                            });
                                // Progress is reported once per processed mark, after all offsets
                                // of that mark are done.
                                doneWork++;
                                float prc = doneWork / work * 100;
                                bgw.ReportProgress((int)prc);

                        }    

                }
                else
                {
                    // All-marks mode: for each offset i, the average over every source mark of the
                    // sample at leftIndex+i. With source marks at 1000 and 2000 and i = -100, that
                    // is (data[900] + data[1900]) / 2.
                    for (int i = fromI; i < toI; i++)
                    {
                        float sAvg = 0;
                        for (int j = 0; j < sms.Count; j++)
                        {
                            int index = sms[j].leftIndex + i;
                            if (index >= 0 && index < gp.dataCache[gp.currentDataChace].data.Count)
                                sAvg += gp.dataCache[gp.currentDataChace].data[index];
                        }

                        //divide
                        sAvg /= sms.Count;

                        // The same average is written at offset i from every target mark; if
                        // target windows overlap, the later mark in sts wins.
                        for (int j = 0; j < sts.Count; j++)
                        {
                            int index = sts[j].leftIndex + i;
                            if (index >= 0 && index < gp.dataCache[gp.currentDataChace].data.Count)
                                results[index] = sAvg;
                        }
                    }                
                }
                // Added in channel order, matching linkedChannels.
                globalResults.Add(results.ToArray());
            }
            COMRE.Set();
        }        

        //completed
        //refreshes all channels
        private void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Batch runs neither repaint nor restart; the batch caller reads globalResults itself.
            if (batchRunning) return;
            // A parameter changed during the finished run, so the preview is recomputed with the
            // current values instead of showing stale results.
            if (previewAgain)
            {
                previewAgain = false;
                doPreview();
                return;
            }

            this.UseWaitCursor = false;
            pbar.Value = 0;
            
            pbx.Refresh();
        }


        //paints a preview
        int rf = 0;
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            rf++;
            // No preview is drawn while a batch command owns the worker and results.
            if (batchRunning) return;

            try
            {
            


            // Results are being rebuilt, so only a status text is drawn.
            if (bgw.IsBusy)
            {
                e.Graphics.DrawString("Working...", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, 20, mainView.sfc);
                return;
            }

            if (err.Length > 0) e.Graphics.DrawString(err, SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
            if (globalResults == null || globalResults.Count==0) return;
            // Only the first linked channel is previewed.
            List<float> results = globalResults[0].ToList();
            if(linkedChannels.Count==0 || results==null || results.Count==0) return;
            // In sliding mode the first processed mark is sms[avgRad]; if the visible range ends
            // before it, nothing in view changes.
            if (!useAllMarks && graphPanel.rightI < sms[avgRad].leftIndex) e.Graphics.DrawString("Effect will not be visible in this area, move further from data borders", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, 20, mainView.sfc);
            float[] boundedIndex = new float[graphPanel.rightI - graphPanel.leftI];
            // Copies just the visible sample range leftI..rightI of the result for scaling.
            results.CopyTo(graphPanel.leftI, boundedIndex, 0, graphPanel.rightI - graphPanel.leftI);
            // The names are swapped: "max" holds the smallest value and "min" the largest. With
            // values 2..10, diff is -8 and scale is -H/8, so 10 maps to y 0 and 2 to y H, drawing
            // larger values higher.
            float max = (float)boundedIndex.Min();
            float min = (float)boundedIndex.Max();
            // A flat slice would give a zero range; widening it by one on each side maps a
            // constant v to (v-(v+1))*(-H/2) = H/2, the vertical centre.
            if (max == min)
            {
                min++;
                max--;
            }

            float diff = max - min;
            float scale = 0f;
            float offset = 0f;
            if (diff != 0) scale = pbx.Height / diff;
            else scale = 1f;

            // Offset shifts the largest visible value to the top edge.
            offset = (-min) * scale;

            float lastY = ((float)results[graphPanel.leftI]) * scale + offset;
            float lastYF = 0;
            // Pixels per sample across the visible range.
            float xscale = ((float)pbx.Width) / (graphPanel.rightI-graphPanel.leftI);

            e.Graphics.Clear(Color.White);

            float flastX = 0f;
            float flastY = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[graphPanel.leftI] * scale + offset;
            // The original data is drawn in the channel's colour at alpha 100, under the black
            // result line.
            Pen epp = new Pen(Color.FromArgb(100, linkedChannels[0].linePen.Color));
            Pen ep = new Pen(Color.Black, 2);
            Brush s = new SolidBrush(Color.FromArgb(25, Color.SteelBlue));
            Brush t = new SolidBrush(Color.FromArgb(25, Color.YellowGreen));

            //paint region
            foreach (selectionMember sm in sms)
            {
                // Draws a mark's window only if some part of leftIndex+fromI..leftIndex+toI
                // overlaps the visible range.
                if (sm.leftIndex + toI >= graphPanel.leftI && sm.leftIndex + fromI <= graphPanel.rightI)
                {
                    float mx = (sm.leftIndex - graphPanel.leftI) * xscale;
                    // Left edge and width of the shaded window in pixels; the vertical line marks
                    // the mark itself.
                    float f = (sm.leftIndex - graphPanel.leftI + fromI) * xscale;
                    float ss = (sm.leftIndex - graphPanel.leftI + toI) * xscale - f;
                    e.Graphics.FillRectangle(s, f, 0, ss, pbx.Height);
                    e.Graphics.DrawLine(ep, mx, 0, mx, pbx.Height);
                    e.Graphics.DrawString("Source", SystemFonts.DefaultFont, Brushes.Black, mx + 2, 4);
                }
            }
            foreach (selectionMember sm in sts)
            {
                if (sm.leftIndex + toI >= graphPanel.leftI && sm.leftIndex + fromI <= graphPanel.rightI)
                {
                    float g = (sm.leftIndex - graphPanel.leftI) * xscale;
                    float h = (sm.leftIndex - graphPanel.leftI + fromI) * xscale;
                    float w = (sm.leftIndex - graphPanel.leftI + toI) * xscale - h;
                    e.Graphics.FillRectangle(t, h, 0, w, pbx.Height);
                    e.Graphics.DrawLine(ep, g, 0, g, pbx.Height);
                    e.Graphics.DrawString("Target", SystemFonts.DefaultFont, Brushes.Black, g + 2, 20);
                }
            }

            //orig data with bounded index
            for (int i = graphPanel.leftI; i < graphPanel.rightI; i++)
            {
                // Each step draws one segment of the result and one of the original data from the
                // previous point to sample i.
                float x = ((float)i - graphPanel.leftI) * xscale;
                float y = ((float)results[i]) * scale + offset;


                e.Graphics.DrawLine(Pens.Black, lastYF, lastY, x, y);
                lastYF = x;
                lastY = y;                

                float xa = x;
                float ya = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[i] * scale + offset;

                e.Graphics.DrawLine(epp, flastX, flastY, xa, ya);
                flastX = xa;
                flastY = ya;


            }
            }
            catch (Exception f)
            {
                // Painting errors are logged rather than thrown out of the paint handler.
                mainView.log(f, "Accumulate plugin - painting", this);
            }

        }
        private void tbSc_TextChanged(object sender, EventArgs e)
        {
            
        }

        //param manipulate
        private void tbSc_KeyUp(object sender, KeyEventArgs e)
        {
            doPreview();
        }

        private void chTrans_CheckedChanged(object sender, EventArgs e)
        {
        }

        
        
        private void chTrans_MouseUp(object sender, MouseEventArgs e)
        {
            doPreview();
        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {
            // globalResults is rebuilt while the worker runs, so applying it now would use partial
            // results.
            if (bgw.IsBusy) return; //the preview is still being computed
            String command = "ACCUM avgRad="+avgRad;
            // Same labelling rule as the batch command.
            if (this.useAllMarks) command = "ACCUM marks:" + currentFilter + " (" +sms.Count+")";
            for (int i = 0; i < linkedChannels.Count; i++)
            {
                dataCacheLevel DCL = new dataCacheLevel(command,globalResults[i].ToList());
                linkedChannels[i].dataCache.Add(DCL);
                linkedChannels[i].currentDataChace = linkedChannels[i].dataCache.Count - 1;
            }
            mv.rebuiltAndRedrawAll();
            // The hosting form is closed once the results are applied.
            if (this.ParentForm != null) this.ParentForm.Close();
        }

        private void pbx_Resize(object sender, EventArgs e)
        {
            pbx.Refresh();
        }
        
        mainView mv;
        private void SVP_accumulate_Load(object sender, EventArgs e)
        {
            
            // The first open form is taken to be the main view; later calls to getGPbyName and
            // rebuiltAndRedrawAll go through it.
            mv = (mainView)(Application.OpenForms[0]);
            refrControls();
        }


        int iter = 0;
        bool batchRunning = false;
        bool previewAgain = false;  //a parameter changed while the preview was computed

        //param changes : start computation calculation
        private void nudFI_ValueChanged(object sender, EventArgs e)
        {
            doPreview();
        }

        private void nudTI_ValueChanged(object sender, EventArgs e)
        {
            doPreview();
        }

        private void nudRad_ValueChanged(object sender, EventArgs e)
        {
            doPreview();
        }

        public void doPreview()
        {
            // Only one computation runs at a time; the request is remembered and replayed from
            // RunWorkerCompleted.
            if (bgw.IsBusy)
            {
                previewAgain = true;
                return;
            }
            try
            {
            // Seconds to samples with truncation toward zero: 0.0015 s at 1000 Hz gives 1.5,
            // stored as 1.
            fromI = (int)(Convert.ToSingle(nudFI.Value) * mainView.sampleFrequency);
            toI = (int)(Convert.ToSingle(nudTI.Value) * mainView.sampleFrequency);
            avgRad = (int)Convert.ToSingle(nudRad.Value);
            this.useAllMarks = chbAllMArks.Checked;
            // Any exception while reading parameters or starting the worker is swallowed, leaving
            // the old preview in place.
            this.bgw.RunWorkerAsync();
            }
            catch { }
        }

        private void bgw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Percent of source marks processed across all channels, set on the UI thread.
            pbar.Value = e.ProgressPercentage;
        }

        private void chbAllMArks_CheckedChanged(object sender, EventArgs e)
        {
            refrControls();
        }

        private void btTargetM_Click(object sender, EventArgs e)
        {
            //select marks
            selectMarkersForm sf = new selectMarkersForm();
            sf.setFilter(this.currentTargetFilter);
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed dialog replaces the target marks and their filter text.
                sts = sf.result;
                currentTargetFilter = sf.filter;
                refrControls();
            }
        }
    }
}
