/*
 * Tests that the program opens EGI MFF folders and BrainVision recordings, reports files it cannot
 * read, and saves the on-screen channels as EPS, SVG and PNG pictures. Each test writes its input
 * files into a new temporary folder, opens them through App, and then checks the loaded channels,
 * sample frequency, data and marks on the UI thread inside App.Run. Dialogs the program raises are
 * answered by handlers registered with App.WhenOpen before the call that raises them. Marks are
 * read from the static graphPanel.selectionAreas list and sorted by leftIndex, so the checks do
 * not depend on the order in which the reader adds them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using plugins_package_1;
using signalViewer;
using Xunit;

public class IoPictureAndEgiTests
{
    static string NewDir()
    {
        // A GUID in the folder name keeps each call's files apart from other tests and earlier
        // runs.
        string dir = Path.Combine(Path.GetTempPath(), "sp_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>An MFF folder: info.xml, epochs.xml, one event 1 s after the start, signal1.bin with 2 signals
    /// at 1 kHz in 2 blocks of 1100 samples (signal 0 holds i, signal 1 holds 10·i).</summary>
    static string WriteMff(string infoXml)
    {
        string dir = NewDir();
        File.WriteAllText(Path.Combine(dir, "info.xml"), infoXml);
        File.WriteAllText(Path.Combine(dir, "epochs.xml"), "<epochs xmlns=\"http://www.egi.com/epochs_mff\"/>");
        // The event begins 1 s after the recordTime in InfoXml, so at 1 kHz it is expected at
        // sample 1000.
        File.WriteAllText(Path.Combine(dir, "Events_ECI.xml"), "<eventTrack xmlns=\"http://www.egi.com/event_mff\"><name>ECI</name>" +
            "<event><beginTime>2020-01-01T10:00:01.000000+01:00</beginTime><duration>2000000</duration><code>DIN1</code><label>stim</label></event></eventTrack>");
        const int spb = 1100;
        using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "signal1.bin"))))
        {
            // Header of the first block: fixed integers built from the block size spb; only the
            // first block carries them.
            w.Write(3); w.Write(0); w.Write(8 * spb); w.Write(2); w.Write(0); w.Write(4 * spb);
            for (int j = 0; j < 2; j++) { w.Write((byte)32); w.Write((byte)0xE8); w.Write((byte)0x03); w.Write((byte)0); }
            w.Write(24); w.Write(1); w.Write(2L); w.Write(2L * spb); w.Write(2u);
            for (int b = 0; b < 2; b++)
            {
                // Every block after the first starts with a single zero int in place of the
                // header.
                if (b > 0) w.Write(0);
                // Within a block the signals follow one another: all 1100 values of signal 0, then
                // all 1100 of signal 1. Signal 1 in block 1 therefore holds 11000 to 21990, and
                // both blocks together give 10·i for i from 0 to 2199.
                for (int j = 0; j < 2; j++)
                    for (int i = b * spb; i < (b + 1) * spb; i++) w.Write((float)(j == 0 ? i : 10 * i));
            }
        }
        return Path.Combine(dir, "info.xml");
    }

    const string InfoXml = "<fileInfo xmlns=\"http://www.egi.com/info_mff\"><recordTime>2020-01-01T10:00:00.000000+01:00</recordTime></fileInfo>";

    [Fact]
    public void OpensAnEgiMffFolderWithItsSignalsFrequencyAndEvents()
    {
        string info = WriteMff(InfoXml);
        // This event begins 1.5 s after recordTime, so at 1 kHz it is expected at sample 1500.
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(info), "Events_DIN.xml"), "<eventTrack xmlns=\"http://www.egi.com/event_mff\"><name>DIN</name>" +
            "<event><beginTime>2020-01-01T10:00:01.500000+01:00</beginTime><duration>0</duration><code>DIN2</code><label>resp</label></event></eventTrack>"); //a second event track beside the one signal file
        // If opening hits a sharing violation, its message is closed and so is the input form that
        // follows it.
        App.WhenOpen<Form>(f => { f.Close(); App.WhenOpen<inputForm>(g => g.Close()); }, f => App.TextOf(f).Contains("Sharing violation"));
        App.WhenOpen<Form>(f => f.Close(), f => App.TextOf(f).Contains("Error reading dFile")); //so that a failed load ends the test
        // The signal file stays open for reading with FileShare.Read while the program opens it,
        // so the load must read it without needing sole access.
        using (File.Open(Path.Combine(Path.GetDirectoryName(info), "signal1.bin"), FileMode.Open, FileAccess.Read, FileShare.Read)) // another program reads it too
            App.Open(info);
        App.Run(() =>
        {
            Assert.Equal(new[] { "1-0", "1-1" }, App.MV.gpList.Select(g => g.channelName));
            Assert.Equal(1000, mainView.sampleFrequency);
            // Both blocks are expected to be joined into one cache: 2200 values, 10·i each.
            Assert.Equal(Enumerable.Range(0, 2200).Select(i => 10f * i), App.MV.gpList[1].dataCache[0].data);
            var marks = graphPanel.selectionAreas.OrderBy(m => m.leftIndex).ToList();
            // The first mark runs from sample 1000 to 1002, so its duration of 2000000 is expected
            // to span 2 samples at 1 kHz. The second starts at 1.5 s × 1000 = 1500.
            Assert.Equal(new[] { 1000, 1002, 1500 }, new[] { marks[0].leftIndex, marks[0].rightIndex, marks[1].leftIndex });
            Assert.All(marks, m => Assert.Same(App.MV.gpList[0], m.linkedChannel));
            Assert.Contains("DIN1", marks[0].info);
            Assert.Contains("DIN2", marks[1].info);
        });
    }

    static string WriteBrainVision(bool withHeader)
    {
        string eeg = Path.Combine(NewDir(), "rec.eeg");
        using (var w = new BinaryWriter(File.Create(eeg)))
            for (int i = 0; i < 500; i++) { w.Write((float)Math.Sin(i / 5.0)); w.Write((float)i); }
        if (withHeader)
        {
            File.WriteAllText(eeg.Replace(".eeg", ".vhdr"), "Brain Vision Data Exchange Header File Version 1.0\n[Common Infos]\nDataFile=rec.eeg\n" +
                "DataFormat=BINARY\nDataOrientation=MULTIPLEXED\nNumberOfChannels=2\nSamplingInterval=4000\n[Binary Infos]\n" +
                "BinaryFormat=IEEE_FLOAT_32\n[Channel Infos]\nCh1=Fp1,,0.1,uV\nCh2=Fp2,,0.1,uV\n");
            // Marker positions are written as 101 and 251, while the test expects leftIndex 100
            // and 250, one less in each case. The second marker has length 50 and channel 2.
            File.WriteAllText(eeg.Replace(".eeg", ".vmrk"), "Brain Vision Data Exchange Marker File, Version 1.0\n[Marker Infos]\n" +
                "Mk1=Stimulus,S  1,101,1,0\nMk2=Comment,blink,251,50,2\n");
        }
        return eeg;
    }

    [Fact]
    public void OpensABrainVisionRecordingWithItsHeaderAndMarkers()
    {
        App.Open(WriteBrainVision(true));
        App.Run(() =>
        {
            Assert.Equal(new[] { "Fp1", "Fp2" }, App.MV.gpList.Select(g => g.channelName));
            Assert.Equal(250, mainView.sampleFrequency); //SamplingInterval=4000 µs
            Assert.Equal(Enumerable.Range(0, 500).Select(i => (float)i), App.MV.gpList[1].dataCache[0].data);
            var marks = graphPanel.selectionAreas.OrderBy(m => m.leftIndex).ToList();
            // Mark info is expected as the marker type, an underscore, then its description, with
            // the description's inner spaces kept.
            Assert.Equal(new[] { "Stimulus_S  1", "Comment_blink" }, marks.Select(m => m.info));
            Assert.Equal(new[] { 100, 250 }, marks.Select(m => m.leftIndex));
            // 250 + 50 = 300: the marker length is added to its start to give the right edge.
            Assert.Equal(300, marks[1].rightIndex);
            // The markers' channel numbers 1 and 2 become links to Fp1 and Fp2. A channel number
            // of 0 is not tried here.
            Assert.Equal(new[] { "Fp1", "Fp2" }, marks.Select(m => m.linkedChannel.channelName));
        });
    }

    [Fact]
    public void FilesThePluginsCannotReadEndInTheirMessageAndTheProgramStaysUsable()
    {
        // Text of every message box from both bad files is collected here and checked after the
        // loop.
        string said = "";
        // Two unreadable inputs: a .eeg file with no .vhdr beside it, and an MFF whose info.xml
        // lacks its namespace.
        foreach (var bad in new[] { WriteBrainVision(false), WriteMff(InfoXml.Replace(" xmlns=\"http://www.egi.com/info_mff\"", "")) })
        {
            // Only the message box form type is caught, so other dialogs fall through to the
            // handler that follows.
            App.WhenOpen<Form>(f => { said += App.TextOf(f); f.Close(); }, f => f.GetType().Name == "MessageBoxForm");
            App.WhenOpen<inputForm>(f => f.Close()); //the frequency that the file did not give
            App.Open(bad);
            App.Run(() => Assert.Empty(App.MV.gpList));
        }
        Assert.Contains("Error reading BrainVision file: Cannot find header file", said);
        Assert.Contains("Error reading dFile: There is an error in XML document", said);
        // After both failures a good text file still opens, and the test expects it to give four
        // channels.
        App.Open(App.WriteTxt(20, 100));
        App.Run(() => Assert.Equal(4, App.MV.gpList.Count));
    }

    static XmlDocument Svg(string file)
    {
        var doc = new XmlDocument();
        // With DtdProcessing.Ignore, a DOCTYPE in the saved SVG is skipped rather than making
        // XmlReader throw.
        using (var r = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            doc.Load(r);
        return doc;
    }

    [Fact]
    public void SavesPicturesOfTheChannelsOnScreenAsEpsSvgAndPng()
    {
        App.Open(App.WriteTxt(300, 500));
        string dir = NewDir();
        foreach (string ext in new[] { "eps", "svg" })
        {
            // EPS and SVG saving each show the add_svg form first; its accept button is pressed to
            // go on with the default choices.
            App.WhenOpen<add_svg>(f => f.AcceptButton.PerformClick());
            App.Run(() => App.MV.saveToFile(Path.Combine(dir, "screen." + ext)));
        }
        // PNG saving gets no handler because it shows no such form.
        App.Run(() => App.MV.saveToFile(Path.Combine(dir, "screen.png")));
        var svg = Svg(Path.Combine(dir, "screen.svg"));
        Assert.Equal("http://www.w3.org/2000/svg", svg.DocumentElement.NamespaceURI); // what browsers need to show it as a picture
        var names = new[] { "Elapsed time", "A", "B", "C" };
        // Only the text elements that name channels are kept, and they must appear in panel order
        // from top to bottom.
        Assert.Equal(names, svg.GetElementsByTagName("text").Cast<XmlNode>().Select(t => t.InnerText).Where(names.Contains));
        // Each of the four channel traces is expected as one polyline or polygon, whichever the
        // writer uses.
        Assert.Equal(4, svg.GetElementsByTagName("polyline").Count + svg.GetElementsByTagName("polygon").Count);
        string eps = File.ReadAllText(Path.Combine(dir, "screen.eps"));
        Assert.StartsWith("%!PS-Adobe-3.0 EPSF-3.0", eps);
        Assert.Contains("(C) show", eps);
        Assert.EndsWith("%%EOF", eps.TrimEnd());
        using (var png = new Bitmap(Path.Combine(dir, "screen.png")))
            App.Run(() => Assert.Equal(new Size(App.MV.graphContainer.ClientRectangle.Width, App.MV.gpList.Sum(g => g.Height)), png.Size));
    }

    [Fact]
    public void SaveToEpsAndSaveToSvgCommandsWriteThePictureWithoutAsking()
    {
        App.Open(App.WriteTxt(300, 500));
        string dir = NewDir();
        // Given a FILE argument, these script commands write straight to that path without any
        // add_svg form, and report "Done".
        Assert.Equal("Done", mainView.processCommand("SAVETOEPS FILE(" + Path.Combine(dir, "cmd.eps") + ")"));
        Assert.Equal("Done", mainView.processCommand("SAVETOSVG FILE(" + Path.Combine(dir, "cmd.svg") + ")"));
        Assert.Contains("(Elapsed time) show", File.ReadAllText(Path.Combine(dir, "cmd.eps")));
        // The SVG file is parsed twice here, once for each tag count. Together they must come to
        // the four traces.
        Assert.Equal(4, Svg(Path.Combine(dir, "cmd.svg")).GetElementsByTagName("polyline").Count + Svg(Path.Combine(dir, "cmd.svg")).GetElementsByTagName("polygon").Count);
    }
}
