/*
 * Imports a BrainVision recording and can also export the loaded channels as raw binary. Reading
 * first parses the matching .vhdr header to set the shared sampling frequency, check the data
 * layout and get channel names. It then reads the .eeg file row by row into one float list per
 * channel and adds each list as a graphPanel to the main view. If a .vmrk file is present, its
 * markers are added as selection areas. Saving writes every channel's current samples interleaved
 * per sample, plus a text .log describing them; both paths update percents as they go.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using signalViewer;



namespace plugins_package_1
{
    public partial class SVP_IO_BRAINVISION : UserControl
    {       
        #region IO_Plugin
        public string getDeveloperInfo()
        {
            return "Example Developer, Example Lab, 2016";
        }
        public string getDescription()
        {
            return 
            
@"BRAIN VISION binary import.";
        }
        public string getCategory()
        {
            return "IO_Open_file";
        }
        public string getName()
        {
            return 
@"|Brain Vision binary file (*.eeg) file|*.eeg";
        }
        /// <summary>
        /// Forwards to doReading; the progress form is not used here, and progress is exposed only
        /// through the percents field.
        /// </summary>
        public void IO_readFromFile(string filename, ProgressForm progForm, bool stopadbleByQuestions)
        {
           
            doReading(filename, progForm,stopadbleByQuestions);

        }


        public bool isBusy = false;       
        public string infoline = "";
        /// <summary>
        /// Set by the read and save loops to 100*j/total; since j stays below the total, it peaks
        /// at 99 inside the loop.
        /// </summary>
        public int percents=0;
        private mainView mv;
                
        #endregion


        public SVP_IO_BRAINVISION()
        {
        }

        #region dopsat

        /// <summary>
        /// Returns the float after the first colon, e.g. "Time:1.5" gives 1.5; input without a
        /// colon throws an index exception.
        /// </summary>
        public float getSecNum(string str)
        {
            string[] lAr = str.Split(':');
            return Convert.ToSingle(lAr[1]);
        }

        /// <summary>
        /// Returns the value of the first line that splits on '=' into exactly two parts and whose
        /// key equals mark exactly, case and spaces included; lines with a second '=' are skipped.
        /// Returns null when no line matches, e.g. "NumberOfChannels=32" with mark
        /// "NumberOfChannels" gives "32".
        /// </summary>
        public string returnStringAtMark(string mark, string[] lines)
        {
            for (int q = 0; q < lines.Length; q++)
            {
                string[] fileAr = lines[q].Split('=');
                if ((fileAr.Length == 2) && (mark.Equals(fileAr[0])))
                {
                    return fileAr[1];
                }
            }
            return null;

        }

        public void doReading(String fileToRead, ProgressForm pf,bool stopable)
        {
            

            try
            {
              
                // The first open form is taken as the main view and cached for the save path and
                // later reads.
                if (mv == null) mv = (mainView)Application.OpenForms[0];         
                mv.setIObusy(this);
                // Keeps only the part after the last backslash, so a path like C:\data\rec.eeg
                // shows as "Loading rec.eeg".
                this.infoline = "Loading " + fileToRead.Substring(fileToRead.LastIndexOf(@"\") + 1);
                percents = 1;

                //vstup
                int chnum = -1; //pomocny pocet kanalu
                // bytesPerData is used only to size the row count below.
                int bytesPerData = 4;
                FileInfo fi1 = new FileInfo(fileToRead);
                long justFileLen = fi1.Length;
                // Fixed at 2, so the switch below reads 4-byte singles, matching the IEEE_FLOAT_32
                // check on the header.
                int dataFormatCode = 2;

                String unitFileToRead = Path.ChangeExtension(fileToRead, ".vhdr");

                List<String> chNames = new List<string>();
                List<String> chUnits = new List<string>();

                //HLAVICKOVY SOUBOR
                if (File.Exists(unitFileToRead))
                {
                    String[] headerLines = File.ReadAllLines(unitFileToRead);
                    // The '.' is swapped for mainView.wdp before parsing with the current culture;
                    // a missing key makes Replace throw, which reaches the same catch.
                    if (!float.TryParse(returnStringAtMark("SamplingInterval", headerLines).Replace('.', mainView.wdp), out mainView.sampleFrequency)) throw new Exception("Sampling interval not found");
                    // The header gives the interval in microseconds, so SamplingInterval=500
                    // becomes 1000000/500 = 2000 Hz.
                    mainView.sampleFrequency = 1000000f / mainView.sampleFrequency; //SamplingInterval is in microseconds

                    //DATAFORMAT
                    if (returnStringAtMark("DataFormat", headerLines).Equals("BINARY") == false) throw new Exception("Dataformat must be BINARY");

                    //DATAORIENTATION
                    if (returnStringAtMark("DataOrientation", headerLines).Equals("MULTIPLEXED") == false)
                        throw new Exception("Data orientation must be MULTIPLEXED");

                    //NUMBER OF CHANNELS
                    if (!int.TryParse(returnStringAtMark("NumberOfChannels", headerLines).Replace('.', mainView.wdp), out chnum)) throw new Exception("Cannot recognize number of channels");

                    //BINARY FORMAT
                    if (returnStringAtMark("BinaryFormat", headerLines).Equals("IEEE_FLOAT_32") == false) throw new Exception("Binary format must be IEEE_FLOAT_32");                   

                    // Pre-fills both lists so the name loop can assign by index; units are never
                    // read from the header and stay "-".
                    for (int j = 1; j <= chnum; j++)
                    {
                        chNames.Add("");
                        chUnits.Add("-");
                    }
               
                    //Pridat jména kanálů
                    for (int j = 1; j <= chnum; j++)
                    {
                        // Only the first comma field is kept as the name, e.g. "Ch1=Fp1,,0.5"
                        // names channel 1 "Fp1"; a missing ChN entry aborts the whole import.
                        String retval2 = returnStringAtMark("Ch" + j, headerLines);
                        if (retval2 == null) throw new Exception("Cannot find description for channel " + j);
                        String[] chdes = retval2.Split(',');
                        if ((chdes.Length < 1)) throw new Exception("Cannot parse channel info");
                        chNames[j - 1] = chdes[0];

                    }

                }
                else
                {
                    throw new Exception("Cannot find header file " + unitFileToRead + ". Barinvision *.eeg file must be accompanied with *.vhdr file. Process aborted");
                }

                //ZBYTEK

                long niRows = (justFileLen / (bytesPerData * chnum));

                // niRows is the number of complete rows, e.g. 1,280,000 bytes with 32 channels of
                // 4 bytes gives 10,000 rows; a trailing partial row is ignored.
                List<float>[] channelData = new List<float>[chnum];
                for (int ch = 0; ch < chnum; ch++)
                {
                    channelData[ch] = new List<float>();
                }

                //data
                                                        
                using (var reader = new BinaryReader(File.Open(fileToRead, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // In the multiplexed layout each row holds one sample for every channel in
                    // channel order, so the inner loop must run over all channels before the next
                    // row.
                    for (int j = 0; j < niRows; j++)
                    {
                        for (int ch = 0; ch < chnum; ch++)
                        {
                            switch (dataFormatCode)
                            {
                                case 0:
                                    channelData[ch].Add(reader.ReadSingle());
                                    break;
                                case 1:
                                    channelData[ch].Add((float)(reader.ReadInt16()));
                                    break;
                                case 2:
                                    channelData[ch].Add(reader.ReadSingle());
                                    break;
                                case 3:
                                    channelData[ch].Add((float)(reader.ReadDouble()));
                                    break;

                            }

                        }//for ch
                        percents = (int)(100f * j / niRows);
                    }//for
                }//using filereader        

                for (int ch = chnum - 1; ch >= 0; ch--)
                {
                    // ToList gives the panel its own new list built from the channel's samples.
                    graphPanel gp = new graphPanel(chNames[ch], channelData[ch].ToList(), mv);
                    gp.unit = chUnits[ch];
                    mv.addNewChannel(gp, 0, true);
                }

                // Refreshed once after every channel is added rather than per channel.
                mv.safe_refresh_channel_list();

                #region tryload_mark_file
                //NACTI MARK FILE

                #region MARK FILE               
                String unitFileToRead2 = Path.ChangeExtension(fileToRead, ".vmrk");

                // The marker file is optional; without it the import ends after the channels are
                // added.
                if (File.Exists(unitFileToRead2))
                {
                    String[] headerLines = File.ReadAllLines(unitFileToRead2);
                    for (int q = 0; q < headerLines.Length; q++)
                    {
                        // Only lines starting with "Mk" and at least five characters long are
                        // parsed, e.g. "Mk2=Stimulus,S1,1500,1,0" gives name "Stimulus_S1",
                        // position 1500, duration 1 and channel 0.
                        if ((headerLines[q].Length >= 5) && (headerLines[q].Substring(0, 2).Equals("Mk")))
                        {

                            String[] fileAr = headerLines[q].Split('=');

                            // A malformed marker line aborts the rest of the marker import, though
                            // the channels are already added by this point.
                            if (fileAr.Length != 2) throw new Exception("Unrecognized mark : " + headerLines[q]);

                            String[] paramsAr = fileAr[1].Split(',');
                            String mrkName = paramsAr[0] + "_" + paramsAr[1];
                            int mpos = -1;
                            if (!int.TryParse(paramsAr[2], out mpos)) throw new Exception("Position could not be parsed in this:" + fileAr[1]);
                            int mduration = -1;
                            if (!int.TryParse(paramsAr[3], out mduration)) throw new Exception("Mark duration could not be parsed in this:" + fileAr[1]);
                            // A duration of 1 is stored as 0, so a one-sample marker becomes a
                            // zero-length selection.
                            if (mduration == 1) mduration = 0; //v BRAINVISION se znovu vyskytuje to bloodé 1 místo 0
                            int mrkchannel = -1;
                            if (!int.TryParse(paramsAr[4], out mrkchannel)) throw new Exception("Mark channel linkage could not be parsed in this:" + fileAr[1]);
                            if (((float)mduration/mainView.sampleFrequency) == niRows)
                            {
                                // The notice is shown only when the caller allows questions; the
                                // marker is skipped either way.
                                if (stopable) MessageBox.Show("Mark on line " + q + " covers all the record. It was removed", "Mark removed", MessageBoxButtons.OK, MessageBoxIcon.Information);                             
                                continue;//preskoc tuhle znacku, je to jen jakysi spam
                            }
                            // Channel numbers from 0 to the panel count are accepted and any
                            // others are dropped silently; 0 and 1 both map to the first panel.
                            if ((mrkchannel <= mv.gpList.Count) && (mrkchannel >= 0))
                            {
                                //positions and channels count from 1, channel 0 means all channels
                                selectionMember selA = new selectionMember(mpos - 1, mpos - 1 + mduration, mrkName, mv.gpList[Math.Max(mrkchannel - 1, 0)]);

                                // selectionAreas is static on graphPanel, so the markers are
                                // shared across all panels.
                                graphPanel.selectionAreas.Add(selA);
                            }
                        }
                    }

                    // Marks are redrawn once, after every marker line has been processed.
                    mv.refreshMarks();                   

                }
                #endregion



                #endregion


            }
            catch (Exception ex) { MessageBox.Show("Error reading BrainVision file: " + ex.Message); return; }
                      
            // Reached only when no exception was thrown, because the catch returns first.
            mv.setIObusy(null);
        }
        #endregion




        #region BIN IO             
        #region readingIntFromFile
        byte[] bytePoleForReadingSingle = new byte[4];
               
        #endregion

        BackgroundWorker bgwsave = new BackgroundWorker();
              

        #region SAVE


        /// <summary>
        /// Only the file name is passed on; the progress form and the question flag are not used.
        /// </summary>
        public void IO_saveToFile(string filename, ProgressForm progFm, bool stopadbleByQuestions)
        {
            
            doSaving(filename);

        }

        public void doSaving(String filename)
        {

          
            try
            {
                // The main view is fetched again on every save, so saving does not depend on a
                // prior read.
                mv = (mainView)Application.OpenForms[0];
                //pripravit pole pro export
                List<String> outputLog = new List<string>();

                outputLog.Add("%SignalPlant log file for:" + filename);

                // The sample count comes from the first panel's first cache entry, while the
                // writes below index each panel's current cache, so every current cache must hold
                // at least that many samples or the loop throws into the catch.
                Int32 dataLength = mv.gpList[0].dataCache[0].data.Count;
                int datachannum = mv.gpList.Count;
                outputLog.Add("Sampling frequency [Hz]:" + mainView.sampleFrequency.ToString());
                outputLog.Add("Datatype: 4-byte float");
                outputLog.Add("Channels:" + datachannum);
                outputLog.Add("Samples:" + dataLength);
                outputLog.Add("Channel names and units:");                
                for (int j = 0; j < datachannum; j++)
                {
                    outputLog.Add(mv.gpList[j].channelName + "\t" + mv.gpList[j].unit);
                }
                outputLog.Add("Exported by SignalPlant " + mainView.programVersion);



                // Samples are written sample-major, so for 3 channels the order is c0s0, c1s0,
                // c2s0, c0s1, which matches the multiplexed layout the reader expects.
                using (var writer = new BinaryWriter(File.Open(filename, FileMode.Create)))
                {
                    for (int i = 0; i < dataLength; i++)
                    {
                        for (int dca = 0; dca < datachannum; dca++)
                        {
                            writer.Write(mv.gpList[dca].dataCache[mv.gpList[dca].currentDataChace].data[i]);
                        }
                        percents = (int)(100f * i / dataLength);
                    }
                }
               
                // The .log file is written only after the binary file completes, so a failed data
                // write leaves no log.
                File.WriteAllLines(Path.ChangeExtension(filename, ".log"), outputLog);

              

            }
            catch (Exception ex)
            {
                // Errors are both logged with their context and shown to the user; nothing is
                // rethrown.
                mainView.log(ex, "BIN save", this);
                MessageBox.Show("Error eccured during BIN save to file " + filename);

            }

        }
              

        #endregion




        #endregion

        #region libs
        /// <summary>
        /// Empty handler; it has no effect on the save progress.
        /// </summary>
        void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Designer layout setup; it only sets scaling, name and size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SVP_IO_BIN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SVP_IO_BIN";
            this.Size = new System.Drawing.Size(615, 273);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer component container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
               
        #endregion
    }
}
