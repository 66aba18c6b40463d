/*
 * Imports an EGI recording into the signal viewer's main window and shows one graph panel per
 * channel. When the path is recognized as an EGI folder and holds at least one signal group, every
 * existing panel is finalized and discarded. New panels are then built in order, group by group
 * and channel by channel, and stacked in the window, with a warning whenever a channel's sampling
 * rate differs from the previous channel's. Marks from the file become selection areas, undo state
 * is registered, and the channel list is refreshed whether loading succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using signalViewer;
using EGI;

namespace plugins_package_1
{
    public partial class SVP_IO_EGI : UserControl
    {

        private FileStream fileStream;
      
        public int percents;
        /// <summary>
        /// Main window, looked up lazily on the first read and reused on later reads; the finally
        /// block refreshes only when it was obtained.
        /// </summary>
        private mainView mv;
        /// <summary>
        /// Status text naming the folder of the file being loaded.
        /// </summary>
        public string infoline = "";
        byte[] bytePoleForReadingSingle = new byte[4]; 

        public SVP_IO_EGI()
        {
        }

        public string getDeveloperInfo()
        {
            return "Jan Novak, P. Svoboda, Example Institute, 2014";
        }

        public string getDescription()
        {
            return "EGI file import";
        }

        public string getCategory()
        {
            return "IO_Open_file";
        }

        public string getName()
        {
            return "|EGI File|*.xml";
        }

        /// <summary>
        /// Delegates directly to doReading with the same arguments.
        /// </summary>
        public void IO_readFromFile(string filename, ProgressForm progForm, bool stopableByQuestions)
        {
            doReading(filename, progForm, stopableByQuestions);
        }
      

        #region private methods

        public void doReading(String fileToRead, ProgressForm pf, Boolean questions)
        {
            try
            {

                #region standard opening of files
                dFile df = new dFile(fileToRead);
                this.fileStream = new FileStream(fileToRead, FileMode.Open, FileAccess.Read);
                #endregion



                #region instance a channels with prefixes and setting of sampling frequency

                // Assumes the first open form is the mainView; any other form type makes the cast
                // throw, which the catch below reports.
                if (mv == null) mv = (mainView)Application.OpenForms[0];
                mv.setIObusy(this);

                infoline = "Loading EGI file (" + System.IO.Path.GetDirectoryName(fileToRead) + ")";

                String[] preferedChannels = new String[] { };
                String preferedChannelsString = (String)globalVariables.getVar("@LOADABLE_CHANNELS");
                if (preferedChannelsString != null)
                {
                    preferedChannels = preferedChannelsString.Split(';');
                }

                // For any other path nothing is loaded, but the selection-area assignment, undo
                // registration and refresh below still run.
                if (EGI.egiFiles.isEGIFolder(fileToRead))
                {
                    pf.transTXT = "Loading headers";
                    pf.setPGbar(0);
                    var ef = EGI.egiFiles.loadFromPath(fileToRead, pf, this);

                    // Existing panels are replaced only when at least one signal group was loaded,
                    // so an empty result leaves the current view untouched.
                    if (ef.signals.Count > 0)
                    {
                        //release unused graphpanels
                        for (int i = 0; i < mv.gpList.Count; i++)
                        {
                            mv.gpList[i].finalize();
                        }
                        mv.gpList.Clear();

                        // Starts from the first channel's rate, then is overwritten per channel,
                        // so after the loops it holds the last channel's rate.
                        mainView.sampleFrequency = ef.signals[0].blocks[0].freqs[0];
                        float lastSamplingFreq = ef.signals[0].blocks[0].freqs[0];
                        // Counts channels across all groups; because gpList was just cleared, it
                        // equals the index of the panel added in each iteration.
                        int globalCnt = 0;
                        for (int j = 0; j < ef.signals.Count; j++)
                        {
                            pf.transTXT = "Generating panels";
                            pf.setPGbar(0);
                            // Only block 0 of each group supplies channel names, data and rates.
                            for (int i = 0; i < ef.signals[j].numberOfSignals; i++)
                            {
                                graphPanel p = new graphPanel(ef.signals[j].blocks[0].data[i].name, ef.signals[j].blocks[0].data[i].data, mv);
                                mainView.sampleFrequency = ef.signals[j].blocks[0].freqs[i];
                                if (mainView.sampleFrequency != lastSamplingFreq)
                                {
                                    MessageBox.Show("Sampling frequency differs. Actual is: " + mainView.sampleFrequency.ToString() + " and previous was: " + lastSamplingFreq.ToString());
                                }
                                mv.gpList.Add(p);
                                mv.gpList[globalCnt].unit = "-";
                                mv.gpList[globalCnt].ForeColor = Color.Black;
                                // In the default unchecked context the byte casts wrap modulo 256.
                                // For index 6: one is 60, 255 minus 300 is -45 and wraps to 211,
                                // which is halved to 105, and three is 250.
                                byte one = (byte)(globalCnt * 10);
                                byte two = (byte)(255 - (globalCnt * 50));
                                byte three = (byte)(100 + globalCnt * 25);
                                two = (byte)(two / 2);
                                mv.gpList[globalCnt].setPen(new Pen(Color.FromArgb(one, two, three)));

                                mv.gpList[globalCnt].Dock = DockStyle.Top;
                                mv.gpList[globalCnt].Height = 100;
                                mv.gpList[globalCnt].Width = mv.graphContainer.Width;
                                mv.gpList[globalCnt].doAsyncRebuildAndRefresh(true);
                                mv.gpList[globalCnt].ContextMenuStrip = mv.contextMenuGP;
                                lastSamplingFreq = mainView.sampleFrequency;
                                globalCnt++;

                            }
                        }

                        // All marks are converted with the first group's first channel rate, even
                        // when later channels use other rates.
                        var r = ef.getMarks(mv.gpList, ef.signals[0].blocks[0].freqs[0]);
                        graphPanel.selectionAreas.AddRange(r);

                    }
                        
                }
                #endregion
                // Assigns the same collection reference, so later additions to selectionAreas also
                // appear in the visible set.
                graphPanel.visibleSelectionAreas = graphPanel.selectionAreas;
                mainView.registerUndo();
            }
            catch(Exception e)
            {
                // Any failure is shown to the user and logged; panels removed before the failure
                // stay removed.
                MessageBox.Show("Error reading dFile: " + e.Message);
                mainView.log(e, "Loading EGI", this);
            }
            finally
            {
                // Runs after success or failure so the channel list matches whatever panels now
                // exist.
                if (mv != null) mv.safe_refresh_channel_list();
            }

        }


        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources held by the designer container are released here; the base
            // class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Put I/O settings here, if applicable";
            // 
            // SVP_IO_D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "SVP_IO_D";
            this.Size = new System.Drawing.Size(615, 273);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        #endregion
    }
}
