/*
 * Reads a ".d" signal file into the viewer's channel panels: it parses a fixed header, creates one
 * empty panel per channel, then walks the extended-header (XHDR) records for channel names, info
 * strings and a tag-table reference. The sample range and channel set come from global variables,
 * from a segment-selection dialog when questions is true, or from a channel filter. Samples are
 * read as interleaved packets of one value per channel, scaled by the header's unit and copied
 * into each panel's RAW cache, and tags can optionally be turned into selection areas. The
 * fileStream and mv fields are shared by every step, and the finally block always closes the
 * stream and redraws the view.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using signalViewer;
using System.Drawing;
using System.Threading.Tasks;
using System.Diagnostics;

namespace plugins_package_1
{
    public partial class SVP_IO_D : UserControl
    {
        /// <summary>
        /// Opened anew on each read and closed in doReading's finally block; also handed to the
        /// tag-table reader while it is open.
        /// </summary>
        private FileStream fileStream;
        /// <summary>
        /// Main window, taken from the first open form on the first read and reused afterwards.
        /// </summary>
        private mainView mv;
        private byte[] bytePoleForReadingSingle = new byte[4];
        /// <summary>
        /// Progress text and percentage, public so callers can show them while loading runs.
        /// </summary>
        public String infoline = "";
        public int percents=0;
        #region Simplified I/O Plugin interface implementation
        //info methods
        public String getDeveloperInfo()
        {
            return "Jane Example, Example Institute, 2013";
        }
        public String getDescription()
        {
            return "M&I dFile import";
        }
        
        public String getCategory()
        {
            return "IO_Open_file";
        }

        /// <summary>
        /// Returns a file-dialog filter in the WinForms "description|pattern" form, so the open
        /// dialog lists *.d files under this entry.
        /// </summary>
        public String getName()
        {
            return "|M&I dFile|*.d";
        }

        // IO methods
        public void IO_readFromFile(String filename, ProgressForm progForm, bool stopableByQuestions)
        {
            // Forwards to doReading; the progress form argument is passed through unchanged.
            doReading(filename, progForm, stopableByQuestions);
        }

        public void doReading(String fileToRead, ProgressForm pf_old, bool questions)
        {
            // The outer catch only reports failures that happen before the inner try, such as the
            // dFile constructor, opening the stream or getting the main window; later errors are
            // handled by the inner catch.
            try
            {
                var d_file = new dFile(fileToRead);

                fileStream = new FileStream(fileToRead, FileMode.Open, FileAccess.Read);

                if (mv == null)
                    mv = (mainView)Application.OpenForms[0];
                // Marks this plugin as the busy I/O owner; the segment-dialog cancel path releases
                // it with setIObusy(null).
                mv.setIObusy(this);
                infoline = "Loading " + Path.GetFileName(fileToRead);

                long cutFrom = 0;

                String theFilter = "";
                object loadableChannels = globalVariables.getVar("@LOADABLE_CHANNELS");
                if (loadableChannels != null)
                {
                    theFilter = (String)loadableChannels;
                }
                mainView.openingSegment = true;

                try
                {
                    String bufString = null;

                    byte[] bytePoleForReadingInt16 = new byte[2];
                    byte[] bytePoleForReadingInt32 = new byte[4];

                    // Header layout read in order: signature, file type, channel count, aux count,
                    // sampling frequency (short), sample count (int), data-value type, unit, zero,
                    // data origin and XHDR origin (shorts).
                    fileStream.Read(d_file.sign, 0, d_file.sign.Length);

                    foreach (byte cur in d_file.sign)
                    {
                        bufString += (char)cur;
                    }
                    d_file.ftype = (byte)fileStream.ReadByte();
                    d_file.nchan = (byte)fileStream.ReadByte();
                    d_file.naux = (byte)fileStream.ReadByte();

                    // The header's sampling frequency is also pushed to the viewer globally, so
                    // time steps computed later use it.
                    d_file.fsamp = mainView.readShortFromStream(fileStream);
                    mainView.sampleFrequency = d_file.fsamp;
                    d_file.nsamp = mainView.readIntFromStream(fileStream);
                    // Holds the full file sample count until a segment is chosen, when it is
                    // replaced by the segment length.
                    globalVariables.setVar("@Samples", d_file.nsamp);
                    d_file.d_val = (byte)fileStream.ReadByte();
                    Int16 type = 4;
                    // A data-value byte of 0x0a selects 2-byte samples; every other value is read
                    // as 4-byte samples.
                    if (d_file.d_val == 0x0a) type = 2;
                    BitArray data_bigendian = new BitArray(BitConverter.GetBytes((Int16)d_file.d_val).ToArray());

                    // The unit is later used as a divisor; a zero unit is replaced by 1 before
                    // samples are scaled.
                    d_file.unit = (char)((byte)fileStream.ReadByte());
                    d_file.zero = mainView.readShortFromStream(fileStream);
                    d_file.data_org = mainView.readShortFromStream(fileStream);
                    d_file.xhdr_ord = mainView.readShortFromStream(fileStream);

                    //  load empty channels
                    for (int i = 0; i < d_file.nchan; i++)
                    {
                        graphPanel newGraph = new graphPanel(mv);
                        newGraph.channelName = i.ToString() + "";

                        // Each panel gets a RAW cache level at index 0, which receives the decoded
                        // samples after the read loop.
                        newGraph.dataCache.Add(new dataCacheLevel("RAW", null));
                        mv.addNewChannel(newGraph, i, true);
                    }

                    // XHDR zone
                    fileStream.Position = 16 * d_file.xhdr_ord;
                    int code = -1;
                    int length;

                    List<byte[]> addresses = new List<byte[]>();

                    // Records are read as code, length and payload until a zero code, the data
                    // origin (also in 16-byte blocks) or a length that is negative or runs past
                    // the end of the file.
                    while (fileStream.Position < 16f * d_file.data_org && code != 0)
                    {
                        code = mainView.readShortFromStream(fileStream);


                        if (code == 0)
                        {
                            break;
                        }
                        length = mainView.readShortFromStream(fileStream);
                        if (length < 0 || length > fileStream.Length - fileStream.Position)
                        {
                            break;
                        }
                        var data = new byte[length];
                        fileStream.Read(data, 0, length);

                        var xhdrItem = new dFile.XHDRmember(code, data);
                        d_file.xhdrList.Add(xhdrItem);
                    }

                    bool REAL_CH_NAMES = false;

                    foreach (dFile.XHDRmember memb in d_file.xhdrList)
                    {
                        switch (memb.type)
                        {
                            case 0x4E43: // channel names
                                // Names are fixed 4-byte fields: a 32-byte record yields 8 names,
                                // capped at the number of panels created.
                                for (int chcounter = 0; chcounter < memb.data.Length / 4 && chcounter < mv.gpList.Count; chcounter++)
                                {
                                    int F = chcounter * 4;
                                    string newname = ((char)memb.data[F+0]).ToString() + ((char)memb.data[F + 1]).ToString() + ((char)memb.data[F + 2]).ToString() + ((char)memb.data[F + 3]).ToString();
                                    newname = mainView.cutZeroEnd(newname);
                                    mv.gpList[chcounter].channelName = newname;
                                }
                                REAL_CH_NAMES = true;
                                break;
                            case 0x4944: // record information
                                string inf = "";
                                for (int qq = 0; qq < memb.data.Length; qq++)
                                {
                                    inf += (char)memb.data[qq];
                                }
                                inf = mainView.cutZeroEnd(inf);
                                d_file.dataInfo = inf;
                                globalVariables.setVar("@DFILE_DI", inf);
                                break;
                            case 0x4554: // TE information
                                string inf2 = "";
                                for (int qq = 0; qq < memb.data.Length; qq++)
                                {
                                    inf2 += (char)memb.data[qq];
                                }
                                inf2 = mainView.cutZeroEnd(inf2);
                                d_file.dataInfoTE = inf2;
                                globalVariables.setVar("@DFILE_TE", inf2);
                                break;
                            case 0x5854: // TX information
                                string inf3 = "";
                                for (int qq = 0; qq < memb.data.Length; qq++)
                                {
                                    inf3 += (char)memb.data[qq];
                                }
                                inf3 = mainView.cutZeroEnd(inf3);
                                globalVariables.setVar("@DFILE_TX", inf3);
                                d_file.dataInfoTX = inf3;
                                break;
                            // The tag table record only stores a reference here; tags themselves
                            // are read after the samples, and only when questions is true.
                            case 0x5454: // tag table
                                d_file.tagTableReference = new dFile.TTref(memb.data, d_file, fileStream);
                                break;
                        }
                    }
                    List<String> channels = new List<String>();
                    if (!REAL_CH_NAMES)
                        MessageBox.Show("Channel names could not be found. Syntetic channel names will be used", "Channel names", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    bool[] respectingChannel = new bool[mv.gpList.Count];
                    long loadFrom = 0;
                    long loadTo = d_file.nsamp;
                    object fromSamples = globalVariables.getVar("@LOAD_FROM");
                    if (fromSamples != null)
                    {
                        // The range globals must hold strings; a non-numeric value throws and
                        // lands in the inner catch, which clears the panels.
                        loadFrom = Int64.Parse((string)fromSamples);
                    }
                    fromSamples = globalVariables.getVar("@LOAD_TO");
                    if (fromSamples != null)
                    {
                        loadTo = Int64.Parse((string)fromSamples);
                    }

                    if (questions)
                    {
                       fileSegmentSelector fss = new fileSegmentSelector(d_file.nsamp);
                       if (fss.ShowDialog() == DialogResult.Cancel)
                       {
                           // Cancelling drops the empty panels and releases the busy flag; the
                           // finally block still closes the stream and redraws.
                           mv.gpList.Clear();


                           mv.setIObusy(null);
                           return;
                       }
                       loadFrom = fss.leftData;
                       loadTo = fss.rightData;
                       globalVariables.setVar("@LOAD_START_SAMPLE", loadFrom);
                       globalVariables.setVar("@LOAD_END_SAMPLE", loadTo);
                       globalVariables.setVar("@Samples", loadTo - loadFrom);
                        foreach (graphPanel cur in fss.linkedChannels)
                        {
                            // Only channels linked in the dialog are marked for loading; the rest
                            // stay false.
                            respectingChannel[mv.gpList.IndexOf(cur)] = true;
                        }
                    }
                    else
                    {
                        // When no dialog is shown and no filter is set, "*" is passed to
                        // respectsFilter.
                        if (theFilter.Length == 0)
                            theFilter = "*";
                    }
                   
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        mv.gpList[i].unit = "mV"; // naobecne ......

                        mv.gpList[i].ForeColor = Color.Black;
                        // Per-channel pen colour: for channel 2, r = 20, g = 155 halved to 77, b =
                        // 150.
                        byte r = (byte)(i * 10);
                        byte g = (byte)(255 - i * 50);
                        byte b = (byte)(100 + i * 25);
                        g = (byte)(g / 2);
                        mv.gpList[i].setPen(new Pen(Color.FromArgb(r, g, b)));
                        mv.gpList[i].Dock = DockStyle.Top;
                        mv.gpList[i].Height = 100;
                        mv.gpList[i].Width = mv.graphContainer.Width;
                        mv.gpList[i].doAsyncRebuildAndRefresh(true);
                        mv.gpList[i].ContextMenuStrip = mv.contextMenuGP;
                    }
                    // When questions is true and openingSegment is set, neither branch runs and
                    // the dialog's channel choice stays in force.
                    if (!mainView.openingSegment)
                    {
                        for (int i = 0; i < respectingChannel.Length; i++)
                        {
                            respectingChannel[i] = mainView.respectsFilter(mv.gpList[i].channelName, theFilter);
                        }
                    }
                    else if (!questions)
                    {
                        for (int i = 0; i < respectingChannel.Length; i++)
                        {
                            respectingChannel[i] = mainView.respectsFilter(mv.gpList[i].channelName, theFilter);
                        }
                    }

                    // jump to data


                    int offset = (int)(d_file.data_org * 16);
                    // Samples start at data_org * 16 bytes, using the same 16-byte block units as
                    // the XHDR origin.
                    fileStream.Position = offset;



                    int s = 0;

                    long rest = fileStream.Position;



                    float actValue = 0;

                    Stopwatch sw = new Stopwatch();
                    sw.Restart();

                    // One packet is one sample for every channel, so 8 channels of 2-byte values
                    // make a 16-byte packet.
                    byte[] packet = new byte[d_file.nchan * type];

                    // Clamps the range to what the file really holds: a 10,016-byte file with a
                    // 16-byte data offset and 16-byte packets yields 625 samples, so loadTo is
                    // capped at 625.
                    long availableSamples = packet.Length > 0 ? Math.Max(0L, (fileStream.Length - offset) / packet.Length) : 0L;
                    if (loadTo > availableSamples)
                        loadTo = availableSamples;
                    if (loadFrom < 0)
                        loadFrom = 0;
                    if (loadFrom > loadTo)
                        loadFrom = loadTo;

                    List<float[]> dataField = new List<float[]>();
                    for (int i = 0; i < d_file.nchan; i++)
                    {
                        // Only selected channels get a buffer of the full segment length; the
                        // others get a one-element placeholder.
                        long dataLen = loadTo - loadFrom;
                        if (respectingChannel[i])
                            dataField.Add(new float[dataLen]);
                        else
                            dataField.Add(new float[1]);
                    }
                    bool ask = true;
                    // Replacing a zero unit with 1 keeps the 1/unit scale factor finite.
                    if ((byte)d_file.unit == 0)
                        d_file.unit = (char)1;
                    // Skips from the data start to the first requested sample: loadFrom 100 with
                    // 16-byte packets moves 1600 bytes forward.
                    fileStream.Seek(loadFrom * packet.Length, SeekOrigin.Current);


                    for (long nr_sample=loadFrom; nr_sample < loadTo; nr_sample++)
                    {
                        if (mainView.cancelLoad)
                        {
                            // Records how many samples of the segment were filled before
                            // cancellation, so the panels can be trimmed to that count after the
                            // loop.
                            cutFrom = nr_sample - loadFrom;
                            nr_sample = d_file.nsamp;
                            continue;
                        }
                        s++;
                        
                        try
                        {
                            // Packets are read in sequence, so the stream position must stay in
                            // step with nr_sample; nothing else reads from the stream inside the
                            // loop.
                            fileStream.Read(packet, 0, packet.Length);
                            if (nr_sample < loadFrom)
                                continue;
                            if (nr_sample >= loadTo)
                                break;
                            for (int actChannel = 0; actChannel < d_file.nchan; actChannel++)
                            {
                                if (respectingChannel[actChannel])
                                {
                                    // BitConverter decodes in the platform's byte order at offset
                                    // channel * sample size within the packet.
                                    if (type == 4)
                                        actValue = BitConverter.ToInt32(packet, actChannel * type);
                                    if (type == 2)
                                        actValue = BitConverter.ToInt16(packet, actChannel * type);
                                    // Scales the raw count by the unit: with unit 200, a raw value
                                    // of 1000 becomes 5.0.
                                    actValue = (1f / (float)(d_file.unit)) * actValue;
                                    dataField[actChannel][nr_sample-loadFrom] = actValue;
                                    if (questions && ask && (Single.IsNaN(actValue) || Single.IsInfinity(actValue)))
                                    {
                                        DialogResult wt = MessageBox.Show("D-file may be corrupted. Stop on another occurance of the issue? If you wish to cancel loading this file, press Cancel.", "Corrupted D-file", MessageBoxButtons.YesNoCancel);
                                        if (wt == DialogResult.Cancel)
                                            throw new Exception("Canceled by user");

                                        // Yes keeps asking on later bad values; No stops further
                                        // questions for this file.
                                        ask = wt == DialogResult.Yes;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing sample is logged and the loop goes on with the next
                            // packet.
                            mainView.log(ex, "Loading dfile", this);
                        }

                         


                        // Progress is updated every 1000th sample: loadFrom 0, loadTo 4000 gives
                        // 50 at sample 2000.
                        if (nr_sample % 1000 == 0)
                        {
                            float perc = ((float)(nr_sample - loadFrom) / (float)(loadTo - loadFrom) * 100.0f);
                            percents = (int)perc;
                        }
                    }

                    // Each channel appends to its own panel's cache list, so the parallel
                    // iterations write to separate lists.
                    Parallel.For(0,(int)d_file.nchan,(int c)=>{
                        mv.gpList[c].dataCache[0].data.AddRange(dataField[c]);
                        if(cutFrom>0 && respectingChannel[c])
                         mv.gpList[c].dataCache[0].data.RemoveRange((int)cutFrom,(int)(mv.gpList[c].dataCache[0].data.Count-cutFrom));
                    });
                    dataField.Clear();
                    

                    sw.Stop();




                    if (questions && d_file.tagTableReference != null)
                    {
                        // Each tag entry is 4 bytes, so the count is the table length divided by
                        // 4.
                        int cnt = d_file.tagTableReference.list_len / 4;
                        if (cnt > 0)
                        {
                            if (MessageBox.Show("Do you want to load tags from D-file?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fileStream.Seek(d_file.tagTableReference.list_off, SeekOrigin.Begin);

                                long pos = fileStream.Position;
                                byte[] data = new byte[4];
                                d_file.tags = new List<dFile.tagDef>();
                                for (int i = 0; i < cnt; i++)
                                {
                                    fileStream.Read(data, 0, 4);
                                    dFile.tagDef newTag = new dFile.tagDef(data);
                                    d_file.tags.Add(newTag);
                                    // Tag positions are shifted by loadFrom so they line up with
                                    // the loaded segment, and every tag is attached to the first
                                    // panel.
                                    selectionMember newItem = new selectionMember(newTag.position - (int)loadFrom, newTag.position - (int)loadFrom,
                                        "DFILE_" + newTag.tagClass.ToString(), mv.gpList[0]);
                                    newItem.group = newTag.tagClass.ToString();
                                    graphPanel.selectionAreas.Add(newItem);
                                }
                                mainView.tagFileName = fileToRead;
                            }
                        }
                    }

                    object loadable = globalVariables.getVar("@LOADABLE_CHANNELS");
                    // A snapshot of the panel list keeps its indexes in line with
                    // respectingChannel while panels are removed from mv.gpList.
                    List<graphPanel> loaded = new List<graphPanel>(mv.gpList);
                    // With questions true, panels whose names fail the loadable-channels filter
                    // are removed after loading.
                    if ((loadable != null) & questions)
                    {
                        String filter = (String)loadable;
                        List<graphPanel> toremove = new List<graphPanel>();
                        foreach (graphPanel test in mv.gpList)
                        {
                            if (!mainView.respectsFilter(test.channelName, filter))
                                toremove.Add(test);
                        }
                        foreach (graphPanel cur in toremove)
                        {
                            mv.gpList.Remove(cur);
                        }
                    }
                    // Panels that were not selected for loading are dropped, using the snapshot
                    // indexes.
                    if (mainView.openingSegment)
                    {
                        List<graphPanel> toremove = new List<graphPanel>();
                        for (int i = 0; i < loaded.Count; i++)
                        {
                            if (!respectingChannel[i])
                                toremove.Add(loaded[i]);
                        }
                        foreach (graphPanel cur in toremove)
                        {
                            mv.gpList.Remove(cur);
                        }
                    }
                    foreach (graphPanel cur in mv.gpList)
                    {
                        // The zoomed caches are rebuilt only for the panels still listed, after
                        // all removals.
                        cur.dataCache[0].rebuildZoomedCache();
                    }
                }
                catch (Exception ex)
                {
                    mainView.log(ex, " Loading d-file", this);
                    if(questions)
                        MessageBox.Show("Error loading D-file:" + ex.Message);
                    // Any failure while parsing or loading leaves no channels in the view.
                    mv.gpList.Clear();

                }
                finally
                {
                    // Runs on success, error or the cancel return: closes the file, resets the x
                    // scale and refreshes time step, drawing, marks and the channel list.
                    fileStream.Close();
                    mainView.xScale = 1;
                    mv.computeTimeStep();
                    mv.rebuiltAndRedrawAll();
                    mv.refreshMarks();
                    mv.safe_refresh_channel_list();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading dFile: " + ex.Message);
            }


        }

        #endregion

    }
}
