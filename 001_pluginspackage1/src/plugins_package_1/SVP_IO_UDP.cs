/*
 * Loads a binary packet file into the main viewer as a set of signal channels, and can also load a
 * tab-separated log of marks. doReading reads the whole file, takes the text before the first ';'
 * as a version string, and then walks the packets that follow. Each packet starts with an 'S','H'
 * marker; its header gives the channel and vector counts, and after an 'E','D' marker come 32-bit
 * integer samples that are appended to the viewer's graph panels. The mainView reference mv is
 * shared state: the Load handler or doReading sets it, and the drag handler needs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using signalViewer;
using System.Drawing;
using System.Threading;
using System.ComponentModel;

namespace plugins_package_1
{
    public partial class SVP_IO_UDP : UserControl
    {
        ManualResetEvent COMRE = new ManualResetEvent(false);
        private mainView mv;
        /// <summary>
        /// Read progress from 0 to 100, updated after each packet as the current byte position
        /// divided by the file length.
        /// </summary>
        public int percents;
        public string infoline = "";

        public SVP_IO_UDP()
        {
            InitializeComponent();
        }

        public string getDeveloperInfo()
        {
            return "Jane Doe, Example Lab, 2015";
        }


        public string getDescription()
        {
            return "IO_plugin_for_UDP files from MPM system";
        }

        public string getCategory()
        {
            return "IO_Open_file";
        }

        /// <summary>
        /// Returned in file-dialog filter form, a description followed by the pattern, with a
        /// leading '|'.
        /// </summary>
        public string getName()
        {
            return "|MPM UDP packet file|*.udp";
        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }




        /// <summary>
        /// Data for MBM UDP packet based on MBMiwMsgEDFTrcwUVL vector version of message
        /// I've defined it from guesswork on simple example packets, the order of fields is not 100% clear.. 
        /// </summary>
        public class MBMUDPmessage
        {
            /// <summary>
            /// Header size; the 'E','D' marker is expected hdrsz + 24 bytes after the start of the
            /// packet.
            /// </summary>
            public short hdrsz;
            public short hdrVer;
            public int udpno;
            /// <summary>
            /// Number of channels, read from packet offset 18; each vector holds one value per
            /// channel.
            /// </summary>
            public short nchan;
            /// <summary>
            /// Number of sample vectors in the packet, read from offset 20.
            /// </summary>
            public short nvect;
            public char isInt32;
            public char plost;
            public int smpfrq;
            public byte nprim; //number of significatn bytes in resulting Uint32 number
            public char unit;


            public short edSz;


            public char[] shChars = new char[2];
            public char[] hdrDesc = new char[8];
            public char[] pads = new char[2];
            public char[] edChars = new char[2];
        }



        private void pbx_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Takes the first open form as the viewer, and only once the control is hosted in a form.
        /// </summary>
        private void SVP_Eleshape_Load(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                mv = (signalViewer.mainView)Application.OpenForms[0];
            }



        }

        private void tbNc_KeyUp(object sender, KeyEventArgs e)
        {

        }

        public void IO_saveToFile(string filename, ProgressForm progFm, bool stopadbleByQuestions)
        {

        }

        /// <summary>
        /// Hands the work to doReading; the save counterpart has an empty body.
        /// </summary>
        public void IO_readFromFile(string filename, ProgressForm progForm, bool stopadbleByQuestions)
        {
            
                doReading(filename, progForm);
        
        }

        /// <summary>
        /// Allows a copy drop only when the dragged text names a graph panel that the viewer
        /// already has.
        /// </summary>
        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            string Gpname = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(Gpname) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        public void doReading(string fileToRead, ProgressForm pf)
        {
            try
            {
                infoline = "Loading " + fileToRead;

                byte[] stringSearch;
                int index;
                byte[] binRead = System.IO.File.ReadAllBytes(fileToRead);

                // The version string ends at the first ';'. If there is none, IndexOf returns -1,
                // so index becomes 0 and the read is aborted below.
                string verEnd = ";";

                stringSearch = Encoding.UTF8.GetBytes(verEnd);
                index = Array.IndexOf(binRead, stringSearch[0]) + 1;



                if (index <= 0)
                {
                    throw new Exception("MPM version could not be extracted");

                }

                byte[] verBytes = new byte[index - 1];

                Array.Copy(binRead, 0, verBytes, 0, index - 1);

                string version = Encoding.UTF8.GetString(verBytes);
                int index_BeginMBM = index;

                // Sets a static rate on the viewer class, so it affects the whole viewer and not
                // just this file.
                mainView.sampleFrequency = 1000;

                if (mv == null)
                {
                    mv = (mainView)Application.OpenForms[0];
                }

                // Discards any channels already loaded, so the first packet always creates a new
                // set.
                mv.gpList = new List<graphPanel>();

                mv.setIObusy(this);



                do
                {


                    // Only a position holding 'S' followed by 'H' is parsed as a packet; any other
                    // position goes straight to the forward scan below.
                    if (((char)binRead[index_BeginMBM]).Equals('S'))
                    {
                        if (((char)binRead[index_BeginMBM + 1]).Equals('H'))
                        {
                            MBMUDPmessage MBMmsg = new MBMUDPmessage();

                            MBMmsg.shChars[0] = (char)binRead[index_BeginMBM];
                            MBMmsg.shChars[1] = (char)binRead[index_BeginMBM + 1];
                            MBMmsg.hdrsz = BitConverter.ToInt16(binRead, index_BeginMBM + 2);
                            for (int i = 0; i < 8; i++)
                            {

                                MBMmsg.hdrDesc[i] = (char)binRead[index_BeginMBM + 4 + i];

                            }
                            MBMmsg.hdrVer = BitConverter.ToInt16(binRead, index_BeginMBM + 12);
                            MBMmsg.udpno = BitConverter.ToInt32(binRead, index_BeginMBM + 14);
                            MBMmsg.nchan = BitConverter.ToInt16(binRead, index_BeginMBM + 18);

                            // Channels are created only when a packet reports more channels than
                            // exist, which in practice means the first packet.
                            if (MBMmsg.nchan > mv.gpList.Count)
                            {
                                for (int i = 0; i < MBMmsg.nchan; i++)
                                {
                                    graphPanel newChan = new graphPanel("MPM_" + i.ToString(), new List<float>(), mv);
                                    mv.addNewChannel(newChan, i, true);
                                    newChan.unit = "mV";
                                    newChan.ForeColor = System.Drawing.Color.Black;

                                    // Colours vary with the index, and the byte casts wrap. For i
                                    // = 2: r = 20, g = (255 - 100) / 2 = 77, b = 150. For i = 6,
                                    // 255 - 300 wraps to 211 before halving.
                                    byte r = (byte)(10 * (i));
                                    byte g = (byte)(255 - (i * 50));
                                    byte b = (byte)(100 + (i * 25));
                                    g = (byte)(g / 2);

                                    newChan.setPen(new Pen(Color.FromArgb(r, g, b)));

                                    newChan.Dock = DockStyle.Top;
                                    newChan.Height = 100;
                                    newChan.Width = mv.graphContainer.Width;
                                    newChan.doAsyncRebuildAndRefresh(true);

                                    newChan.ContextMenuStrip = mv.contextMenuGP;

                                    string shorn = "R";

                                    if (i < 37 && i > 0)
                                    {
                                        int nn = ((i - 1) / 2) + 1;

                                        if (i % 2 != 0)
                                        {
                                            shorn = "I";
                                        }

                                        shorn = shorn + nn.ToString();

                                    }

                                    if (i == 37)
                                    {
                                        shorn = "LA";
                                    }
                                    if (i == 40)
                                    {
                                        shorn = "RA";
                                    }
                                    if (i == 43)
                                    {
                                        shorn = "LL";
                                    }
                                    if (i == 46)
                                    {
                                        shorn = "PCG";
                                    }
                                    if (i == 0)
                                    {
                                        shorn = "EVT";
                                    }

                                    // Any index not named above keeps "R" and becomes "C_" plus
                                    // its 1-based number, so i = 38 gives "C_39".
                                    if (shorn.Equals("R"))
                                    { shorn = "C_" + (i + 1).ToString(); }

                                    newChan.channelName = shorn;

                                }

                            }

                            MBMmsg.nvect = BitConverter.ToInt16(binRead, index_BeginMBM + 20);
                            MBMmsg.isInt32 = (char)binRead[index_BeginMBM + 22];

                            for (int i = 0; i < 2; i++)
                            {
                                MBMmsg.pads[i] = (char)binRead[index_BeginMBM + 23 + i];
                            }

                            // Points at the 'E','D' marker. The marker and its 2-byte size field
                            // take 4 bytes, so the first sample is at HDRend + 4.
                            int HDRend = index_BeginMBM + MBMmsg.hdrsz + 24;

                            MBMmsg.edChars[0] = (char)binRead[HDRend];
                            MBMmsg.edChars[1] = (char)binRead[HDRend + 1];
                            MBMmsg.edSz = BitConverter.ToInt16(binRead, HDRend + 2);

                            int MSGsize = MBMmsg.edSz;

                            //now shift our index to first datum

                            Double[] drow = new Double[(int)MBMmsg.nchan];

                            if (MBMmsg.shChars[0].Equals('S') && MBMmsg.shChars[1].Equals('H') && MBMmsg.edChars[0].Equals('E') && MBMmsg.edChars[1].Equals('D'))
                            {
                                for (int nn = 0; nn < MBMmsg.nvect; nn++)
                                {
                                    drow = new Double[(int)MBMmsg.nchan];

                                    for (int dd = 0; dd < MBMmsg.nchan; dd++)
                                    {
                                        // Moves the cursor before each read. The first read skips
                                        // the marker and size field; every later read moves to the
                                        // next 4-byte sample.
                                        HDRend = HDRend + 4;
                                        // Samples are stored as 32-bit integers and appended to
                                        // channel dd as floats. The isInt32 flag and nprim are not
                                        // consulted here.
                                        float val = BitConverter.ToInt32(binRead, HDRend);
                                        drow[dd] = val;
                                        mv.gpList[dd].dataCache[0].data.Add(val);
                                    }

                                    //here we add the results to the channels in gplist

                                }

                            }

                            // Moves just past the last sample read; when the markers don't match,
                            // this is 4 bytes past the 'E','D' marker.
                            index_BeginMBM = HDRend + 4;

                        }

                    }

                    // Searches forward for the next 'S','H' pair (bytes 83, 72), stopping 4 bytes
                    // short of the end so that a header read cannot run off the array.
                    int newindex = index_BeginMBM;
                    while (newindex < (binRead.Length - 4))
                    {
                        if (binRead[newindex] == 83 && binRead[newindex + 1] == 72)
                        {
                            break;
                        }

                        newindex++;

                    }
                    index_BeginMBM = newindex;

                    // For example, position 5000 in a 20000-byte file gives 25.
                    percents = (int)(((float)index_BeginMBM / (float)binRead.Length) * 100);

                }
                while (index_BeginMBM < binRead.Length - 100); // there might eb some CRC at the end!


                // An optional log named RR_Log.txt in the same folder adds QRS marks after the
                // user confirms.
                string logF = System.IO.Path.GetDirectoryName(fileToRead) + "/RR_Log.txt";

                char delimC = '\t';

                if (File.Exists(logF))
                {
                    if (MessageBox.Show("Associated RR log file exsits, load?", "Load RR_log.txt?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        using (StreamReader Sr = new StreamReader(logF))
                        {
                            string lastLine = Sr.ReadLine();

                            // Skips the preamble up to the first line that starts with "%DATA". If
                            // no line does, the last line is left and the data loop below reads
                            // nothing.
                            while (lastLine.IndexOf("%DATA") != 0)
                            {
                                if (!Sr.EndOfStream) { lastLine = Sr.ReadLine(); } else { break; }
                            }

                            while (!Sr.EndOfStream)
                            {
                                lastLine = Sr.ReadLine();
                                // The second tab-separated field is taken as the sample position,
                                // and the mark is a zero-width selection at that position.
                                int xpos = Convert.ToInt32(lastLine.Split(delimC)[1]);
                                // Marks go on channel 37, the one named "LA". This needs at least
                                // 38 channels; with fewer, the index fails and the catch below
                                // reports it.
                                selectionMember newSel = new selectionMember(xpos, xpos, "QRS", mv.gpList[37]);
                                graphPanel.selectionAreas.Add(newSel);

                            }
                        }
                    }
                }

                mv.refreshMarks();



            }
            catch (Exception eee)
            {
                // Any failure, including a malformed header read past the end of the array, is
                // only shown in a message box, and the return skips the channel-list refresh.
                MessageBox.Show("Error reading MPM UDP file: " + eee.Message);
                return;
            }

            // Runs only after a complete read, so the viewer's channel list reflects the panels
            // created above.
            mv.safe_refresh_channel_list();
            mv.safeCleanLB();
            mv.safe_refresh_channel_list();



        }
    }
}
