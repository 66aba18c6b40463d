/*
 * A WinForms control that scans the first linked channel for threshold events and turns them into
 * selection marks. Changing any setting calls proces, which runs doWork on the BackgroundWorker.
 * If a run is already going, repeatComputation makes the completion handler start another one, so
 * the latest settings win. doWork rebuilds the result list on each run, and bgw_RunWorkerCompleted
 * reports its count and enables export. Export appends result to graphPanel.selectionAreas,
 * refreshes the marks in the main view and closes the hosting form.
 */
using System;
using System.Collections.Generic;
using signalViewer;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;


namespace plugins_package_1
{
    public partial class SVP_ucPlugin : UserControl
    {

        /// <summary>
        /// Set when proces is called during a running computation. doWork clears it on start, and
        /// the completion handler restarts the worker while it is set.
        /// </summary>
        private bool repeatComputation = false;
        /// <summary>
        /// Main window, taken from the first open form on Load. It is used to look up channels by
        /// name and to refresh marks.
        /// </summary>
        private mainView mv;

        private System.ComponentModel.IContainer components;
        private Button butExport;
        private CheckBox chD;
        private Button butChans;
        private NumericUpDown nudUP;
        private NumericUpDown nud2;
        private BackgroundWorker bgw;
        private Label lbPreview;
        private Label label1;
        private TextBox tbINFO;
        private Label label2;
        private Label lbT;
        private RadioButton rb1;
        private GroupBox groupBox1;
        private RadioButton radioButton1;
        private GroupBox gb2;
        private RadioButton rb2;
        private RadioButton rbU2;
        private RadioButton rbGoThrough;
        private RadioButton rbStays;

        /* - Interface methods */
        public string getDeveloperInfo() { return "Example Developer, Example Lab, 2013"; }
        public string getDescription() { return "Threshold detector generated marks using input channel as trigger"; }
        public string getName() { return "Threshold (trigger)"; }
        public string getCategory() { return "Detection"; }

        /// <summary>
        /// Channels chosen by the user. doWork scans only element 0; the count only changes the
        /// button caption.
        /// </summary>
        List<graphPanel> linkedChannels = new List<graphPanel>();
        /// <summary>
        /// Marks found by the latest doWork run. A new list is made at the start of each run, and
        /// this list is appended to the selection areas on export.
        /// </summary>
        List<selectionMember> result = new List<selectionMember>();

        public string helpNamedDest = "SignalPlant.indd:Threshold (trigger):308";
        public string helpFile = "SignalPlant.pdf";


        public SVP_ucPlugin()
        {
            InitializeComponent();
        }

        private void cntr1_Load(object sender, EventArgs e)
        {
            // The cast throws if the first open form is not a mainView.
            mv = (mainView)Application.OpenForms[0];
            this.refrControls();
        }


        #region computation
        public void doWork()
        {
            // Cleared before the settings are read, so a proces call that arrives during this run
            // schedules one more run.
            repeatComputation = false;

            int lpos = 0; //: Current sample number

            // Any exception, such as having no linked channel, ends the scan quietly, and result
            // keeps the marks added up to that point.
            try
            {
                //- This plugin uses double values instead of float ones. Be careful.
                //-> Pick and prepare control parameters:
                bool actOnUpTransitsOne = this.rb1.Checked;
                // The first threshold opens marks and is also the level for the stays mode; the
                // second closes marks when they are not simple.
                double actBord = (double)nudUP.Value;
                bool actOnUpTransitsTwo = this.rbU2.Checked;
                double actBord2 = (double)nud2.Value;

                result = new List<selectionMember>(); //: Generated selection areas
                bool _opened = false;

                // Number of consecutive samples equal to the threshold that are needed before a
                // stays mark is made.
                int maxSamp = 3;


                int HowLongStays = 0;
                int HowLongStays_startinIndex = 0;

                //: Check all samples:
                for (lpos = 1; lpos < linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data.Count; lpos++)
                {
                    //: Take couple of succesive samples
                    float a1 = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[lpos - 1];
                    float a2 = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].data[lpos];

                    // In a crossing, a1 lies strictly on one side, so upSimple tells a rising
                    // crossing from a falling one. Example with threshold 0.5: a1 0.2 and a2 0.7
                    // is a rising crossing; a1 0.7 and a2 0.5 is a falling one; a1 0.5 and a2 0.7
                    // is not a crossing.
                    bool upSimple = a2 > a1;
                    bool simplebord1 = (a1 < actBord && a2 >= actBord) || (a1 > actBord && a2 <= actBord);
                    bool simplebord2 = (a1 < actBord2 && a2 >= actBord2) || (a1 > actBord2 && a2 <= actBord2);

                    //: Identify trigger condition
                    if (rbStays.Checked)
                    {
                        // The threshold is cast to float so that it compares at the sample's
                        // precision. Example: samples 4, 5 and 6 equal the threshold, so the run
                        // starts at 4, the count reaches 3 at 6 and one zero-width mark is placed
                        // at 4. Further equal samples only raise the count, so each run yields one
                        // mark.
                        if (a2 == (float)actBord)
                        {
                            //: Remember where the stay begins
                            if (HowLongStays == 0)
                            {
                                HowLongStays_startinIndex = lpos;
                            }
                            
                            //: Inc short sequence validator
                            HowLongStays++;

                            //: Create trigger mark
                            if (HowLongStays == maxSamp)
                            {
                                var tmpresult = new selectionMember(HowLongStays_startinIndex, HowLongStays_startinIndex, tbINFO.Text, linkedChannels[0]);
                                result.Add(tmpresult);
                            }
                        }
                        else
                        {
                            // Any other value resets the run, so each new run needs three new
                            // equal samples.
                            HowLongStays_startinIndex = 0;
                            HowLongStays = 0;
                        }
                    }
                    else if (!_opened && actOnUpTransitsOne == upSimple && simplebord1)
                    {
                        //: Create new mark
                        selectionMember M = new selectionMember(lpos, lpos, tbINFO.Text, linkedChannels[0]);
                        // In simple mode each crossing is a separate zero-width mark. Otherwise
                        // the mark stays open, and no new mark starts until it is closed.
                        result.Add(M);
                        if (!chD.Checked)
                        {
                            _opened = true;
                        }
                    }
                    else if (!chD.Checked)  //- Close the opened mark
                    {
                        // Closes the last mark, which is the open one, at a later crossing of the
                        // second threshold in the chosen direction. The sample that opened a mark
                        // cannot close it, because the else chain skips this branch on that
                        // sample.
                        if (_opened && actOnUpTransitsTwo == upSimple && simplebord2)
                        {
                            result[result.Count - 1].rightIndex = lpos;
                            _opened = false;
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }
        #endregion


        private void button1_Click(object sender, EventArgs e)
        {
            // The marks go into the collection reached through the graphPanel type, and
            // refreshMarks shows them before the plugin form closes.
            graphPanel.selectionAreas.AddRange(result);
            mv.refreshMarks();
            ParentForm.Close();
        }


        /* Misc methods */
        public void proces()
        {
            // Only one run happens at a time. A request made during a run is remembered and
            // replayed by bgw_RunWorkerCompleted, and export stays disabled until a run finishes.
            if (!bgw.IsBusy)
            {
                lbPreview.Text = "Wait...";
                bgw.RunWorkerAsync();
                butExport.Enabled = false;
            }
            else
            {
                repeatComputation = true;
            }
        }


        public void doExternalRefresh() { }
        private void ucPlugin_Paint(object sender, PaintEventArgs e) { }

        private void button2_DragEnter(object sender, DragEventArgs e)
        {
            string name = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(name) != null)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        private void button2_DragDrop(object sender, DragEventArgs e)
        {
            string name = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                linkedChannels[0] = mv.getGPbyName(name);
                this.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
                mainView.log( ex, "Error Automarker", this);
            }
        }

        private void chE_CheckedChanged( object sender, EventArgs e)	{ proces();}
        private void chD_CheckedChanged( object sender, EventArgs e)	{ refrControls();}
        public void presetBeforeLoaded()
        {
        }
        public void presetLoaded()
        {
            // Only rb1 and rbU2 carry Tags, so their partners are set to the opposite state here
            // to keep each pair consistent after loading.
            radioButton1.Checked = !rb1.Checked;
            rb2.Checked = !rbU2.Checked;
            this.proces();
            this.refrControls();
        }
        public void refrControls()
        {
            // Before the control is hosted there is nothing to update, and no computation is
            // started.
            if (this.ParentForm == null) return;
            butChans.Text = "";
            if (linkedChannels.Count == 0) { butChans.Text = "Drag a channel here or click"; }
            if (linkedChannels.Count == 1) { butChans.Text = "Channel : " + linkedChannels[0].channelName; }
            if (linkedChannels.Count > 1) { butChans.Text = linkedChannels.Count.ToString() + " channels"; }

            // Export is only disabled here. The completion handler enables it again when a run
            // finds marks.
            if (this.bgw.IsBusy || (linkedChannels.Count == 0 && (result == null || result.Count == 0))) { butExport.Enabled = false;}
            // Every refresh recomputes, so the handlers that call refrControls need no proces call
            // of their own.
            this.proces();
            // The closing threshold and its direction apply only when marks are not simple. The
            // opening direction applies only in goes-through mode.
            lbT.Enabled = !chD.Checked;
            nud2.Enabled = !chD.Checked;
            gb2.Enabled = !chD.Checked;
            groupBox1.Enabled = rbGoThrough.Checked;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            selectChannelForm SCF = new selectChannelForm();
            // The dialog is filled with the current selection. On OK the list is rebuilt by name
            // from the selected items.
            SCF.regenerateList(linkedChannels);
            if (SCF.ShowDialog() == DialogResult.OK)
            {
                linkedChannels.Clear();
                for (int pos = 0; pos < SCF.lv.SelectedItems.Count; pos++)
                {
                    linkedChannels.Add(mv.getGPbyName(SCF.lv.SelectedItems[pos].Text));
                }
                this.refrControls();
            }
        }
        private void nudUP_ValueChanged(object sender, EventArgs e) { this.proces(); }
        private void bgw_DoWork(object sender, DoWorkEventArgs e) { doWork(); }

        private void butChans_DragEnter(object sender, DragEventArgs e)
        {
            // With the null-conditional, a drag without text passes null to the lookup instead of
            // throwing here.
            string name = e.Data.GetData(DataFormats.Text)?.ToString();
            if (mv.getGPbyName(name) != null)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        private void butChans_DragDrop(object sender, DragEventArgs e)
        {
            string name = e.Data.GetData(DataFormats.Text).ToString();
            try
            {
                 // A dropped channel replaces the whole selection.
                 linkedChannels.Clear();
                 linkedChannels.Add(mv.getGPbyName(name));
                 this.refrControls();
            }
            catch (Exception ex) { MessageBox.Show("Error:" + ex.Message); }
        }
        private void nud2_ValueChanged(object sender, EventArgs e) { this.proces(); }
        private void chF_CheckedChanged(object sender, EventArgs e) { this.proces(); }


        private void bgw_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e)
        {
            // A queued request starts another run instead of reporting, so the preview still shows
            // Wait... and export stays disabled.
            if (repeatComputation) { bgw.RunWorkerAsync(); return; }

            if (result == null) { lbPreview.Text = "No results"; }
            else
            {
                lbPreview.Text = "=> " + result.Count.ToString() + " marks";
                butExport.Enabled = result.Count > 0;
            }
        }

        private void tbINFO_KeyUp(object sender, KeyEventArgs e)
        {
            // The INFO text is read inside doWork, so pressing Return rebuilds the marks with the
            // new text.
            if (e.KeyCode == Keys.Return) this.proces();
        }

        /// <summary>
        /// Radio buttons in one group uncheck each other, so the handlers on rb1 and rbU2 also fire
        /// when their partners are picked.
        /// </summary>
        private void rb1_CheckedChanged(object sender, EventArgs e) { proces(); }
        private void radioButton3_CheckedChanged(object sender, EventArgs e) { proces(); }

        private void rbStays_CheckedChanged(object sender, EventArgs e) { refrControls(); }
        private void rbGoThrough_CheckedChanged(object sender, EventArgs e) { refrControls(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The defaults are simple marks, goes-through mode, rising for the
        /// opening threshold and falling for the closing one. Both thresholds allow four decimals,
        /// and the sign bit in the last element of Minimum makes it the negative of Maximum.
        /// </summary>
        private void InitializeComponent()
        {
            this.butExport = new System.Windows.Forms.Button();
            this.chD = new System.Windows.Forms.CheckBox();
            this.butChans = new System.Windows.Forms.Button();
            this.nudUP = new System.Windows.Forms.NumericUpDown();
            this.nud2 = new System.Windows.Forms.NumericUpDown();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.lbPreview = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbINFO = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbT = new System.Windows.Forms.Label();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.gb2 = new System.Windows.Forms.GroupBox();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rbU2 = new System.Windows.Forms.RadioButton();
            this.rbGoThrough = new System.Windows.Forms.RadioButton();
            this.rbStays = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudUP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud2)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gb2.SuspendLayout();
            this.SuspendLayout();
            // 
            // butExport
            // 
            this.butExport.Enabled = false;
            this.butExport.Location = new System.Drawing.Point(11, 345);
            this.butExport.Name = "butExport";
            this.butExport.Size = new System.Drawing.Size(246, 43);
            this.butExport.TabIndex = 1;
            this.butExport.Text = "Generate marks";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.button1_Click);
            // 
            // chD
            // 
            this.chD.AutoSize = true;
            this.chD.Checked = true;
            this.chD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chD.Location = new System.Drawing.Point(11, 59);
            this.chD.Name = "chD";
            this.chD.Size = new System.Drawing.Size(115, 17);
            this.chD.TabIndex = 6;
            this.chD.Tag = "Simple:Checked";
            this.chD.Text = "Create simple mark";
            this.chD.UseVisualStyleBackColor = true;
            this.chD.CheckedChanged += new System.EventHandler(this.chD_CheckedChanged);
            // 
            // butChans
            // 
            this.butChans.AllowDrop = true;
            this.butChans.Location = new System.Drawing.Point(11, 10);
            this.butChans.Name = "butChans";
            this.butChans.Size = new System.Drawing.Size(246, 37);
            this.butChans.TabIndex = 22;
            this.butChans.Text = "(Choose channel)";
            this.butChans.UseVisualStyleBackColor = true;
            this.butChans.Click += new System.EventHandler(this.button2_Click);
            this.butChans.DragDrop += new System.Windows.Forms.DragEventHandler(this.butChans_DragDrop);
            this.butChans.DragEnter += new System.Windows.Forms.DragEventHandler(this.butChans_DragEnter);
            // 
            // nudUP
            // 
            this.nudUP.DecimalPlaces = 4;
            this.nudUP.Location = new System.Drawing.Point(185, 94);
            this.nudUP.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nudUP.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.nudUP.Name = "nudUP";
            this.nudUP.Size = new System.Drawing.Size(77, 20);
            this.nudUP.TabIndex = 23;
            this.nudUP.Tag = "StartF:NUD_Value";
            this.nudUP.ValueChanged += new System.EventHandler(this.nudUP_ValueChanged);
            // 
            // nud2
            // 
            this.nud2.DecimalPlaces = 4;
            this.nud2.Location = new System.Drawing.Point(185, 202);
            this.nud2.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nud2.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.nud2.Name = "nud2";
            this.nud2.Size = new System.Drawing.Size(77, 20);
            this.nud2.TabIndex = 24;
            this.nud2.Tag = "endF:NUD_Value";
            this.nud2.ValueChanged += new System.EventHandler(this.nud2_ValueChanged);
            // 
            // bgw
            // 
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // lbPreview
            // 
            this.lbPreview.AutoSize = true;
            this.lbPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbPreview.Location = new System.Drawing.Point(22, 316);
            this.lbPreview.Name = "lbPreview";
            this.lbPreview.Size = new System.Drawing.Size(27, 20);
            this.lbPreview.TabIndex = 25;
            this.lbPreview.Text = "---";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 294);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 26;
            this.label1.Text = "Mark INFO field";
            // 
            // tbINFO
            // 
            this.tbINFO.Location = new System.Drawing.Point(135, 291);
            this.tbINFO.Name = "tbINFO";
            this.tbINFO.Size = new System.Drawing.Size(127, 20);
            this.tbINFO.TabIndex = 27;
            this.tbINFO.Text = "TRIG";
            this.tbINFO.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbINFO_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "when signal";
            // 
            // lbT
            // 
            this.lbT.AutoSize = true;
            this.lbT.Location = new System.Drawing.Point(28, 202);
            this.lbT.Name = "lbT";
            this.lbT.Size = new System.Drawing.Size(143, 13);
            this.lbT.TabIndex = 29;
            this.lbT.Text = "and then goes through value";
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Location = new System.Drawing.Point(41, 19);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(37, 17);
            this.rb1.TabIndex = 30;
            this.rb1.TabStop = true;
            this.rb1.Tag = "ups:rbChecked";
            this.rb1.Text = "up";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new System.EventHandler(this.rb1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.rb1);
            this.groupBox1.Location = new System.Drawing.Point(26, 145);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 44);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "and is going";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(137, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(51, 17);
            this.radioButton1.TabIndex = 31;
            this.radioButton1.Text = "down";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // gb2
            // 
            this.gb2.Controls.Add(this.rb2);
            this.gb2.Controls.Add(this.rbU2);
            this.gb2.Location = new System.Drawing.Point(26, 223);
            this.gb2.Name = "gb2";
            this.gb2.Size = new System.Drawing.Size(236, 44);
            this.gb2.TabIndex = 32;
            this.gb2.TabStop = false;
            this.gb2.Text = "and is going";
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Checked = true;
            this.rb2.Location = new System.Drawing.Point(137, 19);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(51, 17);
            this.rb2.TabIndex = 31;
            this.rb2.TabStop = true;
            this.rb2.Text = "down";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rbU2
            // 
            this.rbU2.AutoSize = true;
            this.rbU2.Location = new System.Drawing.Point(41, 19);
            this.rbU2.Name = "rbU2";
            this.rbU2.Size = new System.Drawing.Size(37, 17);
            this.rbU2.TabIndex = 30;
            this.rbU2.Tag = "upe:rbChecked";
            this.rbU2.Text = "up";
            this.rbU2.UseVisualStyleBackColor = true;
            this.rbU2.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // rbGoThrough
            // 
            this.rbGoThrough.AutoSize = true;
            this.rbGoThrough.Checked = true;
            this.rbGoThrough.Location = new System.Drawing.Point(92, 82);
            this.rbGoThrough.Name = "rbGoThrough";
            this.rbGoThrough.Size = new System.Drawing.Size(87, 17);
            this.rbGoThrough.TabIndex = 33;
            this.rbGoThrough.Tag = "goesthrough:rbChecked";
            this.rbGoThrough.Text = "goes through";
            this.rbGoThrough.UseVisualStyleBackColor = true;
            this.rbGoThrough.CheckedChanged += new System.EventHandler(this.rbGoThrough_CheckedChanged);
            // 
            // rbStays
            // 
            this.rbStays.AutoSize = true;
            this.rbStays.Location = new System.Drawing.Point(92, 106);
            this.rbStays.Name = "rbStays";
            this.rbStays.Size = new System.Drawing.Size(61, 17);
            this.rbStays.TabIndex = 34;
            this.rbStays.Tag = "stays:rbChecked";
            this.rbStays.Text = "stays at";
            this.rbStays.UseVisualStyleBackColor = true;
            this.rbStays.CheckedChanged += new System.EventHandler(this.rbStays_CheckedChanged);
            // 
            // SVP_ucPlugin
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbStays);
            this.Controls.Add(this.rbGoThrough);
            this.Controls.Add(this.gb2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbT);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbINFO);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbPreview);
            this.Controls.Add(this.nud2);
            this.Controls.Add(this.nudUP);
            this.Controls.Add(this.butChans);
            this.Controls.Add(this.chD);
            this.Controls.Add(this.butExport);
            this.Name = "SVP_ucPlugin";
            this.Size = new System.Drawing.Size(281, 405);
            this.Load += new System.EventHandler(this.cntr1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucPlugin_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.nudUP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gb2.ResumeLayout(false);
            this.gb2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
