/*
 * Loads an EGI recording folder into one object. loadFromPath first checks for info.xml,
 * signal1.bin and epochs.xml beside the given path. It then fills the XML metadata, the numbered
 * info files, the event tracks, the list of .mp4 files and finally the binary signal files,
 * reporting each stage to a shared static progress form. Each loader clears its list before
 * filling it, so calling a loader again replaces its list rather than appending. getMarks later
 * turns the loaded event tracks into sample-based selections, using infoXml for the recording
 * start time and the loaded signals for panel offsets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace signalViewer.EGI
{
    class egiFiles
    {
        /// <summary>
        /// Each of these single-file XML properties stays null when its file is absent from the
        /// folder.
        /// </summary>
        public egiXsdAutogen.fileInfo infoXml { get; set; }
        public egiXsdAutogen.historyEntries historyXml { get; set; }
        public egiXsdAutogen.patient subjectXml { get; set; }
        public egiXsdAutogen.SensorLayout sensorLayoutXml { get; set; }
        public egiXsdAutogen.categories categoriesXml { get; set; }
        public egiXsdAutogen.epochs epochsXml { get; set; }
        
        public List<egiXsdAutogen.dataInfo> infoNXml = new List<egiXsdAutogen.dataInfo>();
        public List<egiXsdAutogen.eventTrack> eventsXXXXml = new List<egiXsdAutogen.eventTrack>();
        public List<signalN> signals = new List<signalN>();
        public List<string> videoFiles = new List<string>();

        /// <summary>
        /// Shared by every instance and passed to signalN loading; it is only replaced when
        /// loadFromPath receives a non-null form.
        /// </summary>
        public static ProgressForm progForm;

        /// <summary>
        /// These names are used by isEGIFolder to decide whether a folder holds a recording.
        /// </summary>
        static string epochsName = "epochs.xml";
        static string signalName = "signal";
        static string infoName = "info.xml";

        /// <summary>
        /// inFolder must end with a directory separator, because file names are appended directly
        /// to it.
        /// </summary>
        public void loadXmlFiles(string inFolder)
        {
            // info.xml
            string fileName;
            if (File.Exists(fileName = inFolder + "info.xml"))
                infoXml = egiXsdAutogen.fileInfo.LoadFromFile(fileName);
            // history.xml
            if (File.Exists(fileName = inFolder + "history.xml"))
                historyXml = egiXsdAutogen.historyEntries.LoadFromFile(fileName);
            // subject.xml
            if (File.Exists(fileName = inFolder + "subject.xml"))
                subjectXml = egiXsdAutogen.patient.LoadFromFile(fileName);
            // sensorLayout.xml
            if (File.Exists(fileName = inFolder + "sensorLayout.xml"))
                sensorLayoutXml = egiXsdAutogen.SensorLayout.LoadFromFile(fileName);
            // categories.xml
            if (File.Exists(fileName = inFolder + "categories.xml"))
                categoriesXml = egiXsdAutogen.categories.LoadFromFile(fileName);
            // epochs.xml
            if (File.Exists(fileName = inFolder + "epochs.xml"))
                epochsXml = egiXsdAutogen.epochs.LoadFromFile(fileName);
            // sensorLayout.xml
            if (File.Exists(fileName = inFolder + "sensorLayout.xml"))
                sensorLayoutXml = egiXsdAutogen.SensorLayout.LoadFromFile(fileName);
        }

        private void loadInfoFiles(string inFolder) {
            infoNXml.Clear();
            // The pattern also matches the main info.xml, which is skipped here because
            // loadXmlFiles reads it with a different type.
            foreach (var infoXmlFile in Directory.EnumerateFiles(inFolder, "info*.xml"))
            {
                if (infoXmlFile.EndsWith("info.xml"))
                    continue;
                infoNXml.Add(egiXsdAutogen.dataInfo.LoadFromFile(infoXmlFile));
            }
        }

        private void loadEventsFiles( string inFolder) {
            eventsXXXXml.Clear();
            foreach (var eventsXmlFile in Directory.EnumerateFiles(inFolder, "Events_*.xml")) {
                eventsXXXXml.Add(egiXsdAutogen.eventTrack.LoadFromFile(eventsXmlFile));
            }
        }

        private void loadSignalFiles(string inFolder) {
            signals.Clear();
            int i = 1;
            // Files get the prefixes "1-", "2-" and so on in the order the directory enumeration
            // returns them, and each prefix names that file's channel cache levels.
            foreach (var signalBinFile in Directory.EnumerateFiles(inFolder, "signal*.bin")) {
                signals.Add(signalN.LoadFromFile(signalBinFile, i++ + "-", false, progForm));
            }
        }

        private void loadVideoFiles(string inFolder) {
            videoFiles.Clear();
            videoFiles.AddRange(Directory.EnumerateFiles(inFolder, "*.mp4"));
        }

        /// <summary>
        /// Returns null when the folder check fails. Progress text goes through the static
        /// progForm, so it must be non-null from this call or an earlier one.
        /// </summary>
        public static egiFiles loadFromPath(string sourcePath, ProgressForm pfr)
        {
            if(pfr != null)
                progForm = pfr;

            // sourcePath names a file inside the recording folder, and only its directory is used.
            string folderNam = Path.GetDirectoryName(sourcePath);
            string inFolder = folderNam + Path.DirectorySeparatorChar;
            egiFiles retValue = new egiFiles();
            if (isEGIFolder(sourcePath) == false)
                return null;
            // XMLS ------------------------------
            progForm.addText("Loading other XMLs...");
            retValue.loadXmlFiles(inFolder);

            // INFO_N.xml-------------------------
            progForm.addText("Loading Info files...");
            retValue.loadInfoFiles(inFolder);


            // EVENTS_XXXXX.xml-------------------------
            progForm.addText("Loading Events...");
            retValue.loadEventsFiles(inFolder);


            // Video
            progForm.addText("Loading Video files...");
            retValue.loadVideoFiles(inFolder);


            // Signals ---------------------------
            progForm.addText("Loading Signals...");
            // Signals are loaded last, and each signalN.LoadFromFile call reads its whole file
            // before returning.
            retValue.loadSignalFiles(inFolder);

            return retValue;
        }

        public static bool isEGIFolder(string sourcePath) {
            string folderNam = Path.GetDirectoryName(sourcePath);
            string inFolder = folderNam + Path.DirectorySeparatorChar;
            string xmlFilePath = inFolder + infoName;
            string signFilePath = inFolder + signalName + "1.bin";
            string epchFilePath = inFolder + epochsName;

            // All three files must exist, and any other content of the folder is ignored by this
            // check.
            return (File.Exists(xmlFilePath) && File.Exists(signFilePath) && File.Exists(epchFilePath));
        }

        /// <summary>
        /// Each event track yields one selection per event, attached to the graph panel at index
        /// counter in gp; freq is in samples per second.
        /// </summary>
        public List<selectionMember> getMarks(List<graphPanel> gp, float freq)
        {
            List<selectionMember> retValue = new List<selectionMember>();
            int counter = 0;
            for (int i = 0; i < eventsXXXXml.Count; i++) {
                foreach (egiXsdAutogen.Event ev in eventsXXXXml.ElementAt(i).@event) {
                    // TimeSpan ticks are 100 ns, so the product is the event's offset from the
                    // recording start in nanoseconds. For example, with freq 1000, an event 2.5 s
                    // after recordTime gives beginTime 2,500,000,000 and start sample 2500.
                    long beginTime = ev.beginTime.Subtract(infoXml.recordTime).Ticks*100;
                    float duration = Convert.ToSingle(ev.duration);
                    int start = (int)((freq * beginTime) / 1000000000.0); // freq*s
                    // duration is added to the nanosecond begin time before scaling, so it is
                    // treated as nanoseconds, as the label also states.
                    int stop = (int)((freq * (beginTime + duration)) / 1000000000.0); // freq*s
                    string label = "\nLabel: " + ev.label + "\nDescription: " + ev.description + "\nCode: " + ev.code + "\nDuration: " + duration + " nanosec.";
                    retValue.Add(new selectionMember(start, stop, label, gp.ElementAt(counter)));
                }
                // After track i, the panel index moves past all channels of signal i; for example,
                // with 256 channels in the first signal, the second track's marks use gp[256]. The
                // step is only taken while another signal follows.
                if (i + 1 < signals.Count)
                    counter += signals.ElementAt(i).depths.Count();
            }
            return retValue;
        }
    }
}
