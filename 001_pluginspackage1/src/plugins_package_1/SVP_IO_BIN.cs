/*
 * Imports and exports multichannel signals as raw binary files in which samples are interleaved
 * frame by frame, with one value per channel in each frame. Reading starts from six channels of
 * 4-byte floats and lets a companion .log file next to the data override the sampling frequency,
 * channel count, names and units. When stopable, a properties dialog can then change the byte
 * size, type and channel count before the file is split into one list per channel and handed to
 * the main view. Saving writes every channel as 4-byte floats and then a .log whose line layout is
 * the one the reader parses. Both paths report progress through the public percents field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace plugins_package_1
{    
    public partial class SVP_IO_BIN : System.Windows.Forms.UserControl
    {
        
        private byte[] bytePoleForReadingSingle = new byte[4];
        /// <summary>
        /// Main view, found lazily as the first open form of the application.
        /// </summary>
        private signalViewer.mainView mv;
        

        public bool isBusy = false;
        /// <summary>
        /// Progress from 0 to 100, rewritten by the read and save loops.
        /// </summary>
        public int percents = 0;
       
        private System.ComponentModel.BackgroundWorker bgwsave = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Status text, set when reading starts.
        /// </summary>
        public string infoline="";
        
        public string getDeveloperInfo()
        {
            return "Jan Novak, Example Institute, 2016";
        }


        public string getDescription()
        {
            return "BIN import.";
        }

        public string getCategory()
        {
            return "IO_Open_Save_file";
        }

        public string getName()
        {
            // Returned in the description|pattern form of a file dialog filter, with a leading
            // separator.
            return "|Binary (*.bin) file|*.bin";
        }

        public void IO_readFromFile(string filename, signalViewer.ProgressForm progForm, bool stopadbleByQuestions)
        {
            doReading(filename, progForm, stopadbleByQuestions);
        }

        /// <summary>
        /// Returns the number after the first colon, so "Channels:6" gives 6; a line with no colon
        /// or with non-numeric text throws, and the exception surfaces in the caller's catch.
        /// </summary>
        public float getSecNum(string str)
        {
            return Convert.ToSingle(str.Split(':')[1]);
        }


        public void doReading(string fileToRead, signalViewer.ProgressForm pf, bool stopable)
        {
            try
            {
                // The first open form is taken to be the main view.
                if (mv == null) { mv = (signalViewer.mainView)System.Windows.Forms.Application.OpenForms[0]; }

                // Registers this plugin as the running I/O job; it is cleared at the end only when
                // reading succeeds.
                mv.setIObusy(this);
                // Keeps only the part after the last backslash, so "C:\data\rec.bin" shows as
                // "rec.bin".
                infoline = "Loading " + fileToRead.Substring(fileToRead.LastIndexOf(@"\")+1);
                percents = 1;
                int numSignals = 6;
                int sizeBytes = 4;//each sample   IN BYTES !!||||||
                System.IO.FileInfo fl = new System.IO.FileInfo(fileToRead);
                long FileLength = fl.Length;
                // Flag 2 decodes samples as 4-byte floats, the default.
                int dataTypeFlag = 2;
                string possibleLogName = Path.ChangeExtension(fileToRead, ".log");
                

                bool controlLogContent = false;
                List<string> channelNames = new List<string>();
                List<string> channelUnit = new List<string>();
                if (File.Exists(possibleLogName))
                {
                    string[] controlLog = File.ReadAllLines(possibleLogName);

                    // The log is used only if its first line holds the marker text the save path
                    // writes; otherwise it is ignored and the defaults stay. A log that is too
                    // short throws and is reported as a read error.
                    if (controlLog[0].Contains("SignalPlant"))//must be created by SignalPlant
                    {

                        signalViewer.mainView.sampleFrequency = getSecNum(controlLog[1]);
                        numSignals = (int)getSecNum(controlLog[3]);

                        for (int i = 6; i < numSignals + 6; i++)
                        {
                            string[] s = controlLog[i].Split('\t');
                            channelNames.Add(s[0]);
                            channelUnit.Add(s.Length > 1 ? s[1] : "[-]");
                        }

                        controlLogContent = true;
                    }
                }

                // The dialog is prefilled with the current guesses, and cancelling it throws so
                // the catch shows the cancel message.
                if (stopable)
                {
                    bin_properties b = new bin_properties();
                    b.numBytes = sizeBytes;
                    b.cbxType.SelectedIndex = 0;
                    b.numChannels = numSignals;
                    b.numericUpDown1.Value = (decimal)numSignals;
                    b.fileLength = FileLength;                   
                    b.checkLength();
                    b.ShowDialog();



                    if (b.DialogResult != System.Windows.Forms.DialogResult.OK) { throw new Exception("BIN import canceled by user"); }
                    b.Text = "Settings loaded from "+possibleLogName;
                    sizeBytes = b.numBytes;
                    numSignals = b.numChannels;
                    // Only type index 1 switches the decoder to 16-bit integers; any other choice
                    // keeps 4-byte floats.
                    if (b.cbxType.SelectedIndex == 1) { dataTypeFlag = 1; } //16bit int
                }

                // Integer division drops a trailing partial frame: a 1000-byte file with 4-byte
                // samples and 6 channels has 24-byte frames, so 41 frames are read and 16 bytes
                // are skipped.
                long numSamples = FileLength / (sizeBytes * numSignals);

                List<float>[] signals = new List<float>[numSignals];
                for (int i = 0; i < numSignals; i++)
                {
                    signals[i] = new List<float>();
                }

                // Each frame holds one value per channel in channel order, so channel j of frame i
                // is the j-th read in that frame.
                using (BinaryReader b = new BinaryReader(File.OpenRead(fileToRead)))
                {
                    for (int i = 0; i < numSamples; i++)
                    {
                        for (int j = 0; j < numSignals; j++)
                        {
                            switch (dataTypeFlag)
                            {
                                case 0: signals[j].Add(b.ReadSingle());
                                    break;
                                case 1: signals[j].Add(b.ReadInt16());
                                    break;
                                case 2: signals[j].Add(b.ReadSingle());
                                    break;
                                case 3: signals[j].Add((float)b.ReadDouble());
                                    break;
                            }
                        }
                        // Example: at frame 250 of 1000, progress is 25.
                        percents = (int)(100.0f * i / numSamples);
                    }
                }

                // Channels are given to the main view from last to first, each with position
                // argument 0.
                for (int signalNumber = numSignals - 1; signalNumber >= 0; signalNumber--)
                {

                    string name = "Channel_" + signalNumber.ToString();
                    string unit = "[-]";
                    if (controlLogContent)
                    {
                        name = channelNames[signalNumber];
                        unit = channelUnit[signalNumber];
                    }
                    // ToList hands the panel its own copy of the samples.
                    signalViewer.graphPanel gp = new signalViewer.graphPanel(name, signals[signalNumber].ToList(), mv);
                    gp.unit = unit;

                    mv.addNewChannel(gp, 0, true);
                }
                mv.safe_refresh_channel_list();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error reading BIN file: "+ex.Message);                
                return;
            }
            mv.setIObusy(null);
        }


        public void IO_saveToFile(string filename, signalViewer.ProgressForm progFm, bool stopadbleByQuestions)
        {
            doSaving(filename);
        }


        public void doSaving(string filename)
        {
            try
            {


                mv = (signalViewer.mainView)System.Windows.Forms.Application.OpenForms[0];

                List<string> logfile = new List<string>();
                logfile.Add("%SignalPlant log file for:" + filename);
                // The sample count is taken from the first channel, and every channel is written
                // for that many samples.
                int lenNum = mv.gpList[0].dataCache[0].data.Count;
                int numChan = mv.gpList.Count;
                logfile.Add("Sampling frequency [Hz]:" + signalViewer.mainView.sampleFrequency);
                logfile.Add("Datatype: 4-byte float");
                logfile.Add("Channels:"+numChan);
                logfile.Add("Samples:" + lenNum);
                logfile.Add("Channel names and units:");
                for (int i = 0; i < numChan; i++)
                {
                    logfile.Add(mv.gpList[i].channelName + "\t" + mv.gpList[i].unit);
                }
                logfile.Add("Exported by SignalPlant " + signalViewer.mainView.programVersion);
               
                // FileMode.Create replaces any existing file of that name.
                using (BinaryWriter b = new BinaryWriter(File.Open(filename, FileMode.Create)))
                {

                    // Writes frame-interleaved floats, the layout the reader expects.
                    for (int n = 0; n < lenNum; n++)
                    {
                        for(int i=0;i<numChan;i++)
                        {
                            b.Write(mv.gpList[i].dataCache[mv.gpList[i].currentDataChace].data[n]);
                        } 
                        percents = (int)(100.0f * n / lenNum);
                    }
                }

                // The log is written only after all data has been written, so a failure during
                // writing leaves no new log.
                System.IO.File.WriteAllLines(Path.ChangeExtension(filename, ".log"), logfile);
            }
            catch (Exception e)
            {
                // Errors are logged and reported to the user instead of propagating.
                signalViewer.mainView.log(e, "BIN save",this);
                System.Windows.Forms.MessageBox.Show("Error eccured during BIN save to file "+filename); 
            }

        }


       
    
        private void bgw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }
        
    }
}
