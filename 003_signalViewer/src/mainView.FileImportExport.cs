/*
 * Loads signal files and imports or exports marks (selections) for the main window. loadFile
 * checks that the file opens, picks an "_Open_" plugin by the position of the file's extension in
 * the open-dialog filter, lets that plugin fill the channel list, then records file facts in
 * globalVariables and sets the first view. Marks come from SEL/TXT files through importFileSel or
 * from XML through importUHFXML, and exportFileSel writes them back in the header layout that
 * importFileSel parses. Both SEL methods read @LOAD_START_SAMPLE to shift positions by the load
 * offset. Small byte readers assemble values low byte first from the fileStream field or a given
 * stream, and addInternalCommands registers script commands found by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Management;
using System.Xml;


namespace signalViewer
{
    /// <summary>
    /// zakladni okenko programu
    /// </summary>
    public partial class mainView : Form, IMessageFilter
    {
        #region old helper
        // funkce co ziska priponu daneho souboru vcetne tecky
        public static string getExtension(string s)
        {
            // Takes the text from the last dot on, dot included: "rec.01.edf" gives ".edf". A name
            // with no dot, or whose only dot is the first character, gives an empty string because
            // i must be above zero.
            string ext = "";
            int i = s.LastIndexOf('.');
            if (i > 0) ext = s.Substring(i);
            return ext;
        }

        // 2 funkce pro cteni z  binarniho souboru
        private Int16 readShort()
        {
            // Reads two bytes low byte first. ReadByte returns -1 at end of stream, so reading
            // past the end builds the result from -1 values instead of throwing.
            return (Int16)((fileStream.ReadByte()) | (fileStream.ReadByte() << 8));
        }

        /// <summary>
        /// Same low-byte-first read as readShort, but on a stream the caller passes in, so it does
        /// not use the fileStream field.
        /// </summary>
        public static Int16 readShortFromStream(FileStream fs)
        {
            return (Int16)((fs.ReadByte()) | (fs.ReadByte() << 8));
        }

        /// <summary>
        /// Unlike readShort, each byte is cast to byte first, so an end-of-stream -1 becomes 255.
        /// Bytes 0x34 then 0x12 give 0x1234 = 4660.
        /// </summary>
        private Int16 readInt16()
        {
            byte x = (byte)fileStream.ReadByte();
            byte y = (byte)fileStream.ReadByte();
            return (Int16)(x | (y << 8));
        }

        /// <summary>
        /// Reads the same two bytes as readInt16 but keeps them unsigned in an Int32, so the range
        /// is 0..65535: bytes 0xFF, 0xFF give 65535, not -1.
        /// </summary>
        private Int32 readInt32z16()
        {
            byte x = (byte)fileStream.ReadByte();
            byte y = (byte)fileStream.ReadByte();
            return (x | (y << 8));
        }

        /// <summary>
        /// Joins four bytes low byte first into a signed value. Bytes 01 00 00 80 give 0x80000001,
        /// which is negative because the top byte's high bit becomes the sign bit.
        /// </summary>
        private Int32 readInt()
        {
            byte[] b = new byte[4];
            for (int i = 0; i < 4; i++)
            { b[i] = (byte)fileStream.ReadByte(); }

            return ((b[0]) | (b[1] << 8) | (b[2] << 16) | (b[3] << 24));

        }


        /// <summary>
        /// Static twin of readInt that works on any FileStream passed in.
        /// </summary>
        public static Int32 readIntFromStream(FileStream fs)
        {
            byte[] b = new byte[4];
            for (int i = 0; i < 4; i++)
            { b[i] = (byte)fs.ReadByte(); }

            return ((b[0]) | (b[1] << 8) | (b[2] << 16) | (b[3] << 24));
        }

        /// <summary>
        /// If there is zero byte(s) at the end - remove it(them)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string cutZeroEnd(string str)
        {
            // Cuts at the first NUL, wherever it is, so "AB\0C\0" becomes "AB". A NUL at position
            // 0 fails the > 0 test and leaves the string unchanged.
            int endOfString = str.IndexOf('\0');
            if (endOfString > 0) str = str.Substring(0, endOfString);
            return str;
        }


        /// <summary>
        /// Reads four bytes into the shared bytePoleForReadingSingle buffer and decodes them with
        /// BitConverter, which uses the machine's byte order.
        /// </summary>
        private static float readFloatFromStream(FileStream fileStreamInput)
        {
            fileStreamInput.Read(bytePoleForReadingSingle, 0, 4);
            return BitConverter.ToSingle(bytePoleForReadingSingle, 0);


        }

        /// <summary>
        /// Instance version that reads from the fileStream field into the same shared buffer.
        /// </summary>
        private float readFloat()
        {
            fileStream.Read(bytePoleForReadingSingle, 0, 4);
            return BitConverter.ToSingle(bytePoleForReadingSingle, 0);
        }
        #endregion

        /// <summary>
        /// import selactions from UHF xml generated from SP2018
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="importExtraPeakRange"></param>
        public void importUHFXML(string filename, bool importExtraPeakRange = false)
        {
            XDocument xDoc;
            // The reader ignores any DTD and has no resolver, so no external entities are fetched
            // while the whole document is loaded into memory.
            using (XmlReader reader = XmlReader.Create(filename, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                xDoc = XDocument.Load(reader);
            }
            // Elements are handled by kind: all Mark first, then ExtraPeak, then Invalid, whatever
            // their order in the file. Each becomes a selection on the first channel and is
            // appended to the existing marks, which are not cleared. A missing attribute makes
            // Attribute return null and .Value throw, and the elements added before it stay.
            foreach (XElement Mark in xDoc.Descendants("Mark"))
            {
                string group = Mark.Attribute("Group").Value;
                int center = Convert.ToInt32(Mark.Attribute("Sample").Value);
                string info = Mark.Attribute("Info").Value;
                float validity = convertToSingleGeneral(Mark.Attribute("Validity").Value);
                // A Mark is a point mark: its left and right are both Sample.
                selectionMember sm = new selectionMember(center, center, info, gpList[0]);
                sm.validity = validity;
                sm.group = group;
                graphPanel.selectionAreas.Add(sm);
            }
            foreach (XElement Mark in xDoc.Descendants("ExtraPeak"))
            {
                string group = Mark.Attribute("Group").Value;
                int center = Convert.ToInt32(Mark.Attribute("Center").Value);
                int from = Convert.ToInt32(Mark.Attribute("Left").Value);
                int to = Convert.ToInt32(Mark.Attribute("Right").Value);
                string info = Mark.Attribute("Info").Value;
                float validity = convertToSingleGeneral(Mark.Attribute("Validity").Value);
                // With importExtraPeakRange the mark spans Left..Right. Otherwise it collapses to
                // the point Center, so Left 90, Center 100, Right 130 gives 100..100.
                selectionMember sm = importExtraPeakRange ? new selectionMember(from, to, info, gpList[0]) : new selectionMember(center, center, info, gpList[0]);
                sm.validity = validity;
                sm.group = group;
                graphPanel.selectionAreas.Add(sm);
            }
            foreach (XElement Mark in xDoc.Descendants("Invalid"))
            {
                string group = Mark.Attribute("Group").Value;
                int center = Convert.ToInt32(Mark.Attribute("Center").Value);
                string info = Mark.Attribute("Info").Value;
                float validity = convertToSingleGeneral(Mark.Attribute("Validity").Value);

                int from = Convert.ToInt32(Mark.Attribute("Left").Value);
                int to = Convert.ToInt32(Mark.Attribute("Right").Value);

                // Invalid elements always keep their Left..Right span, whatever
                // importExtraPeakRange says.
                selectionMember sm = new selectionMember(from, to, info, gpList[0]);
                sm.validity = validity;
                sm.group = group;
                graphPanel.selectionAreas.Add(sm);
            }
        }

        /// <summary>
        /// This will attach imported marks/sel file to the basecache (first) of the first channel - due to there no other way howto force the associated datachache to be created
        /// </summary>
        /// <param name="filename"></param>
        public void importFileSel(string filename)
        {
            //attach marks to gpList[0]
            if (currentFile.Length < 1)
            {
                // loadFile resets currentFile to empty when a load fails, so this stops marks from
                // being imported without loaded signals.
                MessageBox.Show("Read signals first", "Error loading marks", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }


            if (graphPanel.selectionAreas.Count > 0)
            {
                // Yes keeps the existing marks and appends to them, No clears them first, and
                // Cancel aborts before anything changes.
                DialogResult joinOrNotJoin = MessageBox.Show("Another set of marks already exists within this session. Join imported to the set? (NO will delete existing marks first)", "Import marks", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (joinOrNotJoin == DialogResult.No)
                {
                    graphPanel.selectionAreas.Clear();
                }
                if (joinOrNotJoin == DialogResult.Cancel)
                {
                    return;
                }
            }

            // @LOAD_START_SAMPLE is only used when it is stored as Int64. Answering Yes shifts
            // imported positions back by it: with a start of 1000, a mark at sample 1500 in the
            // file lands at 500 in the loaded data. The negative offset is also saved as
            // @LOAD_MARKS_OFFSET.
            Object offsetO = globalVariables.getVar("@LOAD_START_SAMPLE");
            int offset = 0;
            if ((offsetO != null) && (offsetO is Int64))
            {
                DialogResult offsetTrim = MessageBox.Show("Data were loaded from sample " + offsetO.ToString() + ". Apply same offset to imported marks?", "Import marks", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (offsetTrim == DialogResult.Yes)
                {
                    offset = -(int)(Int64)(offsetO);
                    globalVariables.setVar("@LOAD_MARKS_OFFSET", offset);
                }
                if (offsetTrim == DialogResult.Cancel)
                {
                    return;
                }
            }
            // Column positions in the SEL data rows, filled from the line after %Structure. A
            // value of -1 means the column was not found.
            int iStart = -1;
            int iEnd = -1;
            int iGroup = -1;
            int iValidity = -1;
            int iCorrIndex = -1;
            int iChannelName = -1;
            int iComment = -1;


            using (StreamReader sw = File.OpenText(filename))
            {
                // Path.GetExtension keeps the case, so only lowercase .sel and .txt reach the
                // parsing branches below. Lines of any other extension are read and ignored.
                string ext = Path.GetExtension(filename);
                // The first line is skipped for both formats; in exported files it holds the
                // program name and version.
                sw.ReadLine();
                string r = "";
                if (ext.Equals(".sel"))
                {
                    // The second line is skipped unread; exportFileSel writes a fixed label there.
                    sw.ReadLine(); //date and time row;
                    // The third line is % followed by the source file name. Substring(1) drops the
                    // %, and the name only has to appear somewhere inside currentFile to count as
                    // a match.
                    string fn = sw.ReadLine().Substring(1);
                    if ((currentFile.IndexOf(fn) < 0) && (MessageBox.Show("Marks in file do not lead to  " + currentFile + ", but to file " + fn + ". Would you like to import them neither?", "Import marks", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)) return;
                    r = "";
                    // Scans forward to the %Structure line and handles a %CHANNELS_VALIDITY block
                    // on the way. Each block line is %name, a TAB, then a flag, and a nonzero flag
                    // marks the channel valid. Names that getChannelIndexByName does not find are
                    // ignored. A bad line shows a message, and the block is read on until a line
                    // containing %-----.
                    do
                    {
                        r = sw.ReadLine();
                        if (r.Contains("%CHANNELS_VALIDITY"))
                        {
                            do
                            {
                                try
                                {
                                    r = sw.ReadLine();
                                    if (r.Contains("\t"))
                                    {
                                        string[] segs = r.Split('\t');
                                        string chName = segs[0].Substring(1);
                                        bool validity = Convert.ToBoolean(Convert.ToInt16(segs[1]));
                                        int channelIndex = getChannelIndexByName(chName);
                                        if (channelIndex > -1)
                                        {
                                            gpList[channelIndex].isChannelValid = validity;
                                        }

                                    }
                                }
                                catch (Exception)
                                {
                                    MessageBox.Show("Error in Chanels validity definition in SEL file");
                                }
                            } while (!r.Contains("%-----"));
                        }
                    } while ((!sw.EndOfStream) && (r.IndexOf("%Structure") < 0));

                    // End of stream here means %Structure was never found or was the last line, so
                    // the import stops with no marks added.
                    if (sw.EndOfStream)
                    {
                        MessageBox.Show("There is no %Structure element. Import operation will be canceled");
                        return;
                    }

                    r = sw.ReadLine();

                    // The header is split on commas after the % is dropped. The loop starts at 1,
                    // so column 0 (Index in exported files) is never matched, every index found is
                    // at least 1, and the > 0 tests below rely on that. For the header
                    // exportFileSel writes, this gives Start 1, End 2, Group 3, Validity 4,
                    // Channel Index 5, Channel name 6, Info 7.
                    string[] headers = r.Substring(1).Split(',');
                    for (int i = 1; i < headers.Length; i++)
                    {
                        if (headers[i].IndexOf("Start[") > -1) iStart = i;
                        if (headers[i].IndexOf("End[") > -1) iEnd = i;
                        if (headers[i].IndexOf("Group[") > -1) iGroup = i;
                        if (headers[i].IndexOf("Validity[") > -1) iValidity = i;
                        if (headers[i].IndexOf("Channel Index[") > -1) iCorrIndex = i;
                        if (headers[i].IndexOf("Channel name[") > -1) iChannelName = i;
                        if (headers[i].IndexOf("Info[") > -1) iComment = i;
                    }
                    // Skips ahead to the %DATA line; the data rows start right after it.
                    do
                    {
                        r = sw.ReadLine();

                    } while ((!sw.EndOfStream) && (!r.Substring(0, 5).Equals("%DATA")));

                    if (sw.EndOfStream)
                    {
                        MessageBox.Show("There is no %DATA element. Import operation will be canceled");
                        return;
                    }
                }

                // Counts marks whose channel name matched no loaded channel and were put on the
                // first channel instead.
                int amountCreated = 0;
                try
                {
                    // Each remaining line becomes one mark. Any conversion or indexing error is
                    // logged and ends the loop, and the marks added before it are kept.
                    do
                    {
                        r = sw.ReadLine();
                        // Rows are split on ds, the same character exportFileSel writes between
                        // columns.
                        String[] newParts = r.Split(ds);
                        graphPanel selectedChannel = null;
                        if (ext.Equals(".sel"))
                        {
                            // The channel column holds %name. After the % is dropped, the name
                            // must equal a channel name exactly.
                            string channelName = newParts[iChannelName].Substring(1);
                            foreach (graphPanel gp in gpList)
                            {
                                if (gp.channelName.Equals(channelName))
                                {
                                    selectedChannel = gp;
                                    break;
                                }
                            }

                            if (selectedChannel == null)
                            {
                                selectedChannel = gpList[0];
                                amountCreated++;
                            }

                            // A point mark is first made at Start plus the offset. End, Info,
                            // Group and Validity replace the defaults only when the header had
                            // that column.
                            selectionMember ns = new selectionMember(Convert.ToInt32(newParts[iStart]) + offset, Convert.ToInt32(newParts[iStart]) + offset, "", selectedChannel);
                            if (iEnd > 0) ns.rightIndex = Convert.ToInt32(newParts[iEnd]) + offset;
                            if (iComment > 0) ns.info = newParts[iComment];
                            if (iGroup > 0) ns.group = newParts[iGroup];
                            if (iValidity > 0)
                            {
                                // Both '.' and ',' are turned into wdp before Convert.ToSingle, so
                                // 0.5 and 0,5 parse the same way.
                                string cVal = newParts[iValidity].Replace('.', wdp);
                                cVal = cVal.Replace(',', wdp);
                                ns.validity = Convert.ToSingle(cVal);
                            }
                            graphPanel.selectionAreas.Add(ns);
                        }
                        // TXT rows are fixed width: characters 12-20 hold the sample number, and
                        // character 26 is a one-character label. These marks always go on the
                        // first channel.
                        if (ext.Equals(".txt"))
                        {
                            newParts = r.Split(' ');
                            int newSPos = Convert.ToInt32(r.Substring(12, 9));
                            selectionMember ns = new selectionMember(newSPos + offset, newSPos + offset, r.Substring(26, 1), gpList[0]);
                            // In the label, '|' becomes '€' and '!' becomes '$'.
                            ns.info = ns.info.Replace('|', '€');
                            ns.info = ns.info.Replace('!', '$');
                            graphPanel.selectionAreas.Add(ns);
                        }

                    } while (!sw.EndOfStream);
                }
                catch (Exception xc)
                {
                    log(xc, "Loading SEL", this);
                }

                if (amountCreated > 0)
                {
                    MessageBox.Show("Marks with unknown origin has been attached to " + gpList[0].channelName);
                }
            }
            // Reached only when no early return was taken. It records the mark file, shows the new
            // mark list and registers an undo step.
            tagFileName = filename;
            graphPanel.visibleSelectionAreas = graphPanel.selectionAreas;
            registerUndo();
        }

        public int getChannelIndex(string cname)
        {
            int index = -1;
            // Linear search for the first channel whose name contains cname. With channels V10
            // then V1, looking up V1 returns 0 because V10 contains V1. If nothing matches, the
            // loop stops at the last channel and still returns Count-1.
            do { index++; } while ((gpList[index].channelName.IndexOf(cname) < 0) && (index < gpList.Count - 1));
            return index;
        }


        public string exportFileSel(string filename, bool scripted)
        {
            // Counts the rows written, so an error message can say where saving stopped.
            int cntr = 0;
            // loadFile stores @FileOriginalSampling as a boxed float, and this unboxing cast needs
            // exactly that type.
            float ofq = (float)globalVariables.getVar("@FileOriginalSampling");
            float newfq = sampleFrequency;
            float samplingCoef = 1;
            // Frequencies are compared after rounding. Yes exports positions as they are at the
            // current rate. No rescales them to the original rate: original 1000 Hz and current
            // 250 Hz give samplingCoef 4, so a mark at 300 is written as 1200 and the header
            // states 1000 Hz. Scripted runs never ask and keep the coefficient at 1.
            if ((Math.Round(ofq) != Math.Round(sampleFrequency)) && !scripted)
            {
                DialogResult frequencyAnswer = MessageBox.Show("Actual sampling frequency (" + sampleFrequency + " Hz) differs from original sampling frequency (" + ofq + "Hz) of the file. Should we use new frequency (" + sampleFrequency + " Hz) when exporting marks?", "Freqeuncy issue", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (frequencyAnswer == DialogResult.Cancel) return "Operation canceled by user";
                if (frequencyAnswer == DialogResult.No)
                {
                    samplingCoef = ofq / sampleFrequency;
                    newfq = ofq;
                }
            }
            Object offsetO = globalVariables.getVar("@LOAD_START_SAMPLE");
            int offset = 0;
            // Yes adds the load start sample back, the reverse of importFileSel's shift: a start
            // of 1000 and a mark at 500 export as 1500. Scripted runs skip the question and use
            // offset 0.
            if ((offsetO != null) && (offsetO is Int64) && !scripted)
            {
                DialogResult offsetTrim = MessageBox.Show("Data were previously loaded from sample " + offsetO.ToString() + ". Apply that offset to exported marks?", "Exporting marks", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (offsetTrim == DialogResult.Cancel) return "Operation canceled by user";
                if (offsetTrim == DialogResult.Yes) offset = (int)(Int64)(offsetO);
            }

            try
            {

                using (StreamWriter outfile = File.CreateText(filename))
                {
                    // The header matches what importFileSel reads. It skips the first two lines,
                    // takes the source name from the third, parses the validity block that ends at
                    // the %----- line, and finds the columns on the line after %Structure.
                    outfile.WriteLine("%" + programName + " ver.:" + programVersion);
                    outfile.WriteLine("%Selection export from file:");
                    outfile.WriteLine("%" + Path.GetFileName(currentFile));
                    outfile.WriteLine("%SAMPLING_FREQ [Hz]:" + newfq);
                    byte ds1 = (byte)ds;
                    outfile.WriteLine("%CHANNELS_VALIDITY-----------------------");
                    for (int i = 0; i < gpList.Count; i++)
                    {
                        outfile.WriteLine("%" + gpList[i].channelName + "\t" + Convert.ToInt16(gpList[i].isChannelValid));
                    }
                    outfile.WriteLine("%----------------------------------------");
                    outfile.WriteLine("%Structure:");
                    outfile.WriteLine("%Index[-], Start[sample], End[sample], Group[-], Validity[-], Channel Index[-], Channel name[string], Info[string]");
                    // Records ds as its character code. importFileSel does not read this line and
                    // splits rows on its own ds.
                    outfile.WriteLine("%Divided by: ASCII char no. " + ds1.ToString());
                    outfile.WriteLine("%DATA------------------------------------");
                    // Marks whose info contains DFILE are left out; marks with null info are kept.
                    List<selectionMember> selectionWithoutDFILEs = new List<selectionMember>();
                    for (int i = 0; i < graphPanel.selectionAreas.Count; i++)
                    {
                        if ((graphPanel.selectionAreas[i].info == null) || (graphPanel.selectionAreas[i].info.IndexOf("DFILE") == -1))
                        {
                            selectionWithoutDFILEs.Add(graphPanel.selectionAreas[i]);
                        }
                    }
                    for (int i = 1; i <= selectionWithoutDFILEs.Count; i++)
                    {
                        cntr++;
                        selectionMember area = selectionWithoutDFILEs[i - 1];
                        // Row layout is: a 1-based index; start and end, each shifted by the
                        // offset, then scaled and rounded; group; validity with five decimals and
                        // '.' as separator; channel index; %channel name; and info. The channel
                        // index comes from getChannelIndex's substring search.
                        outfile.WriteLine(i.ToString() + ds + (Math.Round((area.leftIndex + offset) * samplingCoef)).ToString() + ds + (Math.Round((area.rightIndex + offset) * samplingCoef)).ToString() + ds + area.group + ds + area.validity.ToString("0.00000").Replace(wdp, '.') + ds + getChannelIndex(area.linkedChannel.channelName) + ds + "%" + area.linkedChannel.channelName + ds + area.info);
                    }

                    // Set only after every row has been written.
                    tagFileName = filename;

                }
            }
            catch (Exception ex)
            {
                // Scripted runs get only a log entry and the returned message, with no dialog.
                if (!scripted)
                {
                    MessageBox.Show("Problem saving " + filename + " : " + ex.Message + " SaveLine= " + cntr + "\r\n| Data =  " + ex.Data + "\r\n Source = " + ex.Source + "\r\n TargetSite = " + ex.TargetSite + "\r\n Trace = " + ex.StackTrace);
                }
                log(ex, "Exporting SEL", this);

                return ex.Message;
            }
            // Callers get "Saved", the exception message, or the cancel text.
            return "Saved";
        }

        private bool CanCovert(string value, Type type)
        {
            // True when the converter for the type accepts the string, checked without keeping a
            // converted value.
            return TypeDescriptor.GetConverter(type).IsValid(value);
        }
        /// <summary>
        /// repair coma in the string. Use BEFORE split!!. The decimal 
        /// </summary>
        /// <param name="segs"></param>
        /// <returns></returns>
        public string repair_coma_in_string(string segs)
        {
            // Splitting on double quotes puts quoted text at the odd indexes 1, 3, 5 and so on.
            // Commas there become '_', and the quotes are put back between the parts. For
            // a,"b,c",d the parts are a, then b,c then ,d, and the result is a,"b_c",d. Fewer than
            // three parts means there is no closed quote pair, so the string is returned as it is.
            char s = '\"';
            string[] parts = segs.Split(s);
            if (parts.Length < 3) return segs;
            string resultsegs = "";
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0 && (i - 1) % 2 == 0)
                {
                    parts[i] = parts[i].Replace(',', '_');
                }
                resultsegs += parts[i];
                if (i < parts.Length - 1) resultsegs += s;
            }
            return resultsegs;
        }

        private bool isNameInWantedChannels(string nm, string[] wc)
        {

            // An empty wanted list means every name is wanted. Otherwise the name must contain at
            // least one entry, so "ECG V1" matches "V1".
            bool incl = false;
            if (wc.Length == 0) return true;
            for (int i = 0; i < wc.Length; i++)
            {
                incl |= (nm.IndexOf(wc[i]) >= 0);
            }
            return incl;
        }




        public List<string> extensionsFromFilter(string filtr)
        {
            // A dialog filter alternates description and pattern, so the patterns sit at odd
            // positions: "EDF|*.edf|Text|*.txt" gives edf and txt. A pattern such as *.a;*.b stays
            // as a;b and matches no single extension. loadFile uses the position in this list to
            // pick the plugin, so the filter entries and the "_Open_" plugins must be in the same
            // order.
            string[] fmts = filtr.Split(new char[] { '|' });
            List<string> extensionsList = new List<string>();
            for (int i = 0; i < fmts.Length; i += 2)
            {
                extensionsList.Add(fmts[i + 1].Replace("*.", ""));
            }
            return extensionsList;
        }

        /// <summary>
        /// ted hlavni cteni souboru - deleguje jednotlive kousky nacitani na podle
        /// </summary>
        /// <param name="filename"></param> 
        /// /// <param name="pf"></param>
        public void loadFile(string filename, ProgressForm pf, bool questions)
        {
            if (pf == null) pf = new ProgressForm();
            string ext = getExtension(filename);
            // .sel files go straight to mark import, and the loaded data, busy state and view stay
            // untouched.
            if (ext.Equals(".sel"))
            {
                importFileSel(filename);
                return;
            }
            setIObusy(true);
            // NaN means the frequency is not known yet. If the plugin does not set it, setFreq is
            // called after reading.
            sampleFrequency = float.NaN;
            object fileFilter = globalVariables.getVar("@LOADABLE_CHANNELS");
            string[] fileterSegments = new string[0];
            if (fileFilter != null) fileterSegments = ((string)(fileFilter)).Split(';');
            globalVariables.setVar("@StartLoadTime", DateTime.Now.ToLongTimeString());
            loadingErrorMessage = "";
            graphPanel.cursorPosition = 0;
            // The old marks, cursor and data are dropped before the file is opened, so a failed
            // load leaves an empty session.
            if (graphPanel.selectionAreas != null) graphPanel.selectionAreas.Clear();

            currentFile = filename;
            cancelLoad = false;
            clearAllData();


            try
            {
                // Opening the file and reading one byte reveals a missing, locked or unreadable
                // file before any plugin runs. On failure only loadingErrorMessage carries the
                // reason, and no dialog is shown.
                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                fileStream.ReadByte();
                fileStream.Close();
            }
            catch (Exception ex)
            {
                loadingErrorMessage = "File cannot be opened. The reason is:" + ex.Message;
                pf.Close();
                setIObusy(null); currentFile = "";
                return;
            }



            try
            {
                xBase = 0.0f;
                xScale = 1.0f;


                pf.addText("Opening file " + filename);

                // The extension is looked up as given, then lowercased, so ".EDF" tries "EDF" and
                // then "edf".
                int v = extensionsFromFilter(openFileDialog.Filter).IndexOf(ext.Replace(".", ""));
                if (v == -1)
                {
                    v = extensionsFromFilter(openFileDialog.Filter).IndexOf((ext.Replace(".", "")).ToLower());
                }
                if (v == -1) throw (new Exception("Plugin for " + ext + " was not found"));
                List<generalPlugin> lp = new List<generalPlugin>();

                // lp keeps the ioPlugins order, limited to categories containing _Open_, and v
                // indexes into it.
                foreach (generalPlugin gpMem in ioPlugins) if (gpMem.category.Contains("_Open_")) lp.Add(gpMem);
                // A new plugin instance reads the file through a dynamic call; it fills gpList and
                // may set sampleFrequency.
                object gp = lp[v].newInstance();
                ((dynamic)gp).IO_readFromFile(filename, pf, questions);
                if (float.IsNaN(sampleFrequency)) setFreq();

                // If the plugin produced no channels, the load ends without a message.
                if ((gpList == null) || (gpList.Count == 0))
                {
                    clearAllData(); setIObusy(null); currentFile = ""; return;
                }
                // Stored before the rounding below; exportFileSel rounds both values before
                // comparing them.
                globalVariables.setVar("@FileOriginalSampling", sampleFrequency);

            }
            catch (Exception ex)
            {
                if (questions) MessageBox.Show("Operation was aborted. " + ex.Message, "Loading canceled", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                log(ex, "Error while loading", this);

                clearAllData();
                setIObusy(null);
                currentFile = "";
                return;
            }

            try
            {
                sampleFrequency = (float)Math.Round(sampleFrequency);
                appendLastFiles(filename);
                globalVariables.setVar("@Filename", filename);
                globalVariables.setVar("@Shortname", Path.GetFileNameWithoutExtension(filename));
                globalVariables.setVar("@FilePath", Path.GetFullPath(filename));
                // @Samples is the length of the first channel's first cache; it is not set for .d
                // files.
                if (!ext.Equals(".d")) globalVariables.setVar("@Samples", gpList[0].dataCache[0].data.Count);

                globalVariables.setVar("@EndLoadTime", DateTime.Now.ToLongTimeString());
                string pDir = Path.GetDirectoryName(filename);
                pDir = Path.GetFileName(pDir);
                // Keeps the parent folder's name up to its first underscore:
                // C:\data\P12_rest\a.edf gives P12. For a file in a drive root the folder name is
                // empty, so the root itself is used.
                if (pDir.IndexOf('_') > 0) pDir = pDir.Substring(0, pDir.IndexOf('_'));
                if (pDir.Length == 0) pDir = Path.GetPathRoot(filename);
                globalVariables.setVar("@parentDirFirstPart", pDir);

                //** calculate toScreen and scaling from LoadedLeft and LoadedRight

                Object leftI = globalVariables.getVar("@LoadedLeftI");
                Object rightI = globalVariables.getVar("@LoadedRightI");
                // A stored loaded range sets the view so that exactly that range fills the panel:
                // left 1000 and right 3000 on an 800-pixel panel give xBase -1000 and xScale 0.4.
                // With no stored range, or a right end of zero, the full signal is shown.
                if ((leftI == null) || (rightI == null)) setView(0.0f, 1.0f); else
                {
                    double trimLeft = Convert.ToDouble(leftI);
                    double trimRight = Convert.ToDouble(rightI);
                    if (trimRight == 0.0f) setView(0.0f, 1.0f); else
                    {
                        double trmlen = (trimRight - trimLeft);
                        xBase = (float)-trimLeft;
                        xScale = graphContainer.ClientRectangle.Width / (float)trmlen;
                        checkPanAndScale(xBase, xScale);
                        graphPanel.recomputeLRiFromBaseAndScale(graphContainer.ClientRectangle.Width);
                    }
                }

                // Runs after the frequency and the view are final.
                computeTimeStep();
                rebuiltAndRedrawAll();
            }
            catch (Exception ex)
            {
                if (questions) MessageBox.Show("Operation was aborted. " + ex.Message, "Loading canceled", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                log(ex, "Error while loading", this);
                clearAllData();
                return;
            }
            finally
            {
                // Clears the busy flag for this block; the earlier failure paths clear it
                // themselves before they return.
                setIObusy(null);
            }
        }

        /// <summary>
        /// adds some internal command line commands
        /// </summary>
        public void addInternalCommands()
        {
            // Each command is found by reflection from the name of its public method. An exception
            // ends registration, so the commands listed after it are not added.
            try
            {
                registeredCommand rc = new registeredCommand(this.GetType().GetMethod("COMMAND_EXPORTM"), "Exports markers. If file exists, _n is added to the name OR use OVERWRITE keyword ");
                allCommands.Add(rc);
                registeredCommand rc2 = new registeredCommand(this.GetType().GetMethod("COMMAND_CLONE_ACTDATA"), "Clone existing datachannel. Only active datacache will be cloned");
                allCommands.Add(rc2);
                registeredCommand rc3 = new registeredCommand(this.GetType().GetMethod("COMMAND_LOAD"), "Load a file");
                allCommands.Add(rc3);
                registeredCommand rc4 = new registeredCommand(this.GetType().GetMethod("COMMAND_SAVE"), "Save a file");
                allCommands.Add(rc4);
                registeredCommand rc5 = new registeredCommand(this.GetType().GetMethod("COMMAND_RENAME_CHANNELS"), "Rename channels. Separate names by | character");
                allCommands.Add(rc5);
                registeredCommand rc6 = new registeredCommand(this.GetType().GetMethod("COMMAND_SET_FREQUENCY"), "Set frequency to desired value in Hz");
                allCommands.Add(rc6);
                registeredCommand rc7 = new registeredCommand(this.GetType().GetMethod("COMMAND_OPEN_ASOC_TXT_ANOT"), "Load an associated anotations in TXT in physionet format");
                allCommands.Add(rc7);
                registeredCommand rc8 = new registeredCommand(this.GetType().GetMethod("COMMAND_OPEN_ASOC_XML_ANOT"), "Load an associated anotations in XML format");
                allCommands.Add(rc8);
                registeredCommand rc9 = new registeredCommand(this.GetType().GetMethod("COMMAND_OPEN_XML_ANOT_WEPR"), "Load an associated anotations in XML format with Extra peak range values");
                allCommands.Add(rc9);
                registeredCommand rc10 = new registeredCommand(this.GetType().GetMethod("COMMAND_LOG_VARS"), "Log (append) vars to file. Usage: LOG_VARS D:\\test.txt;@Filename;@Shortname");
                allCommands.Add(rc10);

                registeredCommand rc11 = new registeredCommand(this.GetType().GetMethod("COMMAND_TRIM"), "Trim data. Usage: TRIM for trim to displayed time range or TRIM [INSIDE/OUTSIDE](100;200) for trim to specified window in samples");
                allCommands.Add(rc11);

                registeredCommand rc12 = new registeredCommand(this.GetType().GetMethod("COMMAND_SETCACHE"), "Set active dataCache. Usage:SETCACHE CHANNEL(V1|V2) PARAMS(0)");
                allCommands.Add(rc12);
                registeredCommand rc13 = new registeredCommand(this.GetType().GetMethod("COMMAND_SETVAR"), "Set variable. Only for strings. Usage:SETVAR NAME(@LOADABLE_CHANNELS) VALUE(V1|V2|V3|V4|V5|V6)");
                allCommands.Add(rc13);

                registeredCommand rc14 = new registeredCommand(this.GetType().GetMethod("COMMAND_ERASEMARKS"), "Erase marks. Usage:ERASEMARKS MARKS(#VALIDITY<0.3)");
                allCommands.Add(rc14);

                registeredCommand rc15 = new registeredCommand(this.GetType().GetMethod("COMMAND_CORRECTPOS"), "Erase marks. Usage:CORRECTPOS CHANNEL(V1|V2) MARKS(Q) PARAM(150) PASS(6)");
                allCommands.Add(rc15);
                registeredCommand rc16 = new registeredCommand(this.GetType().GetMethod("COMMAND_GENMARKS"), "Generate marks. Usage:GENMARKS DELAY(150)");
                allCommands.Add(rc16);
                registeredCommand rc17 = new registeredCommand(this.GetType().GetMethod("COMMAND_INTEGRATE"), "Integration. Usage:INTEGRATE CHANNEL(V1|V6)");
                allCommands.Add(rc17);
                registeredCommand rc18 = new registeredCommand(this.GetType().GetMethod("COMMAND_GCURVATURE"), "Global curvature. Usage:GCURVATURE CHANNEL(V1|V6)");
                allCommands.Add(rc18);
                registeredCommand rc19 = new registeredCommand(this.GetType().GetMethod("COMMAND_VARRANGE"), "Variation range. Usage:VARRANGE CHANNEL(V1|V6) WINDOW(0.15)");
                allCommands.Add(rc19);
                registeredCommand rc20 = new registeredCommand(this.GetType().GetMethod("COMMAND_WAIT1S"), "Wait one second");
                allCommands.Add(rc20);
                registeredCommand rc21 = new registeredCommand(this.GetType().GetMethod("COMMAND_STATS"), "Simple stats. Test only");
                allCommands.Add(rc21);
                registeredCommand rc22 = new registeredCommand(this.GetType().GetMethod("COMMAND_DOUBLE"), "Experimental. Doubles data. Usage: DOUBLE");
                allCommands.Add(rc22);
                registeredCommand rc23 = new registeredCommand(this.GetType().GetMethod("COMMAND_MOVING_CURT"), "Experimental. Moving kurtosis. Usage: MOVING_CURT");
                allCommands.Add(rc23);
                registeredCommand rc24 = new registeredCommand(this.GetType().GetMethod("COMMAND_EXPT"), "Experimental.");
                allCommands.Add(rc24);
                registeredCommand rc25 = new registeredCommand(this.GetType().GetMethod("COMMAND_DELETE_CACHES"), "Delete all datacaches except the first");
                allCommands.Add(rc25);

            }
            catch (Exception tc)
            {
                log(tc, "Internal commands init", this);
            }
        }

        public string COMMAND_DELETE_CACHES(string par)
        {
            // Keeps only the first data cache of each channel. That cache is made active before
            // the rest are removed, so the active index never points past the list. par is
            // ignored.
            foreach (graphPanel gp in gpList)
            {
                if (gp.dataCache.Count != 1)
                {
                    gp.currentDataChace = 0;
                    gp.dataCache.RemoveRange(1, gp.dataCache.Count - 1);
                }
            }
            rebuiltAndRedrawAll();
            return "Done";
        }

    }
}
