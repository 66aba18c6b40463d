/*
 * Reads and writes delimited text tables of channel samples for the signalViewer main window,
 * packaged as a UserControl plugin whose get methods return its identity and file filter.
 * IO_saveToFile and IO_readFromFile hand off to doSaving and doReading. Each of these finds the
 * mainView through Application.OpenForms[0] on first use and keeps it in mv. doSaving writes a
 * names row, a units row and one row per sample with an elapsed-time column. doReading detects the
 * header and separator, builds a graphPanel per column, fills each panel's first cache, derives
 * mainView.sampleFrequency and drops channels with no numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using signalViewer;

namespace plugins_package_1
{
    public partial class SVP_IO_TXT : UserControl
    {
        private ManualResetEvent COMRE = new ManualResetEvent(false);
        public int percents;
        public string infoline = "";

        private IContainer components;
        private Label label1;
        /// <summary>
        /// Main window whose gpList holds the channels; it is null until a save, a read or the Load
        /// event resolves it.
        /// </summary>
        private mainView mv;

        public SVP_IO_TXT()
        {
            InitializeComponent();
        }

        public string getDeveloperInfo()
        {
            return ("A. Example, Example Lab, 2015");
        }

        public string getDescription()
        {
            return ("IO_plugin_for_TXT files");
        }

        public string getCategory()
        {
            return ("IO_Open_file");
        }

        /// <summary>
        /// Shaped as a file-dialog filter pair, description then pattern, with a leading bar.
        /// </summary>
        public string getName()
        {
            return ("|TXT file|*.txt");
        }

        public void IO_saveToFile(string filename, ProgressForm progFm, bool stopadbleByQuestions)
        {
            doSaving(filename, progFm);
        }

        public void doSaving(string txtFile,ProgressForm pf)
        {
            try
            {
                // The cast throws when the first open form is not a mainView; the catch below
                // turns that into a message.
                if (mv == null)
                {
                    mv = (mainView)Application.OpenForms[0];
                }

                // With this false the Visible checks below never filter, so every channel in
                // gpList is written.
                bool showOnlyVisible = false;



                // File.CreateText overwrites an existing file, and the using block closes it even
                // when an exception jumps to the catch.
                using (StreamWriter sw = File.CreateText(txtFile))
                {
                    string prefix = "'";
                    char delim = (char)((int)'\0' + 44);
                    char oneDot = (char)((int)'\0' + 46);


                    // First header row: a quoted elapsed-time label, then each channel name
                    // wrapped in prefix quotes, which doReading strips again.
                    String line = prefix + "Elapsed time" + prefix;
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        if (!showOnlyVisible || mv.gpList[i].Visible)
                            line = line + delim + prefix + mv.gpList[i].channelName + prefix;
                    }
                    sw.WriteLine(line);

                    // The time unit label here is the exact text doReading tests for when it
                    // derives the sample frequency from the mean time step.
                    line = prefix + "hh:mm:ss.mmm" + prefix;
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        if (!showOnlyVisible || mv.gpList[i].Visible)
                            line = line + delim + prefix + mv.gpList[i].unit + prefix;
                    }
                    sw.WriteLine(line);

                    // The row count comes from channel 0's current cache. gpList must not be
                    // empty, and every other channel needs at least as many samples, or indexing
                    // throws into the catch.
                    for (int i = 0; i < mv.gpList[0].dataCache[mv.gpList[0].currentDataChace].data.Count; i++)
                    {
                        // Elapsed time is the sample index over the sample rate, e.g. i = 3 at 250
                        // Hz gives 12 ms, written as 0:00:00.012; TotalHours lets hours run past
                        // 24.
                        float millies = (((float)(1000f * i)) / mainView.sampleFrequency);
                        TimeSpan t = new TimeSpan();
                        t = TimeSpan.FromMilliseconds(millies);
                        String s1 = prefix + (int)t.TotalHours + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + "." + t.Milliseconds.ToString("000") + prefix;

                        for (int j = 0; j < mv.gpList.Count; j++)
                        {
                            if (!showOnlyVisible || mv.gpList[j].Visible)
                                s1 = s1 + delim + mv.gpList[j].dataCache[mv.gpList[j].currentDataChace].data[i].ToString().Replace(',', oneDot);
                        }
                        sw.WriteLine(s1);

                    }

                }


            }
            catch (Exception ee)
            {
                // The message box is the only error signal; the caller gets no exception or return
                // value.
                MessageBox.Show("Error writing TXT file: " + ee.Message);
            }
        }


        public void IO_readFromFile(String filename, ProgressForm progForm, bool stopadbleByQuestions)
        {
            doReading(filename, progForm);
        }

        public void doReading(string fileToRead, ProgressForm pf)
        {
            try
            {

                if (mv == null)
                {
                    mv = (mainView)Application.OpenForms[0];
                }

                mv.setIObusy(this);

                int allLinesNum = 0;

                string[] lines_arr = File.ReadAllLines(fileToRead);
                allLinesNum = lines_arr.Length;



                /***************Read-header**************/

                int beginRead = 0;
                // Finds the first non-empty line without '%', and beginRead is the line before it.
                // E.g. two '%' lines followed by data give 1; if no line qualifies, beginRead
                // stays 0.
                for (int i = 0; i < lines_arr.Length; i++)
                {

                    if ((lines_arr[i].IndexOf('%') < 0) && (lines_arr[i].Length != 0))
                    {
                        beginRead = i - 1;
                        break;
                    }

                }

                // headerStart is the channel-name line: beginRead 1 gives 0, and the -1 from a
                // first line without '%' is clamped to 0.
                int headerStart = beginRead - 1;
                if (headerStart < 0)
                    headerStart = 0;



                infoline = "Reading header";
                int channelnum = 0;//number of channels


                mv.gpList = new List<graphPanel>();
                string seperator = "";
                // Later checks win, so tab beats ';' and ';' beats ','. A separator at position 0
                // is not counted, and a space is never detected, only entered.
                if (lines_arr[headerStart].IndexOf(',') > 0)
                    seperator = ",";
                if (lines_arr[headerStart].IndexOf(';') > 0)
                    seperator = ";";
                if (lines_arr[headerStart].IndexOf('\t') > 0)
                    seperator = "\t";
                if (seperator.Length == 0)
                {

                    // When nothing is detected the user types a separator, default ';'. Only its
                    // first character is used, and an empty entry makes seperator[0] throw into
                    // the catch.
                    inputForm ifm = new inputForm("Please set separator", ";");
                    ifm.ShowDialog();

                    seperator = ifm.tb.Text;


                }



                /*find out channel names and count of them*/
                string[] headerParts = lines_arr[headerStart].Replace("%", "").Split(seperator[0]);
                // One panel per field of the name line, with quotes removed, so gpList.Count
                // equals the field count even for blank names.
                foreach(string tmpChannelName in headerParts)
                {
                    channelnum++;
                    graphPanel tmpGpan = new graphPanel(tmpChannelName.Replace("'", ""), new List<float>(), mv);
                    mv.gpList.Add(tmpGpan);
                }

                // Units are taken from the line right after the name line.
                String headerUnits = mv.repair_coma_in_string(lines_arr[(headerStart + 1)]);

                int headerLegth = 2;

                if (beginRead < 1)
                {
                    for (int headerlookup = 0; headerlookup < lines_arr.Length; headerlookup++)
                    {
                        bool isheadtest = false;
                        for (int charInd = 0; charInd < lines_arr[headerlookup].Length; charInd++)
                        {
                            char test = lines_arr[headerlookup][charInd];

                            if ((char.IsLetter(test) && test != seperator[0]) )
                                isheadtest = true;
                        }
                        if (!isheadtest)
                        {
                            headerStart = 0;
                            headerLegth = headerlookup;
                            break;
                        }
                    }


                }




                // Runs of spaces are collapsed so repeated blanks do not create empty fields that
                // shift columns.
                if (seperator.Equals(" "))//remove multiple whitespaces
                {
                    headerUnits = Regex.Replace(headerUnits, " +", " ").Trim();
                }

                headerParts = headerUnits.Replace("%", "").Split(seperator[0]);/*get all units*/


                // Units beyond the channel count are ignored; channels beyond the unit count keep
                // their default unit and styling.
                for (int si = 0; si < headerParts.Length; si++)
                {
                    if (si >= mv.gpList.Count)
                        break;

                    mv.gpList[si].unit = headerParts[si].Replace("'", "");
                    mv.gpList[si].ForeColor = Color.Black;

                    // Colour is derived from the index with byte wrap-around, e.g. si = 1 gives
                    // (10, 102, 125) after gg is halved; from si = 6 on, 255 - si*50 is negative
                    // and wraps.
                    byte rr = (byte)(si * 10);
                    byte gg = (byte)(255 - si * 50);

                    byte bb = (byte)(100 + si * 25);


                    gg = (byte)(gg / 2);

                    mv.gpList[si].setPen(new Pen(Color.FromArgb(rr, gg, bb)));
                    mv.gpList[si].Dock = DockStyle.Top;
                    mv.gpList[si].Height = 100;
                    mv.gpList[si].Width = mv.graphContainer.Width;

                    mv.gpList[si].doAsyncRebuildAndRefresh(true);
                    mv.gpList[si].ContextMenuStrip = mv.contextMenuGP;

                    // Only a table with no header lines at all gets generated names Channel_1,
                    // Channel_2 and so on.
                    if ((headerLegth + headerStart) == 0)
                        mv.gpList[si].channelName = "Channel_" + (si + 1);

                }




                // numbersNum counts parsed fields and numbersError counts failed ones per channel;
                // numbersNum later decides which channels are dropped.
                int[] numbersNum = new int[mv.gpList.Count];
                int[] numbersError = new int[mv.gpList.Count];


                for (int ri = (headerStart + headerLegth); ri < lines_arr.Length; ri++)
                {
                    infoline = "Encoding data";

                    string line = lines_arr[ri];
                    line = mv.repair_coma_in_string(line);

                    if (seperator.Equals(" "))
                    {
                        line = Regex.Replace(line, " +", " ").Trim();
                    }



                    // Fields map to channels by position; a short row appends nothing to the
                    // missing channels, so channel lengths can differ.
                    string[] s1 = line.Split(seperator[0]);


                    percents = (int)(((float)ri / allLinesNum) * 100);
                    for (int si = 0; si < mv.gpList.Count; si++)
                    {
                        string tmpstring = "";
                        if (si < s1.Length)
                        {
                            tmpstring = s1[si];
                            float tmpfloat = float.NaN;
                            // In a channel whose name contains time or Time, fields with ':' are
                            // read as time spans and stored as total milliseconds, e.g.
                            // 0:00:00.012 gives 12.
                            if (((mv.gpList[si].channelName.IndexOf("time") >= 0) || (mv.gpList[si].channelName.IndexOf("Time") >= 0)) && tmpstring.Contains(":"))
                            {


                                string s = tmpstring.Replace("'", "");
                                TimeSpan t = new TimeSpan();
                                // Text that fails to parse gets 00:0 prepended and is parsed
                                // again; if Parse still fails, the whole read ends in the catch.
                                if (!TimeSpan.TryParse(s, out t))
                                    s = "00:0" + s;

                                TimeSpan tms = TimeSpan.Parse(s);
                                tmpfloat = (float)tms.TotalMilliseconds;
                                numbersNum[si] += 1;




                            }
                            else
                            {
                                /*convert point separator*/
                                tmpstring = tmpstring.Replace('.', mainView.wdp);


                                // A lone '-' stays NaN and counts neither as a number nor as an
                                // error.
                                if (!tmpstring.Equals("-"))
                                {


                                    // float.TryParse uses the current culture; a failure stores
                                    // NaN, so the row still keeps its position in that channel.
                                    bool numberMatched = float.TryParse(tmpstring, out tmpfloat);

                                    if (!numberMatched)
                                    {
                                        tmpfloat = float.NaN;
                                        numbersError[si]++;
                                    }
                                    else
                                    {
                                        numbersNum[si] += 1;
                                    }

                                }
                            }
                            try
                            {
                                // Only the first cache of each panel is filled; the rethrow hands
                                // failures to the outer catch.
                                mv.gpList[si].dataCache[0].data.Add(tmpfloat);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                        }

                    }



                    if (ri % 10000 == 0)
                    {

                        pf.transTXT = ri + " lines read";
                        pf.setPGbar(20 + 30);
                    }



                }



                // For a time-named first channel in seconds, the rate is the inverse of the first
                // step, e.g. 0.004 s gives 250 Hz; fewer than two samples throw into the catch.
                if ((mv.gpList[0].channelName.IndexOf("time") > -1 || mv.gpList[0].channelName.IndexOf("Time") > -1) && mv.gpList[0].unit.IndexOf("second") > -1)
                {
                    float diff = (float)(mv.gpList[0].dataCache[0].data[1] - mv.gpList[0].dataCache[0].data[0]);
                    mainView.sampleFrequency = (int)Math.Round(1f / diff);
                }

                // For the unit doSaving writes, the rate comes from the mean step in milliseconds,
                // e.g. 1001 samples spanning 0 to 4000 ms give 4 ms and 250 Hz.
                if (mv.gpList[0].unit.Equals("hh:mm:ss.mmm"))
                {
                    float diff = (float)(mv.gpList[0].dataCache[0].data[mv.gpList[0].dataCache[0].data.Count - 1] - mv.gpList[0].dataCache[0].data[0]);
                    diff = diff / (float)(mv.gpList[0].dataCache[0].data.Count - 1);
                    mainView.sampleFrequency = (int)Math.Round(1f / (0.001f * diff));

                }



                /******End-of-load**********/
                /*check for empty channels, remove*/
                List<graphPanel> removeList = new List<graphPanel>();
                // IndexOf maps each panel back to its counters, which holds because nothing is
                // removed until this loop ends.
                foreach (graphPanel channel in mv.gpList)
                {
                    // A channel is dropped when its first cache is missing or empty, or when no
                    // field parsed as a number, e.g. a column of only '-' entries.
                    if (channel.dataCache == null || channel.dataCache.Count == 0 || channel.dataCache[0].data == null || channel.dataCache[0].data.Count == 0 || numbersNum[mv.gpList.IndexOf(channel)] == 0)
                        removeList.Add(channel);

                }

                if(removeList.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show("Inconsistent header or data. Empty channels will be removed. Please check source file.","Warning");

                    foreach(graphPanel gp in removeList)
                    {
                        mv.gpList.Remove(gp);
                        mv.graphContainer.Controls.Remove(gp);
                    }
                }



            }
            catch (Exception e)
            {
                // On any error the method returns before the channel list and graphs are
                // refreshed.
                MessageBox.Show("Error reading CSV file: " + e.Message);
                return;
            }

            mv.safe_refresh_channel_list();
            mv.rebuiltAndRedrawAll();
        }


        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void pbx_Paint(object sender, PaintEventArgs e)
        {

        }

        private void SVP_Eleshape_Load(object sender, EventArgs e)
        {
            // mv is set once the control sits in a form, so the drag handler can look up channels.
            if (ParentForm != null)
            {
                mv = (mainView)Application.OpenForms[0];
            }

        }

        private void tbNc_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            // A drop is accepted as a copy only when the dragged text names an existing channel.
            string s1 = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(s1) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Put I/O settings here, if applicable";
            // 
            // SVP_IO_TXT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "SVP_IO_CSV";
            this.Size = new System.Drawing.Size(472, 245);
            this.Load += new System.EventHandler(this.SVP_Eleshape_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
