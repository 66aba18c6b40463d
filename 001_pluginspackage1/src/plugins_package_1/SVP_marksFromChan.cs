/*
 * Converts a channel whose values encode event codes into marks. When a channel is linked by
 * drag-and-drop or through the chooser, a preview scans its current data, counts how many runs
 * begin at each distinct value (optionally rounded) and lists them in a grid where the user ticks
 * values and edits labels. Pressing the process button starts a background worker that walks the
 * samples again, looks each value up in that grid list, and merges consecutive samples of one
 * ticked value into a single selection labelled with the row's Info text. The selections are
 * appended to graphPanel's shared selectionAreas list, and the completion handler refreshes the
 * main view. The vals list is shared by preview, grid and worker, and refrControls derives button
 * state from it and from the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using signalViewer;
using System.Threading;
using System.Linq;



namespace plugins_package_1
{
    public partial class SVP_marksFromChan : UserControl
    {

        List<selectionMember> marksList;
        /// <summary>
        /// Only the first linked channel is previewed and processed.
        /// </summary>
        List<graphPanel> linkedChannels = new List<graphPanel>();
        /// <summary>
        /// Set on Load when the control sits in a form.
        /// </summary>
        private mainView mv;
        string marksFilter = "";

        public string getDeveloperInfo() { return "Jan Novak, Example Institute, 2017"; }
        public string getDescription() { return "Derives marks from signal values"; }
        public string getCategory() { return "Detection"; }
        public string getName() { return "Marks from signal values"; }

        /// <summary>
        /// Signalled once the worker has finished building marks and set result.
        /// </summary>
        ManualResetEvent COMRE = new ManualResetEvent(false);
        private object result;
        private float bgwPercentDone;
        /// <summary>
        /// Grid rows, one per distinct value; every preview replaces the whole list.
        /// </summary>
        BindingList<valobject> vals = new BindingList<valobject>();

        public SVP_marksFromChan()
        {
            InitializeComponent();
            

            // Takes the marker form's default result without showing the dialog.
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(marksFilter);
            marksList = smf.result;


            refrControls();
        }




        private void bgw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The worker only ever reports 50, so this value is coarse.
            bgwPercentDone = e.ProgressPercentage;
        }

        private void pbx_Paint(object sender, PaintEventArgs e)
        {
           
        }

        /// <summary>
        /// Linear search for the first row whose value equals the input, or -1. With rounding, both
        /// sides are rounded first, so an input of 2.4 matches row 2; Math.Round rounds halves to
        /// even, so 2.5 also matches 2.
        /// </summary>
        int returnIndex(float value)
        {
            int ix = -1;
            for (int i = 0; i < vals.Count; i++)
            {
                float w = vals[i].Value;
                if (chbRound.Checked)
                {
                    w = (float)Math.Round(w);
                    value = (float)Math.Round(value);
                }
                if (w == value)
                {
                    ix = i;
                    return ix;
                }
                
            }
            return ix;
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // With no rows the worker ends without creating marks or signalling COMRE.
            if (vals == null||vals.Count==0) return;

            List<selectionMember> selections = new List<selectionMember>();

            // NaN equals nothing, so the first matching sample always opens a new selection.
            float lastValue = float.NaN;

            // Processing can only be enabled after a preview, and a preview needs a linked
            // channel.
            graphPanel gp = linkedChannels[0];
            for (int i = 0; i < gp.dataCache[gp.currentDataChace].data.Count; i++)
            {
                if (bgw.CancellationPending) { e.Cancel = true; return; }
                float currentValue = gp.dataCache[gp.currentDataChace].data[i];
                if (chbRound.Checked) currentValue = (float)Math.Round(currentValue);

                int ix = returnIndex(currentValue);
                if (ix == -1)
                {
                    // An unlisted value ends any current run, so a later match starts a new
                    // selection.
                    lastValue = currentValue;
                    continue;
                }
                else
                {
                    // Unticked values also break runs.
                    if (vals[ix].Use == false) { lastValue = currentValue; continue; }
                    // Example: samples 0,3,3,3,0,3 with only 3 ticked give selections [1..3] and
                    // [5..5].
                    if ((lastValue == currentValue)&&(selections.Count>0))
                    {
                        selections[selections.Count - 1].rightIndex = i;
                    }
                    else
                    {
                        selections.Add(new selectionMember(i, i, vals[ix].Info,gp));
                    }
                    lastValue = currentValue;

                    // Progress is reported only on matched samples whose index is a multiple of
                    // 10000.
                    if (i % 10000 == 0) { bgw.ReportProgress(50); }
                }

            }

            // Selections are added only after the full pass, so a cancelled run adds none.
            graphPanel.selectionAreas.AddRange(selections);
            mv.Invoke(new Action(() => MessageBox.Show(selections.Count.ToString() + " marks have been created"))); //the UI thread shows it: a box shown by the worker would disable and activate the main window from the worker thread

            result = new object();
            COMRE.Set(); //signal work is done
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and resets the button text before the view redraws the new
            // marks.
            refrControls();
            mv.refreshMarks();
            mv.rebuiltAndRedrawAll();
        }

        /// <summary>
        /// Picks a marker set, and the chosen filter is reused the next time the dialog opens.
        /// </summary>
        private void btMarks_Click(object sender, EventArgs e)
        {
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
        /// Rebuilds the preview, which replaces the grid rows and loses the user's ticks and
        /// labels.
        /// </summary>
        public void doExternalRefresh()
        {
            refrControls();
            doPreviewWork();
        }

        public void presetBeforeLoaded()
        {

        }

        public void presetLoaded()
        {
            refrControls();
        }

        private void SVP_plugin_v3_Load(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                mv = (mainView)Application.OpenForms[0];                
            }            
        }

        /// <summary>
        /// Button text reflects the number of linked channels; Process is enabled only when at
        /// least one row is ticked, and its caption follows the worker state.
        /// </summary>
        private void refrControls()
        {
            btChannels.Text = "";
            if (linkedChannels.Count == 0)
            {
                btChannels.Text = "Drag a channel here or click";
            }
            if (linkedChannels.Count == 1) { btChannels.Text = "Channel : " + linkedChannels[0].channelName; }
            if (linkedChannels.Count > 1) { btChannels.Text = linkedChannels.Count.ToString() + " channels are choosed"; }

            int countUsed = 0;
            if (vals != null)
            {
                foreach (var t in vals)
                {
                    if (t.Use) countUsed++;
                }
            }

            btProcess.Enabled = (vals!= null)&&(countUsed>0);

            if (bgw.IsBusy && bgw.CancellationPending) btProcess.Text = "Wait for cancellation";
            if (bgw.IsBusy && !bgw.CancellationPending) btProcess.Text = "Cancel";
            if (!bgw.IsBusy) btProcess.Text = "Process";
        }

        private void doPreviewWork()
        {
            if (linkedChannels == null || (linkedChannels.Count==0)) return;

            graphPanel gp = linkedChannels[0];
            // This local list shadows the field until the result is copied into this.vals.
            List<float> vals = new List<float>();
            List<int> cnts = new List<int>();
            float lastValue = float.NaN;

            foreach(float a in gp.dataCache[gp.currentDataChace].data)
            {
                if (chbRound.Checked)
                {
                    // A sample equal to the previous one, compared after rounding, continues a run
                    // and is not counted; 1.2, 0.8, 1.4 count once as value 1.
                    if (Math.Round(a)==Math.Round(lastValue)) continue;
                }
                else
                {
                    if (a == lastValue) continue;
                }
                
                lastValue = a;             

                float b = a;
                if (chbRound.Checked) b = (float)Math.Round(a);

                int ix = vals.IndexOf(b);
                if (ix >=0)
                {
                    cnts[ix] = cnts[ix] + 1;
                }
                else
                {
                    vals.Add(b);
                    cnts.Add(1);

                    // More than 1000 distinct values aborts the preview and clears the grid, but
                    // the previous row list is kept.
                    if (vals.Count > 1000)
                    {
                        MessageBox.Show("Signal contains more than 1000 different values. It is very unlikely that it carries information connected to marks. Process aborted.", "Process aborted");
                        dgw.DataSource = null;
                        return;
                    }
                }

            }

            
            float[] aVals = vals.ToArray();
            int[] aCnts = cnts.ToArray();
            // Sorts values ascending and moves the counts with them, keeping pairs aligned.
            Array.Sort(aVals, aCnts);

            this.vals = new BindingList<valobject>();

            for(int i=0;i<aVals.Length;i++)
            {
                this.vals.Add(new valobject(aVals[i], aCnts[i]));
            }
            dgw.DataSource = this.vals;

            // Widths and read-only flags are set by column position; columns 1 and 2 are locked,
            // and the others stay editable.
            dgw.Columns[0].Width = 50;
            dgw.Columns[1].Width = 50;
            dgw.Columns[2].Width = 50;
            dgw.Columns[3].Width = 250;
            dgw.Columns[1].ReadOnly = true;
            dgw.Columns[2].ReadOnly = true;
            refrControls();
        }


        /// <summary>
        /// One grid row: Use ticks the value for processing, and Info becomes the mark label. A
        /// value of zero starts unticked, and every other value starts ticked.
        /// </summary>
        public class valobject
        {
            public bool Use { get; set; }
            public float Value { get; set; }
            public int Count { get; set; }
            public string Info { get; set; }
            public valobject(float val,int cnt)
            {
                Value = val;
                Info = "Type_"+val.ToString();
                if (val != 0) Use = true;
                Count = cnt;
            }
        }
     
        private void btChannels_DragDrop(object sender, DragEventArgs e)
        {
            // The dragged text is taken as a channel name.
            string s = e.Data.GetData(DataFormats.Text).ToString();

            try
            {
                // The dropped channel replaces any linked one, and the preview is rebuilt;
                // failures are logged and shown.
                linkedChannels.Clear();
                linkedChannels.Add(mv.getGPbyName(s));
                refrControls();
                doPreviewWork();
            }
            catch(Exception ex)
            {
                mainView.log(ex, "Error while drag&drop", this);
                MessageBox.Show("Error:" + ex.Message);
            }


        }

        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            string s = e.Data.GetData(DataFormats.Text)?.ToString();

            // The drop is allowed only when the text names an existing channel.
            if (mv.getGPbyName(s) != null)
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
            selectChannelForm scf = new selectChannelForm();
            scf.regenerateList(linkedChannels);
            if (scf.ShowDialog() == DialogResult.OK)
            {
                linkedChannels.Clear();
                for (int i = 0; i < scf.lv.SelectedItems.Count; i++)
                {
                    linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
                    // The break keeps only the first selected channel.
                    break;
                }
                refrControls();
                doPreviewWork();
            }
        }

        private void btProcess_Click(object sender, EventArgs e)
        {
            // The same button starts the worker or, while it runs, requests cancellation.
            if (!bgw.IsBusy) { bgw.RunWorkerAsync();}
            else { bgw.CancelAsync(); }
            refrControls();
        }

        private void dgw_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Grid clicks and edits can change which rows are ticked, so button state is
            // recomputed.
            refrControls();
        }

        private void dgw_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            refrControls();
        }
    }

}
