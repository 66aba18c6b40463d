/*
 * Correlates a prototype segment, cut from the first marker's range on a prototype channel,
 * against each sample position of a target channel, then plots or stores the coefficients.
 * Selection handlers (dialogs, drag and drop, the copy button) fill the single-entry channel lists
 * or the marker list, then call refrControls to relabel the buttons and doPreview to start the
 * background worker. One BackgroundWorker serves both preview and export: exportingNow decides
 * whether it covers only the visible range or the whole cache, and what the completion handler
 * does with the results. The worker, its tasks and the paint handlers share state through
 * previewResults and previewPercentDone.
 */
using signalViewer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace plugins_package_1
{
    public partial class SVP_PearsonCorel : UserControl
    {
        /// <summary>
        /// Each handler clears these lists before adding, so they hold at most one panel, and only
        /// index 0 is ever read.
        /// </summary>
        List<graphPanel> targetChannel = new List<graphPanel>(), prototypeChannel = new List<graphPanel>();
        /// <summary>
        /// Starts as the list held in graphPanel.selectionAreas; btProtoMark_Click replaces it with
        /// the dialog's result.
        /// </summary>
        List<selectionMember> protoMarkers = graphPanel.selectionAreas;
        public string helpNamedDest = "SignalPlant.indd:Pearson correlation:320", helpFile = "SignalPlant.pdf";
        /// <summary>
        /// Stays -1 until the first run; the worker resets it to 0 and its tasks update it, while
        /// pbx_Paint and the progress handler read it.
        /// </summary>
        int previewPercentDone = -1;
        private mainView mv;
        /// <summary>
        /// One value per processed position; -1 fills positions without a full window and the
        /// leading half-prototype padding.
        /// </summary>
        float[] previewResults;
        /// <summary>
        /// Passed back into the marker dialog so it reopens with the last filter, and shown on the
        /// marker button.
        /// </summary>
        string currentFilter;
        /// <summary>
        /// Set by doWork before the worker starts and cleared in the completion handler; separates
        /// export runs from previews.
        /// </summary>
        bool exportingNow = false;
        /// <summary>
        /// Rebuilt at the prototype's length on each run, keeping the type and parameter chosen in
        /// btWindow_Click.
        /// </summary>
        WindowingFunction winFunction = new WindowingFunction(1, 0, 0);

        public SVP_PearsonCorel()
        {
            InitializeComponent();
        }

        private void SVP_PearsonCorel_Load(object sender, EventArgs e)
        {
            // The first open form is cast to mainView, so the cast throws if that form is of
            // another type; mv is needed for channel lookup and export.
            mv = (mainView)Application.OpenForms[0];
            refrControls();
        }
        
        /// <summary>
        /// This getter and the three below return fixed metadata strings.
        /// </summary>
        public string getDeveloperInfo()
        {
            return "Example Developer, Example Institute, 2013";
        }

        public string getDescription()
        {
            return "Compute Pearson correlation coefficients";
        }

        public string getCategory()
        {
            return "Statistics";
        }

        public string getName()
        {
            return "Pearson correlation";
        }
        
        /// <summary>
        /// Relabels the channel and marker buttons from the current selection state and repaints
        /// the prototype preview.
        /// </summary>
        public void refrControls()
        {
            btProtoChannel.Text = "";
            if (prototypeChannel.Count == 0)
            {
                btProtoChannel.Text = "Drag a channel here or click";
            }
            else
            {
                btProtoChannel.Text = prototypeChannel[0].channelName;
            }

            btTargetChannel.Text = "";
            if (targetChannel.Count == 0)
            {
                btTargetChannel.Text = "Drag a channel here or click";
            }
            else
            {
                btTargetChannel.Text = targetChannel[0].channelName;
            }

            if(protoMarkers.Count == 0)
            {
                btProtoMark.Text = "Click here to define area for prototype";
            }
            // Shows the marker count and the active filter.
            btProtoMark.Text ="Marks: "+protoMarkers.Count+"\r\n"+currentFilter
                + "(Only 1st marker will be used as prototype)";
            
            // The name box is only editable when the export target is a new channel.
            tbName.Enabled = rbChannel.Checked;

            btProcess.Text = "Process";
            // The thread count shown comes from mainView.numPluginThreads and is added only when
            // it is above 1.
            if (signalViewer.mainView.numPluginThreads > 1)
                btProcess.Text += " (use " + signalViewer.mainView.numPluginThreads.ToString() + " threads)";


            pbProt.Refresh();
        }

        /// <summary>
        /// Relabels the controls and restarts the preview so they reflect state changed elsewhere.
        /// </summary>
        public void doExternalRefresh()
        {
            refrControls();
            doPreview();
        }

        public void presetBeforeLoaded()
        {

        }

        /// <summary>
        /// After a preset loads, the labels and the preview are rebuilt from the restored state.
        /// </summary>
        public void presetLoaded()
        {
            refrControls();
            doPreview();
        }

        /// <summary>
        /// Opens the marker dialog with the last filter; on OK the selection replaces protoMarkers,
        /// and only its first entry is used later.
        /// </summary>
        private void btProtoMark_Click(object sender, EventArgs e)
        {
            selectMarkersForm f = new selectMarkersForm();
            f.setFilter(currentFilter);
            if(f.ShowDialog() == DialogResult.OK)
            {
                protoMarkers = f.result;
                currentFilter = f.filter;
                if (protoMarkers.Count > 1)
                    MessageBox.Show("More than 1 marker was selected. Only the first one will be used");

                refrControls();
                doPreview();
            }
        }

        /// <summary>
        /// Starts a run only when the worker is idle; a request made while it is busy is dropped,
        /// not queued.
        /// </summary>
        void doPreview()
        {
            if (!bwPreview.IsBusy)
                bwPreview.RunWorkerAsync();
        }

        /// <summary>
        /// On OK the list is cleared first, so confirming with nothing selected leaves no target
        /// channel.
        /// </summary>
        private void btTargetChannel_Click(object sender, EventArgs e)
        {
            selectChannelForm f = new selectChannelForm();
            f.regenerateList(targetChannel);
            if (f.ShowDialog() == DialogResult.OK)
            {
                targetChannel.Clear();
                if (f.lv.SelectedItems.Count > 0)
                    targetChannel.Add(mv.getGPbyName(f.lv.SelectedItems[0].Text));
                refrControls();
                doPreview();
            }
        }

        private void btProtoChannel_Click(object sender, EventArgs e)
        {
            selectChannelForm f = new selectChannelForm();
            f.regenerateList(prototypeChannel);
            if (f.ShowDialog() == DialogResult.OK)
            {
                prototypeChannel.Clear();
                if (f.lv.SelectedItems.Count > 0)
                    prototypeChannel.Add(mv.getGPbyName(f.lv.SelectedItems[0].Text));
                refrControls();
                doPreview();
            }
        }

        /// <summary>
        /// Copies the target channel into the prototype slot; does nothing when no target is set.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (targetChannel.Count == 0)
                return;
            prototypeChannel.Clear();
            prototypeChannel.Add(targetChannel[0]);
            refrControls();
            doPreview();
        }

        /// <summary>
        /// The dropped text payload is taken as a channel name; failures are logged instead of
        /// thrown.
        /// </summary>
        private void btTargetChannel_DragDrop(object sender, DragEventArgs e)
        {
            string n = e.Data.GetData(DataFormats.Text).ToString();
            try
            {                
                targetChannel.Clear();
                targetChannel.Add(mv.getGPbyName(n));
                refrControls();
                doPreview();
            }
            catch (Exception error)
            {
                mainView.log(error, "Drag + Drop", this);
            }
        }

        private void btProtoChannel_DragDrop(object sender, DragEventArgs e)
        {
            string n = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                prototypeChannel.Clear();
                prototypeChannel.Add(mv.getGPbyName(n));
                refrControls();
                doPreview();
            }
            catch (Exception error)
            {
                mainView.log(error, "Drag + Drop", this);
            }
        }

        /// <summary>
        /// Allows a copy drop only when the text resolves to an existing panel; the ?. yields a
        /// null name when there is no text payload.
        /// </summary>
        private void btTargetChannel_DragEnter(object sender, DragEventArgs e)
        {
            string n = e.Data.GetData(DataFormats.Text)?.ToString();
            if (mv.getGPbyName(n) != null)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void btProtoChannel_DragEnter(object sender, DragEventArgs e)
        {
            string n = e.Data.GetData(DataFormats.Text)?.ToString();
            if (mv.getGPbyName(n) != null)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Validation failures are thrown inside the try and drawn as a centred message instead of
        /// the curve.
        /// </summary>
        private void pbProt_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                if (protoMarkers.Count == 0)
                    throw new Exception("Select at least one marker");
                if (prototypeChannel.Count == 0)
                    throw new Exception("Select prototype channel");
                if (protoMarkers[0].rightIndex == protoMarkers[0].leftIndex)
                    throw new Exception("Selected marker mast be wide");
                // The length is right minus left, e.g. a marker from 100 to 350 copies 250 samples
                // starting at index 100 of the current cache level.
                float[] prototype = new float[protoMarkers[0].rightIndex - protoMarkers[0].leftIndex];
                prototypeChannel[0].dataCache[prototypeChannel[0].currentDataChace].data.CopyTo(protoMarkers[0].leftIndex,
                    prototype, 0, protoMarkers[0].rightIndex - protoMarkers[0].leftIndex);
                        
                float prtMin = (float)prototype.Min();
                float prtMax = (float)prototype.Max();
                // A flat segment is widened by ±1 so the vertical scale does not divide by zero.
                if (prtMax == prtMin)
                {
                    prtMax += 1;
                    prtMin -= 1;
                }
                // The range is min minus max, so prtMul is negative and larger values are drawn
                // higher; e.g. min -2, max 2, height 200 gives mul -50 and shift 100, mapping 2 to
                // y 0 and -2 to y 200.
                float prtRange = prtMin - prtMax;
                float prtMul = 0, prtShift = 0; //resize and shift to present in panel
                if (prtRange != 0)
                {
                    prtMul = pbProt.Height / prtRange;
                }
                else
                {
                    prtMul = 1;
                }

                prtShift = -prtMax * prtMul;
                float subSampleHeight = (prototype[0] * prtMul + prtShift);
                float subSampleLast = 0;
                // Each sample takes an equal share of the width, and each segment joins the
                // previous point to the current one.
                float drawStepX = (float)pbProt.Width / (float)(prototype.Length);

                //clear panel and draw everything
                e.Graphics.Clear(Color.White);
                
                //draw data line by line.
                for (int i = 1; i < prototype.Length; i++)
                {
                    float subSampleX = (i * drawStepX);
                    float subSampleY = (prototype[i] * prtMul + prtShift);
                    e.Graphics.DrawLine(prototypeChannel[0].linePen, subSampleX, subSampleY, subSampleLast, subSampleHeight);

                    subSampleLast = subSampleX;
                    subSampleHeight = subSampleY;
                    
                }
            }
            catch (Exception error)
            {
                e.Graphics.DrawString(error.Message, SystemFonts.DefaultFont, Brushes.Black, pbProt.Width / 2, pbProt.Height / 2, mainView.sfc);
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            doWork();
        }

        /// <summary>
        /// A new channel needs a name; the export starts only when the worker is idle, otherwise
        /// the click is ignored and exportingNow stays false.
        /// </summary>
        void doWork()//export to datacache
        {
            if (rbChannel.Checked && tbName.Text.Length == 0)
            {
                MessageBox.Show("Please specify name of new channel");
                return;
            }

            if (!bwPreview.IsBusy)
            {
                btProcess.Enabled = false;
                exportingNow = true;
                bwPreview.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Validation errors are caught and placed in e.Result for the completion handler, not
        /// rethrown.
        /// </summary>
        private void bwPreview_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            try
            {
                //check validity 
                if (protoMarkers.Count == 0)
                    throw new Exception("Select at least one marker");
                if (prototypeChannel.Count == 0)
                    throw new Exception("Select prototype channel");
                if (targetChannel.Count == 0)
                    throw new Exception("Select source channel");
                if (protoMarkers[0].rightIndex == protoMarkers[0].leftIndex)
                    throw new Exception("Selected marker mast be wide");
                previewPercentDone = 0;
                // The prototype is copied the same way as in pbProt_Paint.
                float[] prototype = new float[protoMarkers[0].rightIndex - protoMarkers[0].leftIndex];
                prototypeChannel[0].dataCache[prototypeChannel[0].currentDataChace].data.CopyTo(protoMarkers[0].leftIndex, 
                    prototype, 0, protoMarkers[0].rightIndex - protoMarkers[0].leftIndex);

                //compute part of cache for export
                int optimalLeft = graphPanel.leftI;
                // A preview covers graphPanel.leftI to rightI; an export covers the prototype
                // channel's whole current cache level.
                int optimalRight = graphPanel.rightI;
                if (exportingNow)
                {
                    optimalLeft = 0;
                    optimalRight = prototypeChannel[0].dataCache[prototypeChannel[0].currentDataChace].data.Count;
                }

                // One result slot per position in the range.
                previewResults = new float[optimalRight - optimalLeft];
                float totalSamples = (optimalRight - optimalLeft); 
                int np = Environment.ProcessorCount;
                int lastReportedPercent = -1;
                // Integer division; the last task also takes the remainder, e.g. 1003 positions on
                // 8 processors gives step 125 and a last span of 875 to 1003.
                int step = (optimalRight - optimalLeft) / np;
                List<Task> tasks = new List<Task>();

                int quantDone = 0;

                // The window is applied once to the prototype here and to every target slice
                // inside the tasks.
                winFunction = new WindowingFunction(prototype.Length, winFunction.winType, winFunction.winParam);
                for(int i = 0; i < prototype.Length; i++)
                    prototype[i] *= winFunction.window[i];

                for (int i = 0; i < np; i++)
                {
                    // Declared inside the loop, so each task's closure keeps its own bounds.
                    int lStart = (i * step) + optimalLeft;
                    int lEnd = ((i + 1) * step) + optimalLeft;
                    if (i == np - 1)
                        lEnd = optimalRight;
                    Task t = new Task(() => {
                        try
                        {
                            for (int k = lStart; k < lEnd; k++)
                            {
                                // Positions where the window would reach the last target sample
                                // get -1; e.g. 1000 samples and a 250-sample prototype mark k from
                                // 749 up.
                                if (k + prototype.Length >= targetChannel[0].dataCache[targetChannel[0].currentDataChace].data.Count-1)
                                {
                                    previewResults[k-optimalLeft] = -1;
                                    continue;
                                }
                                float[] slice = new float[prototype.Length];
                                targetChannel[0].dataCache[targetChannel[0].currentDataChace].data.CopyTo(k, slice, 0, prototype.Length);
                                for (int l = 0; l < slice.Length; l++)
                                    slice[l] *= winFunction.window[l];
                                // The windowed slice is correlated with the windowed prototype
                                // through mainView.Correlation.
                                previewResults[k - optimalLeft] = mainView.Correlation(slice, prototype);                                

                                //report progress here
                                float ratioDone = (((float)(++quantDone)) / totalSamples) * 100;
                                previewPercentDone = (int)ratioDone;
                                if(previewPercentDone % 5 == 0 && previewPercentDone != lastReportedPercent)
                                {
                                    bwPreview.ReportProgress(previewPercentDone);
                                    lastReportedPercent = previewPercentDone;
                                }
                            }
                        }
                        catch (Exception er)
                        {
                            // Task errors are logged, not rethrown, so WaitAll still returns and
                            // the run continues.
                            mainView.log(er, "Correl thread", this);
                        }
                        return;
                    });
                    tasks.Add(t);
                    t.Start();
                }

                // Blocks the worker thread until every span is processed.
                Task.WaitAll(tasks.ToArray());

                // A result at k describes the window starting at k; dropping cutOff values from
                // the end and inserting cutOff -1 values at the start moves it to the window
                // centre, e.g. a 250-sample prototype shifts results by 125 without changing the
                // length.
                int cutOff = prototype.Length / 2;
                var cutTmp = new List<float>();
                cutTmp.AddRange(previewResults);

                //do shifting of half of sample up and remove last remnant from bottom
                cutTmp.RemoveRange(cutTmp.Count-cutOff, cutOff);
                for(int i = 0; i < cutOff; i++)
                    cutTmp.Insert(0, -1);
                previewResults = cutTmp.ToArray();
                sw.Stop();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// After a preview it only repaints; after an export it reports errors or stores the
        /// results, then redraws.
        /// </summary>
        private void bwPreview_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!exportingNow)
            {
                pbx.Refresh();
                return;
            }
            exportingNow = false;
            pg.Value = 0;
            if (e.Result is Exception)
            {
                btProcess.Enabled = true;
                MessageBox.Show("Error: " + ((Exception)e.Result).Message);
                return;
            }

            // Stored as a cache level named "Correlation" on the target channel and made its
            // current level.
            dataCacheLevel dc = new dataCacheLevel("Correlation", previewResults.ToList<float>());
            if (rbCache.Checked)
            {
                targetChannel[0].dataCache.Add(dc);
                targetChannel[0].currentDataChace = targetChannel[0].dataCache.Count - 1;
            }
            else
            {
                // Otherwise a new channel panel is built from the results and added to the main
                // view through Invoke.
                graphPanel gp = new graphPanel(tbName.Text, previewResults.ToList<float>(), mv);
                gp.setPen(Pens.Blue);
                gp.ContextMenuStrip = mv.contextMenuGP;
                gp.Dock = DockStyle.Top;
                gp.Height = 100;
                gp.Width = mv.graphContainer.Width;
                mv.gpList.Add(gp);
         
                mv.Invoke(new Action(() => { mv.safe_addGP(gp, 0); }));
            }
            
            // Runs after either branch; the hosting form is closed when there is one.
            mv.rebuiltAndRedrawAll();
            btProcess.Enabled = true;
            if (ParentForm != null)
                ParentForm.Close();
        }

        /// <summary>
        /// Draws nothing before the first run, and only a progress message while the worker is
        /// busy.
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (previewResults == null)
                    return;
                //results are in range <-1, 1>
                if (bwPreview.IsBusy)
                {
                    //paint info
                    e.Graphics.DrawString("Working... " + previewPercentDone.ToString() + "%", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                    return;
                }

                // A fixed scale of ±1.2 leaves margin around ±1; e.g. height 240 gives mul -100
                // and shift 120, so 1 maps to y 20, 0 to 120 and -1 to 220.
                float valMax = 1.2f;
                float valMin = -1.2f;
                float valRange = valMin - valMax;
                float valMul = 0, valShift = 0; //resize and shift to present in panel
                if (valRange != 0)
                    valMul = pbx.Height / valRange;
                else
                    valMul = 1;
                valShift = -valMax * valMul;

                float subSampleHeight = (previewResults[0] * valMul + valShift);
                float subSampleLast = 0;
                float drawStepX = (float)pbx.Width / (float)(previewResults.Length);

                //clear panel and draw everything
                e.Graphics.Clear(Color.White);

                // Grid lines every 0.25 from -1 to 1; steps of 0.25 are exact in float, so the
                // loop reaches 1, and i % 1 == 0 picks -1, 0 and 1 for black lines.
                for (float i = -1; i <= 1; i += 0.25f)
                {
                    float hh = ((i) * valMul + valShift);
                    e.Graphics.DrawLine(Pens.LightGray, 0, hh, pbx.Width, hh);
                    if (i % 1 == 0)
                        e.Graphics.DrawLine(Pens.Black, 0, hh, pbx.Width, hh);

                    string text = i.ToString("0.00");
                    e.Graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, 2, hh+2);
                }
                
                for (int i = 1; i < previewResults.Length; i++)
                {
                    float subSampleX = (i * drawStepX);
                    float subSampleY = (previewResults[i] * valMul + valShift);
                    // The result curve is drawn with the prototype channel's pen.
                    e.Graphics.DrawLine(prototypeChannel[0].linePen, subSampleX, subSampleY, subSampleLast, subSampleHeight);

                    subSampleLast = subSampleX;
                    subSampleHeight = subSampleY;

                }
            }
            catch(Exception err)
            {
                e.Graphics.DrawString(err.Message, SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
            }
        }

        /// <summary>
        /// Repaints so the curve is rescaled to the new size.
        /// </summary>
        private void pbProt_Resize(object sender, EventArgs e)
        {
            pbProt.Refresh();
        }

        private void pbx_Resize(object sender, EventArgs e)
        {
            pbx.Refresh();
        }

        /// <summary>
        /// During a preview it repaints the percentage text; during an export it moves the progress
        /// bar instead.
        /// </summary>
        private void bwPreview_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!exportingNow)
            {
                pbx.Refresh();
                return;
            }
            pg.Value = previewPercentDone;
        }

        /// <summary>
        /// Both radio buttons relabel the controls so the name box enable state follows the choice.
        /// </summary>
        private void rbCache_CheckedChanged(object sender, EventArgs e)
        {
            refrControls();
        }

        private void rbChannel_CheckedChanged(object sender, EventArgs e)
        {
            refrControls();
        }

        /// <summary>
        /// The dialog opens with the current type and parameter; on OK the button label gets the
        /// window name plus its parameter when that type takes one.
        /// </summary>
        private void btWindow_Click(object sender, EventArgs e)
        {
            var f = new windowFunc();
            f.wf.winType = winFunction.winType;
            f.wf.winParam = winFunction.winParam;

            // Placed at button3's offset added to the parent form's screen position.
            f.Location = new Point(button3.Left + ParentForm.Location.X, button3.Top + ParentForm.Location.Y);

            if (f.ShowDialog() == DialogResult.OK)
            {
                string text = WindowingFunction.windowNames[f.wf.winType];
                if (WindowingFunction.numParams[f.wf.winType] > 0)
                    text += " (" + f.wf.winParam.ToString() + ")";
                btWindow.Text = text;
                winFunction.winType = f.wf.winType;
                winFunction.winParam = f.wf.winParam;
            }

            // The preview restarts whether the dialog was confirmed or cancelled.
            doPreview();
        }
    }
}
