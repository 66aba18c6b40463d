/*
 * Builds the main window and drives the view that all channels share: xBase (minus the first shown
 * sample) and xScale (pixels per sample) are the state every panel draws from. The mouse wheel,
 * Page Up/Down and the View menu all end in setView, which clamps the pair with checkPanAndScale,
 * recomputes the time grid and rebuilds every panel of gpList. Calls from other threads are sent
 * to the UI thread by the Invoke guards before any control is touched. Timers report footer
 * messages, I/O time, loading progress and memory. The marker menu edits graphPanel.selectionAreas
 * and registers an undo step after each change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using signalViewer.Properties;

namespace signalViewer
{
    /// <summary>
    /// start of the main window and the view side: time axis, repaint, navigation, status strip
    /// </summary>
    public partial class mainView : Form, IMessageFilter
    {
        public enum pointType { cross, star, triangle, triangle_down, square, circle, circ, ptFaces, ptAster }

        /// <summary>A remembered view window (first sample and scale).</summary>
        public class timeWindowMemory
        {
            /// <summary>
            /// Same meaning as the view fields: xBase is minus the first shown sample, xScale is
            /// pixels per sample.
            /// </summary>
            public float xBase, xScale;

            public timeWindowMemory(float xBase, float xScale)
            {
                this.xBase = xBase;
                this.xScale = xScale;
            }
        }

        #region statics
        public static string programName = "SignalPlant";
        public static string programVersion = typeof(mainView).Assembly.GetName().Version.ToString();
        /// <summary>
        /// First character of the current culture's decimal separator; insideAbbrevs puts it in
        /// place of every '.' of a command parameter.
        /// </summary>
        public static char wdp = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]; //windows decimal point
        public static char ds = ','; //divider of the .sel files
        public static StringFormat sfc = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
        public static StringFormat sfr = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near };
        public static StringFormat sfrc = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
        public static StringFormat sfrd = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far };
        public static StringFormat sfcd = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };
        public static StringFormat sfcv = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        public static StringFormat sflc = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
        /// <summary>
        /// Fixed palette of twelve colours.
        /// </summary>
        public static Color[] builtInColors = { Color.Black, Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta, Color.Olive, Color.Navy, Color.Maroon };
        /// <summary>
        /// Filled by mainView_Load in a fixed order, so an index into this list names the same map
        /// on every run.
        /// </summary>
        public static List<JETmap> jetMaps = new List<JETmap>();
        /// <summary>
        /// Copied from Settings.pluginThreads at load and again after the settings dialog closes.
        /// </summary>
        public static int numPluginThreads = 1;
        public static bool openHelpInAcrobatReader = false, openHelpInFullAcrobat = false;
        public static byte[] bytePoleForReadingSingle = new byte[4];
        public static string footerMessage = "";
        public static string timeFormat = "G6";
        public static bool reactPannelsToMouse = true;
        public static Control contPointer;
        /// <summary>
        /// Kept current by trackKey from both the message filter and the form's key events, so they
        /// follow keys pressed in any window of the program.
        /// </summary>
        public static bool ctrlKey = false, spacebar = false;
        public static timeWindowMemory twmSpace;
        /// <summary>
        /// Percent of loaded data blocks over all panels, recomputed by tmBW_Tick.
        /// </summary>
        public static int loadingProgress = 0;
        public static tagsForm tagForm;
        #endregion

        public bool doNotRedraw = false;
        /// <summary>
        /// When false, wheel zoom and Page Up/Down leave the view alone.
        /// </summary>
        public bool reactToNavControls = true;
        /// <summary>
        /// Footer text last put on tsINFO; tmBW_Tick compares against it so the label is set only
        /// when footerMessage changes.
        /// </summary>
        private string shownFooter = null;

        public mainView()
        {
            InitializeComponent();
        }

        #region start
        private void mainView_Load(object sender, EventArgs e)
        {
            // The maps are cleared first so a second Load does not duplicate them; each JETmap
            // samples JETmap.count colours from the first row of its resource bitmap.
            jetMaps.Clear();
            jetMaps.Add(new JETmap("black_blue_red_orange_white", Resources.map_black_blue_red_orange_white));
            jetMaps.Add(new JETmap("black_gray_white", Resources.map_black_gray_white));
            jetMaps.Add(new JETmap("black_yellow", Resources.map_black_yellow));
            jetMaps.Add(new JETmap("blue_green", Resources.map_blue_green));
            jetMaps.Add(new JETmap("blue_green_yellow_red", Resources.map_blue_green_yellow_red));
            jetMaps.Add(new JETmap("blue_orange_noise", Resources.map_blue_orange_noise));
            jetMaps.Add(new JETmap("blue_white_stripes", Resources.map_blue_white_stripes));
            jetMaps.Add(new JETmap("green_blue_noise", Resources.map_green_blue_noise));
            jetMaps.Add(new JETmap("green_red", Resources.map_green_red));
            jetMaps.Add(new JETmap("lightblue_green_yellow_red", Resources.map_lightblue_green_yellow_red));
            jetMaps.Add(new JETmap("orange_red_green", Resources.map_orange_red_green));
            jetMaps.Add(new JETmap("rainbow", Resources.map_rainbow));
            jetMaps.Add(new JETmap("rainbow_white_middle", Resources.map_rainbow_white_middle));
            jetMaps.Add(new JETmap("tiger", Resources.map_tiger));

            contPointer = graphContainer;
            reactPannelsToMouse = true;
            numPluginThreads = Settings.Default.pluginThreads;
            lbChannels.DrawMode = DrawMode.OwnerDrawFixed;
            // Registering the filter routes key and wheel messages of every window of the program
            // through PreFilterMessage before they are dispatched.
            Application.AddMessageFilter(this);
            addInternalCommands();
            loadPlugins();
            // A null file only rebuilds the File > Open previous menu from the saved list.
            appendLastFiles(null);

            // Labels, buttons and menu checks are set from the static graphPanel flags so the
            // controls match the state they toggle.
            unitsLabel.Text = "Units: " + timeUnits[currentUnit];
            tsShowFills.Text = graphPanel.drawFills ? "Fills" : "No fills";
            tsDisplaySpeed.Text = graphPanel.displaySpeedNames[graphPanel.displaySpeed];
            vvb.Checked = graphPanel.showSelection;
            výběryPouzeZdrojKanáluToolStripMenuItem.Checked = graphPanel.showSelectionCorrespondingOnly;
            zobrazovatPravíToolStripMenuItem.Checked = graphPanel.showTrace;
            zobrazovatHodnotuToolStripMenuItem.Checked = graphPanel.showTraceNumbers;
            zobrazovatMinAMaxHodnotuToolStripMenuItem.Checked = graphPanel.showTraceLimitNumbers;
            refreshTCS();
            refreshYGR();
            refreshTSbuttonsStates();
            // Runs before any data exists, which leaves an empty grid and sets the sampling
            // frequency label.
            computeTimeStep();
        }

        private void mainView_Shown(object sender, EventArgs e)
        {
            // Memory reporting starts only once the window is on screen.
            sysan.Start();
        }

        private void mainView_Resize(object sender, EventArgs e)
        {
            // No layout while minimized or before any channel exists.
            if (WindowState != FormWindowState.Minimized && hasData())
                rebuiltAndRedrawAll();
        }
        #endregion

        #region keyboard and wheel
        /// <summary>
        /// Win32 message ids seen by PreFilterMessage; the SYS variants carry keys pressed together
        /// with Alt or F10.
        /// </summary>
        const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105, WM_MOUSEWHEEL = 0x20A;

        /// <summary>
        /// keys state for all windows of the program, mouse wheel zoom of the time axis
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // Key messages only update the modifier flags and are never consumed; only a handled
            // wheel zoom returns true, which removes the message from the queue.
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    // The low word of WParam is the virtual key code.
                    trackKey((Keys)(m.WParam.ToInt64() & 0xFFFF), true);
                    break;
                case WM_KEYUP:
                case WM_SYSKEYUP:
                    trackKey((Keys)(m.WParam.ToInt64() & 0xFFFF), false);
                    break;
                case WM_MOUSEWHEEL:
                    return wheelZoom(m);
            }
            return false;
        }

        private static void trackKey(Keys k, bool down)
        {
            // Left, right and generic variants of a key all set the same flag.
            if (k == Keys.ControlKey || k == Keys.LControlKey || k == Keys.RControlKey) ctrlKey = down;
            if (k == Keys.ShiftKey || k == Keys.LShiftKey || k == Keys.RShiftKey) shiftKey = down;
            if (k == Keys.Space) spacebar = down;
        }

        /// <summary>
        /// wheel zooms around the pointer, plain wheel is left to scrolling of channels; swapCTMW swaps both
        /// </summary>
        private bool wheelZoom(Message m)
        {
            // Returning false lets the wheel reach its control as usual.
            if (!reactToNavControls || !hasData() || !graphContainer.Visible) return false;
            Control target = Control.FromHandle(m.HWnd);
            // Only wheel messages aimed at a control of this window count, and the pointer must
            // lie inside graphContainer.
            if (target == null || target.FindForm() != this) return false;
            Point p = graphContainer.PointToClient(Cursor.Position);
            if (!graphContainer.ClientRectangle.Contains(p)) return false;
            bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;
            // Without swapCTMW only Ctrl+wheel zooms; with it only the plain wheel does.
            if (ctrl == Settings.Default.swapCTMW) return false;
            // The high word of WParam is the signed wheel delta, 120 per notch.
            int delta = (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);
            if (delta == 0) return false;
            // Each notch multiplies pixels per sample by 1.25 for a positive delta and divides by
            // it for a negative one; two notches in give 1.5625.
            float newScale = xScale * (float)Math.Pow(1.25, delta / 120.0);
            // Sample under the pointer, from pixel = (sample + xBase) * xScale. The new base keeps
            // that sample at the same pixel: xScale 2, xBase -100 and X 50 give sample 125; one
            // notch makes the scale 2.5 and the base 20 - 125 = -105, and (125 - 105) * 2.5 = 50.
            float sample = p.X / xScale - xBase;
            setView(p.X / newScale - sample, newScale);
            return true;
        }

        private void mainView_KeyDown(object sender, KeyEventArgs e)
        {
            trackKey(e.KeyCode, true);
            // Ignored inside text boxes so Page keys still move their caret.
            if ((e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown) && reactToNavControls && hasData() && !(ActiveControl is TextBoxBase))
            {
                // Shift in samples is pgUPpgDWNratio of the visible width: ratio 0.5 over 800 px
                // at 2 px per sample moves 200 samples.
                float shift = Settings.Default.pgUPpgDWNratio * graphContainer.ClientRectangle.Width / xScale;
                // PageDown lowers xBase, which shows later samples.
                setView(e.KeyCode == Keys.PageDown ? xBase - shift : xBase + shift, xScale);
                e.Handled = true;
            }
        }

        private void mainView_KeyUp(object sender, KeyEventArgs e)
        {
            trackKey(e.KeyCode, false);
        }
        #endregion

        #region time axis and view
        private bool hasData()
        {
            return gpList != null && gpList.Count > 0;
        }

        /// <summary>
        /// Length of the longest current data layer over all panels.
        /// </summary>
        private int maxDataLength()
        {
            int len = 0;
            try
            {
                // A snapshot of gpList is walked because other threads may change it; any
                // exception ends the scan and keeps the longest length found so far.
                foreach (graphPanel gp in gpList.ToArray())
                    if (gp.dataCache != null && gp.dataCache.Count > gp.currentDataChace)
                        len = Math.Max(len, gp.dataCache[gp.currentDataChace].data.Count);
            }
            catch (Exception) { }
            return len;
        }

        /// <summary>
        /// Without a valid sampling frequency one sample counts as one time unit, so the
        /// conversions below never divide by zero or NaN.
        /// </summary>
        private static float fsOr1()
        {
            return float.IsNaN(sampleFrequency) || sampleFrequency <= 0 ? 1 : sampleFrequency;
        }

        public static bool isRealF(float f)
        {
            return !float.IsNaN(f) && !float.IsInfinity(f);
        }

        public static float sampleToTime(float sample)
        {
            return sample / fsOr1();
        }

        public static int timeToSample(float seconds)
        {
            // Rounded to the nearest sample: 0.0126 s at 1000 Hz gives 13.
            return (int)Math.Round(seconds * fsOr1());
        }

        public static string sampleToDisplay(float sample)
        {
            return sampleToDisplay(sample, timeFormat);
        }

        /// <summary>
        /// sample index as a time in the current unit (T = seconds, ms, us, ns)
        /// </summary>
        public static string sampleToDisplay(float sample, string format)
        {
            // Without a frequency the raw sample index is printed, marked [-].
            if (float.IsNaN(sampleFrequency) || sampleFrequency <= 0) return sample.ToString(format) + " [-]";
            // Each unit step multiplies seconds by 1000: sample 1500 at 1000 Hz prints 1.5 in unit
            // 0 and 1500 in unit 1. Unit 0 is labelled "s", the others by timeUnits.
            double t = sample / sampleFrequency * Math.Pow(1000, currentUnit);
            return t.ToString(format) + " " + (currentUnit == 0 ? "s" : timeUnits[currentUnit]);
        }

        /// <summary>
        /// sets the first shown sample (-newBase) and pixels per sample and redraws
        /// </summary>
        public void setView(float newBase, float newScale)
        {
            // A call from another thread is run again on the UI thread with the same arguments.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => setView(newBase, newScale)));
                return;
            }
            xBase = newBase;
            xScale = newScale;
            // Clamping comes before graphPanel.recomputeLRiFromBaseAndScale reads the view, so the
            // panels never work from a view outside the data.
            checkPanAndScale(xBase, xScale);
            graphPanel.recomputeLRiFromBaseAndScale(graphContainer.ClientRectangle.Width);
            computeTimeStep();
            rebuiltAndRedrawAll();
            // Open plugin windows are refreshed last so they see the final view.
            actualizePluginForms();
        }

        /// <summary>
        /// keeps the view inside the data: the whole signal at most fills the width, at least 4 samples shown
        /// </summary>
        public void checkPanAndScale(float xBase, float xScale)
        {
            int len = maxDataLength();
            float w = graphContainer.ClientRectangle.Width;
            // With fewer than two samples or no width the fields keep whatever the caller set.
            if (len < 2 || w <= 0) return;
            // minScale fits the whole signal in the width; maxScale shows 4 samples but is never
            // below minScale. For w 800 and len 10000 the range is 0.08 to 200 px per sample.
            float minScale = w / len, maxScale = Math.Max(minScale, w / 4);
            // A NaN or infinite scale falls to minScale.
            if (!isRealF(xScale) || xScale < minScale) xScale = minScale;
            if (xScale > maxScale) xScale = maxScale;
            // minBase puts the last sample at the right edge: at 1 px per sample, -10000 + 800 + 1
            // = -9199. xBase 0 puts sample 0 at the left edge, and a NaN base falls to minBase.
            float minBase = -len + (int)(w / xScale) + 1;
            if (!isRealF(xBase) || xBase < minBase) xBase = minBase;
            if (xBase > 0) xBase = 0;
            // The clamped values go to the shared view fields, not only to the parameters.
            mainView.xBase = xBase;
            mainView.xScale = xScale;
        }

        /// <summary>
        /// time grid: graphPanel.gridLines gets X = pixel and Y = time [s] of each tick, step by 1-2-5
        /// </summary>
        public void computeTimeStep()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)computeTimeStep);
                return;
            }
            List<PointF> lines = new List<PointF>();
            float fs = fsOr1();
            float w = graphContainer.ClientRectangle.Width;
            if (hasData() && w > 0 && xScale > 0 && isRealF(xScale) && isRealF(xBase))
            {
                // Visible time span in seconds, from the left and right edges of the container.
                double leftT = -xBase / fs, rightT = (-xBase + w / xScale) / fs;
                // The step aims at one tick per 100 px before makeNice125 rounds it: 2000 visible
                // samples at 1000 Hz over 1000 px give 0.2 s.
                double step = makeNice125((float)((rightT - leftT) * 100 / w)); //a tick about each 100 px
                if (step > 0 && isRealF((float)step))
                {
                    // k starts at the first whole multiple of step at or right of the left edge;
                    // the list is capped at 1000 ticks.
                    for (long k = (long)Math.Ceiling(leftT / step); k * step <= rightT && lines.Count < 1000; k++)
                        lines.Add(new PointF((float)((k * step * fs + xBase) * xScale), (float)(k * step)));
                }
            }
            // Replaced as a whole; it is an empty list when there is no data or the view is not
            // valid.
            graphPanel.gridLines = lines;
            sfLabel.Text = "Sampling frequency: " + (float.IsNaN(sampleFrequency) ? "?" : sampleFrequency.ToString()) + " Hz";
        }

        /// <summary>
        /// puts every panel of gpList into graphContainer (first on top) and rebuilds and redraws them
        /// </summary>
        public void rebuiltAndRedrawAll()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)rebuiltAndRedrawAll);
                return;
            }
            if (gpList == null) return;
            bool panelsShown = graphContainer.Controls.Cast<Control>().All(c => c is graphPanel); //a plugin may take the container over
            if (panelsShown)
            {
                graphContainer.SuspendLayout();
                // Panels no longer in gpList are taken out of the container but not disposed here.
                foreach (graphPanel old in graphContainer.Controls.OfType<graphPanel>().ToList())
                    if (!gpList.Contains(old)) graphContainer.Controls.Remove(old);
                foreach (graphPanel gp in gpList)
                {
                    // Panels already in the container are kept; new ones dock at the top and get
                    // the channel menu unless they already have one.
                    if (gp.Parent == graphContainer) continue;
                    gp.Dock = DockStyle.Top;
                    if (gp.ContextMenuStrip == null) gp.ContextMenuStrip = contextMenuGP;
                    graphContainer.Controls.Add(gp);
                }
                // gpList[0] gets the highest child index, so with three panels the indexes are 2,
                // 1, 0 and the first channel shows topmost.
                for (int i = 0; i < gpList.Count; i++)
                    graphContainer.Controls.SetChildIndex(gpList[i], gpList.Count - 1 - i); //docking puts the last child on top
                graphContainer.ResumeLayout();
                graphContainer.Invalidate();
            }
            // The list box is rebuilt only when its item count differs from gpList.
            if (lbChannels.Items.Count != gpList.Count) safe_refresh_channel_list();
            // Every panel, visible or not, is asked to rebuild asynchronously.
            foreach (graphPanel gp in gpList)
                gp.doAsyncRebuildAndRefresh(false);
        }

        public void repaintAll()
        {
            // Refresh repaints the container and its children at once instead of waiting for the
            // message loop.
            graphContainer.Refresh();
        }

        public void safe_repaintAll()
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)repaintAll);
            else
                repaintAll();
        }

        /// <summary>
        /// all channels get the height of the active (just resized) one
        /// </summary>
        public void resizeAll()
        {
            // agp is the active channel; its height is copied to every panel.
            if (agp == null || gpList == null) return;
            foreach (graphPanel gp in gpList)
                gp.Height = agp.Height;
            rebuiltAndRedrawAll();
        }

        public Color getDefaultBackColor()
        {
            // Stored in the settings as a packed ARGB integer.
            return Color.FromArgb(Settings.Default.defaultGrapBackground);
        }

        public void refreshMarks()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)refreshMarks);
                return;
            }
            // The visible list becomes the same list object as all marks, not a copy, so later
            // removals from selectionAreas show here too.
            graphPanel.visibleSelectionAreas = graphPanel.selectionAreas;
            if (tagForm != null && !tagForm.IsDisposed) tagForm.refreshTags();
            repaintAll();
        }
        #endregion

        #region channels
        /// <summary>
        /// lbChannels mirrors gpList (item i = channel name of gpList[i]), selection kept
        /// </summary>
        public void safe_refresh_channel_list()
        {
            if (lbChannels.InvokeRequired)
            {
                lbChannels.Invoke((MethodInvoker)safe_refresh_channel_list);
                return;
            }
            // Selection is remembered by name, so the same channels stay selected after
            // reordering; channels that share a name are all selected if one of them was.
            List<string> selected = lbChannels.SelectedItems.Cast<object>().Select(o => o.ToString()).ToList();
            lbChannels.BeginUpdate();
            lbChannels.Items.Clear();
            if (gpList != null)
            {
                foreach (graphPanel gp in gpList)
                {
                    int i = lbChannels.Items.Add(gp.channelName);
                    if (selected.Contains(gp.channelName)) lbChannels.SetSelected(i, true);
                }
            }
            lbChannels.EndUpdate();
        }

        public void safeCleanLB()
        {
            if (lbChannels.InvokeRequired)
                lbChannels.Invoke((MethodInvoker)safeCleanLB);
            else
                lbChannels.Items.Clear();
        }

        /// <summary>
        /// puts a panel to the container at its place of gpList (pos)
        /// </summary>
        public void safe_addGP(graphPanel gp, int pos)
        {
            if (graphContainer.InvokeRequired)
            {
                graphContainer.Invoke((MethodInvoker)(() => safe_addGP(gp, pos)));
                return;
            }
            gp.Dock = DockStyle.Top;
            graphContainer.Controls.Add(gp);
            // below counts the panels after gp in gpList that are already placed, and that child
            // index docks gp above them. With gpList [A, B, C] and B and C shown, A goes to index
            // 2, the top. A panel missing from gpList gets index 0.
            int li = gpList.IndexOf(gp), below = 0;
            for (int j = li + 1; li >= 0 && j < gpList.Count; j++)
                if (gpList[j].Parent == graphContainer) below++;
            graphContainer.Controls.SetChildIndex(gp, below);
        }

        /// <summary>
        /// mode 1: pointer above the name of the channel - menu of its data caches; mode 0: the channel menu
        /// </summary>
        public void setContextMenu(graphPanel gp, int mode)
        {
            // Any mode but 1 restores the channel menu.
            if (mode != 1)
            {
                if (gp.ContextMenuStrip != contextMenuGP) gp.ContextMenuStrip = contextMenuGP;
                return;
            }
            // The cache menu is not rebuilt while it is open.
            if (contextMenuCache.Visible) return;
            contextMenuCache.Items.Clear();
            for (int i = 0; i < gp.dataCache.Count; i++)
            {
                ToolStripMenuItem it = new ToolStripMenuItem(gp.dataCache[i].name);
                // Tag carries the cache index for contMenuCache_Click; the current layer is
                // checked.
                it.Tag = i;
                it.Checked = i == gp.currentDataChace;
                it.Click += contMenuCache_Click;
                contextMenuCache.Items.Add(it);
            }
            gp.ContextMenuStrip = contextMenuCache;
        }

        public static void actualizePluginForms()
        {
            // The loop walks a copy, so changes to pluginForms during a refresh do not break the
            // enumeration.
            if (pluginForms == null) return;
            foreach (standardPluginForm f in pluginForms.ToArray())
                if (f != null && (!f.IsDisposed || f.pluginInstance is Control && !((Control)f.pluginInstance).IsDisposed)) f.doExternalRefresh(); //a plugin may live on docked in graphContainer
        }

        private void moveActiveChannel(int newIndex)
        {
            if (agp == null || gpList == null || !gpList.Contains(agp)) return;
            gpList.Remove(agp);
            // After removal the list is one shorter and the index is clamped to 0..Count:
            // int.MaxValue moves the channel to the end, -1 to the top.
            gpList.Insert(Math.Max(0, Math.Min(gpList.Count, newIndex)), agp);
            safe_refresh_channel_list();
            rebuiltAndRedrawAll();
        }

        private void přesunoutZcelaNahoruToolStripMenuItem_Click(object sender, EventArgs e)
        {
            moveActiveChannel(0);
        }

        private void přesunoutZcelaDolůToolStripMenuItem_Click(object sender, EventArgs e)
        {
            moveActiveChannel(int.MaxValue);
        }

        private void přesunoutOJedenGrafNahoruToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (agp != null && gpList != null) moveActiveChannel(gpList.IndexOf(agp) - 1);
        }

        private void přesunoutOJedenGrafDolůToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (agp != null && gpList != null) moveActiveChannel(gpList.IndexOf(agp) + 1);
        }
        #endregion

        #region graphContainer
        private void graphContainer_Resize(object sender, EventArgs e)
        {
            if (!hasData()) return;
            // A new width changes the allowed scale range, so the view is clamped again and the
            // grid recomputed.
            checkPanAndScale(xBase, xScale);
            graphPanel.recomputeLRiFromBaseAndScale(graphContainer.ClientRectangle.Width);
            computeTimeStep();
        }

        private void graphContainer_VisibleChanged(object sender, EventArgs e)
        {
            if (graphContainer.Visible && hasData()) rebuiltAndRedrawAll();
        }

        private void graphContainer_Paint(object sender, PaintEventArgs e)
        {
            // The hint is painted only while the container has no child controls.
            if (graphContainer.Controls.Count > 0) return;
            e.Graphics.DrawString("Open a file (File > Open ..., F2) or drop it here", Font, Brushes.DimGray, graphContainer.ClientRectangle, sfcv);
        }
        #endregion

        #region view menu and hidden controls
        private void osaXVšeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int len = maxDataLength();
            // Base 0 with width/length px per sample shows the whole longest signal.
            if (len > 0) setView(0, graphContainer.ClientRectangle.Width / (float)len);
        }

        private void autoscaleTSI_Click(object sender, EventArgs e)
        {
            switchToNextScaleMode();
            refreshTCS();
        }

        private void výběryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vvb.Checked = graphPanel.showSelection;
            výběryPouzeZdrojKanáluToolStripMenuItem.Checked = graphPanel.showSelectionCorrespondingOnly;
        }

        private void viditelnéVýběryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsShowMarks_Click(sender, e);
            vvb.Checked = graphPanel.showSelection;
        }

        private void výběryPouzeZdrojKanáluToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsMarksStyle_Click(sender, e);
            výběryPouzeZdrojKanáluToolStripMenuItem.Checked = graphPanel.showSelectionCorrespondingOnly;
        }

        private void zobrazovatPravíToolStripMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel.showTrace = !graphPanel.showTrace;
            zobrazovatPravíToolStripMenuItem.Checked = graphPanel.showTrace;
            repaintAll();
        }

        private void zobrazovatMinAMaxHodnotuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel.showTraceLimitNumbers = !graphPanel.showTraceLimitNumbers;
            zobrazovatMinAMaxHodnotuToolStripMenuItem.Checked = graphPanel.showTraceLimitNumbers;
            repaintAll();
        }

        private void autoscaleCHB_CheckedChanged(object sender, EventArgs e)
        {
            // Checked gives each channel its own automatic scale; unchecked gives a fixed scale.
            graphPanel.scaleMode = autoscaleCHB.Checked ? graphPanel.scaleModes.AutoIndependent : graphPanel.scaleModes.Fixed;
            refreshTCS();
            rebuiltAndRedrawAll();
        }

        private void chbFill_CheckedChanged(object sender, EventArgs e)
        {
            graphPanel.drawFills = chbFill.Checked;
            tsShowFills.Text = graphPanel.drawFills ? "Fills" : "No fills";
            rebuiltAndRedrawAll();
        }

        private void cbDrawStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            graphPanel.drawStyle = cbDrawStyle.SelectedIndex;
            rebuiltAndRedrawAll();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            doLoad(false);
        }
        #endregion

        #region panels, settings, help menus
        private void značkyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tagForm == null || tagForm.IsDisposed) tagForm = new tagsForm();
            tagForm.refreshTags();
            if (!tagForm.Visible) tagForm.Show(this);
            else tagForm.Activate();
        }

        private void nastaveníToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal; the plugin thread count is read back after it closes.
            new settingsForm().ShowDialog();
            numPluginThreads = Settings.Default.pluginThreads;
            rebuiltAndRedrawAll();
        }

        private void oProgramuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //"Help and info" only opens its drop-down; the items do the work
        }
        #endregion

        #region markers context menu
        private void odstranitVýběrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // aboveSelIndex indexes visibleSelectionAreas and points at the mark under the
            // pointer; that mark is removed from the full list.
            int i = graphPanel.aboveSelIndex;
            if (i < 0 || i >= graphPanel.visibleSelectionAreas.Count) return;
            graphPanel.selectionAreas.Remove(graphPanel.visibleSelectionAreas[i]);
            graphPanel.aboveSelIndex = -1;
            // The undo step is stored after the change and before the repaint.
            registerUndo();
            refreshMarks();
        }

        private void odstranitVšechnyVybranéOblastiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A copy is walked because visibleSelectionAreas may be the same list as
            // selectionAreas after refreshMarks.
            foreach (selectionMember sm in graphPanel.visibleSelectionAreas.ToList())
                graphPanel.selectionAreas.Remove(sm);
            graphPanel.aboveSelIndex = -1;
            registerUndo();
            refreshMarks();
        }

        private void předefinovatPůvodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i = graphPanel.aboveSelIndex;
            if (agp == null || i < 0 || i >= graphPanel.visibleSelectionAreas.Count) return;
            // The mark under the pointer is linked to the active channel, both by reference and by
            // name.
            graphPanel.visibleSelectionAreas[i].linkedChannel = agp;
            graphPanel.visibleSelectionAreas[i].channelName = agp.channelName;
            registerUndo();
            refreshMarks();
        }
        #endregion

        #region timers
        /// <summary>
        /// footer message of workers, I/O state and loading progress
        /// </summary>
        private void tmBW_Tick(object sender, EventArgs e)
        {
            // footerMessage is read once, so the comparison and the assignment use the same value
            // even if a worker changes it meanwhile.
            string fm = footerMessage;
            if (fm != shownFooter)
            {
                shownFooter = fm;
                tsINFO.Text = fm;
                tsINFO.Visible = !string.IsNullOrEmpty(fm);
            }
            // How long the current I/O worker has run, in seconds with one decimal.
            string io = currentIOworker == null ? "---" : "I/O busy " + (currentIOstopwatch.ElapsedMilliseconds / 1000.0).ToString("0.0") + " s";
            if (tslb.Text != io) tslb.Text = io;
            if (gpList == null) return;
            int loaded = 0, total = 0;
            foreach (graphPanel gp in gpList.ToArray())
            {
                bool[] dl = gp.dataLoaded;
                if (dl == null) continue;
                loaded += gp.dataLoadedCount;
                total += dl.Length;
            }
            // Integer percent over the blocks of all panels: 3 of 8 gives 37. When no panel has
            // loading flags, the last value stays.
            if (total > 0) loadingProgress = 100 * loaded / total;
        }

        /// <summary>
        /// memory used by the program
        /// </summary>
        private void sysan_Tick(object sender, EventArgs e)
        {
            // WorkingSet64 shifted right by 20 bits is whole MiB, rounded down; the Process object
            // is disposed on each tick.
            using (Process p = Process.GetCurrentProcess())
                lbMEM.Text = "Memory: " + (p.WorkingSet64 >> 20) + " MB";
        }
        #endregion
    }
}
