/*
 * Loads an EGI recording from the folder that holds a given file, once isEGIFolder finds info.xml,
 * signal1.bin and epochs.xml there. loadFromPath deserializes the optional XML files, the numbered
 * info files and the event tracks, lists the mp4 files, and then parses each signal*.bin through
 * signalN.LoadFromFile. That parser reads a file header with per-channel offsets, depths and
 * frequencies, then a run of typed blocks whose per-channel float samples are gathered into
 * dataCacheLevel lists. The static progForm and caller must be set by loadFromPath before signal
 * parsing, which reports progress through them. getMarks turns event times into sample-index
 * selections on graph panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using plugins_package_1;
using signalViewer;
using egiXsdAutogen;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace EGI
{
    public class egiFiles
    {
        /// <summary>
        /// Static and shared by every instance; signalN.LoadFromFile writes its percents as blocks
        /// are read.
        /// </summary>
        public static SVP_IO_EGI caller;
        public egiXsdAutogen.fileInfo infoXml { get; set; }
        public egiXsdAutogen.historyEntries historyXml { get; set; }
        public egiXsdAutogen.patient subjectXml { get; set; }
        public egiXsdAutogen.SensorLayout sensorLayoutXml { get; set; }
        public egiXsdAutogen.categories categoriesXml { get; set; }
        public egiXsdAutogen.epochs epochsXml { get; set; }

        /// <summary>
        /// Each of the four lists below is cleared by its loader before it is refilled, so
        /// reloading into the same instance does not duplicate entries.
        /// </summary>
        public List<egiXsdAutogen.dataInfo> infoNXml = new List<egiXsdAutogen.dataInfo>();
        public List<egiXsdAutogen.eventTrack> eventsXXXXml = new List<egiXsdAutogen.eventTrack>();
        public List<signalN> signals = new List<signalN>();
        public List<string> videoFiles = new List<string>();

        /// <summary>
        /// Static form that signalN.LoadFromFile also writes to, so it must be set before any
        /// signal file is parsed.
        /// </summary>
        public static ProgressForm progForm;

        /// <summary>
        /// Every XML file is optional, and a missing file leaves its property at its previous
        /// value, which is null on a new instance; inFolder must already end with a directory
        /// separator because names are appended directly.
        /// </summary>
        public void loadXmlFiles(string inFolder)
        {
            string filePath;
            if (File.Exists(filePath = inFolder + "info.xml"))
            {
                infoXml = egiXsdAutogen.fileInfo.LoadFromFile(filePath);
            }
            if (File.Exists(filePath = inFolder + "history.xml"))
            {
                historyXml = egiXsdAutogen.historyEntries.LoadFromFile(filePath);
            }
            if (File.Exists(filePath = inFolder + "subject.xml"))
            {
                subjectXml = egiXsdAutogen.patient.LoadFromFile(filePath);
            }
            if (File.Exists(filePath = inFolder + "sensorLayout.xml"))
            {
                sensorLayoutXml = egiXsdAutogen.SensorLayout.LoadFromFile(filePath);
            }
            if (File.Exists(filePath = inFolder + "categories.xml"))
            {
                categoriesXml = egiXsdAutogen.categories.LoadFromFile(filePath);
            }

            if (File.Exists(filePath = inFolder + "epochs.xml"))
            {
                epochsXml = egiXsdAutogen.epochs.LoadFromFile(filePath);
            }
            if (File.Exists(filePath = inFolder + "sensorLayout.xml"))
            {
                sensorLayoutXml = egiXsdAutogen.SensorLayout.LoadFromFile(filePath);
            }
        }

        private void loadInfoFiles(string inFolder)
        {
            infoNXml.Clear();
            foreach (string file in Directory.EnumerateFiles(inFolder, "info*.xml"))
            {
                // The pattern info*.xml also matches the main info.xml, which loadXmlFiles reads
                // separately, so it is skipped here.
                if (!file.EndsWith("info.xml"))
                {
                    infoNXml.Add(egiXsdAutogen.dataInfo.LoadFromFile(file));
                }
            }
        }
        private void loadEventsFiles(string inFolder)
        {
            eventsXXXXml.Clear();
            foreach (string file in Directory.EnumerateFiles(inFolder, "Events_*.xml"))
            {
                eventsXXXXml.Add(egiXsdAutogen.eventTrack.LoadFromFile(file));
            }
        }
        private void loadSignalFiles(string inFolder)
        {
            signals.Clear();
            int counter = 1;
            foreach (string file in Directory.EnumerateFiles(inFolder, "signal*.bin"))
            {
                // Channel prefixes follow enumeration order, giving "1-", "2-" and so on;
                // interactive is false, so a truncated last block is returned silently instead of
                // shown in a message box.
                signals.Add(signalN.LoadFromFile(file, (counter++) + "-",false,progForm));
            }
        }
        private void loadVideoFiles(string inFolder)
        {
            videoFiles.Clear();
            videoFiles.AddRange(Directory.EnumerateFiles(inFolder,"*.mp4"));
        }

        public static egiFiles loadFromPath(string sourcePath, ProgressForm pfr, SVP_IO_EGI clr)
        {
            // A null form keeps whichever form an earlier call stored.
            if (pfr != null) progForm = pfr;
            caller = clr;
            // sourcePath names a file inside the recording folder; only its directory is used.
            string tmPath = Path.GetDirectoryName(sourcePath);
            string inFolder = tmPath + Path.DirectorySeparatorChar;

            egiFiles newEgi = new egiFiles();
            if (!isEGIFolder(sourcePath))
            {
                // Returns null, not an empty object, when the folder lacks the required files.
                return null;
            }
            progForm.addText("Loading other XMLs...");
            newEgi.loadXmlFiles(inFolder);
            
            progForm.addText("Loading Info files...");
            newEgi.loadInfoFiles(inFolder);

            progForm.addText("Loading Events...");
            newEgi.loadEventsFiles(inFolder);

            progForm.addText("Loading Video files...");
            newEgi.loadVideoFiles(inFolder);
            
            progForm.addText("Loading Signals...");
            // Signals are loaded last, after progForm and caller are set, because the binary
            // parser reports progress through both.
            newEgi.loadSignalFiles(inFolder);

            return newEgi;
        }
        /// <summary>
        /// File names checked by isEGIFolder; the signal name gets "1.bin" appended.
        /// </summary>
        static string epochsName = "epochs.xml";
        static string signalName = "signal";
        static string infoName = "info.xml";

        /// <summary>
        /// True only when info.xml, signal1.bin and epochs.xml all exist in the directory of
        /// sourcePath.
        /// </summary>
        public static bool isEGIFolder(string sourcePath)
        {
            string tmPath = Path.GetDirectoryName(sourcePath);
            string inFolder = tmPath + Path.DirectorySeparatorChar;
            string info
                = inFolder + infoName;
            string signal
                = inFolder + signalName+"1.bin";
            string epochs
                = inFolder + epochsName;
            return File.Exists(info) && File.Exists(signal) && File.Exists(epochs);
        }

        /// <summary>
        /// Builds one selection per event of every track; track i is drawn on the panel at index
        /// counter, the first panel after the channels of the earlier signal files.
        /// </summary>
        public List<selectionMember> getMarks(List<graphPanel> gp,float freq)
        {
            var sls = new List<selectionMember>();
            var counter = 0;
            for (int i = 0; i < eventsXXXXml.Count; i++)
            {
                foreach (var evnt in eventsXXXXml.ElementAt(i).@event)
                {
                    // TimeSpan ticks are 100 ns each, so multiplying by 100 gives nanoseconds
                    // since the recording start; for an event 2.5 s in, that is 2,500,000,000.
                    long offset = evnt.beginTime.Subtract(infoXml.recordTime).Ticks * 100;
                    float duration = Convert.ToSingle(evnt.duration);
                    // Nanoseconds divided by 1e9 give seconds, and times freq give a sample index:
                    // 2,500,000,000 ns at 1000 Hz gives sample 2500, and a duration of 500,000,000
                    // ns ends the selection at 3000.
                    var bigSelM = (int)(freq * (double)offset / 1000000000.0);
                    var finSelM = (int)(freq * ((double)offset + duration) / 1000000000.0);
                    var toolTip = "\nLabel: " + evnt.label + "\nDescription: " + evnt.description + "\nCode: " + evnt.code+"\nDuration: "+duration.ToString()+" nanosec.";
                    sls.Add(new selectionMember(bigSelM, finSelM, toolTip, gp.ElementAt(counter)));
                }
                // Advances the panel index by the channel count of signal file i, so the next
                // track's events land on that file's first panel; the step is skipped after the
                // last signal file.
                if (i + 1 < signals.Count)
                    counter += signals.ElementAt(i).depths.Count;
            }
            return sls;
        }

    }//egiFile

    /// <summary>
    /// One parsed signal*.bin file: header fields, per-channel layout, and the sample blocks read
    /// from it.
    /// </summary>
    public class signalN
    {
        /// <summary>
        /// Samples and header values for one type-24 block header, with one dataCacheLevel per
        /// channel.
        /// </summary>
        public class dataBlock
        {
            public List<int> freqs = new List<int>();
            public List<dataCacheLevel> data = new List<dataCacheLevel>();
            public uint hNumberOfSignals;
            public int headerSize = -1;
            public int hEgiType = -1;
            public Int64 hNumberOfBlocks = -1;
            public Int64 hNumberOfSamples = -1;
        }
        public uint version;
        public uint headerSize;
        public uint dataBlockSize;
        public uint numberOfSignals;

        public int hl;
        public byte[] optHeader;
        public List<int> offsets = new List<int>();
        public List<byte> depths = new List<byte>();
        public List<int> freqs = new List<int>();
        public Int64 dataStart;

        public List<dataBlock> blocks = new List<dataBlock>();

        /// <summary>
        /// Throws FileLoadException on sizes that do not fit the stream, and
        /// NotImplementedException on unknown block types or headers that disagree with the
        /// previous one.
        /// </summary>
        static internal signalN LoadFromFile(string signalFile, string prefix, bool interactive, ProgressForm progForm)
        {
            signalN resSignalN = new signalN();
            using (FileStream fr = new FileStream(signalFile, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer32 = new byte[4];
                byte[] buffer64 = new byte[8];
                byte[] buffer8 = new byte[1];

                fr.Read(buffer32, 0, 4);
                resSignalN.version = BitConverter.ToUInt32(buffer32, 0);
                fr.Read(buffer32, 0, 4);
                resSignalN.headerSize = BitConverter.ToUInt32(buffer32, 0);
                fr.Read(buffer32, 0, 4);
                resSignalN.dataBlockSize = BitConverter.ToUInt32(buffer32, 0);
                fr.Read(buffer32, 0, 4);
                resSignalN.numberOfSignals = BitConverter.ToUInt32(buffer32, 0);
                // Each channel needs 8 header bytes, 4 for its offset and 4 for depth and
                // frequency, so a count that cannot fit in the remaining bytes is rejected before
                // any list is built.
                if ((long)resSignalN.numberOfSignals * 8 > fr.Length - fr.Position)
                    throw new FileLoadException("File is corrupted. Number of signals in header: " + resSignalN.numberOfSignals + " does not fit into stream size in bytes: " + fr.Length);

                for (int i = 0; i < resSignalN.numberOfSignals; i++)
                {
                    fr.Read(buffer32, 0, 4);
                    resSignalN.offsets.Add(BitConverter.ToInt32(buffer32, 0));
                }
                buffer32[0] = 1; buffer32[1] = 1; buffer32[2] = 1; buffer32[3] = 1;
                for (int i = 0; i < resSignalN.numberOfSignals; i++)
                {
                    // A fresh zeroed buffer per channel leaves the fourth byte 0, so the 3-byte
                    // frequency is read as a 24-bit value after the one-byte depth.
                    buffer32 = new byte[4];
                    fr.Read(buffer8, 0, 1);
                    resSignalN.depths.Add(buffer8[0]);
                    fr.Read(buffer32, 0, 3);
                    resSignalN.freqs.Add(BitConverter.ToInt32(buffer32, 0));
                }

                // Starts at 1 so the loop reads at least the first block type; a type-24 header
                // then replaces it with its block count.
                Int64 ccount = 1;
                dataBlock oldHeaderStruct = null, newHeaderStruct = null;
                progForm.addText("Reading signals from " + signalFile);
                progForm.transTXT = "";
                int percentPrevius = 0;
                for (Int64 i = 0; i < ccount; ++i)
                {
                    // Progress is i out of ccount as a percentage, and caller is notified only
                    // when the whole-number value changes.
                    float percent = ((float)i) / ccount;
                    percent *= 100;
                    if ((int)percent != percentPrevius)
                    {
                        egiFiles.caller.percents = (int)percent;
                        percentPrevius = (int)percent;
                    }
                    //read type
                    if (fr.Read(buffer32, 0, 4) < 4) break;
                    var tempType = BitConverter.ToInt32(buffer32, 0);

                    // Type 1 stops reading and returns the blocks read so far, type 24 is a block
                    // header of 24 more bytes, type 0 is data that continues under the current
                    // header, and any other value throws.
                    switch (tempType)
                    {
                        case 1:
                            if (interactive)
                            {
                                MessageBox.Show("Last block of data is corrupted and does not have proper size. Block size is: " + (fr.Length - fr.Position) + ", but requested: " + resSignalN.dataBlockSize);
                                return resSignalN;
                            }
                            else
                                return resSignalN;
                        case 24: //signal data header
                            oldHeaderStruct = newHeaderStruct;
                            newHeaderStruct = new dataBlock();
                            newHeaderStruct.headerSize = tempType;
                            fr.Read(buffer32, 0, 4); newHeaderStruct.hEgiType = BitConverter.ToInt32(buffer32, 0);
                            fr.Read(buffer64, 0, 8); newHeaderStruct.hNumberOfBlocks = BitConverter.ToInt64(buffer64, 0);
                            fr.Read(buffer64, 0, 8); newHeaderStruct.hNumberOfSamples = BitConverter.ToInt64(buffer64, 0);
                            fr.Read(buffer32, 0, 4); newHeaderStruct.hNumberOfSignals = BitConverter.ToUInt32(buffer32, 0);
                            // From the second header on, the EGI type must be 1 and the sample and
                            // signal counts must match the previous header.
                            if (oldHeaderStruct != null && newHeaderStruct != null)
                            {
                                if (newHeaderStruct.hEgiType != 1)
                                {
                                    throw new NotImplementedException("This EGI type is not known. I just know #1. Don't know what to do now...");
                                }
                                if (oldHeaderStruct.hNumberOfSamples != newHeaderStruct.hNumberOfSamples)
                                {
                                    throw new NotImplementedException("In new header there is different number of samples through two different headers. Don't know what to do now...");
                                }
                                if (oldHeaderStruct.hNumberOfSignals != newHeaderStruct.hNumberOfSignals)
                                {
                                    throw new NotImplementedException("In new header there is different number of signals through two different headers. Don't know what to do now...");
                                }
                            }
                            ccount = newHeaderStruct.hNumberOfBlocks;
                            break;
                        case 0: //data
                            break;
                        default:
                            throw new NotImplementedException("This type of header is not implemented and requested. Please update loading of EGI file.");
                    }
                    // Every block shares the file-level frequency list rather than a copy.
                    newHeaderStruct.freqs = resSignalN.freqs;
                    //reading data of each signal into newHeaderStruct
                    var numberOfSignals = newHeaderStruct == null ? resSignalN.numberOfSignals : newHeaderStruct.hNumberOfSignals;
                    if (numberOfSignals > resSignalN.offsets.Count)
                        throw new FileLoadException("File is corrupted. Number of signals in block header: " + numberOfSignals + " but file header describes only: " + resSignalN.offsets.Count + ". BlockId=" + i);
                    for (int j = 0; j < numberOfSignals; j++)
                    {
                        // Bytes for channel j are the gap to the next offset, and the last channel
                        // runs to dataBlockSize: offsets 0, 400, 800 with a block size of 1200
                        // give 400 bytes each.
                        var toReadCount = j == resSignalN.offsets.Count - 1 ? resSignalN.dataBlockSize - resSignalN.offsets[resSignalN.offsets.Count - 1] : resSignalN.offsets[j + 1] - resSignalN.offsets[j];
                        var depth = resSignalN.depths[j] / 8;
                        if (toReadCount < 0 || toReadCount > fr.Length - fr.Position)
                            throw new FileLoadException("File is corrupted. Requested number of bytes to read: " + toReadCount + ". Stream size in bytes: " + fr.Length + ". BlockId=" + i + " ChannelId=" + j);
                        // A depth under 8 bits would make the sample step below zero, so the loop
                        // could never advance.
                        if (depth == 0 && toReadCount > 0)
                            throw new FileLoadException("File is corrupted. Invalid sample depth: " + resSignalN.depths[j] + ". BlockId=" + i + " ChannelId=" + j);

                        byte[] bytesOfData = new byte[toReadCount];
                        var readCount = fr.Read(bytesOfData, 0, bytesOfData.Length);
                        if (readCount != toReadCount) throw new FileLoadException("File is corrupted. Requested number of bytes to read: " + toReadCount + " but read only: " + readCount + ". Stream size in bytes: " + fr.Length + ". BlockId=" + i+" ChannelId="+j);

                        List<float> newOne = new List<float>();
                        // Each sample is read as a 4-byte float stepping by the depth in bytes;
                        // 400 bytes at depth 32 give 100 samples, and trailing bytes shorter than
                        // 4 are ignored.
                        for (int k = 0; k + 4 <= toReadCount; k += depth)
                        {
                            newOne.Add(BitConverter.ToSingle(bytesOfData, k));
                        }
                        // The first block creates each channel's list, named with the prefix and
                        // channel index such as "1-0"; later blocks under the same header append
                        // to it.
                        if (newHeaderStruct.data.Count <= j)
                            newHeaderStruct.data.Add(new dataCacheLevel((prefix) + j.ToString(), newOne));
                        else
                            newHeaderStruct.data.ElementAt(j).data.AddRange(newOne);
                    }

                    resSignalN.blocks.Add(newHeaderStruct);
                }
            }
            return resSignalN;
        }
    }//signalN
} //EGI
