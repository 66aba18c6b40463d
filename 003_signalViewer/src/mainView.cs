/*
 * Main window that keeps the list of graph panels, the one active panel and shared static view
 * state (xBase, xScale, sampleFrequency, currentUnit) that the panels and menu handlers all read.
 * Plugins are found in DLLs at start-up. Processing plugins fill the plugin menu and run on the
 * active panel; the _Open_ and _Save_ plugins supply the file dialog filters, and saveToFile picks
 * one of them by file extension. A set of static FFT helpers does frequency filtering: filter runs
 * fftX, zeroes bins outside or inside a band, optionally shifts the band to zero for an envelope,
 * then calls ifft, which uses fftCplxInput. Closing clears the data, stops each panel's rendering
 * thread, closes plugin forms and then kills the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using signalViewer.Properties;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using Microsoft.CSharp;
using System.Runtime;
using System.Runtime.CompilerServices;

using MLApp;


namespace signalViewer
{
    public partial class mainView : Form, IMessageFilter //mainview de facto  == mainForm
    {
        /// <summary>
        /// Kept in the same order as the items in lbChannels, because deleting a channel uses the
        /// gpList index to remove the matching list box item.
        /// </summary>
        public List<graphPanel> gpList; //list of graphs panels
        /// <summary>
        /// Static, so every plugin menu click and the clipboard, cache and delete handlers read
        /// whichever panel is active at that moment; it is null after a channel is deleted.
        /// </summary>
        public static graphPanel agp; //active graph panel - this one will be source for one iteration of processing
        public MLApp.MLApp matlab = null;
        private SaveFileDialog sfd; //export dialog
        private OpenFileDialog ifd; //import dialog
        private ToolStripMenuItem zobrazovatMinAMaxHodnotuToolStripMenuItem;
        public Panel graphContainer; //holder for gpList panels
        private SaveFileDialog sfpic; //save picture
        private ToolStripStatusLabel unitsLabel;
        private ToolStripStatusLabel tsShowMarks;
        private ToolStripStatusLabel tsMarksStyle;
        private ToolStripStatusLabel tsEnableMarksMovement;
        public ListBox lbChannels;
        public ToolStripStatusLabel tsShowFills;
        /// <summary>
        /// Non-null while a load or save task runs; saveToFile returns at once in that state, and
        /// only then does Escape offer to cancel.
        /// </summary>
        object currentIOworker = null;
        /// <summary>
        /// Set to true when the user confirms cancelling a running load from the Escape prompt.
        /// </summary>
        public static bool cancelLoad = false;

        void mainView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the ASCII Escape character.
            if (e.KeyChar == 27)
            {
                if (currentIOworker != null)
                {
                    // dh stops a second prompt from opening while one is already shown, and no
                    // prompt appears once cancellation has already been requested.
                    if (!dh && !cancelLoad)
                    {
                        dh = true;
                        DialogResult dr = MessageBox.Show("Cancel loading task? Loaded data will remain in memory and you can work with them", "Cancel data?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == System.Windows.Forms.DialogResult.Yes)
                        {
                            cancelLoad = true;
                            dh = false;
                        }
                        if (dr == System.Windows.Forms.DialogResult.No)
                        {
                            cancelLoad = false;
                            dh = false;
                        }
                    }
                }
            }

        }
        //show/hide
        private void zobrazovatHodnotuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is static on graphPanel, so it switches trace numbers for all panels at
            // once.
            graphPanel.showTraceNumbers = !graphPanel.showTraceNumbers;
            zobrazovatHodnotuToolStripMenuItem.Checked = graphPanel.showTraceNumbers;

            repaintAll();
        }
        //exit from prog
        private void ukončitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        public List<generalPlugin> plugins = new List<generalPlugin>(), ioPlugins = new List<generalPlugin>(); //plugins instances
        /// <summary>
        /// Static view offset and scale shared by all panels; the arrow-key handler shifts xBase by
        /// 100 divided by xScale.
        /// </summary>
        public static float xBase = 0, xScale = 0; //current view
        public static string[] timeUnits = { "T", "ms", "us", "ns" };
        /// <summary>
        /// Index into timeUnits; unitsLabel_Click cycles it 0..3 and back to 0.
        /// </summary>
        public static int currentUnit = 0;
        public static bool shiftKey = false;

        /// <summary>
        /// Default 1000 Hz; both sampling-frequency dialogs fall back to this value when the text
        /// does not parse.
        /// </summary>
        public static float sampleFrequency = 1000; //hz....
        //plugins should be instanced using newInstance - so all will be decoupled

        private void aboutSignalPlantToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm af = new AboutForm();
            af.ShowDialog();

        }

        private void reportABugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openUrl("https://docs.google.com/forms/d/1ha5WvvisCAGaRXQdjS_1T6GDfGGc_aUfk-uXbE39xGA/viewform?c=0&w=1");
        }

        private void importMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ifd.ShowDialog() == DialogResult.OK)
            {
                importFileSel(ifd.FileName);
                safe_repaintAll();
}
        }

        private void exportMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
                // Does nothing when no file is loaded, because the default marker file name is
                // taken from the loaded file.
                if (currentFile.Length < 1) return;
                // Passing null removes the extension, so a loaded file "rec.dat" proposes
                // "rec.sel" as the marker file.
                string fn = Path.ChangeExtension(currentFile, null);
                sfd.FileName = fn + ".sel";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    exportFileSel(sfd.FileName, false);
                }

        }
        /// <summary>
        /// Inverse FFT by conjugation: the imaginary row is negated, the forward fftCplxInput is
        /// run, then every value is divided by N and the imaginary row is negated again. The
        /// caller's array is changed in place by the first negation. With envelope set each output
        /// sample is the magnitude of the complex result; otherwise it is the real part. Only the
        /// first originalLength samples are returned, and any beyond N stay zero.
        /// </summary>
        public static float[] ifft(double[,] FFTcomplex, int originalLength,bool envelope)
        {
            // A two-dimensional array's Length counts both rows, so halving it gives the number of
            // complex bins.
            int N = FFTcomplex.Length / 2; //might be not pow2!
            float[] result = new float[originalLength]; //result length should be zero-padded to fit pow2

            for (int i = 0; i < N; i++)
            {
                FFTcomplex[1, i] *= -1; //conjugate - positive values are wrong - but negative seems to be correct
            }
            FFTcomplex = fftCplxInput(FFTcomplex); //rest = inverse fft of complex value

            for (int i = 0; i < N; i++)
            {
                FFTcomplex[0, i] /= (float)N;//scale it and merge to one dimension
                FFTcomplex[1, i] /= -(float)N;
                if (i < originalLength)
                {
                    if (envelope)
                    {
                        float re = (float)FFTcomplex[0, i]; //get rid of that double thing :-)
                        float im = (float)FFTcomplex[1, i]; //get rid of that double thing :-)
                        result[i] = (float)Math.Sqrt(re * re + im * im); //merge both components in one value
                    }
                    else
                        result[i] = (float)FFTcomplex[0, i];
                }
            }

            return result;
        }

        //fft of complex input (row 0 = real, row 1 = imaginary)
        public static double[,] fftCplxInput(double[,] input)
        {
            int n = input.Length / 2;
            double[,] data = new double[2, n];
            try
            {
                for (int i = 0; i < input.Length / 2; i++)
                {
                    data[0, i] = input[0, i];
                    data[1, i] = input[1, i];
                }
                int last = n - 1;
                int half = n / 2;
                int stages = (int)(Math.Log10(n) / Math.Log10(2));
                // j walks the bit-reversed counterpart of i; for n = 8 this swaps positions 1 and
                // 4, and 3 and 6.
                int j = half;
                //bit reversal reordering
                for (int i = 1; i <= n - 2; i++)
                {
                    // Swapping only when i < j exchanges each pair once; swapping again when the
                    // loop reaches the partner would undo it.
                    if (i < j)
                    {
                        double tr = data[0, j];
                        double ti = data[1, j];
                        data[0, j] = data[0, i];
                        data[1, j] = data[1, i];
                        data[0, i] = tr;
                        data[1, i] = ti;
                    }
                    int k = half;
                    // Adds one in reversed bit order: the high bits that are set are cleared until
                    // a clear one is found, and that bit is then set.
                    while (k <= j)
                    {
                        j -= k;
                        k /= 2;
                    }
                    j += k;
                }
                //butterflies
                for (int stage = 1; stage <= stages; stage++)
                {
                    // Each stage doubles the butterfly span (2, 4, 8, ...) and combines pairs that
                    // are halfSpan apart.
                    int span = (int)Math.Pow(2, stage);
                    int halfSpan = span / 2;
                    double ur = 1;
                    double ui = 0;
                    // The twiddle step is e^(-i·π/halfSpan); ur and ui start at 1 and are
                    // multiplied by this step once per m, giving the forward-transform sign.
                    double angle = Math.PI / halfSpan;
                    double wr = Math.Cos(angle);
                    double wi = -Math.Sin(angle);
                    for (int m = 1; m <= halfSpan; m++)
                    {
                        for (int p = m - 1; p <= last; p += span)
                        {
                            int q = p + halfSpan;
                            // (tr, ti) is the lower element multiplied by the current twiddle; the
                            // pair becomes p + t and p − t.
                            double tr = data[0, q] * ur - data[1, q] * ui;
                            double ti = data[0, q] * ui + data[1, q] * ur;
                            data[0, q] = data[0, p] - tr;
                            data[1, q] = data[1, p] - ti;
                            data[0, p] += tr;
                            data[1, p] += ti;
                        }
                        double prev = ur;
                        ur = prev * wr - ui * wi;
                        ui = prev * wi + ui * wr;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return data;
        }

        //fft of real input - result [0] = real, [1] = imaginary
        public static double[][] fftX(float[] input)
        {
            int n = input.Length;
            double[][] data = new double[2][];
            data[0] = new double[n];
            data[1] = new double[n];
            try
            {
                for (int i = 0; i < input.Length; i++)
                {
                    data[0][i] = input[i];
                    data[1][i] = 0;
                }
                int last = n - 1;
                int half = n / 2;
                int stages = (int)(Math.Log10(n) / Math.Log10(2));
                int j = half;
                //bit reversal reordering
                for (int i = 1; i <= n - 2; i++)
                {
                    if (i < j)
                    {
                        double tr = data[0][j];
                        double ti = data[1][j];
                        data[0][j] = data[0][i];
                        data[1][j] = data[1][i];
                        data[0][i] = tr;
                        data[1][i] = ti;
                    }
                    int k = half;
                    while (k <= j)
                    {
                        j -= k;
                        k /= 2;
                    }
                    j += k;
                }
                //butterflies
                for (int stage = 1; stage <= stages; stage++)
                {
                    int span = (int)Math.Pow(2, stage);
                    int halfSpan = span / 2;
                    double ur = 1;
                    double ui = 0;
                    double angle = Math.PI / halfSpan;
                    double wr = Math.Cos(angle);
                    double wi = -Math.Sin(angle);
                    for (int m = 1; m <= halfSpan; m++)
                    {
                        for (int p = m - 1; p <= last; p += span)
                        {
                            int q = p + halfSpan;
                            double tr = data[0][q] * ur - data[1][q] * ui;
                            double ti = data[0][q] * ui + data[1][q] * ur;
                            data[0][q] = data[0][p] - tr;
                            data[1][q] = data[1][p] - ti;
                            data[0][p] += tr;
                            data[1][p] += ti;
                        }
                        double prev = ur;
                        ur = prev * wr - ui * wi;
                        ui = prev * wi + ui * wr;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return data;
        }

        /// <summary>
        /// Band filter in the frequency domain. Example: with samplingFrequency 1000 and 1024
        /// samples, freqStep is about 0.977 Hz. With limits 50 and 100 and bandStop false, every
        /// bin below bin 512 outside 50..100 Hz is zeroed, together with the bin at index length −
        /// i − 1. With bandStop true, the bins inside the band are zeroed instead.
        /// </summary>
        public static float[] filter(float[] sourceD, float samplingFrequency, float limit1, float limit2, bool bandStop, bool doEnvelope)
        {
            //full FFT
            double[][] fftResult = fftX(sourceD);
            // Dumps the real parts of the spectrum to dataProc_FFT.txt in the temp folder on every
            // call, overwriting the previous dump.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "dataProc_FFT.txt"), String.Join("\n",fftResult[0]));
            //recount frequencies - fft covers 0..Fs - currenlty limited to Fs/2
            float freqStep = samplingFrequency / fftResult[0].Length;
            //Fs-e
            double[,] fftBandpass = new double[2, fftResult[0].Length];
            for (int i = 0; i < fftResult[0].Length; i++)
            {
                fftBandpass[0, i] = fftResult[0][i];
                fftBandpass[1, i] = fftResult[1][i];
            }
            for (int i = 0; i < fftResult[0].Length / 2; i++) //until Fs/2!
            {
                float actualFreq = i * freqStep;

                bool doFreq = actualFreq >= limit1 && actualFreq <= limit2;
                // doFreq marks the bins to remove. For a bandpass it is inverted, so that the bins
                // outside the limits are removed.
                if (!bandStop) doFreq = !doFreq;
                int ii = fftResult[0].Length - i - 1;
                if (doFreq)
                {
                    fftBandpass[0, i] = 0;
                    fftBandpass[1, i] = 0;

                    fftBandpass[0, ii] = 0;
                    fftBandpass[1, ii] = 0;
                }
            }
            // The envelope path is used only for a bandpass. It keeps bins fi1..fi2 (51..102 in
            // the example). All mirrored upper bins lie above fi2 and are dropped, so only the
            // positive-frequency band is left before the shift.
            if (doEnvelope&&!bandStop)
            {
                double[,] fftsub = new double[2, fftResult[0].Length];
                int fi1= (int)(limit1 / freqStep);
                int fi2 = (int)(limit2 / freqStep);
                for (int i = 0; i < fftBandpass.Length / 2; i++) //wider bandpass before labs computing (for envelope)
                {
                    fftsub[0, i] = fftBandpass[0, i];
                    fftsub[1, i] = fftBandpass[1, i];
                    
                    if (i<fi1||i>fi2)
                    {
                        fftsub[0,  i] = 0;
                        fftsub[1, i] = 0;
                    }
                }
                //rotate values to zero pos
                int move =(int)(((limit1+limit2)/2)/freqStep);
                for (int i = 0; i < fftBandpass.Length / 2; i++)
                {
                    int i2 = i - move;
                    if (i2 < 0)
                        i2 = fftBandpass.Length / 2 + i2;
                    fftBandpass[0, i2] = fftsub[0, i];
                    fftBandpass[1, i2] = fftsub[1, i];
                }
            }
            
            //inverse FFT
            
          

            return ifft(fftBandpass, sourceD.Length,doEnvelope);
        }
        /// <summary>
        /// Rounds down to a power of two through logX: 1000 gives log2 ≈ 9.97, which becomes 2^9 =
        /// 512.
        /// </summary>
        public static int convertToLowerPow2(double val)
        {
            double result = logX(val, 2); //fit pow 2
            return (int)Math.Pow(2, (int)result); //to int!!!
        }
        /// <summary>
        /// Rounds up when log2 has a fractional part: 1000 gives 1024, while an exact power such as
        /// 512 stays 512.
        /// </summary>
        public static int convertToHigherPow2(double val)
        {
            double result = logX(val, 2); //fit pow 2
            int iresult =(int) result;
            double diff = result - iresult;
            if (diff > 0) iresult += 1;

            return (int)Math.Pow(2, iresult); //to int!!!
        }
        private void tSTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            windowFunc wf = new windowFunc();
            wf.ShowDialog();
        }

        #region plugRegion

        private void plugmenu_Click(object sender, EventArgs e)
        {

        }

        //every SVP_ type of every plugin DLL (beside the exe or in Settings.pluginPath) becomes a generalPlugin
        private void loadPlugins()
        {
            string dir = Settings.Default.pluginPath;
            // When the configured plugin path is empty or missing, the folder of the running
            // assembly is searched instead.
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) dir = Path.GetDirectoryName(typeof(mainView).Assembly.Location); //beside the exe
            foreach (string dll in Directory.GetFiles(dir, "*.dll"))
            {
                Type[] types;
                // DLLs whose types cannot be listed are logged and skipped, so one bad file does
                // not stop the other plugins from loading.
                try { types = generalPlugin.getNumTypes(dll); }
                catch (Exception ex) { log(ex, "Not a plugin assembly: " + dll, this); continue; }
                for (int i = 0; i < types.Length; i++)
                {
                    if (!types[i].Name.StartsWith("SVP_", StringComparison.Ordinal)) continue;
                    // The plugin is built from the DLL path and the index of the type within
                    // getNumTypes' result; entries whose pluginType stays null are dropped.
                    generalPlugin p = new generalPlugin(dll, i);
                    if (p.pluginType == null) continue;
                    if (p.category.Contains("_Open_") || p.category.Contains("_Save_")) ioPlugins.Add(p); else plugins.Add(p);
                    // Commands of both processing and IO plugins are added to allCommands.
                    allCommands.AddRange(p.registeredCommands);
                }
            }
            string openNames = "", saveNames = "";
            foreach (generalPlugin p in ioPlugins)
            {
                if (p.category.Contains("_Open_")) openNames += p.name;
                if (p.category.Contains("_Save_")) saveNames += p.name;
            }
            openFileDialog.Filter = openNames.TrimStart('|');
            saveFileDialog.Filter = saveNames.TrimStart('|');
            // recognizableExtensions is only rebuilt when at least one open plugin exists; each
            // extension gets a leading dot.
            if (openNames.Length > 0) recognizableExtensions = extensionsFromFilter(openFileDialog.Filter).Select(x => "." + x).ToList();

            // Sorting by category and then by name keeps the submenus and their items in
            // alphabetical order; a category submenu is created the first time one of its plugins
            // appears.
            foreach (generalPlugin p in plugins.OrderBy(x => x.category).ThenBy(x => x.name))
            {
                ToolStripMenuItem cat = plugmenu.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Text == p.category);
                if (cat == null) plugmenu.DropDownItems.Add(cat = new ToolStripMenuItem(p.category));
                ToolStripItem item = cat.DropDownItems.Add(p.name);
                item.ToolTipText = p.description;
                item.Tag = p;
                // The plugin comes from the clicked item's Tag and runs on the panel that is
                // active at click time, at the cursor position.
                item.Click += (s, ev) => executePluginToForm((generalPlugin)((ToolStripItem)s).Tag, agp, Cursor.Position);
            }
        }
        /// <summary>
        /// Stays empty until a file is loaded or saved through an open-capable plugin; marker
        /// export and relative save paths depend on it.
        /// </summary>
        public static string currentFile = ""; //currentlu loade file - ia also default destination for saving
        
        static public List<standardPluginForm> pluginForms = new List<standardPluginForm>(); //plugin forms opened (alive)


        #endregion   

        private void tbFilter_KeyUp(object sender, KeyEventArgs e)
        {
            
        }
        #region menuSupplement
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        private void contMenuCache_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds a cache index. An index out of range leaves the current
            // cache unchanged, but the panel is still rebuilt and the plugin forms are still
            // refreshed.
            int i = (int)((ToolStripMenuItem)sender).Tag;
            if (agp == null) return;
            if (i >= 0 && i < agp.dataCache.Count)
                agp.currentDataChace = i;
            agp.doAsyncRebuildAndRefresh(false);
            actualizePluginForms();
        }
        #endregion
        #region exports
        private void exportPictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sfpic.ShowDialog() != DialogResult.OK) { return; }
            if (gpList == null) return;
            if (gpList.Count == 0) return;
            Bitmap bmp = allGRaphs();
            if (bmp != null)
                bmp.Save(sfpic.FileName);
        }
        /// <summary>
        /// Stacks the visible panels top to bottom into one bitmap as wide as the container. It
        /// returns null when no panel is visible, so callers must check for that.
        /// </summary>
        public Bitmap allGRaphs()
        {
            int h = 0;
            for (int i = 0; i < gpList.Count; i++)
            {
                if (gpList[i].Visible)
                    h += gpList[i].Height;
            }
            if (h == 0) return null;
            Bitmap bmp = new Bitmap(graphContainer.ClientRectangle.Width, h);
            Graphics g = Graphics.FromImage(bmp);
            int posy = 0;
            for (int i = 0; i < gpList.Count; i++)
            {
                if (gpList[i].Visible)
                {
                    Bitmap specific = new Bitmap(gpList[i].Width, gpList[i].Height);
                    gpList[i].DrawToBitmap(specific, gpList[i].ClientRectangle);
                    g.DrawImage(specific, 0, posy);
                    posy += gpList[i].Height;
                }
            }

            g.Dispose();
            return bmp;

        }
        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {//copy active one
            if (agp == null) return;
            Bitmap bmp = new Bitmap(agp.Width, agp.Height);
            // With Shift held, the picture of all panels replaces the bitmap of the active panel.
            if (shiftKey)
            {
                bmp = allGRaphs();
            }
            else
                agp.DrawToBitmap(bmp, agp.ClientRectangle);
            Clipboard.SetImage(bmp);
        }

        private void copyPicturetheScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            this.DrawToBitmap(bmp, this.ClientRectangle);
            Clipboard.SetImage(bmp);
        }
        #endregion
        #region arrowKeys
        private void graphContainer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The view moves by 100 pixels in x units: with xScale 2, Left adds 50 to xBase and
            // Right subtracts 50.
            float time = 100 / xScale;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    setView(xBase + time, xScale);
                    break;
                case Keys.Right:
                    setView(xBase - time, xScale);
                    break;
            }
        }
        #endregion

        private void uNDOToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void undoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            doUndoOneStepBack();
          
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doRedoOneStepForward();
        }

        private void setFSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            inputForm i = new inputForm("Sampling frequency[Hz]", "1000");
            i.ShowDialog();
            // TryParse writes 0 on failure, so the 1000 Hz default is restored explicitly.
            if (!float.TryParse(i.tb.Text, out sampleFrequency))
            {
                sampleFrequency = 1000;
            }
        }
        private void unitsLabel_Click(object sender, EventArgs e)
        {
            // Cycles T → ms → us → ns → T.
            currentUnit++;
            if (currentUnit >= timeUnits.Length)
                currentUnit = 0;

            unitsLabel.Text = "Units: " + timeUnits[currentUnit];
            safe_repaintAll();
        }

        private void sfLabel_Click(object sender, EventArgs e)
        {
            inputForm i = new inputForm("Sampling frequency [Hz]", sampleFrequency + "");
            i.ShowDialog();
            if (!float.TryParse(i.tb.Text, out sampleFrequency))
            {
                sampleFrequency = 1000;
            }
            // The time step is recomputed from the new frequency before the repaint, so the axes
            // use the new rate.
            computeTimeStep();
            repaintAll();
        }

        private void contextMenuGP_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void deleteChnnelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete channel " + agp.channelName + "?", "Question", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                return;
            // The index is taken before removal so that the same position can be removed from
            // lbChannels, which mirrors gpList.
            int id = gpList.IndexOf(agp);
            graphContainer.Controls.Remove(agp);
            gpList.Remove(agp);
            lbChannels.Items.RemoveAt(id);
            rebuiltAndRedrawAll();
            actualizePluginForms();
            agp = null;
        }

        private void mREToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gpList.Count; i++)
            {
                // Calls Set on the MRE event of every panel.
                gpList[i].MRE.Set();
            }
        }

        //cleanup on exit
        private void deactivateAllgpanels()
        {
            for (int i = 0; i < gpList.Count; i++)
            {
                gpList[i].deactivateRenderingThread();
            }
        }
        /// <summary>
        /// Closes every plugin form that is not disposed, then clears and nulls pluginForms,
        /// plugins and ioPlugins. After this, any code that uses these lists must check for null,
        /// as FormClosing does.
        /// </summary>
        private void deactivateAllPlugins()
        {
            List<standardPluginForm> c = new List<standardPluginForm>();
            for (int q = 0; q < pluginForms.Count; q++)
            {
                if (!pluginForms[q].IsDisposed)
                {
                    pluginForms[q].Close();
                    c.Add(pluginForms[q]);
                }
            }
            pluginForms.Clear();
            pluginForms = null;
            plugins.Clear();
            plugins = null;
            ioPlugins.Clear();
            ioPlugins = null;
        }

        private void mainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (gpList != null)
            {
                // Confirmation is asked only when panels exist.
                if (MessageBox.Show("SingalPlant will be closed. Really?", "Closing SignalPlant", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }
            clearAllData();
            if (gpList != null) deactivateAllgpanels();
            if (pluginForms != null) deactivateAllPlugins();

            // Killing the process ends it at once, including any rendering or IO threads that are
            // still running; nothing after this line in the closing sequence runs.
            Process.GetCurrentProcess().Kill();
        }

        private void stStr_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tESTToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tESTToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Calls makeNiceNumber on sample values, including negative and zero; the results are
            // discarded.
            makeNiceNumber(0.185f, false);
            makeNiceNumber(0.00025f, false);
            makeNiceNumber(-152.12f, false);
            makeNiceNumber(0.0f, false);

            System.Linq.Expressions.Expression.Constant(15);
        }

        #region Matlab
        public void initializeMatlab()
        {
            // A MATLAB COM server is created through its ProgID only on the first call. Later
            // calls reuse it and clear its workspace instead.
            if (matlab == null)
            {
                // Try getting type information for mathwork object
                System.Type MLAppType = System.Type.GetTypeFromProgID("matlab.application.single");
                // if there is an installed instance of matlab then activiate and return it in an object
                if (MLAppType != null)
                    matlab = (MLApp.MLApp)System.Activator.CreateInstance(MLAppType);
            }
            else
                matlab.Execute("clear;");
            if (matlab == null)
                MessageBox.Show("Matlab sevrer could not be initialized");
        }

        /// <summary>
        /// Guard that keeps the Escape cancel prompt from opening twice.
        /// </summary>
        public static bool dh = false;
        private void rEBREFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            initializeMatlab();
            inputForm id = new inputForm("Matlab command","1+2");
            if (id.ShowDialog() == DialogResult.OK)
            {
                if (matlab == null) return;
                // The command text is run in the MATLAB server and its text output is shown;
                // nothing runs if the server could not be created.
                MessageBox.Show(matlab.Execute(id.tb.Text));
            }
        }
        #endregion
        //Drawing scrolling ...
        private void graphContainer_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling changes which panels are visible, so all panels are rebuilt and redrawn.
            rebuiltAndRedrawAll();
        }

        private void tsShowFills_Click(object sender, EventArgs e)
        {
            graphPanel.drawFills = graphPanel.drawFills ? false : true;
            tsShowFills.Text = !graphPanel.drawFills ? "No fills" : tsShowFills.Text = "Fills";

            rebuiltAndRedrawAll();
        }
            
        private void getDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void qualChanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }
        public void refreshTSbuttonsStates()
        {
            // Each label text and the movement background (orange when allowed, light gray when
            // locked) are derived from the static graphPanel flags, so this is called after any of
            // them changes.
            tsShowMarks.Text = !graphPanel.showSelection ? "No marks" : tsShowMarks.Text = "Marks";
            tsMarksStyle.Text = !graphPanel.showSelectionCorrespondingOnly ? " | | " : tsMarksStyle.Text = " ' ' ";
            tsEnableMarksMovement.Text = !graphPanel.marksPositionLocked ? "Marks position change allowed" : tsEnableMarksMovement.Text = "Marks position LOCKED";
            tsEnableMarksMovement.BackColor = !graphPanel.marksPositionLocked ? Color.Orange : tsEnableMarksMovement.BackColor = Color.LightGray;
            
        }

        private void tsShowMarks_Click(object sender, EventArgs e)
        {
            graphPanel.showSelection = !graphPanel.showSelection;
            refreshTSbuttonsStates();
            rebuiltAndRedrawAll();
        }

        private void tsMarksStyle_Click(object sender, EventArgs e)
        {
            graphPanel.showSelectionCorrespondingOnly = !graphPanel.showSelectionCorrespondingOnly;
            refreshTSbuttonsStates();
            rebuiltAndRedrawAll();
        }

        private void cudaTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the first cache of the third panel, so at least three panels must exist.
            // Zero-padding example: 1000 samples copy into a 1024-element array whose last 24
            // values stay 0.
            int len = gpList[2].dataCache[0].data.Count;
            int len2 = convertToHigherPow2(len);

            float[] source = new float[len2];
            gpList[2].dataCache[0].data.CopyTo(0, source, 0, len);
                      
            Console.WriteLine("Data length: " + len);
            Console.WriteLine("Data length (pow 2): " + len2);
            Console.WriteLine("FFT done");

        }
        /// <summary>
        /// Change of base: logX(8, 2) = ln 8 / ln 2 = 3.
        /// </summary>
        public static double logX(double value, double baseVal)
        {
            return Math.Log(value) / Math.Log(baseVal);
        }
        public static float[] generateSin(float ampl, float f, int numSamples)
        {
            float[] x = new float[numSamples];
            for (int i = 0; i < x.Length; i++)
            {
                // Sum of a sine of amplitude ampl and a cosine of half that amplitude; both phases
                // advance with i/f.
                x[i] = (float)(ampl * Math.Sin(i * (1 / f) * Math.PI) + ampl / 2 * Math.Cos(i * (1 / f) / Math.PI));
            }
            return x;
        }
        #region savingAndLoading
        public void saveToFile(string fnam)
        {
            if (currentIOworker != null) return;
            // The extension is turned into a filter pattern, so "out.csv" becomes "*.csv".
            string ext = "*" + fnam.Substring(fnam.LastIndexOf('.'));
            dynamic plug = null;
            foreach (generalPlugin g in ioPlugins)
            {
                if (g.category.Contains("_Save_"))
                {
                    dynamic plugin = g.localInstance;
                    string[] supported = plugin.getName().Split('|');
                    // A save plugin matches when the last '|' part of its name equals that
                    // pattern; the first match wins, and a fresh instance of it is created.
                    if (supported[supported.Length - 1].Equals(ext))
                    {
                        plug = g.newInstance();
                        break;
                    }
                }
            }
            String orN = currentFile;
            if (!Path.IsPathRooted(fnam))
            {
                // A relative file name is resolved against the folder of the currently loaded
                // file.
                if (currentFile != null)
                {
                    fnam = Path.Combine(Path.GetDirectoryName(currentFile), fnam);
                }
            }

            bool closeAfterSave = false;
            if (plug != null)
            {
                plug.IO_saveToFile(fnam, null, true);
                // currentFile follows the saved file only when the chosen plugin can also open
                // files, so that the file can be reloaded later.
                if (((string)plug.getCategory()).Contains("Open"))
                {
                    currentFile = fnam;
                    closeAfterSave = true;
                }
            }
            else
            {
                MessageBox.Show("Cannot find plugin for " + ext + " files");
                log(new Exception("Save error"), "couldnot find plugin for " + ext + " file", this);
                currentFile = orN;
            }
            // The file is added to the recent-files list only when saving switched currentFile to
            // a different file.
            if (closeAfterSave && orN != currentFile)
            {
                appendLastFiles(currentFile);

            }
        }

        #endregion
    }
}
