/*
 * Lets the user enter lines of the form "name=expression", checks each one against the channels
 * loaded in the main view, and turns each valid line into a new channel computed sample by sample.
 * checkCodeLine validates a line by swapping channel names for "0" through actualizeDataInString
 * and passing the right side to evaluate, then writes the result into the line's status. Any
 * status beginning with "OK" counts as valid. Process starts bgw_DoWork, which runs checked lines
 * in parallel and computes each sample with DataTable.Compute, in repeated passes so that a line
 * can use a channel created by an earlier line. mv is assigned only in the Load handler, and the
 * code lines persist as "\r\n"-separated text in dummyBox, which presetLoaded reads back.
 */
using MSScriptControl;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;

namespace plugins_package_1
{
    public partial class SVP_Mount : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Channels chosen through the channel button, by drag and drop or by dialog; refrControls
        /// uses only the count and the first name.
        /// </summary>
        List<signalViewer.graphPanel> linkedChannels = new List<signalViewer.graphPanel>();

        /// <summary>
        /// Marks picked in the marker dialog, with marksFilter kept as that dialog's filter.
        /// </summary>
        List<signalViewer.selectionMember> marksList = null;
        string marksFilter = "";
        private object result = null;
        /// <summary>
        /// Set at the end of bgw_DoWork, once every pass has finished.
        /// </summary>
        private ManualResetEvent COMRE = new ManualResetEvent(false);
        private float bgwPercentDone = 0;
        /// <summary>
        /// Main window, taken from Application.OpenForms[0] in the Load handler; most methods
        /// dereference it without a null check.
        /// </summary>
        private signalViewer.mainView mv;

        public string helpNamedDest = "SignalPlant.indd:PluginMount:295";
        public string helpFile = "SignalPlant.pdf";
        /// <summary>
        /// Single JScript engine shared by every call to evaluate from checkCodeLine.
        /// </summary>
        public VsaEngine engine = VsaEngine.CreateEngine();
        /// <summary>
        /// Names of channels, results of processing 
        /// </summary>
        public List<string> resultChannelNames = null;

        /// <summary>
        /// Characters that split the source code text to single words / channel names
        /// </summary>
        private char[] separ = new char[] { ' ', '=', '+', '-', '/', '*', ')', '(' };

        /// <summary>
        /// Data source of the grid; each row is a code line and its status, and the row order is
        /// the order lines are checked and picked for running.
        /// </summary>
        private BindingList<MountCodeLine> mountCode = new BindingList<MountCodeLine>();

        /// <summary>
        /// Validates one line and returns true when its status starts with "OK". resultChannelNames
        /// is rebuilt on every call. With allowNonExistingChannels, the targets of the lines above
        /// mcl are added to it, so a later line can use an earlier target before that channel
        /// exists. When mcl is not in mountCode, as in bgw_DoWork, IndexOf gives -1, the loop runs
        /// zero times and every name must be an existing channel.
        /// </summary>
        private bool checkCodeLine(MountCodeLine mcl, bool allowNonExistingChannels)
        {
            bool result = true;

            resultChannelNames = new List<string>();
            if (mcl.codeLine == null || mcl.codeLine.Length == 0)
            {
                return false;
            }

            // Check if first channel name already exists
            for (int i = 0; i < mountCode.IndexOf(mcl); i++)
            {
                string[] spl = mountCode[i].codeLine.Split(new char[] { '=' });

                if (spl.Length < 2)
                {
                    continue;
                }
                // Target name is the text before the first '=', with any surrounding spaces kept.
                string firstChName = spl[0];

                if (allowNonExistingChannels && resultChannelNames.IndexOf(firstChName) == -1)
                {
                    resultChannelNames.Add(firstChName);
                    continue;
                }

                if (i == mountCode.IndexOf(mcl))
                {
                    mcl.status = "Error: channel name already used";
                    return false;
                }
            }

            // Check if all channels exist and if the final expression is developable
            try
            {
                mcl.status = "OK";
                // Index -1 turns every known name into "0", so "c=a+b" becomes "c=0+0" and only
                // the form of the expression is tested.
                string actualized = actualizeDataInString(mcl.codeLine, -1);
                string travDemo = null;

                if (actualized == null)
                {
                    mcl.status = "Error: unable to actualize values";
                }
                else
                {
                    string[] spl = actualized.Split(new char[] { '=' });

                    if (spl.Length < 2)
                    {
                        mcl.status = "Error: Missing '=' character";
                    }
                    else
                    {
                        // Only the text after the first '=' is evaluated; an empty result becomes
                        // the "Unable to evaluate" status below.
                        travDemo = evaluate(spl[1], engine);
                    }
                }

               if (travDemo == null || travDemo.Length == 0)
                {
                    mcl.status = "Error: Unable to evaluate";
                }
            }
            catch (Exception ex)
            {
                mcl.status = "Error: " + ex.Message;
                // A missing mv or channel list makes the substitution throw, so that case gets its
                // own message.
                if (mv == null || mv.gpList == null)
                {
                    mcl.status = "Error: no data loaded";
                }
            }
            // This assigns the local bool, not the object field of the same name.
            result = (mcl.status.IndexOf("OK") == 0);
            // The button is touched only on the UI thread; calls made from the background worker
            // skip it.
            if (!btProcess.InvokeRequired)
            {
                btProcess.Enabled = result;
            }
            return result;
        }

        public SVP_Mount()
        {
            InitializeComponent();
            // The dialog is never shown; it is created only to read its default result for the
            // empty filter.
            signalViewer.selectMarkersForm s = new signalViewer.selectMarkersForm();
            s.setFilter(marksFilter);
            marksList = s.result;

            refrControls();
        }
        public string getDeveloperInfo()
        {
            return "Alex Sample, Example Lab, 2015";
        }
        public string getDescription()
        {
            return "Plugin for channels mounting";
        }

        public string getCategory()
        {
            return "Generate data";
        }

        public string getName()
        {
            return "Mount";
        }



        public void doExternalRefresh()
        {
            refrControls();
            doPreviewWork();
        }

        /// <summary>
        /// Event that setups a new plugin before loading saved parameters
        /// </summary>
        public void presetBeforeLoaded()
        {
        }

        /// <summary>
        /// Default settings when loaded
        /// </summary>
        public void presetLoaded() 
        {
            // Rebuilds the grid from the dummyBox text written by dgw_CellValidated.
            mountCode = new BindingList<MountCodeLine>();

            // Each line ends in "\r\n", so removing '\n' and splitting on '\r' leaves one empty
            // last element, which the Length-1 bound skips. For example, "a=b\r\nc=a\r\n" gives
            // "a=b", "c=a" and "".
            string[] str = dummyBox.Text.Replace("\n","").Split(new char[] { '\r' });
            for(int i = 0; i<str.Length-1; i++)
            {
                MountCodeLine mcl = new MountCodeLine();
                mcl.codeLine = str[i];
                mountCode.Add(mcl);
                // Checking in order with allowNonExistingChannels lets "c=a" pass because "a" is
                // the target of the line above.
                checkCodeLine(mcl, true);
            }
            
            dgw.DataSource = mountCode;
            refrControls();
         }

        private void refrControls()
        {
            btChannels.Text = "";
            if (linkedChannels.Count == 0) btChannels.Text = "Drag a channel here or click";
            if (linkedChannels.Count == 1) btChannels.Text = "Channel : " + linkedChannels[0].channelName;
            if (linkedChannels.Count > 1) btChannels.Text = linkedChannels.Count + " channels were chosen";

            // Button text follows the worker's state: "Cancel" while running, "Wait for
            // cancellation" after CancelAsync, and "Process" when idle.
            if(bgw.IsBusy && bgw.CancellationPending)
            {
                btProcess.Text = "Wait for cancellation";
            }
            if(bgw.IsBusy && !bgw.CancellationPending)
            {
                btProcess.Text = "Cancel";
            }
            if(!bgw.IsBusy)
            {
                btProcess.Text = "Process";
            }

            if (marksList != null && marksList.Count>0) btMarks.Text = marksList.Count.ToString() + " marks selected";
            else btMarks.Text = "(Choose some marks)";

            dgw.Refresh();
        }

        /// <summary>
        /// Returns the expression's value as text, or "" for a null engine, empty input, a failed
        /// pattern check or an evaluation error, which is logged.
        /// </summary>
        public string evaluate(string str, Microsoft.JScript.Vsa.VsaEngine veng)
        {
            string result = "";

            if (veng == null)
            {
                return "";
            }
            if (str == null || str.Length == 0)
            {
                return "";
            }

            // This replacement runs before the pattern check, so the check sees the text after wdp
            // characters have become '.'.
            str = str.Replace(signalViewer.mainView.wdp, '.');
            // only arithmetic (numbers, + - * / %, parentheses) goes to the script engine, never other script text
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-9.eE+\-*/%()\s]*$"))
            {
                return "";
            }

            try
            {
                // Example: "0+0" returns "0", and "0/0" returns "NaN" from JScript.
                result = Microsoft.JScript.Eval.JScriptEvaluate(str, veng).ToString();
            }
            catch (Exception ex)
            {
                signalViewer.mainView.log(ex, "Evaluator",this);
            }
            return result;
        }

        public string evaluateMSS(string str, MSScriptControl.ScriptControl sc)
        {
            string result = "";

            if (str == null || str.Length == 0)
            {
               return "";
            }

            str = str.Replace(signalViewer.mainView.wdp, '.');
            
            return result;
        }

        /// <summary>
        /// Replace channel names with their values in given string
        /// </summary>
        /// <param name="input"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public string actualizeDataInString(string input, int i)
        {
            string[] spl = input.Split(separ);
            string output = "";

            int splitter_pos = 0;
            for (int j = 0; j < spl.Length; j++)
            {
                // splitter_pos points at the separator just after this token; the increment at the
                // bottom moves past that separator.
                splitter_pos += spl[j].Length;

                int maxLen = -1;
                signalViewer.graphPanel cgp = null;

                // Search a channel with maximum length name that fits in given string
                if (i == -1 && resultChannelNames.IndexOf(spl[j]) > -1)
                {
                    spl[j] = "0";
                }
                else
                {
                    for (int mainCh = 0; mainCh < mv.gpList.Count; mainCh++)
                    {
                        signalViewer.graphPanel gp = mv.gpList[mainCh];
                        // Only names as long as the token are compared, so IndexOf gives 0 for an
                        // exact match and -1 otherwise. The weighted value is then 0 or negative,
                        // and the first exact match beats the starting value of -1.
                        if (gp.channelName.Length == spl[j].Length)
                        {
                            int len = spl[j].IndexOf(gp.channelName);
                            int weightedLen = len * gp.channelName.Length;
                            if (weightedLen > maxLen)
                            {
                                maxLen = weightedLen;
                                cgp = gp;
                            }
                        }
                    }
                }
                // Actualize channel name into its value
                if (cgp != null )
                {
                    if (i == -1)
                    {
                        spl[j] = "0";
                    }
                    else if (cgp.dataCache[cgp.currentDataChace].data[i] < 0)
                    {
                        spl[j] = spl[j].Replace(cgp.channelName, "(" + cgp.dataCache[cgp.currentDataChace].data[i].ToString() + ")");
                    }
                    else
                    {
                        spl[j] = spl[j].Replace(cgp.channelName, cgp.dataCache[cgp.currentDataChace].data[i].ToString());
                    }
                }
                
                output += spl[j];

                // Append found splitter
                if (splitter_pos < input.Length)
                {
                    output += input[splitter_pos];
                }

                splitter_pos++;
            }
            return output;
        }

        /// <summary>
        /// Process portion of data to preview
        /// </summary>
        private void doPreviewWork()
        {
        }

        private void btChannels_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped data is read as text and looked up as a channel name.
            string cmp = e.Data.GetData(DataFormats.Text).ToString();

            try
            {
                linkedChannels.Add(mv.getGPbyName(cmp));
                refrControls();
                doPreviewWork();
            }
            catch (Exception ex)
            {
                signalViewer.mainView.log(ex, "Error while drag&drop", this);
                MessageBox.Show("Error:" + ex.Message);
            }
        }

        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is allowed only when the text names an existing channel.
            string cmp = Convert.ToString(e.Data.GetData(DataFormats.Text));   //files and other data have no text
            if (mv.getGPbyName(cmp) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void btChannels_Click(object sender, EventArgs e)
        {
            signalViewer.selectChannelForm scf = new signalViewer.selectChannelForm();
            // The dialog opens with the current links; on OK they are replaced by its selected
            // items, looked up by name.
            scf.regenerateList(linkedChannels);
            if (scf.ShowDialog() == DialogResult.OK)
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


        private void btProcess_Click(object sender, EventArgs e)
        {
            if (!bgw.IsBusy)
            {
                // The grid is locked while the worker runs and is unlocked in
                // bgw_RunWorkerCompleted.
                dgw.Enabled = false;
                bgw.RunWorkerAsync();
            }
            else
            {
                bgw.CancelAsync();
            }
            refrControls();
        }

        /// <summary>
        /// Runs on the UI thread, so it can set the progress bar and refresh the grid that shows
        /// the per-line percentages.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bgwPercentDone = e.ProgressPercentage;
            pgb.Value = e.ProgressPercentage;
            dgw.Refresh();
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sample count comes from the first channel's first cache, and every new channel
            // gets this many samples.
            int totalDataCount = mv.gpList[0].dataCache[0].data.Count;
            int totalSamplesToCompute = totalDataCount * mountCode.Count;
            int samplesToCompute = 0;
            string doneString = "Done";

            List<int> lastResult = null;

            // Process all lines of command
            // Has to run in loop to prevent problems with dependent lines
            do
            {
                List<int> toRun = new List<int>();
                // Select lines to run
                for (int i = 0; i < mountCode.Count; i++)
                {
                    // A line is taken only when it has a status without "Done". The check runs on
                    // a copy, so mountCode[i] keeps its old status if the check fails.
                    if (mountCode[i].status?.Contains(doneString) == false)   //an empty line has no status
                    {
                        MountCodeLine mcl = new MountCodeLine();
                        mcl.codeLine = mountCode[i].codeLine;
                        // With false, every referenced name must already be a channel, so a line
                        // that uses another line's target becomes runnable only on the pass after
                        // that channel is added.
                        if (checkCodeLine(mcl, false))
                        {
                            mountCode[i].status = "OK: processing";
                            toRun.Add(i);
                        }
                    }
                }
                // Process selected lines
                Parallel.ForEach(toRun, curLine =>
                {
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Restart();

                    try
                    {
                        float[] computedValues = new float[totalDataCount];
                        string computeString = "";

                        string[] firstSplit = mountCode[curLine].codeLine.Split(new char[] { '=' });
                        if (firstSplit.Length > 1)
                        {
                            // Process samples
                            float singleValue = float.NaN;
                            for (int i = 0; i < totalDataCount; i++)
                            {
                                computeString = actualizeDataInString(firstSplit[1], i);
                                computeString = computeString.Replace(signalViewer.mainView.wdp, '.');
                                try
                                {
                                    // DataTable.Compute evaluates the substituted arithmetic, for
                                    // example "3-(-2)" gives 5.
                                    singleValue = System.Convert.ToSingle(new DataTable().Compute(computeString, null).ToString());
                                }
                                catch (Exception)
                                {
                                    singleValue = float.NaN; //no value for this sample, not the previous sample's one
                                }

                                computedValues[i] = singleValue;

                                // The counter is shared by all lines; every 100000 samples the
                                // line status and overall progress are updated. For example, 50000
                                // samples times 4 lines gives 200000 in total, so the first report
                                // shows 50 %.
                                Interlocked.Increment(ref samplesToCompute);
                                if (samplesToCompute % (100000) == 0)
                                {
                                    float totalv = (float)samplesToCompute / (float)totalSamplesToCompute * 100;
                                    float linePercent = (float)i / (float)totalDataCount * 100;
                                    mountCode[curLine].status = "OK: " + linePercent.ToString("0") + "%";
                                    bgw.ReportProgress((int)totalv);
                                }
                            }
                            mountCode[curLine].status = "OK: " + doneString;

                            // New channel data is computed - create new channel
                            signalViewer.graphPanel gp = new signalViewer.graphPanel(firstSplit[0], computedValues.ToList<float>(), mv);

                            mv.addNewChannel(gp, 0, false);
                        }
                        stopWatch.Stop();
                    }
                    catch (Exception ex)
                    {
                        signalViewer.mainView.log(ex, "parallel in bgw", this);
                        MessageBox.Show("Err: " + ex);
                    }
                    return;
                });
                // Overall progress is reported once after each pass, even when no multiple of
                // 100000 was reached.
                float totalx = (float)samplesToCompute / (float)totalSamplesToCompute * 100;
                bgw.ReportProgress((int)totalx);
                mv.rebuiltAndRedrawAll();

                // No change in toRun selection, exit infinite loop
                if (lastResult != null && lastResult.SequenceEqual(toRun))
                {
                    break;
                }
                lastResult = new List<int>();
                lastResult.AddRange(toRun);
                mountCode.Count(mc => mc.status?.Contains(doneString) == false);
            } while (mountCode.Count(mc => mc.status?.Contains(doneString) == false) > 0);

            result = new object();
            // Releases any thread waiting on COMRE.
            COMRE.Set();
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Refreshes the main view's channel list, re-enables the grid and resets the progress
            // bar after the worker ends.
            mv.safe_refresh_channel_list();
            dgw.Enabled = true;
            refrControls();
            pgb.Value = 0;
        }

        /// <summary>
        /// Marks and filter change only on OK, and the next dialog opens with the stored filter.
        /// </summary>
        private void btMarks_Click(object sender, EventArgs e)
        {
            signalViewer.selectMarkersForm s = new signalViewer.selectMarkersForm();
            s.setFilter(marksFilter);
            if (s.ShowDialog() == DialogResult.OK)
            {
                marksList = s.result;
                marksFilter = s.filter;
                refrControls();
            }
        }

        private void SVP_plugin_v3_Load(object sender, EventArgs e)
        {
            // mv is set only when the control is inside a form, and the main window is taken as
            // the first open form.
            if (this.ParentForm != null)
            {
                mv = (signalViewer.mainView)Application.OpenForms[0];
                dgw.DataSource = mountCode;
                dgw.Columns[0].Width = 800;
            }
        }


        private void dgw_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        private void dgw_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv1 = sender as DataGridView;
            // Row numbers start at 1 and are drawn in the row-header area.
            string rowNumber = string.Format((e.RowIndex + 1).ToString() + " ");
            Font f = new Font("Calibri", 10, FontStyle.Regular);

            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(e.RowBounds.Left, e.RowBounds.Top, dgv1.RowHeadersWidth, e.RowBounds.Height);
            e.Graphics.DrawString(rowNumber, this.Font, SystemBrushes.ControlText, rectangle, signalViewer.mainView.sfrc);
        }

        /// <summary>
        /// Enables Process unless a line has a status that does not start with "OK"; lines with no
        /// status do not block it, and an empty list leaves the button unchanged.
        /// </summary>
        private void updateProcessButton()
        {
            if (mountCode == null || mountCode.Count==0)
            {
                return;
            }
            btProcess.Enabled = true;
            for (int i=0; i< mountCode.Count; i++)
            {
                if (mountCode[i].status != null && mountCode[i].status.IndexOf("OK") != 0)
                {
                    btProcess.Enabled = false;
                }
            }
            
        }

        private void dgw_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Rechecks the edited row with allowNonExistingChannels, then colours its second cell:
            // green for valid, pink for invalid, white when empty.
            bool b = checkCodeLine(mountCode[e.RowIndex], true);
            Color bgColor = Color.Honeydew;
            if (!b)
            {
                bgColor = Color.LavenderBlush;
            }

            if (mountCode[e.RowIndex].codeLine == null)
            {
                bgColor = Color.White;
            }

            dgw.Rows[e.RowIndex].Cells[1].Style.BackColor = bgColor;
            dgw.Refresh();

            // Rewrites dummyBox with every line followed by "\r\n", the form that presetLoaded
            // reads back; a null line adds just "\r\n".
            dummyBox.Text = "";

            foreach (MountCodeLine mc in mountCode)
            {
                dummyBox.Text += mc.codeLine + "\r\n";
            }
            updateProcessButton();
        }

        private void dgw_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {

        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls: a hidden top panel holding the channel button, the marks button and
        /// dummyBox, the code grid filling the middle, and a bottom bar with Process and the
        /// progress bar. The worker is created with progress reporting and cancellation enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.btChannels = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.dummyBox = new System.Windows.Forms.TextBox();
            this.btMarks = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.btProcess = new System.Windows.Forms.Button();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.dgw = new System.Windows.Forms.DataGridView();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).BeginInit();
            this.SuspendLayout();
            // 
            // btChannels
            // 
            this.btChannels.AllowDrop = true;
            this.btChannels.Location = new System.Drawing.Point(3, 3);
            this.btChannels.Name = "btChannels";
            this.btChannels.Size = new System.Drawing.Size(313, 54);
            this.btChannels.TabIndex = 15;
            this.btChannels.Text = "(Choose channel)";
            this.btChannels.UseVisualStyleBackColor = true;
            this.btChannels.Click += new System.EventHandler(this.btChannels_Click);
            this.btChannels.DragDrop += new System.Windows.Forms.DragEventHandler(this.btChannels_DragDrop);
            this.btChannels.DragEnter += new System.Windows.Forms.DragEventHandler(this.btChannels_DragEnter);
            // 
            // topPanel
            // 
            this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topPanel.Controls.Add(this.dummyBox);
            this.topPanel.Controls.Add(this.btMarks);
            this.topPanel.Controls.Add(this.btChannels);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1084, 91);
            this.topPanel.TabIndex = 1;
            this.topPanel.Visible = false;
            // 
            // dummyBox
            // 
            this.dummyBox.Enabled = false;
            this.dummyBox.Location = new System.Drawing.Point(715, 3);
            this.dummyBox.Multiline = true;
            this.dummyBox.Name = "dummyBox";
            this.dummyBox.Size = new System.Drawing.Size(195, 101);
            this.dummyBox.TabIndex = 17;
            this.dummyBox.Tag = "codelines:Text";
            // 
            // btMarks
            // 
            this.btMarks.Location = new System.Drawing.Point(322, 3);
            this.btMarks.Name = "btMarks";
            this.btMarks.Size = new System.Drawing.Size(326, 54);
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
            this.pgb.Location = new System.Drawing.Point(160, 0);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(922, 35);
            this.pgb.TabIndex = 21;
            // 
            // btProcess
            // 
            this.btProcess.Dock = System.Windows.Forms.DockStyle.Left;
            this.btProcess.Location = new System.Drawing.Point(0, 0);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(160, 35);
            this.btProcess.TabIndex = 20;
            this.btProcess.Text = "Compute";
            this.btProcess.UseVisualStyleBackColor = true;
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
            // dgw
            // 
            this.dgw.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgw.Location = new System.Drawing.Point(0, 91);
            this.dgw.Name = "dgw";
            this.dgw.Size = new System.Drawing.Size(1084, 542);
            this.dgw.TabIndex = 4;
            this.dgw.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgw_CellValidated);
            this.dgw.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgw_CellValidating);
            this.dgw.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgw_RowPostPaint);
            this.dgw.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dgw_RowPrePaint);
            // 
            // SVP_Mount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgw);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "SVP_Mount";
            this.Size = new System.Drawing.Size(1084, 670);
            this.Load += new System.EventHandler(this.SVP_plugin_v3_Load);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btChannels;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button btProcess;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Button btMarks;
        private System.Windows.Forms.DataGridView dgw;
        private System.Windows.Forms.ProgressBar pgb;
        private TextBox dummyBox;

        /// <summary>
        /// One grid row: codeLine is the user's "name=expression" text, and status starts with "OK"
        /// when valid, "Error" when not, and becomes "OK: Done" once the channel has been computed.
        /// </summary>
        private class MountCodeLine
        {
            public string codeLine { get; set; }
            public string status { get; set; }
        }
    }
}
