/*
 * Hosts the Evaluator tool. The user types TARGET=expression, and each edit recompiles the text
 * into an evaluatorMachine and marks the code as valid or wrong. bgpre then previews the result
 * over the cursor sample or the visible window, and pbx_Paint draws it. Process hands the text to
 * bgw, which evaluates every sample of the recording and then adds either a new channel or a new
 * data cache on the target. COMMAND_EXPRESSION drives the same bgw path from a text command and
 * blocks on COMRE until DoWork signals it. The results array is shared: bgpre and bgw each replace
 * it, and pbx_Paint draws whichever was written last.
 */
using signalViewer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Microsoft.CSharp;

using System.CodeDom.Compiler;
using System.CodeDom;


using System.Threading.Tasks;


namespace plugins_package_special
{
    /// <summary>
    /// Evaluator: computes a channel from an expression, f.e. G = Math.Sin(#TIME*30)+#BP_VAL/#BP_DT
    /// 
    /// How to:
    /// 1) Refer to a channel as #NAME_VAL (value), #NAME_DN (difference to the previous sample)
    /// or #NAME_DT (difference multiplied by the sample frequency); #SAMPLE, #TIME, #TRACE_SAMPLE and #TRACE_TIME
    /// give the current sample, its time and the cursor position.
    /// 
    /// 2) Define the expression as TARGET=expression; if channel TARGET exists, a new data cache is added to it,
    /// otherwise a new channel is created.
    /// </summary>

    public partial class SVP_Evaluator : UserControl
    {
        /// <summary>
        /// Output of the latest run. bgpre fills it for the preview range and bgw for every sample;
        /// pbx_Paint and the channel creation read it.
        /// </summary>
        float[] results;
        /// <summary>
        /// Existing channel named left of '=', looked up by bgw_DoWork. When it is null, a new
        /// channel is created once processing completes.
        /// </summary>
        private graphPanel targetGP = null;
        /// <summary>
        /// Set by bgw_DoWork from the text before '='; used as the name of a newly created channel.
        /// </summary>
        public string newChannelName;
        public string helpNamedDest = "SignalPlant.indd:Evaluator:332";
        public string helpFile = "SignalPlant.pdf";

        private List<graphPanel> linkedChannels = new List<graphPanel>();

        /// <summary>
        /// Shown in value-only preview mode. bgpre overwrites it with each sample's result, and
        /// both workers append exception messages to it.
        /// </summary>
        public string testResult = "No result to display";

        /// <summary>
        /// Preview inputs set by testExp on the UI thread before bgpre starts: the expression right
        /// of '=' and the inclusive sample range.
        /// </summary>
        private string preExp;
        private int preMinData;
        private int preMaxData;
        /// <summary>
        /// Set by bgw_DoWork on every exit path, so COMMAND_EXPRESSION can wait for the worker to
        /// finish.
        /// </summary>
        private ManualResetEvent COMRE = new ManualResetEvent(false);
        /// <summary>
        /// Compiled form of the current expression, replaced on every text change and by
        /// COMMAND_EXPRESSION; bgw and bgpre both read it.
        /// </summary>
        public evaluatorMachine currentMachine;
        /// <summary>
        /// Main window, taken as the first open form on Load or when a command runs; the handlers
        /// below need it set before they fire.
        /// </summary>
        private mainView mv;

        /// <summary>
        /// Expression handed to bgw. It holds TARGET=expr on entry, and bgw_DoWork cuts it down to
        /// the right side, which later names the added data cache.
        /// </summary>
        public string exprs = "";
        public SVP_Evaluator() : base() { InitializeComponent(); }
        public string getDeveloperInfo() { return "Jan Novak, Example Lab, 2014"; }
        /// <summary>
        /// the description identical with function GetDescription() 
        /// </summary>
        /// <returns></returns>
       
        
         
        public string getDescription() { return "Evaluates expression"; }
        public string getCategory() { return "Generate data"; }
        public string getName() { return "Evaluator"; }

        // if there is any preference form that can be displayed to the user in the middle of signalView left Navigator form:
        //   a) refresh yourself within this function accordingly to the external change 
        //   b) external change in this time can means:
        //         b1) new channels was added
        //         b2) new cursor/window time was set
        public void doExternalRefresh()
        {
            //if this {class or thread} is currently processing then it can be {ignored}
            // in this case if the useris changing some variables by GUI
            // we doesn't react if this class busy
            // if we call refresh then invalidation of form will cause flicker
            // which is annoying and because of this flicker whole signalPlant 
            // main form can look like froozen, we try to avoid it 
           
            if (bgpre.IsBusy || bgw.IsBusy)
                return; // our background worker or currently { beeing running }
            // Skipped entirely while either worker runs, so an external change never restarts a
            // preview mid-run.
            refrControls();
            // With either preview mode selected, recompute the preview for the new cursor position
            // or window.
            if (rbVal.Checked || rbWindow.Checked)
                testExp();
        }

        /// <summary>
        /// Both preset hooks reuse doExternalRefresh.
        /// </summary>
        public void presetLoaded()
        {
            doExternalRefresh();
        }


        public void presetBeforeLoaded()
        {
            doExternalRefresh();
        }


        void refrControls()
        {
           

        }

        /// <summary>
        /// The button is disabled so bgw cannot be started twice. The worker reads exprs rather
        /// than the text box because it runs off the UI thread.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            btProc.Enabled = false;
            exprs = tbe.Text;
            bgw.RunWorkerAsync();
        }

        /// <summary>
        /// replaces "#xxx_VAL","#xxx_DN","#xxx_DT" macros in string by actual values 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private string actualizeDataInString(string input, int i)
        {
            string res = input.Replace("#SAMPLE", i.ToString());
            res = res.Replace("#TIME", ((float)i / mainView.sampleFrequency).ToString());

            res = res.Replace("#TRACE_SAMPLE", graphPanel.traceDataIndex.ToString());
            res = res.Replace("#TRACE_TIME", mainView.sampleToTime(graphPanel.traceDataIndex).ToString());
            if (mv.gpList == null)
                return res;
            //   #NAME_VAL : means that will be replaced with actual value
            //   #NAME_DT : means that the difference divided by the sample frequency will be used
            //   #NAME_DN : means that the difference between current and previous 
            //              sample will be used

            foreach (var g in mv.gpList)
            {
                try
                {
                    string pattern_A = "#" + g.channelName + "_VAL";
                    string pattern_B = "#" + g.channelName + "_DN";
                    string pattern_C = "#" + g.channelName + "_DT";
                    int j = i;
                    var lst = g.dataCache[g.currentDataChace].data;
                    res = res.Replace(pattern_A, "(" + g.dataCache[g.currentDataChace].data[i].ToString() + ")");
                    float val = 0f;
                    if (i < g.dataCache[0].data.Count)
                    {
                        if (i > 0)
                            val = g.dataCache[g.currentDataChace].data[i] - g.dataCache[g.currentDataChace].data[i - 1];
                        res = res.Replace(pattern_B, val.ToString());
                        res = res.Replace(pattern_C, ((val) / mainView.sampleFrequency).ToString());

                    }
                }
                catch (Exception ex) { }
            }
            return res;
        }

        private void tbe_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tbe_DragEnter(object sender, DragEventArgs e)
        {
            // A drop is accepted only when the dragged text is exactly the name of an existing
            // channel; any other text gets the no-drop effect.
            string ch = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(ch) != null)
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }
       
        private void tbe_DragDrop(object sender, DragEventArgs e)
        {
            string ch = e.Data.GetData(DataFormats.Text).ToString();

            try
            {
                // Appends the channel as a value reference, e.g. dropping BP adds #BP_VAL at the
                // end. Changing Text also fires tbe_TextChanged, which recompiles before testExp
                // runs.
                tbe.Text += ("#" + ch + "_VAL") ;
                testExp();
            
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            statistics s = null;
            try
            {
                // Built before any check so the catch block can use its NaN count to explain a
                // failure. When results is null this line throws and the catch draws the message
                // instead.
                s = new statistics(null, results.ToList(), 0, 0, "");
                // Nothing is drawn while the preview worker is still rewriting results.
                if (bgpre.IsBusy)
                    return;
                // if is selected preview of val only 
                if (rbVal.Checked)
                {
                    e.Graphics.Clear(Color.White);
                    // Value-only mode just shows testResult centred, without a curve.
                    e.Graphics.DrawString(testResult, SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                    return;
                }

                // A line needs at least two samples, so one-sample results and uncompiled or empty
                // expressions get the grey placeholder.
                if (currentMachine == null || currentMachine.method == null || results == null || results.Length <= 1 || tbe.Text.Length == 0)
                {
                    e.Graphics.Clear(Color.Silver);
                    e.Graphics.DrawString("No result to show.", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
                    return;
                }
                float max = results.Max();
                float min = results.Min();
                // The unexpanded extremes are kept for the Min/Max caption.
                float minOut = min;
                float maxOut = max;


                // if max == min than transformation has no effect
                if (max == min)
                {
                    // A flat signal gets a ±1 band so the scale stays finite. For example, all
                    // values 5 give min 4 and max 6, and the line sits at mid height.
                    max = max + 1f;
                    min = min - 1;
                }
                // The negative range flips the axis: y = (v - max) * Height / (min - max), so max
                // lands at 0 (top) and min at Height (bottom). With min 0, max 10 and Height 100,
                // dxy = -10 and T = 100.
                float range_in = min - max;// if max == min than transformation has no effect
                float dxy = 0;
                float T = 0f;
                if (range_in != 0)
                    dxy = (float)pbx.Height / (range_in);
                else
                    dxy = 1;

                T = -max * dxy;

                // height of PICTURE BOX = min ... max 
                // point0 = point0 * dxy + T  
                // it means that if point0 = min then point0 = pictureBox.height
                float ls_x = 0, ls_y = results[0] * dxy + T;
                // Samples are spread evenly over the width, and each segment joins sample i-1 to
                // sample i.
                float x_step = (float)pbx.Width / (float)results.Count();

                e.Graphics.Clear(Color.White);
                for (int i = 1; i < results.Count(); i = i + 1)
                {
                    float x_shifted = i * x_step;
                    float y_shifted = results[i] * dxy + T;

                    e.Graphics.DrawLine(Pens.Black,
                        ls_x,
                        ls_y, 
                        x_shifted,
                        y_shifted                        
                        );

                    ls_x = x_shifted;
                    ls_y = y_shifted;
                }


                e.Graphics.DrawString("Min =" + minOut.ToString() + "; Max =" + maxOut.ToString(),
                    SystemFonts.DefaultFont,
                    Brushes.Black,
                    4,
                    4);

            }
            catch (Exception err)
            {
                // Replaces the exception text with a clearer cause when one is known. Later checks
                // win, so an empty expression always shows Waiting....
                string strE = err.Message;

                if (s != null && s.nNAN > 0)
                    strE = "Result contains NaNs. Division by zero?";
                if (results != null)
                    if (float.IsInfinity(results.Min()) || float.IsInfinity(results.Max()))
                        strE = "Result contains infinity";

                if (tbe.Text.Length == 0)
                    strE = "Waiting...";

                e.Graphics.DrawString(strE + "", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
            }
            
            
            
            
        }

        private void pbx_Resize(object sender, EventArgs e)
        {
            // The scale depends on the box size, so a resize forces a full redraw.
            pbx.Refresh();
        }

        /// <summary>
        /// Runs the evaluator from a text command. parameters must split on spaces into exactly two
        /// parts, and the second is used as TARGET=expression. The method compiles it, runs bgw,
        /// waits on COMRE, then creates or extends the target itself. It returns a status string
        /// rather than throwing.
        /// </summary>
        public string COMMAND_EXPRESSION(string parameters)
        {
            try
            {
                mv = (mainView)Application.OpenForms[0];
                string[] split = parameters.Split(' ');


                // A space inside the expression would split it into more parts, so that case is
                // rejected with a hint.
                if (split.Length > 2) throw new Exception("Too much parameters. Do not use SPACE between symbols in expression");
                if (split.Length < 2) throw new Exception("Not enough parameters.");

                for (int i = 1; i < split.Length; i++)
                {
                    string s = split[i];
                    exprs = s;
                }
                currentMachine = new evaluatorMachine(exprs);
                if (currentMachine == null || currentMachine.method == null)
                {
                    return "Error";
                }
                // Detaches the form's completion handler so the result is not added twice and the
                // hosting form is not closed. It stays detached for later runs on this instance.
                bgw.RunWorkerCompleted -= bgw_RunWorkerCompleted; // the command adds the result below
                // Reset before starting so that WaitOne blocks until this run's DoWork sets it.
                COMRE.Reset();
                bgw.RunWorkerAsync();
                COMRE.WaitOne();
                // Compile or per-sample errors become the command's error text, and nothing is
                // added.
                if (currentMachine.errorFound.Length > 0) throw new Exception(currentMachine.errorFound);
                // Same creation rule as bgw_RunWorkerCompleted: a new channel with a RAW cache, or
                // a new current cache on the existing channel.
                if (targetGP == null)
                {
                    targetGP = new graphPanel(newChannelName, results.ToList(), mv);
                    targetGP.dataCache[0].name = "RAW";
                    mv.addNewChannel(targetGP, 0);
                }
                else
                {
                    dataCacheLevel DCL = new dataCacheLevel(this.exprs, results.ToList());
                    targetGP.dataCache.Add(DCL);
                    targetGP.currentDataChace = targetGP.dataCache.Count - 1;
                }
                mv.rebuiltAndRedrawAll();
                mainView.actualizePluginForms();
                mv.safe_refresh_channel_list();
            }
            catch (Exception err) { return " Error:" + err.Message; }
            return "Completed Succesfully";
        }
        public static string CMDDESCRIPTION_EXPRESSION()
        {
            return "Compute values in new channel. Usage : EXPRESSION A=#ECG_DT/2*Math.sin(#ABP_VAL)";

        }

        

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // With nothing compiled to evaluate, the waiter is released and the worker ends.
            if (exprs.Length == 0 || currentMachine == null || currentMachine.method == null)
            {
                COMRE.Set();
                return;
            }

            try
            {
                // CHANNEL NAME:   
                newChannelName = exprs.Substring(0, exprs.IndexOf("="));
                // The Substring above throws when the text has no '=', and the exception is logged
                // below. A leading '=' gives an empty name and ends the run here.
                if (exprs.IndexOf("=") > 0)
                {
                    // An existing channel of that name receives a new data cache. Otherwise
                    // targetGP stays null and a channel is created later.
                    targetGP = mv.getGPbyName(newChannelName);
                    exprs = exprs.Substring(exprs.IndexOf("=") + 1);
                }
             


                else return;
                if (graphPanel.traceDataIndex < 0)
                    graphPanel.traceDataIndex = 0;
                int minData = 0;
                // The length of the first channel's first data cache sets how many samples are
                // evaluated.
                int maxData = mv.gpList[0].dataCache[0].data.Count;

                results = new float[maxData - minData];

                int procCount = Environment.ProcessorCount;
             

                object locker = new object();

                int lastPerc =0 ;
                int[] mins = new int[procCount];
                int[] maxs = new int[procCount];
                int samplesPerCore = results.Length / procCount;

                maxs[procCount - 1] = maxData;
               

                int samplesDone = 0;
                // Each iteration m works on samples mins[m] up to maxs[m]-1. It creates its own
                // Evaluator instance and parameter array, so parameter buffers are not shared
                // between threads.
                Parallel.For(0, procCount, m =>
                {
                        object[] p2 = new object[currentMachine.paramsNamesList.Count];
                        object evaluator = Activator.CreateInstance(currentMachine.evaluatorType);
                        for (var i = mins[m]; i < maxs[m]; i++)
                        {
                            try
                            {
                                p2 = fillParameters(p2, i);
                                float result2 = (float)currentMachine.method.Invoke(evaluator, p2);
                                results[i] = result2;
                            }
                            catch (Exception error)
                            {
                                testResult += error.Message;
                                // The first failing sample stops its range. Reflection wraps the
                                // expression's own exception, so the inner message is kept when
                                // present. A non-empty errorFound blocks channel creation.
                                currentMachine.errorFound = (error.InnerException ?? error).Message; //reported instead of a channel
                                break;
                            }

                            samplesDone++;

                            // Progress is the share of all samples done, e.g. 2500 of 10000 gives
                            // 25. Only changed values are reported.
                            var newPerc = (int)((float)samplesDone / (float)results.Length * 100f);
                            if (newPerc != lastPerc)
                            {
                                bgw.ReportProgress(newPerc);
                                lastPerc = newPerc;
                            }
                        }
                });
            }
            
            catch (Exception error)
            {
                // Failures outside the per-sample loop are only logged; the finally block still
                // releases COMRE.
                mainView.log(error, "", this);
            }
            finally
            {
                // in finally section will be executed always even there is an exception
                COMRE.Set();
            }

        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgb.Value = e.ProgressPercentage;
            pgb.Refresh();
            pgb.Invalidate();

        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A compile or evaluation error is shown in pink in the check label, and no channel or
            // cache is added.
            if (currentMachine.errorFound.Length > 0)
            {
                lbCodeCheck.Text = "Code is wrong:" + currentMachine.errorFound;
                lbCodeCheck.BackColor = Color.LightPink;
                return;
            }

            if (targetGP == null)
            {
                // A new channel gets the results as its first cache, named RAW. An existing
                // channel gets a cache named after the expression text, and that cache becomes the
                // current one.
                targetGP = new graphPanel(newChannelName, results.ToList(), mv);
                targetGP.dataCache[0].name = "RAW";
                mv.addNewChannel(targetGP, 0);
            }
            else
            {
                dataCacheLevel DCL = new dataCacheLevel(this.exprs, results.ToList());
                targetGP.dataCache.Add(DCL);
                targetGP.currentDataChace = targetGP.dataCache.Count - 1;
            }

            // Redraws the views, updates the plugin forms and the channel list, then closes the
            // hosting form if there is one.
            mv.rebuiltAndRedrawAll();
            mainView.actualizePluginForms();
            mv.safe_refresh_channel_list();
            if (this.ParentForm != null)
                this.ParentForm.Close();
        }

        private void SVP_Evaluator_Load(object sender, EventArgs e)
        {
            // Every handler that touches mv relies on this lookup of the first open form.
            mv = (mainView)Application.OpenForms[0];   
        }

        private void tbe_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                tbe.Text = tbe.Text.Replace("\r\n", "");
            if (currentMachine != null && currentMachine.method != null)
                testExp();
        }

        private void tbe_TextChanged(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);

            // Recompiles on every edit, so the check label and the Process button follow the text
            // as it is typed.
            currentMachine = new evaluatorMachine(tbe.Text);



            string tGP = "";

            object[] p = new object[currentMachine.paramsNamesList.Count];

            // Fills the parameters for sample 1 only to find names that resolve to nothing. A slot
            // stays null when its name is neither a known channel with VAL, DN or DT nor one of
            // the #SAMPLE, #TIME or #TRACE_ names; the last such name is reported.
            p = fillParameters(p, 1);
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i] == null)
                {
                    tGP = currentMachine.paramsNamesList[i];
                }
            }

            if ((currentMachine.method != null) && tGP.Length == 0)
            {
                lbCodeCheck.BackColor = Color.YellowGreen;
                lbCodeCheck.Text = "Code is OK";
                pbx.BackColor = Color.White;
            }
            else
            {
                lbCodeCheck.Text = "Code is wrong:" + currentMachine.errorFound;
                lbCodeCheck.BackColor = Color.LightPink;


                if (tGP.Length != 0)
                    lbCodeCheck.Text = "Unknown parameter:" + tGP;

                pbx.BackColor = Color.Silver;
            }
            checkBTN(); // check if "process" buttom should be enabled
            // An unknown parameter overrides checkBTN and keeps Process disabled.
            if (tGP.Length != 0)
            {
                btProc.Enabled = false;
                pbx.BackColor = Color.Silver;
            }



        }

        private void rbVal_CheckedChanged(object sender, EventArgs e)
        {
            testExp();
        }

        private void tbe_Enter(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);
        }

        private void tbe_MouseMove(object sender, MouseEventArgs e)
        {
            mv.setReactToNavControls(false);
        }
        private void testExp()
        {

            // Skipped while a preview is still running or when the expression did not compile.
            if (bgpre.IsBusy || currentMachine == null || currentMachine.method == null)
                return;


            if (labExp.InvokeRequired)
            {
                // Re-entered on the UI thread, because it reads controls and starts bgpre.
                this.Invoke(new simpleDelegate(this.testExp));
                return;
            }

            if (tbe.Text.Length == 0)
                return;
            labExp.Text = "Expression:";
            preExp = tbe.Text;
            // CHANNEL NAME:   
            if (preExp.IndexOf("=") > 0)
            {
                // The label says whether the target channel will be extended or created, and only
                // the right side is kept for the preview.
                string newChannelName = preExp.Substring(0, preExp.IndexOf("="));
                if (mv.getGPbyName(newChannelName) != null)
                    labExp.Text = "Expression (new datacache will be added to channel " + newChannelName + "):";
                else
                    labExp.Text = "Expression (new channel " + newChannelName + " will be created):";

                preExp = preExp.Substring(preExp.IndexOf("=") + 1);
            }

            if (graphPanel.traceDataIndex < 0)
                graphPanel.traceDataIndex = 0;

            // Cursor-only mode evaluates just the trace sample.
            preMinData = (int)graphPanel.traceDataIndex;
            preMaxData = (int)graphPanel.traceDataIndex;

            if (rbWindow.Checked)
            {
                preMinData = graphPanel.leftI;
                preMaxData = graphPanel.rightI;

                // Window preview is capped at 5001 samples: leftI 1000 and rightI 9000 give the
                // range 1000..6000.
                if (preMaxData > preMinData + 5000)
                    preMaxData = preMinData + 5000;
            }
            bgpre.RunWorkerAsync();
        }

        object[] fillParameters(object[]p, int sample)
        {

            // Builds the argument array for one sample in paramsNamesList order, which matches
            // p0..pN of the compiled Evaluate method.
            for (int i = 0; i < p.Length; i++)
            {
                // Cleared first because callers reuse the same array across samples.
                p[i] = null;
                // name of channel was successfully matched
                if (currentMachine.channelsList[i] != null)
                {
                    // it was VAL:
                    if (currentMachine.after_string[i].Equals("VAL"))
                        p[i] = currentMachine.channelsList[i].dataCache[currentMachine.channelsList[i].currentDataChace].data[sample];

                    // it was DN: diffn
                    if (currentMachine.after_string[i].Equals("DN") && sample > 0)
                    {
                        // DN is the change from the previous sample. At sample 0 the slot stays
                        // null, which reflection passes to the float parameter as 0.
                        float v1 = currentMachine.channelsList[i].dataCache[currentMachine.channelsList[i].currentDataChace].data[sample - 1];
                        float v2 = currentMachine.channelsList[i].dataCache[currentMachine.channelsList[i].currentDataChace].data[sample];

                        p[i] = v2 - v1;
                    }

                    // it was DT:  Diff(... )* fq
                    if (currentMachine.after_string[i].Equals("DT") && sample > 0)
                    {
                        float v1 = currentMachine.channelsList[i].dataCache[currentMachine.channelsList[i].currentDataChace].data[sample - 1];
                        float v2 = currentMachine.channelsList[i].dataCache[currentMachine.channelsList[i].currentDataChace].data[sample];

                        // DT divides the change by the sample period, which multiplies it by the
                        // frequency. At 500 Hz, a step from 1.0 to 1.2 gives 100.
                        float xDistance = (1 / mainView.sampleFrequency);

                        p[i] = (v2 - v1) / (xDistance);
                    }

                }
                // this parameter is aliased by #sample/#time .... so must be compared directly with sample/time
                // translation sample -> time is done by the sample frequency
                if (currentMachine.paramsNamesList[i].Equals("#SAMPLE"))
                    p[i] = sample;
                // Names without a channel suffix are matched here against the sample index, its
                // time and the trace cursor.
                if (currentMachine.paramsNamesList[i].Equals("#TIME"))
                    p[i] = (float)sample / mainView.sampleFrequency;

                if (currentMachine.paramsNamesList[i].Equals("#TRACE_SAMPLE"))
                    p[i] = graphPanel.traceDataIndex;
                if (currentMachine.paramsNamesList[i].Equals("#TRACE_TIME"))
                    p[i] = mainView.sampleToTime(graphPanel.traceDataIndex);

            }
            return p;
        }

        private void bgpre_DoWork(object sender, DoWorkEventArgs e)
        {
            // One slot per sample of the inclusive range, stored at index s - preMinData.
            results = new float[preMaxData - preMinData  + 1];
            string basePath = preExp;

            
            int lastPerc = 0;
            // array of paramters:
            object[] p = new object[currentMachine.paramsNamesList.Count];
            // One Evaluator instance and one argument array serve the whole preview loop.
            object evaluator = Activator.CreateInstance(currentMachine.evaluatorType);
            for (int s = preMinData; s <= preMaxData; s++)
            {

                p = fillParameters(p, s);
                float.NaN.ToString();
                try
                {
                    float result = (float)currentMachine.method.Invoke(evaluator, p);
                    // testResult ends up as the last sample's value, which is what value-only mode
                    // displays.
                    testResult = result.ToString();
                    results[s - preMinData] = result;
                }
                catch (Exception err)
                {
                    testResult += err.Message;
                    // The first failing sample ends the preview, and its message is appended for
                    // display.
                    break;
                }
                // A one-sample range reports no progress, since the span would be zero.
                if (preMaxData != preMinData)
                {
                    var newPerc = (int)((float)(s - preMinData) / (float)(preMaxData - preMinData) * 100f);
                    if (newPerc != lastPerc)
                    {
                        bgpre.ReportProgress(newPerc );//progress is from 0 to 100
                        lastPerc = newPerc;
                    }
                }
             
            }

        }

        private void bgpre_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
            // Starts another preview only for a multi-sample range whose ends both differ from the
            // current window, meaning the window moved while the worker ran. Otherwise the
            // progress bar is cleared.
            if (preMinData != preMaxData && preMinData != graphPanel.leftI && preMaxData != graphPanel.rightI)
                testExp();
            else
                pgb.Value = 0;
            
            pbx.Refresh();
            
            
        }

        private void bgpre_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pgb.Value = e.ProgressPercentage;
            
        }

        private void rbWindow_CheckedChanged(object sender, EventArgs e)
        {
            testExp();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            evaluatorMachine b = new evaluatorMachine(tbe.Text);
        }

        private void checkBTN()
        {
            
            // Process needs a compiled expression and an '=', because bgw_DoWork takes the target
            // name from the text before it.
            btProc.Enabled = (currentMachine != null && currentMachine.method != null && tbe.Text.Contains("=")); 
        }

        private void tbe_Validated(object sender, EventArgs e)
        {
            // Re-checks the button when the text box loses focus.
            checkBTN();
        }
    }



}
