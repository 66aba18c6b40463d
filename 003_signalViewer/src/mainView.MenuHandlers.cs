/*
 * Implements the main window's menu, toolbar and status-strip handlers: saving to an .h5 file,
 * launching the PDF help at a named destination, checking a remote version file and downloading a
 * newer archive, and adding, cloning and resizing channel panels. Channel panels live both in
 * gpList and in graphContainer.Controls, and the clone and add paths keep the two in step. Many
 * display settings are static fields on graphPanel that cycle through enum or array values, after
 * which the handlers redraw everything and rewrite the matching status-label text. Calls that can
 * arrive from another thread go through Invoke before touching controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Linq;
using System.Management;
using signalViewer.Properties;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Drawing2D;

namespace signalViewer
{
    using Microsoft.Win32;
    using System.Net;
    using System.Xml.Schema;

    public partial class mainView : Form, IMessageFilter
    {
        private void uLožitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An IO worker is still running, so a second save is refused until it finishes or is
            // reset below.
            if (currentIOworker != null) return;
            int index = -1;
            // Filter is "description|pattern|description|pattern...", so patterns sit at odd
            // indexes and i/2+1 gives the 1-based FilterIndex; for "HDF5|*.h5|All|*.*" the match
            // is at i=1, giving index 1, and at i=3 it would give 2.
            var filters = saveFileDialog.Filter.Split('|');
            for (int i = 1; i < filters.Length; i += 2)
            {
                if (filters[i].Equals("*.h5"))
                {
                    index = (i / 2) + 1;
                    break;
                }
            }
            if (index >= 0) saveFileDialog.FilterIndex = index;
            // Suggests the current file name with its extension swapped, so "rec.edf" is offered
            // as "rec.h5".
            if (currentFile != null && currentFile.Length > 0)
            {
                var s = currentFile;
                s = Path.ChangeExtension(s, ".h5");
                saveFileDialog.FileName = s;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    saveToFile(saveFileDialog.FileName);  
                     
                }
                catch (Exception ex)
                {
                    log(ex, "error saving",this);
                    MessageBox.Show("Error:" + ex.Message);
                    // Clears the worker reference after a failed save so the guard at the top does
                    // not block later saves.
                    currentIOworker = null;
                }
            }
        }

        private void tsEnableMarksMovement_Click(object sender, EventArgs e)
        {
            // marksPositionLocked is static, so the toggle applies to every channel panel; the
            // toolbar buttons are refreshed to show the new state.
            graphPanel.marksPositionLocked = !graphPanel.marksPositionLocked;
            refreshTSbuttonsStates();
        }

        public void setFreq()
        {
            float old = sampleFrequency;
            inputForm inF = new inputForm("Sampling frequency[Hz]", sampleFrequency.ToString());
            inF.ShowDialog();
            // TryParse writes 0 to sampleFrequency on failure, so the previous value is put back;
            // a cancelled dialog still parses whatever text is in the box.
            if (!float.TryParse(inF.tb.Text, out sampleFrequency))
                sampleFrequency = old;
        }               

        private void sfLabel_Click_1(object sender, EventArgs e)
        {
            // Order matters: the time step is derived from the new frequency before the repaint
            // uses it.
            setFreq();
            computeTimeStep();
            repaintAll();
        }

        private void openHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openHelpFile(null, null);
        }
        public static string getGeneralHelpFileName() { return getGeneralHelpDir() + "\\SignalPlant.pdf"; }
        public static string getGeneralHelpDir() { return Application.StartupPath + "\\Help"; }

        /// <summary>
        /// Opens help file using specific app. If no filename argument is provided, menu entry "general help" is assumed.
        /// </summary>
        public static void openHelpFile(string filename, string nameddest)
        {
            // The two static flags cache which viewer was found, so the executables are probed
            // only until one of them starts; Process.Start throws when an executable cannot be
            // found, which the catch blocks turn into a false flag.
            if ( !openHelpInAcrobatReader && !openHelpInFullAcrobat)
            {
                try
                {
                    Process p = new Process();
                    p.StartInfo.FileName = "acroRd32.exe";
                    p.Start();
                    openHelpInAcrobatReader = true;
                }
                catch
                {
                    openHelpInAcrobatReader = false;
                }

                // The full viewer is tried only when the reader could not be started.
                if (!openHelpInAcrobatReader)
                {
                    try
                    {
                        Process p = new Process();
                        p.StartInfo.FileName = "Acrobat.exe";
                        p.Start();
                        openHelpInFullAcrobat = true;
                    }
                    catch
                    {
                        openHelpInFullAcrobat = false; 
                    }
                }

                if (!openHelpInAcrobatReader && !openHelpInFullAcrobat)
                {
                    MessageBox.Show("To see help file you need to install Adobe Acrobat Reader or Adobe Acrobat");
                    return; 
                }
            }

            Process a = new Process();
            try
            {
                // With no file name the general help PDF is opened at destination "0"; otherwise
                // the name is taken as relative to the Help folder under the startup path.
                if (filename == null)
                {
                    nameddest = "0";
                    filename = getGeneralHelpFileName();                                       
                }
                else
                    filename = getGeneralHelpDir() + "\\" + filename; 

                // Only when no destination is given is the file checked to exist; the exception
                // thrown here is caught below, so the user sees the missing-file box and then the
                // general error box.
                if (nameddest == null)
                {
                    if (!File.Exists(filename))
                    {
                        MessageBox.Show("Help file does not exists:" + filename); 
                        throw new Exception("Help file " + filename + " does not exists in desired location (" + getGeneralHelpDir() + ")");
                        
                    }
                    nameddest = "0";
                } 
                
                a.StartInfo.FileName = openHelpInAcrobatReader ? "acroRd32.exe" : "Acrobat.exe";
                // Double quotes are stripped from both values so neither can close the quoted
                // arguments early.
                a.StartInfo.Arguments = "/n /A \"nameddest=" + nameddest.Replace("\"", "") + "\" \"" + filename.Replace("\"", "") + "\"";
                a.Start();
            }
            catch (Exception ex)
            {
                log(ex, "Open help file", "OpenHelpFile function");
                MessageBox.Show("Poblem in help system: " + ex.Message + " while opening file " + filename + " using program " + a.StartInfo.FileName + " with arguments " + a.StartInfo.Arguments, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
          
        private void contextMenuGP_Opening_1(object sender, CancelEventArgs e)
        {
            // A non-negative aboveSelIndex enables the items that act on a single mark, while
            // delete-all needs at least one visible selection area.
            bool sel = graphPanel.aboveSelIndex >= 0;
            markerDeleteAllItem.Enabled = graphPanel.visibleSelectionAreas != null && graphPanel.visibleSelectionAreas.Count > 0;
            markerDeleteItem.Enabled = sel;
            markerSetParentage.Enabled = sel;
        }

        public void addNewChannel(graphPanel gp, int pos, bool autocolor = false)
        {
            // Called from a worker thread, the method re-enters itself on the UI thread through
            // Invoke with the same arguments.
            if (graphContainer.InvokeRequired)
            {
                Invoke(new complexDelegateAddChannel(addNewChannel), new object[] { gp, pos, autocolor });
            }
            else
            {                
                gp.setPen(System.Drawing.Pens.Black);
                gp.ContextMenuStrip = contextMenuGP;
                gp.Dock = System.Windows.Forms.DockStyle.Top;
                gp.Height = 100;
                gp.Width = graphContainer.Width;
                // pos of -1 appends; any other value inserts before the channel at that position
                // in gpList.
                if (pos == -1)
                    gpList.Add(gp);
                else
                    gpList.Insert(pos, gp);
                // The panel is placed into the container only when the container already shows
                // channel panels; otherwise it is only added to gpList.
                if (graphContainer.Controls.Count > 0 && graphContainer.Controls[0] is graphPanel)
                    safe_addGP(gp, pos);
               
                if (autocolor)
                {                    
                    // The colour depends on the channel count after insertion: with 3 channels
                    // r=30, g=(255-150)/2=52, b=175; the byte casts keep only the low 8 bits in
                    // the default unchecked context, so larger counts wrap rather than clamp.
                    int i = gpList.Count;
                    gp.ForeColor = Color.Black;
                    byte r = (byte)(i * 10), g = (byte)(255 - i * 50), b = (byte)(100 + i * 25);
                    g /= 2;
                    gp.setPen(new Pen(Color.FromArgb(r, g, b)));
                }
            }
        }

        public int getChannelIndexByName(string name)
        {
            // Returns the first exact, case-sensitive name match, or -1 when none is found.
            int mi = -1;
            for (int i = 0; i < gpList.Count; i++)
            {
                if (gpList[i].channelName.Equals(name))
                    return i; 
            }
            return mi;
        }

        public void cloneChannel(graphPanel gp)
        {
            // Copies the data of the currently selected cache so the clone does not share the
            // original's list.
            float[] d = gp.dataCache[gp.currentDataChace].data.ToArray();
            string s = "CLONE_" + gp.channelName;
            string baseName = s;
            int i = 1;
            // Adds a numeric suffix until the name is free: "CLONE_ecg", then "CLONE_ecg_1",
            // "CLONE_ecg_2" and so on.
            while (getChannelIndexByName(s) >= 0)
            {
                s = baseName + "_" + i;
                i++; 
            }
            graphPanel nGP = new graphPanel(s, d.ToList<float>(), this);            
            // The clone is inserted at the original's gpList index, placing it just before the
            // original; if the original is not in gpList, the index is -1 and the clone is
            // appended.
            int ind = gpList.IndexOf(gp);            
            addNewChannel(nGP, ind,false);
            int si = graphContainer.Controls.IndexOf(nGP);
            int si2 = graphContainer.Controls.IndexOf(gp);
            // Moves the clone directly after the original in the container's control order, which
            // sets where the docked panel appears.
            if (si >= 0)
            {
                graphContainer.Controls.SetChildIndex(nGP, si2 + 1);
            }
            rebuiltAndRedrawAll();
        }

        private void createChannelFromDatacacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (agp == null) return;
            cloneChannel(agp);
        }       

        private void pressAllChannelsToWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            float i = 0;
            // Every visible control is counted, not only channel panels, so other visible children
            // also take a share of the height.
            foreach (object o in graphContainer.Controls)
            {
                if (((Control)o).Visible)
                    i++;                
            }
             
            // Example: a 600-pixel container with 4 visible controls gives each channel panel 150
            // pixels.
            int h = (int)(graphContainer.Height/ (i));
            foreach (Control c in graphContainer.Controls)
            {
                if (c is graphPanel)
                {
                    c.Height = h; 
                }
            }
            rebuiltAndRedrawAll();
        }
      
        public void setReactToNavControls(bool val)
        {
            reactToNavControls = val;                       
        }

       
        private void graphContainer_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        private void graphContainer_MouseLeave(object sender, EventArgs e)
        {

        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
            // Cycles through the static speed settings, wrapping to 0; displaySpeedNames and
            // displayColors are indexed in parallel, so they must have matching lengths.
            graphPanel.displaySpeed++;
            if (graphPanel.displaySpeed >= graphPanel.displaySpeedNames.Length)
                graphPanel.displaySpeed = 0;
            tsDisplaySpeed.Text = graphPanel.displaySpeedNames[graphPanel.displaySpeed];
            tsDisplaySpeed.BackColor = graphPanel.displayColors[graphPanel.displaySpeed];
            rebuiltAndRedrawAll();              
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds TLS 1.2 to the already enabled protocols with a bitwise OR instead of
                // replacing them.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                WebClient wc = new WebClient();
                string t = Settings.Default.tempPath + @"\spversion.txt";
                wc.DownloadFile("https://www.vendor.example/downloads/version.txt", t);
                List<string> lines = new List<string>();
                using (var sr = new StreamReader(t))
                {
                    // The whole downloaded file becomes one entry, so the comparison below is
                    // against the file's full contents.
                    lines.Add(sr.ReadToEnd());
                }
                if (lines.Count == 0)
                {
                    MessageBox.Show("Version could not be checked, sorry");
                    return;
                }
                // The comparison is exact and ordinal, so any extra characters in the file count
                // as a different version.
                if (programVersion.Equals(lines[0]))
                {
                    MessageBox.Show("This version " + programVersion + " is up-to-date.", "Version checker", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (MessageBox.Show("New version " + lines[0] + " is available! Download?", "Version check", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // The archive name is built from the version with dots replaced, so
                        // "1.2.3" gives "SignalPlant_1_2_3.rar".
                        string fn = "SignalPlant_" + lines[0].Replace('.', '_') + ".rar";                        
                        saveDownload.FileName = fn;
                        if (saveDownload.ShowDialog() == DialogResult.OK)
                        {
                            wc.DownloadFile("https://www.vendor.example/downloads/" + fn, saveDownload.FileName);
                            MessageBox.Show("After download, close the SignalPlant and follow instructions from hlepfile in the archive.", "Version checker", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log(ex, "Check for update failure", this);
                MessageBox.Show("Error while checking for updates", "Version checker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ifd_FileOk(object sender, CancelEventArgs e)
        {

        }

        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {            
            
        }

        private void mainView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }        

        private void openSegmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is set before doLoad so the load that follows runs with it set.
            openingSegment = true;
            doLoad(true);
        }

        private void goToProjectWebpageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openUrl("www.project-site.example");
        }

        private void filemenu_Click(object sender, EventArgs e)
        {
            // Save is enabled only once a channel list exists.
            saveToolStripMenuitem.Enabled = gpList != null;
        }

        private void exactNavigationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setViewForm svf = new setViewForm();
            // The navigation form opens, modeless, only when setLimits succeeds.
            if (svf.setLimits())
                svf.Show();
        }

        public void switchToNextScaleMode()
        {
            graphPanel.scaleMode++;
            // Wrapping by the count of enum names assumes the values run from 0 without gaps; past
            // the last one the mode returns to AutoIndependent.
            if ((int)graphPanel.scaleMode >= Enum.GetNames(typeof(graphPanel.scaleModes)).Length)
                graphPanel.scaleMode = graphPanel.scaleModes.AutoIndependent;
            // Driven scaling needs a driver, taken from the active panel; with none selected the
            // mode falls back to AutoIndependent.
            if (graphPanel.scaleMode == graphPanel.scaleModes.AutoDrivenBy)
            {
                if (agp != null)
                    graphPanel.transformsDriver = agp;
                else
                    graphPanel.scaleMode = graphPanel.scaleModes.AutoIndependent;
            }
            rebuiltAndRedrawAll();
            refreshTCS();            
        }

        public void switchToNextGridMode()
        {
            // Cycles the static grid mode with the same wrap rule, back to None; the grid label is
            // refreshed by the callers through refreshYGR.
            graphPanel.yGridMode = graphPanel.yGridMode + 1;
            if ((int)graphPanel.yGridMode >= Enum.GetNames(typeof(graphPanel.yGridModes)).Length)
                graphPanel.yGridMode = graphPanel.yGridModes.None; 
            
            rebuiltAndRedrawAll();
            refreshTCS();
        }

        private void refreshTCS()
        {
            // Builds a label such as "Y-scale: auto - driven by ch1 (F9)"; the menu item gets the
            // same text without the hotkey suffix.
            tcYscale.Text = "Y-scale: ";
            switch (graphPanel.scaleMode)
            {
                case graphPanel.scaleModes.AutoDrivenBy:
                    tcYscale.Text = tcYscale.Text + "auto - driven by";
                    tcYscale.BackColor = Color.LightCyan;
                    break;
                case graphPanel.scaleModes.AutoIndependent:
                    tcYscale.Text = tcYscale.Text + "auto";
                    tcYscale.BackColor = Color.White;
                    break;
                case graphPanel.scaleModes.Fixed:
                    tcYscale.Text = tcYscale.Text + "fixed";
                    tcYscale.BackColor = Color.Silver;
                    break;
            }
            if (graphPanel.scaleMode == graphPanel.scaleModes.AutoDrivenBy && graphPanel.transformsDriver!=null)
            {
                tcYscale.Text = tcYscale.Text + " " + graphPanel.transformsDriver.channelName;
            }
            autoscaleTSI.Text = tcYscale.Text;
            tcYscale.Text = tcYscale.Text + " (F9)";
        }

        private void refreshYGR()
        {
            tsYgrid.Text = "Y-grid: ";
            switch (graphPanel.yGridMode)
            {
                case graphPanel.yGridModes.None:
                    tsYgrid.Text = tsYgrid.Text + " None";
                    tsYgrid.BackColor = Color.Silver;
                    break;                
                case graphPanel.yGridModes.Ticks:
                    tsYgrid.Text = tsYgrid.Text + " Ticks";
                    tsYgrid.BackColor = Color.White;
                    break;
                // Any other grid mode shows its enum name and keeps the previous background
                // colour.
                default:
                    tsYgrid.Text = tsYgrid.Text + " " + graphPanel.yGridMode;
                    break;
            }
            ygridTSI.Text = tsYgrid.Text;
            tsYgrid.Text = tsYgrid.Text + " (F8)";
        }

        private void tcYscale_Click(object sender, EventArgs e)
        {
            switchToNextScaleMode();
            refreshTCS();
        }

        private void ygridTSI_Click(object sender, EventArgs e)
        {
            switchToNextGridMode();
            refreshYGR();
        }

        private void tsYgrid_Click(object sender, EventArgs e)
        {
            switchToNextGridMode();
            refreshYGR();
        }

        private void funcionalitySuggestionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openUrl("https://docs.google.com/forms/d/FORM_ID/viewform?c=0&w=1");
        }

        private void tbFilter_Enter(object sender, EventArgs e)
        {
            // Clears the grey italic placeholder on entry so the user types into an empty box.
            if (tbFilter.Text.Equals("...set a filter"))
            {
                tbFilter.Text = "";
                tbFilter.Font = new Font("Sans Serif", 8.25f, FontStyle.Regular);
                tbFilter.ForeColor = Color.Black; 
            }
        }

        private void tbFilter_Leave(object sender, EventArgs e)
        {
            // Restores the placeholder when the box is left empty, so the placeholder text itself
            // can appear as the box's value.
            if (tbFilter.Text.Equals(""))
            {
                tbFilter.Text = "...set a filter";
                tbFilter.Font = new Font("Sans Serif", 8.25f, FontStyle.Italic);
                tbFilter.ForeColor = Color.Gray; 
            }
        }

        private void citingGoToJournalArticleAboutSignalPlantToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openUrl("http://iopscience.iop.org/article/10.1088/0967-3334/37/7/N38");
        }

        private void switchChannelValidityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (agp != null)
            {
                // The list is refreshed afterwards so its owner-drawn item greys out or returns to
                // normal.
                agp.isChannelValid = !agp.isChannelValid;
                agp.Refresh();
                rebuiltAndRedrawAll();
                safe_refresh_lbc(); 
            }
        }

        public void safe_refresh_lbc()
        {
            // Marshals the refresh onto the list's UI thread when called from another thread.
            if (lbChannels.InvokeRequired)
            {
                lbChannels.Invoke(new simpleDelegate(safe_refresh_lbc));
            }
            else
                lbChannels.Refresh();
        }

        private void lbChannels_DrawItem(object sender, DrawItemEventArgs e)
        {            
            if (gpList == null) return;
            // Items are drawn from gpList by position, so the list items must stay in the same
            // order as gpList; an index of -1 or one past the list's end draws nothing.
            if (e.Index >= gpList.Count || e.Index<0) return;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (lbChannels.SelectedItems.Contains(lbChannels.Items[e.Index])) e.Graphics.FillRectangle(Brushes.PowderBlue, e.Bounds);            
            // An invalid channel is painted silver over any selection highlight, so its selection
            // is not shown.
            if (!gpList[e.Index].isChannelValid)
            {
                e.Graphics.FillRectangle(Brushes.Silver, e.Bounds);
                e.Graphics.DrawString(gpList[e.Index].channelName, e.Font, Brushes.Gray, e.Bounds, StringFormat.GenericDefault);
            }
            else
                e.Graphics.DrawString(gpList[e.Index].channelName, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault); 
        }

        private void lbChannels_MouseMove(object sender, MouseEventArgs e)
        {
           
        }

        private void lbChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            safe_refresh_lbc(); 
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-generated components are released only on explicit disposal, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

   
}
