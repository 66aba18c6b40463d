/*
 * Drives the IO plug-ins through the running main window: each test writes a file byte by byte,
 * queues answers for the dialogs that opening it shows, opens it, and compares names, frequency,
 * samples and marks read on the UI thread. Answers go in with App.WhenOpen before App.Open or
 * saveToFile, since those block in Invoke until every modal dialog is closed. sampleFrequency,
 * selectionAreas, cancelLoad and globalVariables are static and outlive a test, so tests that
 * change cancelLoad or a variable set them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using plugins_package_1;
using signalViewer;
using Xunit;

/// <summary>Opening and saving the file formats of the IO plug-ins BIN, D, ECG, UDP (and MAT without MATLAB) as File > Open / Save do.</summary>
public class IoFileTests
{
    /// <summary>
    /// A directory of its own per file keeps the companion files looked for beside it (.log, .txt,
    /// RR_Log.txt) from mixing between tests.
    /// </summary>
    static string NewFile(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "sp_io_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    static string[] Names() => App.Run(() => App.MV.gpList.Select(g => g.channelName).ToArray());

    /// <summary>
    /// ToArray copies the first data cache on the UI thread, so a later load cannot change what is
    /// asserted.
    /// </summary>
    static float[] Samples(int channel) => App.Run(() => App.MV.gpList[channel].dataCache[0].data.ToArray());

    /// <summary>
    /// Each mark becomes "leftIndex:info", e.g. a class-3 tag at sample 10 of a D file gives
    /// "10:DFILE_3".
    /// </summary>
    static string[] Marks() => App.Run(() => graphPanel.selectionAreas.Select(m => m.leftIndex + ":" + m.info).ToArray());

    /// <summary>
    /// Setting DialogResult closes a modal dialog with that result; the dialog is matched by its
    /// exact title.
    /// </summary>
    static void Answer(string title, DialogResult answer) =>
        App.WhenOpen<Form>(f => f.DialogResult = answer, f => f.Text == title);

    [Fact]
    public void OpensABinFileWithTheChannelsOfItsLog()
    {
        // 100 frames of two interleaved floats; the .log beside it gives frequency, channel count,
        // and names with units after a tab.
        string file = NewFile("rec.bin");
        using (var w = new BinaryWriter(File.Create(file)))
            for (int i = 0; i < 100; i++) { w.Write(i * 0.5f); w.Write((float)-i); }
        File.WriteAllLines(Path.ChangeExtension(file, ".log"), new[] { "%SignalPlant log file for:" + file, "Sampling frequency [Hz]:250",
            "Datatype: 4-byte float", "Channels:2", "Samples:100", "Channel names and units:", "Fp1\tuV", "Fp2\tmV", "Exported by SignalPlant" });
        // The "Sharing violation" message is closed if it appears, so the load cannot stay blocked
        // on it.
        App.WhenOpen<bin_properties>(f => f.AcceptButton.PerformClick());
        App.WhenOpen<Form>(f => f.Close(), f => App.TextOf(f).Contains("Sharing violation"));
        using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)) // another program reads it too
            App.Open(file);
        Assert.Equal(new[] { "Fp1", "Fp2" }, Names());
        Assert.Equal(250, mainView.sampleFrequency);
        // Sample i of channel 0 was written as i * 0.5, so sample 3 reads 1.5.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => i * 0.5f), Samples(0));
        Assert.Equal(Enumerable.Range(0, 100).Select(i => (float)-i), Samples(1));
        Assert.Equal("mV", App.Run(() => App.MV.gpList[1].unit));
    }

    [Fact]
    public void SavesBinAndOpensTheSavedFileAgain()
    {
        App.Open(App.WriteTxt(300, 500));
        string[] names = Names();
        float[][] data = Enumerable.Range(0, names.Length).Select(Samples).ToArray();
        string file = NewFile("saved.bin");
        // The bin_properties answer is queued only after the save returns, so it answers the
        // dialog of the reopening.
        App.Run(() => App.MV.saveToFile(file));
        App.WhenOpen<bin_properties>(f => f.AcceptButton.PerformClick());
        App.Open(file);
        Assert.Equal(names, Names());
        // With no frequency prompt answered here, 500 Hz has to come back from what the save
        // wrote.
        Assert.Equal(500, mainView.sampleFrequency);
        for (int c = 0; c < names.Length; c++) Assert.Equal(data[c], Samples(c));
    }

    [Fact]
    public void EachBinSampleTypeTheDialogOffersReadsAFileOfThatType()
    {
        // Writers exist for these two names only; another entry in the dialog makes write[type]
        // throw, failing the test until one is added.
        var write = new System.Collections.Generic.Dictionary<string, Action<BinaryWriter, int>> { ["16-bit integer"] = (w, i) => w.Write((short)i), ["32-bit float"] = (w, i) => w.Write((float)i) };
        foreach (string type in App.Run(() => { using (var d = new bin_properties()) return d.cbxType.Items.Cast<string>().ToArray(); }))
        {
            string file = NewFile("raw.bin");
            using (var w = new BinaryWriter(File.Create(file)))
                for (int i = 0; i < 100; i++) write[type](w, i);
            App.WhenOpen<inputForm>(f => { f.tb.Text = "250"; f.DialogResult = DialogResult.OK; }); // the frequency, no .log beside it
            App.WhenOpen<bin_properties>(f => { f.cbxType.SelectedItem = type; f.numericUpDown1.Value = 1; f.AcceptButton.PerformClick(); });
            App.Open(file);
            Assert.Equal(Enumerable.Range(0, 100).Select(i => (float)i), Samples(0));
        }
    }

    [Theory, InlineData(2), InlineData(0)] // unit 0 stands for 1
    public void OpensADFileWithItsChannelNamesSamplesAndTags(byte unit)
    {
        string file = NewFile("rec.d");
        const int n = 200;
        using (var w = new BinaryWriter(File.Create(file)))
        {
            // 16 bytes of identification; the fields after it bring the header to 32 bytes, where
            // the extended header begins.
            w.Write(Encoding.ASCII.GetBytes("D-file test    ")); w.Write((byte)'D');
            w.Write((byte)2); w.Write((byte)0); w.Write((short)500); w.Write(n); w.Write((byte)0x0A); w.Write(unit);
            w.Write((short)0); w.Write((short)4); w.Write((short)2); // data at 64, extended header at 32
            // A record whose length, 8, matches the two zero-padded 4-byte names that follow.
            w.Write((short)0x4E43); w.Write((short)8); w.Write(Encoding.ASCII.GetBytes("Fz\0\0Cz\0\0"));
            // The last value, 64 + n * 4 = 864, is where 200 samples of two 2-byte channels from
            // offset 64 end, exactly where the tag bytes go.
            w.Write((short)0x5454); w.Write((short)12); w.Write((short)0); w.Write((short)8); w.Write(0); w.Write(64 + n * 4);
            // These 4 bytes end the extended header at 64: 32 + 12 + 16 = 60, plus 4.
            w.Write((short)0); w.Write((short)0);
            for (int i = 0; i < n; i++) { w.Write((short)(2 * i)); w.Write((short)(-4 * i)); }
            w.Write(new byte[] { 10, 0, 0, 3, 150, 0, 0, 5 }); // tags: sample 10 class 3, sample 150 class 5
        }
        App.WhenOpen<fileSegmentSelector>(f => f.AcceptButton.PerformClick());
        Answer("Question", DialogResult.Yes); //load tags?
        App.Open(file);
        Assert.Equal(new[] { "Fz", "Cz" }, Names());
        Assert.Equal(500, mainView.sampleFrequency);
        float div = Math.Max(unit, (byte)1);
        // With unit 2, Fz sample 3, stored as 6, reads 3; with unit 0 the divisor is 1 and it
        // reads 6.
        Assert.Equal(Enumerable.Range(0, n).Select(i => 2 * i / div), Samples(0)); // raw / unit
        Assert.Equal(Enumerable.Range(0, n).Select(i => -4 * i / div), Samples(1));
        Assert.Equal(new[] { "10:DFILE_3", "150:DFILE_5" }, Marks());
    }

    [Fact]
    public void CancellingADFileLoadKeepsWhatWasReadOfTheChosenPartAndChannels()
    {
        string file = NewFile("long.d");
        // Three channels of a million samples, 6 MB, keep the read running when it is cancelled;
        // reading starts at sample 1000.
        const int n = 1000000, from = 1000;
        using (var w = new BinaryWriter(File.Create(file)))
        {
            w.Write(Encoding.ASCII.GetBytes("D-file test    ")); w.Write((byte)'D');
            w.Write((byte)3); w.Write((byte)0); w.Write((short)500); w.Write(n); w.Write((byte)0x0A); w.Write((byte)1);
            w.Write((short)0); w.Write((short)4); w.Write((short)2);
            // Twelve name bytes for three channels; the 16 zero bytes bring the extended header to
            // 64 (32 + 4 + 12 + 16).
            w.Write((short)0x4E43); w.Write((short)12); w.Write(Encoding.ASCII.GetBytes("Fz\0\0Cz\0\0Pz\0\0")); w.Write(new byte[16]); // data at 64
            for (int i = 0; i < n; i++) { w.Write((short)(i % 30000)); w.Write((short)1); w.Write((short)-(i % 30000)); }
        }
        // The dialog's private fields are set by reflection: start 1000, and Cz, item 1,
        // unchecked.
        App.WhenOpen<fileSegmentSelector>(f =>
        {
            var from_ = (NumericUpDown)typeof(fileSegmentSelector).GetField("nudFrom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
            var channels = (CheckedListBox)typeof(fileSegmentSelector).GetField("clbChannels", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
            from_.Value = from; channels.SetItemChecked(1, false); // Cz
            f.AcceptButton.PerformClick();
        });
        // The task polls the IO worker every millisecond, up to 20000 times, and sets the static
        // cancelLoad once the D reader reports progress above zero.
        var worker = typeof(mainView).GetField("currentIOworker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var escape = System.Threading.Tasks.Task.Run(() => // the user cancels once the reading has begun
        {
            for (int i = 0; i < 20000 && !mainView.cancelLoad; i++, System.Threading.Thread.Sleep(1))
                if ((worker.GetValue(App.MV) as SVP_IO_D)?.percents > 0) mainView.cancelLoad = true;
        });
        App.WhenOpen<Form>(f => f.Close(), f => App.TextOf(f).Contains("Error loading D-file"));
        // The filter is global, so it is removed after the load to leave later loads unfiltered.
        globalVariables.setVar("@LOADABLE_CHANNELS", "!Fz");
        App.Open(file);
        // Waiting for the poller before resetting cancelLoad keeps it from setting the flag again
        // afterwards.
        escape.Wait();
        mainView.cancelLoad = false;
        globalVariables.variablesList.RemoveAll(v => v.name == "@LOADABLE_CHANNELS");
        Assert.Equal(new[] { "Pz" }, Names()); // Fz left out by the filter, Cz in the dialog
        float[] pz = Samples(0);
        // Between 1 and 998999 samples, fewer than the 999000 from sample 1000 on, so the load
        // stopped early yet kept what it read.
        Assert.InRange(pz.Length, 1, n - from - 1);
        // Pz sample k must be file sample 1000 + k, e.g. k = 0 gives -1000.
        Assert.Equal(Enumerable.Range(from, pz.Length).Select(i => (float)-(i % 30000)), pz);
    }

    [Fact]
    public void OpensAnIshneEcgFileWithItsLeadsAndAnnotations()
    {
        string file = NewFile("holter.ecg");
        const int n = 300;
        using (var w = new BinaryWriter(File.Create(file)))
        {
            w.Write(Encoding.ASCII.GetBytes("ISHNE1.0")); w.Write((short)0);
            w.Write(0); w.Write(n); w.Write(522); w.Write(522); w.Write((short)1);
            w.Write(new byte[100 + 4 + 24]); // names, id, sex, race, dates
            w.Write((short)2);
            short[] spec = new short[12]; spec[0] = 5; spec[1] = 11;
            foreach (short s in spec) w.Write(s);
            w.Write(new byte[24 + 24 + 2 + 40]); // quality, resolution, pacemaker, recorder
            w.Write((short)200);
            w.Write(new byte[80 + 80 + 88]);
            for (int i = 0; i < n; i++) { w.Write((short)i); w.Write((short)(i % 10)); }
        }
        // Each line after the first becomes "sample:label", e.g. "40\t0\tN" gives "40:N".
        File.WriteAllLines(Path.ChangeExtension(file, ".txt"), new[] { "RR intervals", "40\t0\tN", "250\t1\tV" });
        // The inputForm is answered only if the sharing-violation message appeared first.
        App.WhenOpen<Form>(f => { f.Close(); App.WhenOpen<inputForm>(g => g.Close()); }, f => App.TextOf(f).Contains("Sharing violation"));
        using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)) // another program reads it too
            App.Open(file);
        Assert.Equal(new[] { "I", "V1" }, Names());
        Assert.Equal(200, mainView.sampleFrequency);
        Assert.Equal(Enumerable.Range(0, n).Select(i => (float)i), Samples(0));
        Assert.Equal(Enumerable.Range(0, n).Select(i => (float)(i % 10)), Samples(1));
        Assert.Equal(new[] { "40:N", "250:V" }, Marks());
    }

    [Fact]
    public void OpensACapturedUdpStreamWithItsChannelsAndRrMarks()
    {
        string file = NewFile("stream.udp");
        // One int per channel per vector, 100 * c + v, so channel 2 reads 200, 201, 202.
        const int nchan = 38, nvect = 3;
        using (var w = new BinaryWriter(File.Create(file)))
        {
            w.Write(Encoding.ASCII.GetBytes("MPM1;SH")); w.Write((short)2); w.Write(Encoding.ASCII.GetBytes("MBMiwMsg"));
            w.Write((short)1); w.Write(7); w.Write((short)nchan); w.Write((short)nvect); w.Write(new byte[] { 1, 0, 0, 0 });
            w.Write(Encoding.ASCII.GetBytes("ED")); w.Write((short)0);
            for (int v = 0; v < nvect; v++) for (int c = 0; c < nchan; c++) w.Write(100 * c + v);
        }
        // After %DATA each row becomes a QRS mark at its second value: "0.8\t1" gives "1:QRS".
        File.WriteAllLines(Path.Combine(Path.GetDirectoryName(file), "RR_Log.txt"), new[] { "RR log", "%DATA", "0.8\t1", "0.9\t2" });
        Answer("Load RR_log.txt?", DialogResult.Yes);
        App.Open(file);
        string[] names = Names();
        Assert.Equal(new[] { "EVT", "I1", "R1", "I2" }, names.Take(4));
        Assert.Equal("LA", names[37]);
        Assert.Equal(1000, mainView.sampleFrequency);
        Assert.Equal(new[] { 200f, 201, 202 }, Samples(2));
        Assert.Equal(new[] { "1:QRS", "2:QRS" }, Marks());
    }

    [Fact]
    public void OpensAUdpStreamWithBytesAfterItsLastPacket()
    {
        // Two channels of two vectors, 0 to 3 interleaved, then 150 zero bytes that form no
        // packet; channel 1 reads 1 and 3.
        string file = NewFile("tail.udp");
        using (var w = new BinaryWriter(File.Create(file)))
        {
            w.Write(Encoding.ASCII.GetBytes("MPM1;SH")); w.Write((short)2); w.Write(Encoding.ASCII.GetBytes("MBMiwMsg"));
            w.Write((short)1); w.Write(7); w.Write((short)2); w.Write((short)2); w.Write(new byte[] { 1, 0, 0, 0 });
            w.Write(Encoding.ASCII.GetBytes("ED")); w.Write((short)0);
            for (int v = 0; v < 4; v++) w.Write(v);
            w.Write(new byte[150]); // no further packet
        }
        // The 30 s limit on the task turns a read that never ends into a failure instead of a hung
        // run.
        Assert.True(System.Threading.Tasks.Task.Run(() => App.Open(file)).Wait(30000), "the reading did not end");
        Assert.Equal(new[] { "EVT", "I1" }, Names());
        Assert.Equal(new[] { 1f, 3 }, Samples(1));
    }

    [Fact]
    public void FilesThatCannotBeReadEndInTheirMessageAndTheProgramStaysUsable()
    {
        string udp = NewFile("broken.udp");
        // Without an MPM version the error message is captured and closed, and the frequency
        // prompt cancelled; no channel may load.
        File.WriteAllBytes(udp, Encoding.ASCII.GetBytes("no version here"));
        string said = null;
        App.WhenOpen<Form>(f => { said = App.TextOf(f); f.Close(); }, f => App.TextOf(f).Contains("MPM"));
        App.WhenOpen<inputForm>(f => f.DialogResult = DialogResult.Cancel); // the frequency, still unknown
        App.Open(udp);
        Assert.Contains("Error reading MPM UDP file: MPM version could not be extracted", said ?? "");
        Assert.Empty(Names());

        string mat = NewFile("rec.mat"); // MATLAB's COM server is not here
        File.WriteAllBytes(mat, new byte[128]);
        said = null;
        App.WhenOpen<Form>(f => { said = App.TextOf(f); f.Close(); }, f => f.Text == "Loading canceled");
        App.Open(mat);
        Assert.Contains("Operation was aborted", said ?? "");

        // After both failures the window must still open a TXT into its four channels.
        App.Open(App.WriteTxt(20, 100));
        Assert.Equal(4, Names().Length);
    }

    [Fact]
    public void SavingAMatFileWithoutMatlabSaysSoAndSavingStaysPossible()
    {
        App.Open(App.WriteTxt(50, 100));
        string said = null;
        // Saving to .mat must end in a message naming the mat file; a BIN save afterwards must
        // still write its file.
        App.WhenOpen<Form>(f => { said = App.TextOf(f); f.Close(); }, f => App.TextOf(f).Contains("mat file"));
        App.Run(() => App.MV.saveToFile(NewFile("rec.mat")));
        Assert.Contains("Error while saving mat file", said ?? "");
        string bin = NewFile("after.bin");
        App.Run(() => App.MV.saveToFile(bin));
        Assert.True(File.Exists(bin));
    }
}
