using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using signalViewer.Properties;

namespace signalViewer
{
    /// <summary>
    /// commands, files, plugins and undo of marks
    /// </summary>
    public partial class mainView : Form, IMessageFilter
    {
        #region commands
        /// <summary>
        /// Holds internal and plugin commands; processCommand takes the first one whose method name
        /// matches.
        /// </summary>
        public static List<registeredCommand> allCommands = new List<registeredCommand>(); //internal and plugin commands
        public bool cancelRunningScript = false;

        /// <summary>
        /// runs one script line: the first word is the command (method COMMAND_word), the whole line is its parameter
        /// </summary>
        public static string processCommand(string line)
        {
            mainView mv = returnMV();
            // Commands always run on the UI thread; a call from another thread waits there for the
            // result.
            if (mv != null && mv.InvokeRequired)
                return (string)mv.Invoke(new Func<string, string>(processCommand), line);
            line = line.Trim();
            // Only the first word is matched, case-sensitively, to COMMAND_<word>: "FILTER a b"
            // calls COMMAND_FILTER with the whole line "FILTER a b".
            string command = line.Split(' ')[0];
            foreach (registeredCommand rc in allCommands)
            {
                if (rc.method != null && rc.method.Name.Equals("COMMAND_" + command))
                    return rc.runCommand(line);
            }
            return "Unknown command: " + command;
        }

        /// <summary>
        /// text inside the first brackets, decimal point converted to the local one: CHANNEL(V1|V2) gives V1|V2
        /// </summary>
        public static string insideAbbrevs(string input)
        {
            // Every '.' is replaced before extraction, so file names go through
            // insideAbbrevsString instead.
            return insideAbbrevsString(input.Replace('.', wdp));
        }

        /// <summary>
        /// text inside the first brackets as it is (file names)
        /// </summary>
        public static string insideAbbrevsString(string input)
        {
            int s = input.IndexOf("(");
            // e is the index just before ")": "CHANNEL(V1|V2)" gives s = 7, e = 12 and
            // Substring(8, 5) = "V1|V2".
            int e = input.IndexOf(")") - 1;
            // No brackets, ")" before "(", or an empty "()" return the input unchanged. The text
            // ends at the first ")", even with nested brackets.
            if (s < 0 || e < 0 || e <= s) return input;
            return input.Substring(s + 1, e - s);
        }

        /// <summary>
        /// Filter of channel names: terms separated by ; or |, a channel respects the filter when its name contains any term
        /// and none of the terms starting with ! (A;V|C;!2 chooses VA, VC, BC, VBC but not A2). * means all.
        /// </summary>
        public static bool respectsFilter(string name, string filter)
        {
            bool included = false, anyPositive = false;
            // An empty filter has no terms and lets every name through; a filter of only ! terms
            // keeps all names that are not excluded.
            foreach (string term in filter.Split(new char[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (term[0] == '!')
                {
                    // An exclusion wins at once, whatever its position; a lone "!" is ignored.
                    // Matching is case-sensitive.
                    if (term.Length > 1 && name.Contains(term.Substring(1))) return false;
                }
                else
                {
                    anyPositive = true;
                    if (term.Equals("*") || name.Contains(term)) included = true;
                }
            }
            return included || !anyPositive;
        }

        public static float convertToSingleGeneral(string s)
        {
            // A comma is always read as the decimal point, so "1,5" and "1.5" both give 1.5 under
            // any culture.
            return float.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static double convertToDoubleGeneral(string s)
        {
            return double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Pearson correlation coefficient
        /// </summary>
        public static float Correlation(float[] a, float[] b)
        {
            // Extra values of the longer array are ignored.
            int n = Math.Min(a.Length, b.Length);
            double ma = 0, mb = 0;
            for (int i = 0; i < n; i++) { ma += a[i]; mb += b[i]; }
            ma /= n; mb /= n;
            double sab = 0, saa = 0, sbb = 0;
            for (int i = 0; i < n; i++)
            {
                double da = a[i] - ma, db = b[i] - mb;
                sab += da * db; saa += da * da; sbb += db * db;
            }
            // A constant input or empty arrays give 0/0, so NaN; {1,2,3} with {2,4,6} gives 1.
            return (float)(sab / Math.Sqrt(saa * sbb));
        }

        /// <summary>
        /// backward difference, first value 0
        /// </summary>
        public static float[] derivate(float[] x)
        {
            float[] d = new float[x.Length];
            // d[0] stays 0: {1, 4, 9} gives {0, 3, 5}.
            for (int i = 1; i < x.Length; i++) d[i] = x[i] - x[i - 1];
            return d;
        }

        public static float[] absBlock(float[] x)
        {
            float[] a = new float[x.Length];
            for (int i = 0; i < x.Length; i++) a[i] = Math.Abs(x[i]);
            return a;
        }

        /// <summary>
        /// index of the centre of mass of a (nonnegative) block, and its maximum
        /// </summary>
        public static float returnCenterOfMass(float[] x, out float max)
        {
            double sum = 0, moment = 0;
            max = float.MinValue;
            for (int i = 0; i < x.Length; i++)
            {
                sum += x[i];
                // Example: {0, 1, 3} gives sum 4 and moment 7, so the centre is 1.75 and max is 3.
                moment += i * (double)x[i];
                if (x[i] > max) max = x[i];
            }
            // An empty array returns -0.5, with max left at float.MinValue.
            if (sum == 0) return (x.Length - 1) / 2f; //no mass: the middle
            return (float)(moment / sum);
        }
        #endregion

        #region plugins
        public generalPlugin getPlugin(string name)
        {
            // plugins is searched before ioPlugins and the first name match wins; a list not yet
            // created is skipped.
            foreach (List<generalPlugin> l in new List<generalPlugin>[] { plugins, ioPlugins })
            {
                if (l == null) continue;
                foreach (generalPlugin g in l)
                    if (g.name.Equals(name)) return g;
            }
            return null;
        }

        /// <summary>
        /// opens a plugin in its own window at a screen position, gp is the channel to work on
        /// </summary>
        public void executePluginToForm(generalPlugin p, graphPanel gp, Point screenPos)
        {
            // Set first so that the plugin opened next works on gp.
            agp = gp;
            openPluginForm(p, screenPos);
        }

        /// <summary>
        /// opens a plugin in its own window and hands it a parameter (a marker for Marker edit)
        /// </summary>
        public void executePluginToFormWithParameter(generalPlugin p, selectionMember sm, Point screenPos)
        {
            standardPluginForm spf = openPluginForm(p, screenPos);
            if (spf != null) spf.setParameter(sm); //after Show: the plugin's Load has found mainView already
        }

        private standardPluginForm openPluginForm(generalPlugin p, Point screenPos)
        {
            object instance = p.newInstance();
            // A plugin that gives no instance opens no window.
            if (instance == null) return null;
            standardPluginForm spf = new standardPluginForm(p, instance);
            pluginForms.Add(spf);
            // A manual start position is needed for Location to take effect.
            spf.StartPosition = FormStartPosition.Manual;
            spf.Location = screenPos;
            spf.Show();
            return spf;
        }

        /// <summary>
        /// opens a web link: on Windows the shell hands it to the browser, elsewhere xdg-open does
        /// </summary>
        public static void openUrl(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url.Contains("://") ? url : "http://" + url); //xdg-open takes an address without a scheme for a file
            else Process.Start(url);
        }

        /// <summary>
        /// folder of the plugin scripts that Batch lists, every file a script (Settings.scriptsPath, else "scripts" beside the program)
        /// </summary>
        public static string getPluginDir()
        {
            string dir = Settings.Default.scriptsPath;
            // CreateDirectory creates the folder if it is missing and returns the existing one
            // unchanged otherwise.
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) dir = Directory.CreateDirectory(Path.Combine(Application.StartupPath, "scripts")).FullName;
            return dir;
        }

        public static mainView returnMV()
        {
            // The first open mainView; null before the form is open or after it is closed.
            foreach (Form f in Application.OpenForms)
                if (f is mainView) return (mainView)f;
            return null;
        }
        #endregion

        #region files
        private FileStream fileStream;
        public static Exception lastLoadingException = null;
        public static string loadingErrorMessage = "";
        public static bool openingSegment = false;
        public static string tagFileName = "";
        public static List<string> recognizableExtensions = new List<string>(); //".d", ".txt"...
        public static Stopwatch currentIOstopwatch = new Stopwatch();

        public graphPanel getGPbyName(string name)
        {
            foreach (graphPanel gp in gpList)
                if (gp.channelName.Equals(name)) return gp;
            return null;
        }

        /// <summary>
        /// removes all channels and marks; gpList stays as an empty list
        /// </summary>
        public void clearAllData()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(clearAllData));
                return;
            }
            // Rendering threads stop before their panels are disposed.
            if (gpList != null)
                foreach (graphPanel gp in gpList) gp.deactivateRenderingThread();
            // Iterates backwards so RemoveAt does not shift the controls still to visit.
            for (int i = graphContainer.Controls.Count - 1; i >= 0; i--)
            {
                Control c = graphContainer.Controls[i];
                if (c is graphPanel)
                {
                    graphContainer.Controls.RemoveAt(i);
                    c.Dispose();
                }
            }
            lbChannels.Items.Clear();
            graphPanel.selectionAreas.Clear();
            graphPanel.visibleSelectionAreas = new List<selectionMember>();
            graphPanel.aboveSelIndex = -1;
            undoHistory.Clear();
            // -1 with an empty history makes the next load register its marks as the first step.
            undoPosition = -1;
            agp = null;
            gpList = new List<graphPanel>();
            graphContainer.Invalidate();
        }

        /// <summary>
        /// puts a file on top of File > Open previous (Settings.lastFiles) and rebuilds the menu; null only rebuilds it
        /// </summary>
        public void appendLastFiles(string filename)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(appendLastFiles), filename);
                return;
            }
            if (Settings.Default.lastFiles == null) Settings.Default.lastFiles = new StringCollection();
            StringCollection lf = Settings.Default.lastFiles;
            if (!string.IsNullOrEmpty(filename))
            {
                // Full paths mean a file named relatively and absolutely is listed once; Remove
                // then Insert moves an existing entry to the top, and at most 10 entries are kept.
                string full = Path.GetFullPath(filename);
                lf.Remove(full);
                lf.Insert(0, full);
                while (lf.Count > 10) lf.RemoveAt(lf.Count - 1);
                try
                {
                    // A failed settings save is only logged; the menu still shows the list.
                    Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    log(ex, "Saving last files", this);
                }
            }
            openLastFiles.DropDownItems.Clear();
            foreach (string f in lf)
            {
                // "&" is doubled so the menu shows it instead of taking it as a mnemonic; Tag
                // keeps the real path.
                ToolStripMenuItem it = new ToolStripMenuItem(f.Replace("&", "&&"));
                it.Tag = f;
                it.Click += openLastFilesItem_Click;
                openLastFiles.DropDownItems.Add(it);
            }
            openLastFiles.Enabled = lf.Count > 0;
        }

        private void openLastFilesItem_Click(object sender, EventArgs e)
        {
            loadChosenFile((string)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>
        /// File > Open (segment: only a part of a d file)
        /// </summary>
        public void doLoad(bool segment)
        {
            openingSegment = segment;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                loadChosenFile(openFileDialog.FileName);
            // Reset so a later open is not treated as a segment.
            openingSegment = false;
        }

        private void loadChosenFile(string filename)
        {
            loadingErrorMessage = "";
            if (Settings.Default.useAsyncLoading)
                loadFileAsync(filename, true, true);
            else
            {
                ProgressForm pf = new ProgressForm();
                pf.Show();
                loadFile(filename, pf, true);
                if (!pf.IsDisposed) pf.Close();
            }
            openingSegment = false;
            if (loadingErrorMessage.Length > 0)
                MessageBox.Show(loadingErrorMessage, "Loading failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            if (undoHistory.Count == 0) registerUndo(); //marks of the loaded file are the first undo step
        }

        /// <summary>
        /// loads a file in a worker thread; returns when done, keeping the window alive. Errors go to lastLoadingException.
        /// </summary>
        public void loadFileAsync(string filename, bool showProgress, bool questions)
        {
            lastLoadingException = null;
            loadingErrorMessage = "";
            ProgressForm pf = null;
            if (showProgress)
            {
                pf = new ProgressForm();
                pf.Show();
            }
            Thread t = new Thread(() =>
            {
                try
                {
                    loadFile(filename, pf, questions);
                }
                catch (Exception ex)
                {
                    lastLoadingException = ex;
                    log(ex, "Loading " + filename, this);
                }
            });
            // STA lets the loader create dialogs and other COM-based windows when questions are
            // allowed.
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            // Waits in 20 ms steps, pumping messages so the window keeps repainting; DoEvents runs
            // only when this is on the UI thread.
            while (!t.Join(20))
            {
                if (!InvokeRequired) Application.DoEvents();
            }
            if (pf != null && !pf.IsDisposed) pf.Close();
            openingSegment = false;
            if (lastLoadingException == null && loadingErrorMessage.Length > 0)
                lastLoadingException = new Exception(loadingErrorMessage);
            // A successful load sets currentFile to filename. .sel files do not, so only other
            // types count as aborted when currentFile differs.
            if (lastLoadingException == null && !getExtension(filename).Equals(".sel") && !currentFile.Equals(filename))
                lastLoadingException = new Exception("Loading of " + filename + " was aborted");
            if (undoHistory.Count == 0) registerUndo();
        }

        public static void cancelLoading()
        {
            cancelLoad = true;
        }

        /// <summary>
        /// files of a drag and drop that a plugin can open
        /// </summary>
        public static bool canDragBeLoaded(DragEventArgs e)
        {
            // Every dropped file must have a known extension, as given or lower-cased; one unknown
            // file rejects the whole drop.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return false;
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (files == null || files.Length == 0) return false;
            foreach (string f in files)
            {
                string ext = Path.GetExtension(f);
                if (!recognizableExtensions.Contains(ext) && !recognizableExtensions.Contains(ext.ToLower())) return false;
            }
            return true;
        }

        private void otevřítToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doLoad(false);
        }

        private void graphContainer_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = (currentIOworker == null && canDragBeLoaded(e)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void graphContainer_DragDrop(object sender, DragEventArgs e)
        {
            if (currentIOworker != null || !canDragBeLoaded(e)) return;
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Only the first file loads. BeginInvoke lets the drop return before loading starts.
            BeginInvoke(new Action<string>(loadChosenFile), files[0]); //let the drag source go first
        }
        #endregion

        #region channel list
        /// <summary>
        /// channels selected in the list are shown, the others hidden (nothing selected: all shown)
        /// </summary>
        private void lbChannels_MouseUp(object sender, MouseEventArgs e)
        {
            if (gpList == null) return;
            // Nothing selected shows all channels; list and gpList indices are taken as matching.
            // e is not used, so tbFilter_KeyPress passes null.
            bool none = lbChannels.SelectedIndices.Count == 0;
            for (int i = 0; i < gpList.Count && i < lbChannels.Items.Count; i++)
                gpList[i].Visible = none || lbChannels.GetSelected(i);
            rebuiltAndRedrawAll();
        }

        /// <summary>
        /// selects the channels whose names respect the filter
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            // The placeholder and an empty box leave the selection as it is.
            if (gpList == null || tbFilter.Text.Length == 0 || tbFilter.Text.Equals("...set a filter")) return;
            for (int i = 0; i < gpList.Count && i < lbChannels.Items.Count; i++)
                lbChannels.SetSelected(i, respectsFilter(gpList[i].channelName, tbFilter.Text));
        }

        /// <summary>
        /// Enter shows the selected channels
        /// </summary>
        private void tbFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Handled so the TextBox does not process the Enter key itself.
                e.Handled = true;
                lbChannels_MouseUp(sender, null);
            }
        }
        #endregion

        #region log
        private static readonly object logLock = new object();

        /// <summary>
        /// writes an error to the log file (temporary folder, SignalPlant.log) and to the console
        /// </summary>
        public static void log(Exception ex, string where, object sender)
        {
            // A sortable "s" timestamp, then tab-separated place, sender, and exception with its
            // stack trace.
            string line = DateTime.Now.ToString("s") + "\t" + where + "\t" + (sender == null ? "" : sender.ToString()) + "\t" + (ex == null ? "" : ex.GetType().Name + ": " + ex.Message + "\r\n" + ex.StackTrace);
            // Any logging failure is swallowed, so a log call inside a catch block never throws.
            try
            {
                Console.Error.WriteLine(line);
                // Serialises appends from several threads, e.g. a loader thread and the UI.
                lock (logLock)
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "SignalPlant.log"), line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region undo
        /// <summary>
        /// Each entry is a full copy of the marks; undoPosition points at the one shown.
        /// </summary>
        private static List<List<selectionMember>> undoHistory = new List<List<selectionMember>>(); //states of the marks, the last registered one is the current
        private static int undoPosition = -1;

        /// <summary>
        /// stores the current marks as a new undo step (call after a change of marks); nothing if they equal the current step
        /// </summary>
        public static void registerUndo()
        {
            List<selectionMember> state = new List<selectionMember>();
            // Clones so later edits of the marks do not change a stored step.
            foreach (selectionMember sm in graphPanel.selectionAreas) state.Add((selectionMember)sm.Clone());
            // Compares field by field and in order, so the same marks in another order count as a
            // change.
            if (undoPosition >= 0 && undoHistory[undoPosition].Count == state.Count && undoHistory[undoPosition].Zip(state, (a, b) => a.leftIndex == b.leftIndex && a.rightIndex == b.rightIndex && a.info == b.info
                && a.linkedChannel == b.linkedChannel && a.channelName == b.channelName && a.validity.Equals(b.validity) && a.group == b.group).All(same => same)) return; //the marks did not change
            // A new step after undos drops the redo branch.
            if (undoPosition < undoHistory.Count - 1) undoHistory.RemoveRange(undoPosition + 1, undoHistory.Count - undoPosition - 1);
            // At most undoSteps + 1 states are kept, and at least 1: undoSteps 20 keeps 21 states,
            // i.e. 20 steps back.
            undoHistory.Add(state);
            while (undoHistory.Count > Math.Max(1, Settings.Default.undoSteps + 1)) undoHistory.RemoveAt(0);
            undoPosition = undoHistory.Count - 1;
        }

        private void restoreUndoState()
        {
            graphPanel.selectionAreas.Clear();
            // Clones again so editing the restored marks leaves the history intact.
            foreach (selectionMember sm in undoHistory[undoPosition]) graphPanel.selectionAreas.Add((selectionMember)sm.Clone());
            // The mark that was under the cursor may no longer exist.
            graphPanel.aboveSelIndex = -1;
            refreshMarks();
        }

        public void doUndoOneStepBack()
        {
            // Position 0 is the oldest kept state, so there is nothing to go back to.
            if (undoPosition <= 0) return;
            undoPosition--;
            restoreUndoState();
        }

        public void doRedoOneStepForward()
        {
            if (undoPosition >= undoHistory.Count - 1) return;
            undoPosition++;
            restoreUndoState();
        }
        #endregion
    }
}
