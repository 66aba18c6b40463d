/*
 * Runs one chosen script over a list of signal files. Files dragged onto the list box, or loaded
 * from a text file, go into the static filenames list. Scripts come from every file in the plugin
 * folder and fill the combo box. On Process, a BackgroundWorker takes files from the front of the
 * list one at a time. For each file it asks mainView to load it, runs the selected script, and
 * reports progress. The progress handler, on the UI thread, shows the worker's last message,
 * redraws the remaining list and estimates the time left. refrControls rebuilds the combo box,
 * list, labels and button state from this shared static state after every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;

namespace plugins_package_special {
    public partial class SVP_Batch : UserControl {
        public string helpNamedDest = "SignalPlant.indd:Batch:311";
        public string helpFile = "SignalPlant.pdf";
        /// <summary>
        /// Static, so every instance of the control shares one list. The worker removes index 0
        /// after each finished file, so at any moment the list holds only the files still to
        /// process.
        /// </summary>
        static List<string> filenames = new List<string>();
        static List<string> filenamesProcessed = new List<string>();
        /// <summary>
        /// Rebuilt by refrControls in the same order as cbs.Items, so selectedIDX indexes both; -1
        /// means no script has been chosen yet.
        /// </summary>
        public static List<script> scripts = new List<script>();
        public static int selectedIDX = -1;
        /// <summary>
        /// Written by the worker thread and read then cleared by bw_ProgressChanged on the UI
        /// thread, so each message is appended to the output once.
        /// </summary>
        public static string actualMessage = "";
        delegate string stringDelegate(string value);
        Stopwatch sw = new Stopwatch();
        public int totalCount;
        private mainView mv;


        /// <summary>
        /// A relative name, so it resolves against the process's current directory; the worker
        /// rewrites it before each file, and "Load non-computed" reads it back.
        /// </summary>
        string filenameUncomputed = "non-computed.txt";

        public String getDeveloperInfo() {
            return "Example Lab, 2014";
        }
        public String getDescription() {
            return "Batch script";
        }
        public String getCategory() {
            return "Maintenance";
        }

        public String exprs = "";

        public String getName() {
            return "Batch";
        }

        public void doExternalRefresh() {
            if (this.ParentForm != null)
                refrControls();
            
        }

        public void presetLoaded() {
            if (this.ParentForm == null) return;
            doExternalRefresh();
        }

        public void presetBeforeLoaded() {
            doExternalRefresh();
        }



        /// <summary>
        /// Recurses through all subdirectories and appends every file whose extension, as
        /// Path.GetExtension returns it with the leading dot, is in
        /// mainView.recognizableExtensions. Paths are appended without checking for duplicates.
        /// </summary>
        public static void searchDirectory(string targetDirectory) {
            foreach (string file in Directory.GetFiles(targetDirectory)) {
                if (mainView.recognizableExtensions.Contains(Path.GetExtension(file))) {
                    filenames.Add(file);
                }
            }

            foreach (string subDirectory in Directory.GetDirectories(targetDirectory)) {
                searchDirectory(subDirectory);
            }
        }

        /// <summary>
        /// Returns early when the control has no parent form yet or is called off the UI thread, so
        /// the constructor's call does nothing.
        /// </summary>
        private void refrControls() {
            if (this.ParentForm == null) return;

            if (cbs.InvokeRequired) return;

            string pluginFolder = mainView.getPluginDir();
            string[] physical = Directory.GetFiles(pluginFolder);
            cbs.Items.Clear();
            List<script> listed = new List<script>(); //the scripts as the folder holds them now, in the order of cbs

            foreach (var p in physical) {
                script S = new script(p);
                cbs.Items.Add(S);
                listed.Add(S);
            }
            scripts = listed;
            if (scripts.Count <= 0) tbd.Text = "No scripts found in " + pluginFolder;

            if (selectedIDX == -1 && cbs.Items.Count > 0) {
                cbs.SelectedIndex = 0;
                selectedIDX = 0;
            }

            button1.Enabled = scripts.Count > 0;

            // Keeps the list selection across the rebuild when the old index still exists.
            int oldIndex = lb.SelectedIndex;
            lb.Items.Clear();
            lb.Items.AddRange(filenames.ToArray());

            if (oldIndex >= 0 && oldIndex < lb.Items.Count) lb.SelectedIndex = oldIndex;

            btProc.Enabled = lb.Items.Count > 0 && selectedIDX >= 0 && selectedIDX < scripts.Count; //a run needs files and a chosen script

            // The placeholder is added after btProc's Enabled test, so an empty list never enables
            // processing.
            if (lb.Items.Count == 0) lb.Items.Add("Drag a file or a directory here...");

            lbFS.Text = lb.Items.Count + " files will be processed.";

            if (selectedIDX >= 0 && selectedIDX < scripts.Count) {
                tbd.Text = scripts[selectedIDX].filename;

                tbd.Text += "\r\n \r\n Description:";

                foreach (string S in scripts[selectedIDX].description) tbd.Text += "\r\n" + S;

                tbd.Text += "\r\n \r\n Code:";

                foreach (string S in scripts[selectedIDX].code) tbd.Text += "\r\n" + S;
            }

            // One button both starts and cancels, so its caption follows the worker's state.
            if (!bw.IsBusy) {
                btProc.Text = "Process";
            }
            else {
                if (bw.CancellationPending)
                    btProc.Text = "Wait for cancellation";
                else
                 btProc.Text = "Cancel";
            }
        }


        public SVP_Batch()
            : base() {

            this.InitializeComponent();
            refrControls();
        }

        private void lb_DragEnter(object sender, DragEventArgs e) {
            if (bw.IsBusy) {
                e.Effect = DragDropEffects.None;
                return;
            }
            // If mainView does not accept the drag, it is accepted only when every dropped path is
            // an existing directory. Any exception while reading the drop data leaves Effect as
            // set so far.
            if (mainView.canDragBeLoaded(e)) {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            try {
                string[] filez = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                e.Effect = DragDropEffects.Copy;
                foreach (var d in filez) {
                    if (!Directory.Exists(d)) {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Directories are expanded recursively with the extension filter. Paths that are not
        /// directories are added as they are, with no extension check.
        /// </summary>
        private void lb_DragDrop(object sender, DragEventArgs e) {
            if (bw.IsBusy) return;
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            Application.UseWaitCursor = true;
            if (files != null && files.Length > 0) {
                foreach (var f in files) {
                    if (Directory.Exists(f)) {
                        searchDirectory(f);
                    }
                    else {
                        filenames.Add(f);
                    }
                }
            }
            Application.UseWaitCursor = false;

            refrControls();
        }

        private void lb_KeyPress(object sender, KeyPressEventArgs e) {

        }

        private void lb_KeyDown(object sender, KeyEventArgs e) {
            if (bw.IsBusy) return; //the worker takes the files from the list
            // filenames.Remove drops only the first matching path, and the placeholder text
            // matches nothing.
            if (e.KeyValue == 46) { // delete key
                int oldIndex = lb.SelectedIndex;

                for (int i = 0; i < lb.SelectedItems.Count; i++)
                    filenames.Remove((string)lb.SelectedItems[i]);
                {
                    // Clamps the old selection to the shortened list. For example, deleting the
                    // last of 5 files, at index 4, leaves 4 files, so index 3 is selected.
                    if (oldIndex >= filenames.Count)
                        oldIndex = filenames.Count - 1;
                    if (oldIndex >= 0) lb.SelectedIndex = oldIndex;
                }
                refrControls();
            }
        }

        private void SVP_Batch_Load(object sender, EventArgs e) {
            // Takes the first open form as the main view; the cast throws if that form is not a
            // mainView.
            mv = (mainView)(Application.OpenForms[0]);
            // Clearing here means a freshly loaded control starts with an empty file list, even
            // though the list is static.
            filenames.Clear();
            refrControls();
        }

        /// <summary>
        /// Without Shift, it removes paths that contain the filter text. With Shift held
        /// (mainView.shiftKey), it removes those that do not. Each removal restarts the scan. For
        /// example, [a1, b2, a3] with "a" and no Shift loses a1, then a3, leaving [b2]. An empty
        /// filter matches every path, so it clears the list, or with Shift keeps it all.
        /// </summary>
        public void doRemove() {
            if (bw.IsBusy) return;
            bool removed = true;
            while (removed) {
                removed = false;
                bool include = mainView.shiftKey;
                for (int i = 0; i < filenames.Count; i++) {
                    if (filenames[i].Contains(tbRem.Text) && !include || (!filenames[i].Contains(tbRem.Text) && include)) {
                        filenames.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
            }

            refrControls();
        }

        private void button2_Click(object sender, EventArgs e) {
            doRemove();
        }

        private void tbRem_KeyPress(object sender, KeyPressEventArgs e) {
            // Character 13 is Enter, which also arrives with Shift held; doRemove reads Shift
            // itself.
            if (e.KeyChar == (char)13) {
                doRemove();
            }
        }

        private void cbs_SelectedIndexChanged(object sender, EventArgs e) {
            selectedIDX = cbs.SelectedIndex;
            refrControls();
        }

        private void lb_SelectedIndexChanged(object sender, EventArgs e) {

        }

        private void btProc_Click(object sender, EventArgs e) {
            doWork();
        }

        /// <summary>
        /// Toggles the run: it starts the worker when idle, otherwise requests cancellation.
        /// </summary>
        private void doWork() {
            filenamesProcessed.Clear();
            if (!bw.IsBusy) {
                mv.doNotRedraw = true;
                // totalCount is the progress denominator and is fixed for the whole run; sw times
                // the run for the average per file.
                totalCount = filenames.Count;
                sw.Restart();
                tbOutput.Text = "Start processing at " + DateTime.Now.ToShortTimeString();
                bw.RunWorkerAsync();
            }
            else {
                // Only a request: the worker checks CancellationPending before each file and after
                // LOAD, so a script that is already running finishes first.
                bw.CancelAsync();
                mv.doNotRedraw = false;
            }
            refrControls();
        }

        /// <summary>
        /// Overwrites the file with one path per line. A failure is logged and returns false.
        /// </summary>
        private bool saveFilenames(string fname) {
            try {

                using (StreamWriter outf = new StreamWriter(fname)) {
                    for (int i = 0; i < filenames.Count; i++) {
                        outf.WriteLine(filenames[i]);
                    }
                }
            }
            catch (Exception e) {
                mainView.log(e, "autosave filelist", this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the worker thread. The list is saved before the head file is processed, so the
        /// saved list still contains that file if the run stops during it. A cancellation after
        /// LOAD skips the script and leaves the file in the list.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e) {
            while (filenames.Count > 0 && !bw.CancellationPending) {
                saveFilenames(filenameUncomputed); //autosave of unfinished list of files

                actualMessage = "\r\n" + "Loading " + filenames[0];
                // Calls mainView.processCommand directly from this thread; its result replaces the
                // "Loading" message.
                actualMessage = sendCommandMainThread("LOAD " + filenames[0]);
                if (bw.CancellationPending)
                    break;
                scripts[selectedIDX].run(true);

                filenames.RemoveAt(0);
                // Fraction done. For example, with totalCount 4 and 3 files left, P = 1 − 3/4 =
                // 0.25, reported as 25.
                float P = 1.0f - ((float)filenames.Count / totalCount);
                bw.ReportProgress((int)(P * 100));
            }
            // Reached only when the loop ends normally. If the script throws,
            // bw_RunWorkerCompleted lifts the flag instead.
            mv.doNotRedraw = false;
            mv.rebuiltAndRedrawAll();
        }

        string sendCommandMainThread(string command) {
            return mainView.processCommand(command);
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            tbOutput.Text += actualMessage;
            actualMessage = "";
            lb.Items.Clear();
            lb.Items.AddRange(filenames.ToArray());
            lbFS.Text = filenames.Count.ToString() + " files to process.";
            pbar.Value = e.ProgressPercentage;

            // Despite its name, avgmsperfile is in seconds, since the milliseconds are multiplied
            // by 0.001. For example, 3 of 10 files done in 6000 ms gives 2 s per file and an
            // estimate of 7 × 2 = 14 s.
            float processedfiles = totalCount - filenames.Count;
            float avgmsperfile = (float)sw.ElapsedMilliseconds * 0.001f / processedfiles;
            float est = (float)(totalCount - processedfiles) * avgmsperfile;

            avgLabel.Text = processedfiles.ToString() + " out of " + totalCount.ToString() + " files were processed. " +
                "Average computing time : " + avgmsperfile.ToString("0.000") + " s. Time to end: " + est.ToString("0") + " s.";
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null) {
                mv.doNotRedraw = false; //the worker stopped before it could lift the flag
                mv.rebuiltAndRedrawAll();
                tbOutput.Text += "\r\n" + " Processing stopped by an error: " + e.Error.Message;
            }
            else
                tbOutput.Text += "\r\n" + " Processing completed at " + DateTime.Now.ToShortTimeString();
            // The worker is no longer busy here, so refrControls resets the button caption to
            // "Process".
            refrControls();
            pbar.Value = 0;
        }

        private void lb_DrawItem(object sender, DrawItemEventArgs e) {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            int i = e.Index;
            if (i < 0) return;
            if (i % 2 == 0) {
                e.Graphics.FillRectangle(Brushes.PaleVioletRed, e.Bounds);
            }
            if (lb.SelectedItem == lb.Items[i])
                e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
            e.Graphics.DrawString(lb.Items[i].ToString(), lb.Font, Brushes.Black, e.Bounds);
        }

        private void button1_Click(object sender, EventArgs e) {
            if (fbd.ShowDialog() == DialogResult.OK) {
                // The chosen folder is stored as the global variable "@outputDir" and shown as the
                // button's caption.
                globalVariables.setVar("@outputDir", fbd.SelectedPath);
                button1.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Refuses while the worker runs. It clears the list before reading, so a read failure
        /// partway leaves only the lines read so far. Every line, empty ones included, is added as
        /// a path.
        /// </summary>
        private bool loadSelection(string fromFile) {
            if (bw.IsBusy) return false;
            try {
                filenames.Clear();
                using (StreamReader f = new StreamReader(fromFile)) {
                    while (!f.EndOfStream) {
                        filenames.Add(f.ReadLine());
                    }
                }
            }
            catch (Exception e) {
                mainView.log(e, "loading filelist", this);
                return false;
            }

            return true;
        }

        private void button2_Click_1(object sender, EventArgs e) {
            // Reloads the remaining list that bw_DoWork saved before its last file.
            loadSelection(filenameUncomputed);

            refrControls();
        }
        
        private void button3_Click(object sender, EventArgs e) {

            if (sfd.ShowDialog() == DialogResult.OK) saveFilenames(sfd.FileName);
        }

        private void button4_Click(object sender, EventArgs e) {
            if (ofd.ShowDialog() == DialogResult.OK)
                loadSelection(ofd.FileName);
            refrControls();
        }

        private void SVP_Batch_LocationChanged(object sender, EventArgs e) {

        }

     




    }
}
