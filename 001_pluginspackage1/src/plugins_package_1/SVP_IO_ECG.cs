/*
 * Imports recordings into the signal viewer as channel panels. doReading parses a binary ECG file:
 * a fixed header, a skipped variable-length block, then interleaved 16-bit samples, one graphPanel
 * per lead. It can also add point markers from a tab-separated .txt file with the same base name.
 * doReadingVyhodit reads a D-file whose header gives offsets, in 16-byte units, to an extended
 * header of typed records and to rows of 32-bit samples; when questions is true it lets the user
 * choose a sample range and channels. Both readers share the mainView reference mv, report
 * progress through percents and end in finally blocks that reset xScale and ask mainView to
 * redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using signalViewer;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;


namespace plugins_package_1
{
    public partial class SVP_IO_ECG : UserControl
    {
        byte[] bytePoleForReadingSingle = new byte[4];
        /// <summary>
        /// Used by doReadingVyhodit; doReading declares its own local stream of the same name and
        /// leaves this field alone.
        /// </summary>
        FileStream fileStream;
        /// <summary>
        /// Set from mainView.returnMV in doReading; doReadingVyhodit falls back to the first open
        /// form when it is still null.
        /// </summary>
        private mainView mv;
        /// <summary>
        /// Progress from 0 to 100, recomputed as rows are read; it is not reset at the start of a
        /// new read.
        /// </summary>
        public int percents = 0;

        /// <summary>
        /// Returns a fixed credit string for the host's plugin listing.
        /// </summary>
        public string getDeveloperInfo() {
            return "Jane Doe, Example Institute, 2016";
        }

        public string getDescription()
        {
            return "ECG import (usually used in THEW database)";
        }

        public string getCategory()
        {
            return "IO_Open_file";
        }

        /// <summary>
        /// Returns a file-dialog filter fragment in Windows Forms' pipe-separated
        /// description|pattern form; the leading pipe lets it be appended after another filter.
        /// </summary>
        public string getName()
        {
            return "|ECG file|*.ecg";
        }

        /// <summary>
        /// Set to "Loading " plus the bare file name when a read starts.
        /// </summary>
        public String infoline = "";


        /// <summary>
        /// Entry point used by the host. The progress form is not passed on, so progress is only
        /// visible through percents; stopableByQuestions decides whether errors are also shown in a
        /// message box.
        /// </summary>
        public void IO_readFromFile(String filename, ProgressForm progForm, bool stopableByQuestions)
        {

            doReading(filename, stopableByQuestions);
        }


        /// <summary>
        /// Holds the fixed header fields in the order doReading and readIshneAnnotation read them.
        /// The offset and size fields are stored as long but read from 32-bit integers. Each char
        /// array is filled one byte per char. Lead_Spec, Lead_Qual and Resolution hold 12 entries,
        /// and only the first nLeads of them are used as lead codes.
        /// </summary>
        public class ecgHeader
        {
            public long Var_length_block_size;
            public long Sample_Size_ECG;
            public long Offset_var_lenght_block;
            public long Offset_ECG_block;
            public short File_Version;
            public char[] First_Name = new char[40];
            public char[] Last_Name = new char[40];
            public char[] ID = new char[20];
            public short Sex;
            public short Race;
            public short[] Birth_Date = new short[3];
            public short[] Record_Date = new short[3];
            public short[] File_Date = new short[3];
            public short[] Start_Time = new short[3];
            public short nLeads;
            public short[] Lead_Spec = new short[12];
            public short[] Lead_Qual = new short[12];
            public short[] Resolution = new short[12];
            public short Pacemaker;
            public char[] Recorder = new char[40];
            public short Sampling_Rate;
            public char[] Proprietary = new char[80];
            public char[] Copyright = new char[80];
            public char[] Reserved = new char[88];
        }

        /// <summary>
        /// Maps a Lead_Spec code to a display name for the channel panel: 0 to 19 have names, and
        /// any other code, negative ones included, gives "Error". For example, code 6 names the
        /// panel "II" and code 11 names it "V1".
        /// </summary>
        public string returnLeadName(int code)
        {
            switch (code)
            {
                case 0:
                    return "Unknown";

                case 1:
                    return "Generic_bipolar";
                case 2:
                    return "X bipolar";
                case 3:
                    return "Y bipolar";
                case 4:
                    return "Z bipolar";
                case 5:
                    return "I";
                case 6:
                    return "II";
                case 7:
                    return "III";
                case 8:
                    return "aVR";
                case 9:
                    return "aVL";
                case 10:
                    return "aVF";
                case 11:
                    return "V1";
                case 12:
                    return "V2";
                case 13:
                    return "V3";
                case 14:
                    return "V4";
                case 15:
                    return "V5";
                case 16:
                    return "V6";
                case 17:
                    return "ES";
                case 18:
                    return "AS";
                case 19:
                    return "AI";

                default:
                    return "Error";

            }


        }


        /// <summary>
        /// Reads exactly num bytes and widens each one to a char, so every byte becomes one char
        /// whatever its value. BinaryReader.ReadChars would instead decode through the reader's
        /// text encoding, which can consume a different number of bytes.
        /// </summary>
        public char[] readChars2(int num, BinaryReader br)
        {
            char[] ret = new char[num];
            for (int g = 0; g < num; g++)
            {
                ret[g] = (char)br.ReadByte();
            }
            return ret;
        }

        void doReading(String strFileName, bool stopable)
        {
            // The status text is set before any file access, so it shows the file name even when
            // opening the file fails.
            infoline = "Loading " + Path.GetFileName(strFileName);

            // One header object per call. Its nLeads is still zero if reading fails early, which
            // keeps the loop in the finally block empty.
            ecgHeader eH = new ecgHeader();

            mv = mainView.returnMV();
            // Marks this control as the busy I/O owner in mainView before the file is touched.
            mv.setIObusy(this);

            // Stays null until the header has been parsed; the finally block uses this to skip
            // adding channels when nothing was created.
            graphPanel[] gp = null;

            try
            {
                // Opened read-only. BinaryReader reads every multi-byte field below as
                // little-endian.
                FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fileStream);
                // Skips an 8-byte leading block and one 16-bit value without storing them; the
                // fields that follow start at byte 10.
                br.ReadBytes(8);
                br.ReadInt16();

                // Header fields are read strictly in file order. With the sizes below, the fixed
                // header ends at byte 522: 10 skipped, then 16 for the four Int32 fields, 2 for
                // the version, 100 for the name and ID text, 4 for sex and race, 24 for the four
                // dates, 2 for nLeads, 72 for the three 12-entry arrays, 2 for pacemaker, 40 for
                // recorder, 2 for the rate and 248 for the trailing text blocks.
                eH.Var_length_block_size = br.ReadInt32();
                eH.Sample_Size_ECG = br.ReadInt32();
                eH.Offset_var_lenght_block = br.ReadInt32();
                eH.Offset_ECG_block = br.ReadInt32();
                eH.File_Version = br.ReadInt16();

                eH.First_Name = readChars2(40, br);
                eH.Last_Name = readChars2(40, br);
                eH.ID = readChars2(20, br);

                eH.Sex = br.ReadInt16();
                eH.Race = br.ReadInt16();

                for (int i = 0; i < 3; i++)
                {
                    eH.Birth_Date[i] = br.ReadInt16();
                }
                for (int i = 0; i < 3; i++)
                {
                    eH.Record_Date[i] = br.ReadInt16();
                }
                for (int i = 0; i < 3; i++)
                {
                    eH.File_Date[i] = br.ReadInt16();
                }
                for (int i = 0; i < 3; i++)
                {
                    eH.Start_Time[i] = br.ReadInt16();
                }

                // nLeads sets how many panels are made and how many 16-bit values make up each
                // time step of the signal.
                eH.nLeads = br.ReadInt16();
                for (int i = 0; i < 12; i++)
                {
                    eH.Lead_Spec[i] = br.ReadInt16();
                }
                for (int i = 0; i < 12; i++)
                {
                    eH.Lead_Qual[i] = br.ReadInt16();
                }
                for (int i = 0; i < 12; i++)
                {
                    eH.Resolution[i] = br.ReadInt16();
                }

                eH.Pacemaker = br.ReadInt16();

                eH.Recorder = readChars2(40, br);

                // Stored as a 16-bit integer and copied into mainView.sampleFrequency before the
                // samples are read.
                eH.Sampling_Rate = br.ReadInt16();

                eH.Proprietary = readChars2(80, br);
                eH.Copyright = readChars2(80, br);
                eH.Reserved = readChars2(88, br);

                //variable length block (skip)
                if (eH.Var_length_block_size > 0)
                {
                    byte[] var_leng_block = new byte[eH.Var_length_block_size];
                    // Moves the reader past the variable-length block. The reader never seeks to
                    // Offset_ECG_block, so the samples are taken to begin right after this block.
                    br.ReadBytes((int)eH.Var_length_block_size);
                }

                //init graph panels
                gp = new graphPanel[eH.nLeads];
                for (int g = 0; g < eH.nLeads; g++)
                {
                    // Each lead gets a panel named from its Lead_Spec code, together with an empty
                    // sample list.
                    gp[g] = new graphPanel(returnLeadName(eH.Lead_Spec[g]), new List<float>(), mv);
                }

                //load ECG signal
                mainView.sampleFrequency = eH.Sampling_Rate;
                byte[] slice4bytes = new byte[4];

                // Sample_Size_ECG counts time steps, not values. Each step holds one Int16 per
                // lead in lead order, so with 3 leads the file holds L0, L1, L2 of step 0, then
                // L0, L1, L2 of step 1. Values are stored as raw integers; Resolution is not
                // applied.
                for (long cas = 0; cas < eH.Sample_Size_ECG; cas++)
                {
                    for (int lead = 0; lead < eH.nLeads; lead++)
                    {
                        float sample = (float)br.ReadInt16();
                        // Appends to the first cache level of the lead's panel, which is the level
                        // later drawn and marked.
                        gp[lead].dataCache[0].data.Add(sample);
                        
                    }

                    // Progress is computed in float to avoid integer overflow of 100 * cas. For
                    // example, step 500 of 1000 gives 50; the value reaches 99, not 100, inside
                    // the loop.
                    percents = (int)(((float)(100 * cas)) / ((float)(eH.Sample_Size_ECG)));

                }

                br.Close();
                fileStream.Close();

                //import info file
                string ecginfoFilename = Path.ChangeExtension(strFileName, ".txt");
                if (File.Exists(ecginfoFilename))
                {
                    string[] contents = File.ReadAllLines(ecginfoFilename);
                    int startLine = 0;
                    // Finds the first line longer than two characters that starts with "RR";
                    // markers start on the line after it. A line that is exactly "RR" does not
                    // match. If no line matches, startLine ends at contents.Length, the +1 moves
                    // past the end and no markers are added.
                    for (startLine = 0; startLine < contents.Length; startLine++)
                    {
                        if (contents[startLine].Length > 2)
                        {
                            if (contents[startLine][0].Equals('R') && contents[startLine][1].Equals('R'))
                            {
                                break;
                            }
                        }
                    }
                    startLine += 1; //select next line;
                    for (int g = startLine; g < contents.Length; g++)
                    {
                        char mycommentchar = (char)0x09;
                        string[] splt;
                        // Lines are split on tab. Column 0 must parse as an integer sample
                        // position and column 2 is the marker text. A line with fewer than three
                        // columns, or a non-numeric position, throws and ends the import in the
                        // catch below.
                        splt = contents[g].Split(mycommentchar);
                        int position = int.Parse(splt[0]);
                        string comment = splt[2];
                        // Reading stops at the first position beyond the recording length. A
                        // position equal to Sample_Size_ECG is still accepted, and later lines are
                        // not checked.
                        if (position > eH.Sample_Size_ECG)
                        {
                            break;
                        }
                        // Start and end are the same position, so each marker is a single point
                        // attached to the first lead's panel and stored in the shared static
                        // selectionAreas list.
                        selectionMember selMember = new selectionMember(position, position, comment, gp[0]);
                        graphPanel.selectionAreas.Add(selMember);
                    }
                }
            }

            catch (System.Exception e)
            {
                // Errors are always logged; a message box is added only when the caller allows
                // interactive stops.
                mainView.log(e, "Importing ECG file", this);
                if (stopable) {
                    MessageBox.Show(e.Message);
                }
            }
            
            finally {
                // Runs after success or failure, so leads that were created are added to the view
                // even if sample reading or the marker file failed partway. Channel indices follow
                // lead order.
                for (int c = 0; gp != null && c < eH.nLeads; c++)
                {
                    mv.addNewChannel(gp[c], c, true);
                }
                // Resets horizontal scale, then recomputes the time step and redraws in this
                // order, which also refreshes marks and the channel list.
                mainView.xScale = 1.0f; mv.computeTimeStep(); mv.rebuiltAndRedrawAll(); mv.refreshMarks(); mv.safe_refresh_channel_list();
            }
        }

        /// <summary>
        /// Reads the same fixed header layout as doReading, but the 8-byte lead-in and the variable
        /// block are read as decoded chars through BinaryReader's encoding. It then reads a 32-bit
        /// start value and walks records until PeekChar reports end of stream. Each record is two
        /// chars followed by a UInt16 that is added to time. Errors are only logged, with no
        /// message box.
        /// </summary>
        void readIshneAnnotation(String strFileName)
        {

            ecgHeader eH = new ecgHeader();

            try
            {
                FileStream fileStream = new FileStream(
             strFileName,
             FileMode.Open, FileAccess.Read);
                BinaryReader out1 = new BinaryReader(fileStream);
                out1.ReadChars(8);
                out1.ReadInt16();

                eH.Var_length_block_size = out1.ReadInt32();
                eH.Sample_Size_ECG = out1.ReadInt32();
                eH.Offset_var_lenght_block = out1.ReadInt32();
                eH.Offset_ECG_block = out1.ReadInt32();
                eH.File_Version = out1.ReadInt16();
                
                for (int c = 0; c < 40; c++)
                {
                    eH.First_Name[c] = (char)out1.ReadByte();
                }
                for (int c = 0; c < 40; c++)
                {
                    eH.Last_Name[c] = (char)out1.ReadByte();
                }
                for (int c = 0; c < 20; c++)
                {
                    eH.ID[c] = (char)out1.ReadByte();
                }

                eH.Sex = out1.ReadInt16();
                eH.Race = out1.ReadInt16();
                for (int i = 0; i < 3; i++)
                {
                    eH.Birth_Date[i] = out1.ReadInt16();
                }

                for (int i = 0; i < 3; i++)
                {
                    eH.Record_Date[i] = out1.ReadInt16();
                }

                for (int i = 0; i < 3; i++)
                {
                    eH.File_Date[i] = out1.ReadInt16();
                }
                for (int i = 0; i < 3; i++)
                {
                    eH.Start_Time[i] = out1.ReadInt16();
                }

                eH.nLeads = out1.ReadInt16();
                for (int i = 0; i < 12; i++)
                {
                    eH.Lead_Spec[i] = out1.ReadInt16();
                }
                for (int i = 0; i < 12; i++)
                {
                    eH.Lead_Qual[i] = out1.ReadInt16();
                }
                for (int i = 0; i < 12; i++)
                {
                    eH.Resolution[i] = out1.ReadInt16();
                }

                eH.Pacemaker = out1.ReadInt16();

                for (int c = 0; c < 40; c++)
                {
                    eH.Recorder[c] = (char)out1.ReadByte();
                }

                eH.Sampling_Rate = out1.ReadInt16();

                for (int c = 0; c < 80; c++)
                {
                    eH.Proprietary[c] = (char)out1.ReadByte();
                }
                for (int c = 0; c < 80; c++)
                {
                    eH.Copyright[c] = (char)out1.ReadByte();
                }
                for (int c = 0; c < 88; c++)
                {
                    eH.Reserved[c] = (char)out1.ReadByte();
                }

                //variable length block (skip)
                if (eH.Var_length_block_size > 0)
                {
                    // The variable block is read char by char through the reader's encoding; the
                    // count is in chars, not bytes.
                    char[] var_leng_block = new char[eH.Var_length_block_size];
                    for (long i = 0; i < eH.Var_length_block_size; i++)
                    {
                        var_leng_block[i] = out1.ReadChar();
                    }
                }
                int time = out1.ReadInt32();

                // Each record is two chars followed by an unsigned 16-bit increment, so time
                // accumulates across records. For example, a start of 100 followed by increments
                // of 250 and 300 gives 650.
                while (out1.PeekChar() != -1)
                {
                    out1.ReadChar();
                    out1.ReadChar();
                    ushort marker = out1.ReadUInt16();
                    time += marker;
                }
                out1.Close();
                fileStream.Close();
            }
            catch (System.Exception e)
            {
                mainView.log(e, "Importing ECG file", this);
            }
            
        }


        /// <summary>
        /// Funkce pro nacitani D souboru
        /// </summary>
        /// <param name="fileToRead">jmeno souboru k nacteni</param>
        public void doReadingVyhodit(String fileToRead, ProgressForm pf_old, bool questions)
        {
            // Counts rows read before a user cancel. It stays 0 when loading completes, and the
            // copy step uses it to trim each channel. The method reads the D-file header, then the
            // XHDR records, then asks for a range and channels, reads the sample rows, copies them
            // into the panels, loads tags and finally filters the panel list.
            long cutFrom = 0;
            List<float[]> dataField;
            try
            {
                // dFile is built from the path before the stream is opened here; failures at this
                // point reach only the outermost catch, which shows a message box.
                dFile dfl = new dFile(fileToRead);
                fileStream = new FileStream(fileToRead, FileMode.Open, FileAccess.Read);

                if (mv == null)
                {
                    // Falls back to the first open form, assumed to be the mainView, when
                    // doReading has not set mv yet.
                    mv = (mainView)(Application.OpenForms[0]);
                }


                mv.setIObusy(this);

                infoline = "Loading " + Path.GetFileName(fileToRead);

                bool[] selectedChannels = null;

                //zjistime, zda loadovat nebudeme chtit jen nektere kanaly
                String allowFilter="";
                {
                    // An optional channel-name filter shared through globalVariables; when absent
                    // it stays empty and later becomes "*" if no dialog is shown.
                    Object lc = globalVariables.getVar("@LOADABLE_CHANNELS");
                    if (lc != null) { allowFilter = (String)lc; }
                }

                {
                    // Set to true on every call. The later branches that read openingSegment
                    // therefore decide between dialog-based and filter-based channel selection.
                    mainView.openingSegment = true;
                }

                try //dispose
                {

                        String sign = null;
                        byte[] bSample = new byte[2];
                        byte[] bSample4 = new byte[4];


                        // The signature length comes from the size of dfl.sign. Its bytes are
                        // widened to chars into sign, a local string that is not stored elsewhere.
                        fileStream.Read(dfl.sign, 0, dfl.sign.Length);
                        foreach (byte b in dfl.sign)
                        {
                            sign += (char)b;
                        }

                        // Single-byte header fields follow the signature; nchan sets both the
                        // panel count and the row width of 4 * nchan bytes.
                        dfl.ftype = (byte)fileStream.ReadByte();
                        dfl.nchan = (byte)fileStream.ReadByte();
                        dfl.naux = (byte)fileStream.ReadByte();

                        dfl.fsamp = mainView.readShortFromStream(fileStream);
                        mainView.sampleFrequency = dfl.fsamp;

                        // The total sample count is published as @Samples; it is overwritten with
                        // the selected length if the user picks a range.
                        dfl.nsamp = mainView.readIntFromStream(fileStream);
                        globalVariables.setVar("@Samples",dfl.nsamp);


                        dfl.d_val = (byte)fileStream.ReadByte();
                        // unit is one byte used as a divisor for every sample. A zero value is
                        // replaced by 1 before reading.
                        dfl.unit = (char)((byte)fileStream.ReadByte());
                        dfl.zero = mainView.readShortFromStream(fileStream);
                        // data_org and xhdr_ord are offsets in 16-byte units; for example,
                        // xhdr_ord 2 puts the extended header at byte 32.
                        dfl.data_org = mainView.readShortFromStream(fileStream);
                        dfl.xhdr_ord = mainView.readShortFromStream(fileStream);

                        //init channels
                        for (int c = 0; c < dfl.nchan; c++)
                        {
                            // Panels are created and registered before the XHDR is read. They get
                            // the channel index as a name, and a "RAW" cache level is added at
                            // creation, which later copies fill as level 0.
                            graphPanel gpNew = new graphPanel(mv);

                            gpNew.channelName = c.ToString();

                            gpNew.dataCache.Add(new dataCacheLevel("RAW", null)); //init zoomLevel 0 which is the original data
                            mv.addNewChannel(gpNew, c, true);
                        }


                        //XHDR start

                        cutFrom = 0;
                        fileStream.Position = 16 * (int)dfl.xhdr_ord;
                        int type, len;

                        type = -1;
                        len = -1;

                        // XHDR records are a 16-bit type, a 16-bit length and that many data
                        // bytes. Reading stops on type 0 or when the position reaches the data
                        // block at 16 * data_org.
                        while (fileStream.Position < 16 * dfl.data_org && type != 0)
                        {
                            type = mainView.readShortFromStream(fileStream);
                            if (type == 0) //end of xhdr
                                break;

                            len = mainView.readShortFromStream(fileStream);
                            byte[] data = new byte[len];

                            fileStream.Read(data, 0, len);

                            dFile.XHDRmember xhM = new dFile.XHDRmember(type, data);
                            dfl.xhdrList.Add(xhM);
                        }


                        bool chNamesRead = false;
                        foreach (dFile.XHDRmember x in dfl.xhdrList)
                        {
                            switch (x.type)
                            {
                                    // 20035 => channel names
                                case 20035:

                                    // Each channel name takes 4 bytes, so a 12-byte record names
                                    // channels 0, 1 and 2. The name is trimmed by cutZeroEnd and
                                    // written to mv.gpList by position, which relies on the panels
                                    // having been added in channel order.
                                    for (int t = 0; t < x.data.Length / 4; t++)
                                    {
                                        int ind = t * 4;
                                        String s = "" + (char)x.data[ind] + (char)x.data[ind + 1] + (char)x.data[ind + 2] + (char)x.data[ind + 3];
                                        s = mainView.cutZeroEnd(s);

                                        mv.gpList[t].channelName = s;
                                    }

                                    chNamesRead = true;
                                   
                                    break;

                                    //18756 => data info
                                case 18756:

                                    String s1 = "";
                                    // Builds the text one byte per char, trims it with cutZeroEnd
                                    // and stores it both on dfl and as the global @DFILE_DI.
                                    for (int t = 0; t < x.data.Length; t++)
                                    {
                                        s1 += (char)x.data[t];
                                    }

                                    s1 = mainView.cutZeroEnd(s1);
                                    dfl.dataInfo = s1;
                                    globalVariables.setVar("@DFILE_DI",s1);
                                    break;
                                //17748 => time event info 
                                case 17748:

                                     String s2 = "";
                                    for (int t = 0; t < x.data.Length; t++)
                                    {
                                        s2 += (char)x.data[t];
                                    }

                                    s2 = mainView.cutZeroEnd(s2);
                                    dfl.dataInfoTE = s2;
                                    globalVariables.setVar("@DFILE_TE",s2);
                                    break;
                                //22612 =>tekst
                                case 22612:

                                     String s3 = "";
                                    for (int t = 0; t < x.data.Length; t++)
                                    {
                                        s3 += (char)x.data[t];
                                    }
                                    s3 = mainView.cutZeroEnd(s3);
                                    globalVariables.setVar("@DFILE_TX",s3);

                                    dfl.dataInfoTX = s3;
                                    break;
                                //21588 => tag table reference
                                case 21588:

                                    // The tag table reference is parsed from the record bytes
                                    // together with the open stream; tags are only read later, if
                                    // the user agrees.
                                    dfl.tagTableReference = new dFile.TTref(x.data, dfl, fileStream);


                                    break;

                            }
                        }

                        List<string> ChannelTrackNamesList = new List<string>();

                        // Without a channel-name record the panels keep their index names, and a
                        // warning is shown even when questions is false.
                        if (!chNamesRead) { MessageBox.Show("Channel names could not be found. Syntetic channel names will be used", "Channel names", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                        // One flag per panel; every flag starts false and is set either by the
                        // dialog or by the name filter below.
                        selectedChannels = new bool[mv.gpList.Count];
                        long from_sample = 0;
                        long to_sample = dfl.nsamp;

                        if (questions)
                        {
                            // The dialog picks a sample range and linked channels. Cancel clears
                            // the panel list and the busy owner and returns, and the finally block
                            // below still closes the stream and redraws.
                            fileSegmentSelector fss = new fileSegmentSelector(dfl.nsamp);

                            if (fss.ShowDialog() == DialogResult.Cancel)
                            {
                                mv.gpList.Clear();
                                mv.setIObusy(null);
                                return;
                            }

                            from_sample = fss.leftData;
                            to_sample = fss.rightData;

                            globalVariables.setVar("@LOAD_START_SAMPLE", from_sample);
                            globalVariables.setVar("@LOAD_END_SAMPLE", to_sample);

                            globalVariables.setVar("@Samples",to_sample - from_sample);

                            foreach (graphPanel gp in fss.linkedChannels)
                            {
                                // Marks the dialog's chosen panels by their position in gpList,
                                // which matches channel order.
                                selectedChannels[mv.gpList.IndexOf(gp)] = true;
                            }
                        }
                        else
                        {
                            if (allowFilter.Length == 0)
                            {
                                allowFilter = "*";
                            }

                        }


                        //kanaly jsou v tuto chvili znamy.

                      
                            for (int g = 0; g < mv.gpList.Count; g++)
                            {
                                mv.gpList[g].unit = "mV";
                                mv.gpList[g].ForeColor = Color.Black;
                                byte r, green, b;
                                // Color is derived from the panel index. For example, g = 2 gives
                                // r 20, green (255 - 100) / 2 = 77 and b 150. For larger g the
                                // byte casts wrap in the default unchecked context.
                                r = (byte)(g * 10); green = (byte)(255 - g * 50); b = (byte)(100 + g * 25);
                                green = (byte)(green / 2);
                                mv.gpList[g].setPen(new Pen(Color.FromArgb(r, green, b)));
                                mv.gpList[g].Dock = DockStyle.Top;
                                mv.gpList[g].Height = 100;
                                mv.gpList[g].Width = mv.graphContainer.Width;


                                // Each panel is stacked at the top, 100 pixels high and as wide as
                                // the graph container, before it is asked to rebuild
                                // asynchronously.
                                mv.gpList[g].doAsyncRebuildAndRefresh(true);

                                mv.gpList[g].ContextMenuStrip = mv.contextMenuGP;
                            }


                        //otestujeme aktivni kanaly podle filtru
                        if (!mainView.openingSegment)
                        {
                            for (int c = 0; c < selectedChannels.Length; c++)
                            {
                                // Channel names are tested against the filter with respectsFilter;
                                // the filter is "*" when no dialog ran and @LOADABLE_CHANNELS was
                                // empty.
                                selectedChannels[c] = mainView.respectsFilter(mv.gpList[c].channelName, allowFilter);
                            }

                        }
                        else
                        {
                            // When opening a segment with a dialog, its linked channels are kept
                            // as chosen; without a dialog the name filter decides.
                            if (!questions)
                            {
                                for (int c = 0; c < selectedChannels.Length; c++)
                                {
                                    selectedChannels[c] = mainView.respectsFilter(mv.gpList[c].channelName, allowFilter);
                                }
                            }
                        }

                            // The sample block starts at data_org * 16 bytes, and rows of 4 *
                            // nchan bytes follow one another.
                            int offset = (int)(dfl.data_org * 16);

                            fileStream.Position = offset;
                            int i = 0;
                            long p = fileStream.Position;

                            Stopwatch sw = new Stopwatch(); sw.Restart();
                            byte[] sampleRow = new byte[dfl.nchan * 4];

                            dataField = new List<float[]>();
                           

                            // Selected channels get an array the length of the range; unselected
                            // ones get a single element, so their panels end up holding one zero
                            // sample.
                            for (int c = 0; c < dfl.nchan; c++)
                            {
                                long channelDataLength = to_sample - from_sample;

                                if (selectedChannels[c])
                                {
                                    dataField.Add(new float[channelDataLength]);
                                }
                                else
                                {
                                    dataField.Add(new float[1]);
                                }
                            }


                            {

                                bool ensure = true;

                                    // Replacing a zero divisor with 1 keeps the scaling step from
                                    // producing infinite values.
                                    if (dfl.unit == 0) dfl.unit = (char)1;
                                

                                // Skips whole rows up to the range start. For example, 3 channels
                                // make 12-byte rows, so from_sample 1000 skips 12000 bytes past
                                // the data start.
                                fileStream.Seek((from_sample) * sampleRow.Length, SeekOrigin.Current);
                                for (long x = from_sample; x < to_sample; x++)
                                {

                                    // A cancel request records how many rows were read and pushes
                                    // x to nsamp, which ends the loop when to_sample does not
                                    // exceed nsamp.
                                    if (mainView.cancelLoad)
                                    {
                                        cutFrom = x - from_sample;
                                        x = dfl.nsamp;
                                    }
                                    else
                                    {

                                        i++;

                                        try
                                        {

                                            // One row per step. Each channel value is a 32-bit
                                            // integer in the machine's byte order, scaled by 1 /
                                            // unit; for example, raw 2500 with unit 100 becomes
                                            // 25.0 at index x - from_sample.
                                            fileStream.Read(sampleRow, 0, sampleRow.Length);
                                            if (x < from_sample) continue;
                                            if (x >= to_sample) break;
                                            float val = 0;
                                            for (int c = 0; c < dfl.nchan; c++)
                                            {
                                                if (selectedChannels[c])
                                                {
                                                    val = BitConverter.ToInt32(sampleRow, c * 4);
                                                    val = (1.0f / dfl.unit) * val;

                                                    dataField[c][x-from_sample] = val;


                                                    if (questions) //overit validitu dat
                                                    {
                                                        // The NaN or infinity prompt is shown only when
                                                        // questions is true; answering No turns ensure off,
                                                        // so later bad values are stored without asking
                                                        // again.
                                                        if (ensure)
                                                        {
                                                            if (float.IsNaN(val) || float.IsInfinity(val))
                                                            {
                                                                DialogResult dr = MessageBox.Show("D-file may be corrupted. Stop on another occurance of the issue? If you wish to cancel loading this file, press Cancel.", "Corrupted D-file", MessageBoxButtons.YesNoCancel);
                                                                if (dr == DialogResult.Cancel) { throw new Exception("Canceled by user"); }
                                                                ensure = dr == DialogResult.Yes;
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // An exception on one row is logged and the loop moves
                                            // on to the next row.
                                            mainView.log(ex, "Loading dfile", this);

                                        }


                                        //progr info
                                        if (x % 1000 == 0) //aktualizace jen po tisici iteraci -> snizime to pocet preruseni
                                        {


                                            float progress = (float)(x - from_sample) / (float)(to_sample - from_sample) * 100;
                                            percents = (int)progress;


                                        }
                                    }

                                }

                         
                                /////////////////////////////
                                //data se nakopiruji
                                Parallel.For(0, dfl.nchan, c =>
                                {
                                  

                                    // Each channel's array is appended to its own panel's level-0
                                    // list in parallel, which works because no two iterations
                                    // touch the same panel.
                                    mv.gpList[c].dataCache[0].data.AddRange(dataField[c]);

                                    // After a cancel, only the rows actually read are kept. For
                                    // example, with 10000 rows selected and a cancel at row 5000,
                                    // the remaining 5000 zero entries are removed from each
                                    // selected channel.
                                    if (cutFrom > 0 && selectedChannels[c])
                                    {
                                        mv.gpList[c].dataCache[0].data.RemoveRange((int)cutFrom, (int)(mv.gpList[c].dataCache[0].data.Count - cutFrom));
                                    }
                                       
                                   

                                });
                            }


                            dataField.Clear();



                        sw.Stop();
                            
                        {
                            if (questions && dfl.tagTableReference != null)
                            {

                                // Each tag entry is 4 bytes, so list_len 40 gives 10 tags. They
                                // are read from the absolute offset list_off, and only after the
                                // user agrees.
                                int tables_count = dfl.tagTableReference.list_len / 4;
                                if (tables_count > 0)
                                {
                                    if (MessageBox.Show("Do you want to load tags from D-file?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        fileStream.Seek(dfl.tagTableReference.list_off, SeekOrigin.Begin);
                                        p = fileStream.Position;
                                        bSample = new byte[4];
                                        dfl.tags = new List<dFile.tagDef>();
                                        for (i = 0; i < tables_count; i++)
                                        {
                                            fileStream.Read(bSample, 0, 4);
                                            p = fileStream.Position;

                                            dFile.tagDef td = new dFile.tagDef(bSample);
                                            dfl.tags.Add(td);

                                            // Tag positions are absolute sample indices and are
                                            // shifted by the range start. For example, a tag at
                                            // 1500 with from_sample 1000 lands at 500. Each tag
                                            // becomes a point selection on the first panel,
                                            // grouped by its tag class.
                                            selectionMember sm = new selectionMember(td.position - (int)from_sample, td.position - (int)from_sample, "DFILE_" + td.tagClass.ToString(), mv.gpList[0]);
                                            sm.group = td.tagClass.ToString();
                                            graphPanel.selectionAreas.Add(sm);
                                        }

                                        mainView.tagFileName = fileToRead;

                                    }
                                }
                            }

                        }
                        /////////////////////////////
                        //vyfiltrujeme mv.gpList, aby tam byly jen vyhovujici kanaly
                        object gv = globalVariables.getVar("@LOADABLE_CHANNELS");
                        // A snapshot of the panels taken before any removal keeps indices aligned
                        // with selectedChannels in the second pass, even after the name filter has
                        // already removed some panels.
                        List<graphPanel> loaded = new List<graphPanel>(mv.gpList);
                        // With the dialog in use, panels whose names fail @LOADABLE_CHANNELS are
                        // dropped from the view list.
                        if (gv != null && questions)
                        {
                            String fStr = (String)gv;

                            List<graphPanel> gpToRemove = new List<graphPanel>();
                            foreach (graphPanel gpc in mv.gpList)
                            {
                                if (!mainView.respectsFilter(gpc.channelName, fStr))
                                {
                                    gpToRemove.Add(gpc);
                                }
                            }

                            foreach (graphPanel gpc in gpToRemove)
                            {
                                mv.gpList.Remove(gpc);
                            }
                        }

                        if (mainView.openingSegment)
                        {
                            List<graphPanel> gpToRemove = new List<graphPanel>();
                            for (int z = 0; z < loaded.Count; z++)
                            {
                                if (!selectedChannels[z])
                                {
                                    gpToRemove.Add(loaded[z]);
                                }
                            }

                            foreach (graphPanel gp in gpToRemove)
                            {
                                mv.gpList.Remove(gp);
                            }


                        }

                        //create zoomlevels
                        foreach (graphPanel gp in mv.gpList)
                        {
                            // Zoom levels are built only for the panels that remain, after both
                            // filtering passes.
                            gp.dataCache[0].rebuildZoomedCache();
                        }

                }

                catch (System.Exception ex)
                {
                    mainView.log(ex, " Loading d-file", this);
                    if (questions)
                    {
                        MessageBox.Show("Error loading D-file:" + ex.Message);
                    }
                    // Any failure in reading or copying drops every panel from the view list; the
                    // message box appears only when questions is true.
                    mv.gpList.Clear();

                }
                finally //dispose
                {
                    // Closes the stream after success, cancel or error, then resets the scale and
                    // redraws in the same order as doReading.
                    fileStream.Close();

                    //rebuilt data and redraw
                  
                        mainView.xScale = 1.0f;
                        mv.computeTimeStep(); mv.rebuiltAndRedrawAll(); mv.refreshMarks(); mv.safe_refresh_channel_list();
                   
                }
            }
            catch (System.Exception ex)
            {
                // Catches failures that occur before the inner try, such as building dFile or
                // opening the stream, and always reports them in a message box.
                MessageBox.Show("Error reading dFile: " + ex.Message);
            }
        }

        #region windows code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, then lets the base control
            // release its own resources.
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



        #endregion
        private Label label1;
        #endregion


    }
}
