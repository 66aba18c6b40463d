/*
 * A WinForms plugin panel that finds local maxima or minima in one channel's cached samples and
 * turns each peak that passes a set of filters into a point mark. Edits to the filter text boxes
 * are parsed into float fields, where NaN switches a filter off, and each edit calls doPreview.
 * doPreview runs bgw_DoWork in the background, which replaces sms with the accepted peaks; the
 * completion handler then refreshes the labels. btProcess_Click puts sms into the global selection
 * list, replacing the marks from its previous export. COMMAND_FINDPEAK gives the same detection
 * for scripts: it parses its tokens, waits on COMRE until the worker finishes, and adds the marks
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using signalViewer;

namespace plugins_package_special
{
    public partial class SVP_detectPeak : UserControl
    {
        //Helper file
        public string helpNamedDest = "SignalPlant.indd:Peak detection:306";
        public string helpFile = "SignalPlant.pdf";
        //
        List<graphPanel> targetChannel = new List<graphPanel>();
        /// <summary>
        /// Marks from the latest detection run; bgw_DoWork replaces the whole list by assignment
        /// and never edits it in place.
        /// </summary>
        List<selectionMember> sms = new List<selectionMember>();
        /// <summary>
        /// Copy of the marks added by the last export, so the next export can remove them before
        /// adding new ones.
        /// </summary>
        List<selectionMember> oldsms = new List<selectionMember>();
        /// <summary>
        /// True looks for maxima, false for minima; set from radioButton2 or the TYPE token.
        /// </summary>
        bool findMax = true;
        /// <summary>
        /// Text put on every generated mark; bgw_DoWork substitutes "Peak detection" when it is
        /// empty.
        /// </summary>
        string markInfo = "";
        //
        float minWidth = float.NaN;
        float maxWidth = float.NaN;
        float minHeight = float.NaN;
        float maxHeight = float.NaN;
        float minDelta = float.NaN;
        float minDistance = float.NaN;
        /// <summary>
        /// Background colours that show whether a filter text box parsed as a number.
        /// </summary>
        Color wrongColor = Color.LightCoral;
        Color rightColor = Color.White;
        /// <summary>
        /// False while presets load or Autoset rewrites the text boxes, so each TextChanged does
        /// not start its own run.
        /// </summary>
        bool canPreview = true;
        /// <summary>
        /// Set when a preview is requested while the worker is busy; the completion handler then
        /// runs one more preview.
        /// </summary>
        bool previewAgain = false;
        /// <summary>
        /// Reset by COMMAND_FINDPEAK and set at the end of bgw_DoWork, so the command can block
        /// until sms holds the new result.
        /// </summary>
        ManualResetEvent COMRE = new ManualResetEvent(false);
        /// <summary>
        /// Main window, taken as the first open form on load or when a command runs.
        /// </summary>
        private mainView mv;
        public SVP_detectPeak()
        {
            InitializeComponent();
        }

        public string getDeveloperInfo()
        {
            return "Example Developer, Example Lab, 2013";
        }

        public string getDescription()
        {
            return "Advanced peak detection";
        }

        public string getCategory()
        {
            return "Detection";
        }

        public string getName()
        {
            return "Peak detection";
        }
        /// <summary>
        /// Just refreshes labels
        /// </summary>
        public void refrControls()
        {
            //
            btTargetChannel.Text = "";
            if (targetChannel.Count == 0)
            {
                btTargetChannel.Text = "Drag a channel here or click";
            }
            else
            {
                btTargetChannel.Text = targetChannel[0].channelName;
            }
            //
            btProcess.Enabled = sms.Count > 0;
            btProcess.Text = "Export marks";
            //
            lbResults.Text = sms.Count.ToString() + " marks will be generated.";
            // The second line tells the user how many marks from the previous export this export
            // will replace.
            if (oldsms != null && oldsms.Count > 0)
            {
                btProcess.Text += "\r\n(" + oldsms.Count.ToString() + " mark(s) from previous try will be removed)";
            }

            if (targetChannel.Count == 0)
            {
                lbResults.Text += " Link some channel first.";
            }
            // Autoset indexes targetChannel[0], so it stays disabled until a channel is linked.
            btAutoset.Enabled = targetChannel.Count > 0;
        }
        /// <summary>
        /// External chage of something like mark
        /// </summary>
        public void doExternalRefresh()
        {
            refrControls();
            doPreview();
        }

        /// <summary>
        /// Called before stored control values are applied, so that setting each field does not
        /// trigger a detection run.
        /// </summary>
        public void presetBeforeLoaded()
        {
            canPreview = false;
        }

        public void presetLoaded()
        {
            // Only radioButton2 carries a preset tag, so radioButton1 is set as its complement
            // after loading.
            radioButton1.Checked = !radioButton2.Checked;
            canPreview = true;
            refrControls();
            doPreview();
        }

        /// <summary>
        /// Replaces '.' with mainView.wdp, then returns the text between the first '(' and the
        /// first ')'. Example: "MIN_WIDTH(200)" has '(' at 9 and ')' at 13, so e = 12 and
        /// Substring(10, 3) gives "200". With no parentheses, or with nothing between them as in
        /// "X()", the whole replaced input comes back, and the caller's TryParse then fails.
        /// </summary>
        public static string insideAbbrevs(string input)
        {
            input = input.Replace('.', mainView.wdp);
            int s = input.IndexOf("(");
            int e = input.IndexOf(")") - 1;
            if (s<0 || e <0 || e<=s){
                return input;
            }
            return input.Substring(s+1, (e - s));
        }

        /// <summary>
        /// Expects space-separated tokens such as "FINDPEAK CHANNEL(V1) TYPE(MAX) MIN_WIDTH(200)".
        /// pars[0] is the command word, so the loop starts at 1. Because the text is split on
        /// spaces, a value cannot contain one. Unknown tokens are ignored.
        /// </summary>
        public string COMMAND_FINDPEAK(string parameters)
        {
            try
            {
                mv = (mainView)Application.OpenForms[0];
                string[] pars = parameters.Split(new[] { ' ' });
                if (pars.Length < 2)
                {
                    throw new Exception("Include some parameters");

                }
                for (int i = 1; i < pars.Length; i++)
                {
                    string par = pars[i];
                    // Removes "CHANNEL(" and the last character, then adds every channel that
                    // matches the pattern. The list is not cleared here, and detection reads only
                    // its first entry.
                    if (par.Length > 8 && par.Substring(0, 8).Equals("CHANNEL("))
                    {
                        string pattern = par.Substring(8, par.Length - 9);
                        for (int j = 0; j < mv.gpList.Count; j++)
                        {
                            if (mainView.respectsFilter(mv.gpList[j].channelName, pattern))
                            {
                                targetChannel.Add(mv.gpList[j]);
                            }
                        }
                    }
                    if (par.Length > 5 && par.Substring(0, 5).Equals("TYPE("))
                    {
                        // Any TYPE token containing "MAX" selects maxima; every other TYPE token
                        // selects minima.
                        findMax = par.Contains("MAX");
                    }
                    // The length checks require at least one character after the opening
                    // parenthesis.
                    if (par.Length > 11 && par.Substring(0, 11).Equals("MIN_HEIGHT("))
                    {
                        //parametr MIN_HEIGHT
                        if (!float.TryParse(insideAbbrevs(par), out minHeight)){
                            throw new Exception("MIN_HEIGHT should be used as MIN_HEIGHT(8,2)");
                        }
                    }
                    if (par.Length > 11 && par.Substring(0, 11).Equals("MAX_HEIGHT("))
                    {
                        if (!float.TryParse(insideAbbrevs(par), out maxHeight))
                        {
                            throw new Exception("MAX_HEIGHT should be used as MAX_HEIGHT(8,2)");
                        }
                    }
                    if (par.Length > 10 && par.Substring(0, 10).Equals("MIN_DELTA("))
                    {
                        if (!float.TryParse(insideAbbrevs(par), out minDelta))
                        {
                            throw new Exception("MIN_DELTA should be used as MIN_DELTA(0,3)");
                        }
                    }
                    if (par.Length > 10 && par.Substring(0, 10).Equals("MIN_WIDTH("))
                    {
                        if (!float.TryParse(insideAbbrevs(par), out minWidth))
                        {
                            throw new Exception("MIN_WIDTH should be used as MIN_WIDTH(200)");
                        }
                    }
                    if (par.Length > 10 && par.Substring(0, 10).Equals("MAX_WIDTH("))
                    {
                        if (!float.TryParse(insideAbbrevs(par), out maxWidth))
                        {
                            throw new Exception("MAX_WIDTH should be used as MAX_WIDTH(500)");
                        }
                    }
                    if (par.Length > 13 && par.Substring(0, 13).Equals("MIN_DISTANCE("))
                    {
                        if (!float.TryParse(insideAbbrevs(par), out minDistance))
                        {
                            throw new Exception("MIN_DISTANCE should be used as MIN_DISTANCE(1500)");
                        }
                    }
                    if (par.Length > 5 && par.Substring(0, 5).Equals("INFO("))
                    {
                        string pattern = insideAbbrevs(par);
                        markInfo = pattern;
                    }
                }
                if (targetChannel.Count == 0)
                {
                    throw new Exception("Need some channels. Detection aborted.");
                }
                // Blocks the calling thread until bgw_DoWork signals. RunWorkerAsync throws if a
                // preview is still running, and the catch below turns that into an error string.
                COMRE.Reset();
                bgw.RunWorkerAsync();
                COMRE.WaitOne();
                // These marks go straight into the global list and are not recorded in oldsms, so
                // a later export will not remove them.
                graphPanel.selectionAreas.AddRange(sms);
                mainView.registerUndo();
                mv.rebuiltAndRedrawAll();
            }
            catch (Exception ex)
            {
                // Failures come back as text starting with " Error:" rather than as an exception.
                return " Error:" + ex.Message;
            }
            return "Completed Succesfully";
        }

        public static string CMDDESCRIPTION_FINDPEAK()
        {
            return "Peak-detection. Use : FINDPEAK CHANNEL(V1) TYPE(MIN) MIN_HEIGHT(0.4) MIN_DELTA(0.2) MIN_WIDTH(200) MAX_WIDTH(500) MIN_DISTANCE(1000) INFO(MARK_NAME)";
        }

        //EVENTS
        private void btTargetChannel_Click(object sender, EventArgs e)
        {
            // Only the first selected item is used. OK with no selection leaves no channel, so
            // refrControls shows the prompt and doPreview returns at once.
            selectChannelForm scf = new selectChannelForm();
            scf.regenerateList(targetChannel);
            if (scf.ShowDialog() == DialogResult.OK)
            {
                targetChannel.Clear();
                if (scf.lv.SelectedItems.Count > 0)
                {
                    targetChannel.Add(mv.getGPbyName(scf.lv.SelectedItems[0].Text));
                }
                refrControls();
                doPreview();
            }
        }

        /// <summary>
        /// Only one run is active at a time. Any number of requests made during a run collapse into
        /// a single rerun through previewAgain.
        /// </summary>
        public void doPreview()
        {
            if (targetChannel.Count == 0 || !canPreview)
            {
                return;
            }
            if (!bgw.IsBusy)
            {
                lbResults.Text = "Computing...please wait";
                lbResults.Invalidate();
                bgw.RunWorkerAsync();
            }
            else
            {
                previewAgain = true; //a parameter changed during the computation: preview again when it ends
            }
        }

        /// <summary>
        /// One local extreme: its sample index and whether it is a maximum.
        /// </summary>
        public class extreme
        {
            public bool maximum;
            public int pos;

            public extreme(bool isMaximum, int position)
            {
                maximum = isMaximum;
                pos = position;
            }
        }

        /// <summary>
        /// Compares each interior sample with both neighbours, so the end samples are never
        /// extremes and arrays shorter than 3 give an empty list. On a plateau only the first
        /// sample counts: [0,2,2,1] gives one maximum at 1. Results come in increasing index order,
        /// but maxima and minima need not alternate: [0,2,2,3,1] gives maxima at 1 and 3 with no
        /// minimum between them.
        /// </summary>
        public List<extreme> findLocalExtrems(float[] data,bool multiThread)
        {
            List<extreme> retv = new List<extreme>();
            for (int i = 1; i < data.Length-1;i++)
            {
                float left = data[i-1];
                float middle = data[i];
                float right = data[i+1];
                if (left < middle && middle >= right)
                {
                    retv.Add(new extreme(true, i));
                }else if (left > middle && middle <= right)
                {
                    retv.Add(new extreme(false, i));
                }
            }
            return retv;
        }

        /// <summary>
        /// The drop is accepted only if the dragged text names an existing channel.
        /// </summary>
        private void btTargetChannel_DragEnter(object sender, DragEventArgs e)
        {
            string newIndx = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(newIndx) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void btTargetChannel_DragDrop(object sender, DragEventArgs e)
        {
            string newIndx = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                targetChannel.Clear();
                targetChannel.Add(mv.getGPbyName(newIndx));
                refrControls();
                doPreview();
            }
            catch (Exception ex)
            {
                mainView.log(ex, "Drag + Drop", this);
            }
        }

        /// <summary>
        /// Both radio buttons share this handler and read radioButton2, so either event sets the
        /// same value. One toggle fires it twice, and the second call usually becomes a
        /// previewAgain rerun.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            findMax = radioButton2.Checked;
            doPreview();
        }

        /// <summary>
        /// Runs on the worker thread against the first target channel's current cache. Each wanted
        /// extreme, except the first and last in the list, is measured against its list neighbours
        /// i-1 and i+1. Example: neighbours at 100 and 340 give width 240; values 0.1, 0.9 and 0.3
        /// give side changes of 0.8 and 0.6, so delta is 0.6.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            List<extreme> selPos = findLocalExtrems(targetChannel[0].dataCache[targetChannel[0].currentDataChace].data.ToArray(), false);
            List<selectionMember> found = new List<selectionMember>(); //the marks are shown and exported once all are found
            if (markInfo.Length == 0)
            {
                markInfo = "Peak detection";
            }
            // Position of the last accepted peak. Starting at 0 means the first peak must also lie
            // minDistance samples from the start.
            int lastPeak = 0;
            for (int i = 1; i < selPos.Count - 1; i++)
            {
                if (selPos[i].maximum == findMax)
                {
                    int width = selPos[i+1].pos - selPos[i-1].pos;
                    if (!float.IsNaN(minWidth) && width < minWidth){
                        continue;
                    }
                    if (!float.IsNaN(maxWidth) && width > maxWidth)
                    {
                        continue;
                    }
                    float previous = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[i-1].pos];
                    float middle = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[i].pos];
                    float next = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[i+1].pos];
                    //TEST IF BOTH THE CHANGE BEFORE AND AFTER REACH MIN_DELTA
                    float delta = Math.Abs(middle-previous) > Math.Abs(middle - next) ? Math.Abs(middle - next) : Math.Abs(middle - previous);
                    if (delta < minDelta)
                    {
                        continue;
                    }
                    //TEST MIN_DISTACE
                    if (!float.IsNaN(minDistance))
                    {
                        // Distance is measured to the last accepted peak; rejected candidates do
                        // not move lastPeak.
                        if ((selPos[i].pos - lastPeak) < minDistance)
                        {
                            continue;
                        }
                    }
                    //TEST MIN/MAX HEIGHT
                    if (!float.IsNaN(minHeight))
                    {
                        // For minima the bounds reverse: minHeight becomes an upper limit and
                        // maxHeight a lower limit on the value.
                        if (findMax)
                        {
                            if (middle < minHeight)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (middle > minHeight)
                            {
                                continue;
                            }
                        }
                    }
                    if (!float.IsNaN(maxHeight))
                    {
                        if (findMax)
                        {
                            if (middle > maxHeight)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (middle < maxHeight)
                            {
                                continue;
                            }
                        }
                    }
                    // Start and end are both the peak position, which makes a point mark.
                    found.Add(new selectionMember(selPos[i].pos, selPos[i].pos, markInfo, targetChannel[0]));
                    lastPeak = selPos[i].pos;
                }

            }
            // Swapped in with one assignment. The UI reads sms only after completion, and the
            // command reads it after COMRE.
            sms = found;
            COMRE.Set();//GREENLIGHT
        }

        /// <summary>
        /// Raised on the thread that started the worker, so the controls can be updated here.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refrControls();
            if (previewAgain)
            {
                previewAgain = false;
                doPreview();
            }
        }

        /// <summary>
        /// Removes the previous export's marks and redraws. It then keeps a copy of sms, so later
        /// preview runs do not change what the next export removes, and adds the new marks.
        /// </summary>
        private void btProcess_Click(object sender, EventArgs e)
        {
            foreach(selectionMember sm in oldsms)
            {
                graphPanel.selectionAreas.Remove(sm);
            }
            mv.refreshMarks();
            mv.rebuiltAndRedrawAll();
            oldsms = new List<selectionMember>();
            oldsms.AddRange(sms);
            graphPanel.selectionAreas.AddRange(sms);
            mv.refreshMarks();
            mv.rebuiltAndRedrawAll();
        }

        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            markInfo = textBox5.Text;
            doPreview();
        }

        /// <summary>
        /// Each filter box follows the same pattern: text that fails float.TryParse under the
        /// current culture, including empty text, sets NaN to switch the filter off and colours the
        /// box.
        /// </summary>
        private void textBox6_TextChanged(object sender, EventArgs e)
        {
            if (float.TryParse(tbMinWidth.Text, out minWidth))
            {
                tbMinWidth.BackColor = rightColor;
            }
            else
            {
                minWidth = float.NaN;
                tbMinWidth.BackColor = wrongColor;
            }
            doPreview();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (float.TryParse(tbMaxWidth.Text, out maxWidth))
            {
                tbMaxWidth.BackColor = rightColor;
            }
            else
            {
                maxWidth = float.NaN;
                tbMaxWidth.BackColor = wrongColor;
            }
            doPreview();
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            if (float.TryParse(tbDelta.Text, out minDelta))
            {
                tbDelta.BackColor = rightColor;
            }
            else
            {
                minDelta = float.NaN;
                tbDelta.BackColor = wrongColor;
            }
            doPreview();
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            if (float.TryParse(textBox2.Text, out minDistance))
            {
                textBox2.BackColor = rightColor;
            }
            else
            {
                minDistance = float.NaN;
                textBox2.BackColor = wrongColor;
            }
            doPreview();
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            if (float.TryParse(tbHeight.Text, out minHeight))
            {
                tbHeight.BackColor = rightColor;
            }
            else
            {
                minHeight = float.NaN;
                tbHeight.BackColor = wrongColor;
            }
            doPreview();
        }

        /// <summary>
        /// Autoset: the loop stops at the first wanted extreme at or after the trace cursor, moves
        /// the cursor onto it, and derives filters from it. The loop skips the first and last
        /// extremes so that the neighbours used below exist.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //Autoset button
            List<extreme> selPos = findLocalExtrems(targetChannel[0].dataCache[targetChannel[0].currentDataChace].data.ToArray(), false);
            int lastPeak = 0;
            int peakAccord = -1;
            for (int i = 1; i < selPos.Count - 1; i++)
            {
                if (selPos[i].maximum == findMax)
                {
                    if (selPos[i].pos >= graphPanel.traceDataIndex && lastPeak <= graphPanel.traceDataIndex)
                    {
                        //We gotit
                        graphPanel.traceDataIndex = selPos[i].pos;
                        mv.repaintAll();
                        peakAccord = i;
                        break;
                    }
                    lastPeak = selPos[i].pos;
                }

            }
            if (peakAccord == -1)
            {
                MessageBox.Show("Autoset was not processed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The derived limits let this peak just pass: its width becomes minWidth, its smaller
            // side change becomes minDelta, and its value becomes minHeight. Example: neighbours
            // at 100 and 340 with values 0.1, 0.9 and 0.3 give 240, 0.6 and 0.9. maxWidth,
            // maxHeight and minDistance are left unchanged.
            minWidth = selPos[peakAccord + 1].pos - selPos[peakAccord - 1].pos;
            float previous = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[peakAccord - 1].pos];
            float middle = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[peakAccord].pos];
            float next = targetChannel[0].dataCache[targetChannel[0].currentDataChace].data[selPos[peakAccord + 1].pos];
            // The same smaller-of-two-sides rule as bgw_DoWork, written with the comparison
            // reversed.
            float delta = Math.Abs(middle - previous) < Math.Abs(middle - next) ? Math.Abs(middle - previous) : Math.Abs(middle - next);
            minDelta = delta;
            minHeight = middle;
            // The TextChanged handlers re-parse these values but start no run while canPreview is
            // false; one preview follows once all three boxes are written.
            canPreview = false;
            tbDelta.Text = minDelta.ToString();
            tbHeight.Text = minHeight.ToString();
            tbMinWidth.Text = minWidth.ToString();
            canPreview = true;
            doPreview();
        }

        private void SVP_detectPeak_Load(object sender, EventArgs e)
        {
            mv = (mainView)Application.OpenForms[0];
            refrControls();
        }

        /// <summary>
        /// Same parse pattern for the maximum height filter.
        /// </summary>
        private void textBox1_TextChanged_1(object sender, EventArgs e)
        {
            if (float.TryParse(tbMaxHeight.Text, out maxHeight))
            {
                tbMaxHeight.BackColor = rightColor;
            }
            else
            {
                maxHeight = float.NaN;
                tbMaxHeight.BackColor = wrongColor;
            }
            doPreview();
        }
    }
}
