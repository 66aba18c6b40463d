/*
 * Runs script commands through mainView.processCommand on recordings written and opened by Load.
 * Each test checks the reply text and the resulting channels, caches, marks, global variables or
 * files. Marks and global variables are static and shared between tests, so some tests clear or
 * restore what they set. SVP_TestSave is added to the IO plug-ins in one test so that the path
 * SAVE produces can be read back from savedTo.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using signalViewer;
using Xunit;

/// <summary>A save plug-in for the tests: it keeps the path that the program hands it.</summary>
public class SVP_TestSave
{
    /// <summary>
    /// Static, so the path stays readable after the instance the program used is gone.
    /// </summary>
    public static string savedTo;
    public string getCategory() => "IO_Save_file";
    public string getName() => "|Test save|*.tsv";
    public string getDescription() => "";
    public string getDeveloperInfo() => "";
    /// <summary>
    /// Only the path handed in is recorded; nothing is written to disk.
    /// </summary>
    public void IO_saveToFile(string filename, ProgressForm pf, bool questions) => savedTo = filename;
}

public class ScriptCommandTests
{
    static string Cmd(string line) => mainView.processCommand(line);

    /// <summary>Opens a new TXT file of channels V1, V2, V6 (sines of other speeds) at fs Hz.</summary>
    internal static string Load(int samples = 1000, int fs = 100, string dir = null, string ext = ".txt")
    {
        // The default folder is the temporary folder, and CreateDirectory does nothing if the
        // folder already exists.
        dir = dir ?? Path.GetTempPath();
        Directory.CreateDirectory(dir);
        // Eight hex characters of a GUID keep the names of separate calls apart.
        string file = Path.Combine(dir, "sc_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ext);
        var sb = new StringBuilder("'Elapsed time',V1,V2,V6\n'hh:mm:ss.mmm',mV,mV,mV\n");
        // V1 = sin(i/3), V2 = 2·sin(i/7) and V6 = sin(i/5) + sin(i/2), with times computed from
        // fs.
        for (int i = 0; i < samples; i++)
            sb.AppendFormat(CultureInfo.InvariantCulture, "'{0:m\\:ss\\.fff}',{1},{2},{3}\n",
                TimeSpan.FromMilliseconds(i * 1000.0 / fs), Math.Sin(i / 3.0), Math.Sin(i / 7.0) * 2, Math.Sin(i / 5.0) + Math.Sin(i / 2.0));
        File.WriteAllText(file, sb.ToString());
        App.Open(file);
        return file;
    }

    static graphPanel Ch(string name) => App.Run(() => App.MV.getGPbyName(name));

    [Fact]
    public void UnknownCommandSaysSo() => Assert.Equal("Unknown command: NOPE", Cmd("NOPE 1"));

    [Fact]
    public void ScriptFileRunsItsLinesAndSkipsTheDescription()
    {
        Load();
        string file = Path.Combine(Path.GetTempPath(), "sc_script.txt");
        // The first line starts with %, so it becomes the description and is not run.
        File.WriteAllText(file, "% renames and sets the frequency\nSET_FREQUENCY 250\nRENAME_CHANNELS T|X\n");
        var s = new script(file);
        Assert.Equal(new[] { "% renames and sets the frequency" }, s.description);
        // The script must change the frequency and rename the channel at gpList[1].
        App.Run(() => s.run(true));
        Assert.Equal(250, mainView.sampleFrequency);
        Assert.Equal("X", App.Run(() => App.MV.gpList[1].channelName));
    }

    [Fact]
    public void LoadOpensTheFile()
    {
        string file = Load(50);
        string other = Path.ChangeExtension(file, ".2.txt");
        File.Copy(file, other);
        // The copy has 50 samples, like the loaded file, and becomes the current file.
        Assert.Equal("Done.", Cmd("LOAD " + other));
        Assert.Equal(other, mainView.currentFile);
        Assert.Equal(50, App.Run(() => App.MV.gpList[1].dataCache[0].data.Count));
        // A missing file produces a reply beginning with "Failed:".
        Assert.StartsWith("Failed:", Cmd("LOAD /nonexistent/x.txt"));
    }

    [Fact]
    public void SaveHandsTheSubstitutedAbsolutePathToTheSavePlugin()
    {
        string file = Load(20);
        // The plug-in is built from this assembly's path and the position of SVP_TestSave among
        // the types getNumTypes returns.
        var gp = new generalPlugin(typeof(SVP_TestSave).Assembly.Location, Array.IndexOf(generalPlugin.getNumTypes(typeof(SVP_TestSave).Assembly.Location), typeof(SVP_TestSave)));
        App.Run(() => App.MV.ioPlugins.Add(gp));
        try
        {
            string dir = Path.Combine(Path.GetTempPath(), "sc_out");
            // @Shortname is replaced by the loaded file's name without its extension.
            Assert.Equal("Done.", Cmd("SAVE " + dir + "/@Shortname.tsv"));
            // The expected path is combined with the platform's separator, so the "/" in the
            // command must come out in that form.
            Assert.Equal(Path.Combine(dir, Path.GetFileNameWithoutExtension(file) + ".tsv"), SVP_TestSave.savedTo);
        }
        finally { App.Run(() => App.MV.ioPlugins.Remove(gp)); }
    }

    [Fact]
    public void ExportmWritesTheMarksIntoDirWithPrefixAndNumbersAnExistingFile()
    {
        string file = Load();
        // On 1000 samples, DELAY(300) is expected to give marks at 300 and 600, so the exported
        // file holds two data lines.
        Cmd("GENMARKS DELAY(300)");
        string dir = Path.Combine(Path.GetTempPath(), "sc_exp_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string first = Path.Combine(dir, "a_" + Path.GetFileNameWithoutExtension(file) + ".sel");
        Assert.Contains(first, Cmd("EXPORTM DIR(" + dir + ") PREFIX(a_)"));
        // Data lines follow the %DATA line.
        Assert.Equal(2, File.ReadAllLines(first).SkipWhile(l => !l.StartsWith("%DATA")).Skip(1).Count());
        // The second export finds the name taken and writes a copy ending in _1.
        Assert.Contains("a_" + Path.GetFileNameWithoutExtension(file) + "_1.sel", Cmd("EXPORTM DIR(" + dir + ") PREFIX(a_)"));
        Assert.Equal(2, Directory.GetFiles(dir).Length);
        // OVERWRITE reuses the existing name, so the folder still holds two files.
        Cmd("EXPORTM DIR(" + dir + ") PREFIX(a_) OVERWRITE");
        Assert.Equal(2, Directory.GetFiles(dir).Length);
    }

    [Fact]
    public void CloneActdataAddsAChannelOfTheActiveCache()
    {
        Load();
        Assert.Equal("Done", Cmd("CLONE_ACTDATA V1"));
        App.Run(() =>
        {
            // The channel list box must show the same channels, in the same order, as gpList.
            Assert.Equal(App.MV.gpList.Select(g => g.channelName), App.MV.lbChannels.Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal(App.MV.getGPbyName("V1").dataCache[0].data, App.MV.getGPbyName("CLONE_V1").dataCache[0].data);
        });
    }

    [Fact]
    public void RenameChannelsTakesNamesSeparatedByBars()
    {
        Load();
        // This command replies "done" in lowercase, and its names apply in order to the channels
        // shown.
        Assert.Equal("done", Cmd("RENAME_CHANNELS T|A|B|C"));
        App.Run(() => Assert.Equal(new[] { "T", "A", "B", "C" }, App.MV.lbChannels.Items.Cast<object>().Select(o => o.ToString())));
    }

    [Fact]
    public void SetFrequencySetsItAndTheStatusStripShowsIt()
    {
        Load();
        Cmd("SET_FREQUENCY 500");
        Assert.Equal(500, mainView.sampleFrequency);
        Assert.Contains("500", App.Field<System.Windows.Forms.ToolStripItem>("sfLabel").Text);
    }

    [Fact]
    public void OpenAsocTxtAnotReadsThePhysioNetFileBesideTheData()
    {
        string file = Load(ext: ".TXT");
        globalVariables.setVar("@LOAD_START_SAMPLE", null); //left by a segment of a file that an earlier test opened
        // Both annotations are on sample rows: 77 of type N and 100 of type V.
        File.WriteAllText(Path.ChangeExtension(file, ".txt"), "      Time   Sample #  Type  Sub Chan  Num\n    0:00.214       77     N    0    0    0\n    0:01.000      100     V    0    0    0\n");
        Assert.Equal("Done", Cmd("OPEN_ASOC_TXT_ANOT"));
        Assert.Equal(new[] { 77, 100 }, graphPanel.selectionAreas.Select(s => s.leftIndex));
        Assert.Equal("V", graphPanel.selectionAreas[1].info);
    }

    [Theory]
    [InlineData("OPEN_ASOC_XML_ANOT", 40)]
    [InlineData("OPEN_XML_ANOT_WEPR", 30)]
    public void XmlAnnotationsBesideTheDataBecomeMarks(string command, int left)
    {
        string file = Load();
        // A Mark at sample 10 and an ExtraPeak with Center 40 and Left 30. The two commands are
        // expected to place the ExtraPeak at 40 and at 30 respectively.
        File.WriteAllText(Path.ChangeExtension(file, ".xml"), "<Doc><Mark Group='g' Sample='10' Info='N' Validity='0.5'/>" +
            "<ExtraPeak Group='e' Center='40' Left='30' Right='50' Info='P' Validity='1'/></Doc>");
        Assert.Equal("Done", Cmd(command));
        Assert.Equal(new[] { 10, left }, graphPanel.selectionAreas.Select(s => s.leftIndex));
        Assert.Equal(0.5f, graphPanel.selectionAreas[0].validity);
    }

    [Fact]
    public void LogVarsAppendsAHeaderAndARowOfValues()
    {
        string file = Load();
        string log = Path.Combine(Path.GetTempPath(), "sc_log_" + Guid.NewGuid().ToString("N") + ".txt");
        // The first call creates the file with a header line starting with %; the second adds only
        // a row, so there is one header and two rows.
        Assert.Equal("Done", Cmd("LOG_VARS " + log + ";@Filename;@Shortname"));
        Cmd("LOG_VARS " + log + ";@Filename;@Shortname");
        Assert.Equal(new[] { "%@Filename\t@Shortname\t", file + "\t" + Path.GetFileNameWithoutExtension(file) + "\t", file + "\t" + Path.GetFileNameWithoutExtension(file) + "\t" }, File.ReadAllLines(log));
    }

    [Fact]
    public void TrimKeepsTheWindowOrCutsItOut()
    {
        Load();
        // A mark at 150 lies inside the window that is kept.
        graphPanel.selectionAreas.Add(new selectionMember(150, 150, "m", Ch("V1")));
        // INSIDE keeps samples 100 to 200, 100 samples, and shifts the mark by 100, to 50.
        Assert.Equal("Trimmed from 100 to 200", Cmd("TRIM INSIDE(100;200)"));
        Assert.Equal(100, Ch("V1").dataCache[0].data.Count);
        Assert.Equal(50, graphPanel.selectionAreas.Single().leftIndex);
        // OUTSIDE removes the 20 samples from 10 to 30: 100 - 20 = 80 remain, and the mark at 50
        // moves to 30.
        Cmd("TRIM OUTSIDE(10;30)");
        Assert.Equal(80, Ch("V1").dataCache[0].data.Count);
        Assert.Equal(30, graphPanel.selectionAreas.Single().leftIndex);
    }

    [Fact]
    public void SetcacheSwitchesTheActiveCacheOfTheChosenChannels()
    {
        Load();
        // V1 and V6 each get a second cache, which becomes active.
        Cmd("INTEGRATE CHANNEL(V1|V6)");
        Assert.Equal("Done", Cmd("SETCACHE CHANNEL(V1|V2) PARAMS(0)"));
        // V1 is switched back to cache 0, while V6 was not named and keeps cache 1.
        Assert.Equal(new[] { 0, 1 }, new[] { Ch("V1").currentDataChace, Ch("V6").currentDataChace });
        // V2 has only cache 0, so cache 1 is rejected with this reply.
        Assert.Equal("Wrong number of datacache", Cmd("SETCACHE CHANNEL(V2) PARAMS(1)"));
    }

    [Fact]
    public void SetvarSetsAStringVariable()
    {
        Assert.Equal("Done", Cmd("SETVAR NAME(@LOADABLE_CHANNELS) VALUE(V1|V2|V3|V4|V5|V6)"));
        Assert.Equal("V1|V2|V3|V4|V5|V6", globalVariables.getVar("@LOADABLE_CHANNELS"));
        // The variable list is shared by all tests, so the entry is removed again.
        globalVariables.variablesList.RemoveAll(v => v.name == "@LOADABLE_CHANNELS");
    }

    [Fact]
    public void ErasemarksRemovesTheMarksOfTheFilter()
    {
        Load();
        graphPanel.selectionAreas.Add(new selectionMember(10, 10, "a", Ch("V1")) { validity = 0.1f });
        graphPanel.selectionAreas.Add(new selectionMember(20, 20, "b", Ch("V1")) { validity = 0.9f });
        // Only the mark whose validity is 0.1 matches the filter.
        Cmd("ERASEMARKS MARKS(#VALIDITY<0.3)");
        Assert.Equal("b", graphPanel.selectionAreas.Single().info);
    }

    [Fact]
    public void CorrectposMovesAMarkToTheCentreOfTheChangeWithinParam()
    {
        Load();
        var v1 = Ch("V1").dataCache[0].data; var v2 = Ch("V2").dataCache[0].data;
        // Both channels are zero except for a single 10 at sample 520.
        for (int i = 0; i < v1.Count; i++) v1[i] = v2[i] = i == 520 ? 10 : 0;
        graphPanel.selectionAreas.Add(new selectionMember(500, 500, "Q", Ch("V1")));
        Assert.Equal("Done", Cmd("CORRECTPOS CHANNEL(V1|V2) MARKS(Q) PARAM(300) PASS(6)"));
        // The mark starts 20 samples away, well within PARAM(300), and must end up on the spike.
        Assert.Equal(520, graphPanel.selectionAreas.Single().leftIndex);
    }

    [Fact]
    public void GenmarksPutsAMarkEveryDelaySamples()
    {
        Load(1000);
        Cmd("GENMARKS DELAY(150)");
        // Marks lie at multiples of 150; 900 is not among them.
        Assert.Equal(new[] { 150, 300, 450, 600, 750 }, graphPanel.selectionAreas.Select(s => s.leftIndex));
    }

    [Fact]
    public void IntegrateAddsTheRunningSum()
    {
        Load();
        Assert.Equal("Done", Cmd("INTEGRATE CHANNEL(V1|V6)"));
        var v1 = Ch("V1");
        Assert.Equal("Integration", v1.dataCache[v1.currentDataChace].name);
        // Sample 9 of the running sum equals the sum of samples 0 to 9, so each sum includes its
        // own sample.
        Assert.Equal(v1.dataCache[0].data.Take(10).Sum(), v1.dataCache[1].data[9], 3);
        // V2 was not named, so it keeps only its loaded cache.
        Assert.Single(Ch("V2").dataCache);
    }

    [Fact]
    public void GcurvatureAddsTheCurvatureCache()
    {
        Load();
        Assert.Equal("Done", Cmd("GCURVATURE CHANNEL(V1|V6)"));
        var d = Ch("V6").dataCache; var x = d[0].data;
        Assert.Equal("global_curvature", d[1].name);
        // d1 and d2 are the first and second differences at sample 5, and the curvature is d2/(1 +
        // d1²)^1.5.
        float d1 = x[5] - x[4], d2 = d1 - (x[4] - x[3]);
        Assert.Equal(d2 / Math.Pow(1 + d1 * d1, 1.5), d[1].data[5], 4);
    }

    [Fact]
    public void VarrangeAddsTheMovingMaxMinusMin()
    {
        Load();
        Assert.Equal("Done", Cmd("VARRANGE CHANNEL(V1|V6) WINDOW(0.15)"));
        // 0.15 s at 100 Hz is 15 samples; centred on sample 500, they run from 493 to 507.
        var d = Ch("V1").dataCache; var w = d[0].data.Skip(500 - 7).Take(15);
        Assert.Equal(w.Max() - w.Min(), d[1].data[500]);
    }

    [Fact]
    public void Wait1sWaitsASecond()
    {
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Assert.Equal("Done", Cmd("WAIT1S"));
        // The upper bound allows for a slow machine.
        Assert.InRange(sw.ElapsedMilliseconds, 1000, 5000);
    }

    [Fact]
    public void StatsSetsTheRangeOfEachVChannel()
    {
        Load();
        Assert.Equal("Done", Cmd("STATS"));
        var d = Ch("V2").dataCache[0].data;
        // @V2_VR holds V2's maximum minus its minimum.
        Assert.Equal(d.Max() - d.Min(), globalVariables.getVar("@V2_VR"));
    }

    [Fact]
    public void DoubleRepeatsAllData()
    {
        Load(100);
        var before = Ch("V1").dataCache[0].data.ToList();
        Assert.Equal("done", Cmd("DOUBLE"));
        // DOUBLE appends the data to itself, so 100 samples become 200 that repeat the first 100.
        Assert.Equal(before.Concat(before), Ch("V1").dataCache[0].data);
    }

    [Fact]
    public void MovingCurtAddsAKurtosisCacheToTheFirstChannel()
    {
        Load();
        Assert.Equal("done", Cmd("MOVING_CURT"));
        var c = App.Run(() => App.MV.gpList[0].dataCache);
        Assert.Equal("KURTOSIS W=200", c[1].name);
        // The value at sample 10 equals the kurtosis of the 200 samples starting there.
        Assert.Equal(new statistics(null, c[0].data.Skip(10).Take(200).ToList()).kurtosis, c[1].data[10]);
    }

    [Fact]
    public void ExptSetsTheEnvelopeCorrelationVariables()
    {
        Load(1000);
        Assert.StartsWith("Done - MAX=", Cmd("EXPT ENV(5;20) SMOOTH(5)"));
        // The second ENV parameter is stored in @EXP_F2.
        Assert.Equal(20f, globalVariables.getVar("@EXP_F2"));
        Assert.Equal(50, globalVariables.getVar("@EXP_CL"));
        object avg = globalVariables.getVar("@EXP_AVG");
        App.Run(() => { var d = Ch("V1").dataCache[0].data; d[d.Count - 1] = d[d.Count - 2] = 20; }); //the last 20 ms of V1
        Cmd("EXPT ENV(5;20) SMOOTH(5)");
        // Changing only the last two V1 samples must change @EXP_AVG, so those samples take part
        // in the average.
        Assert.NotEqual(avg, globalVariables.getVar("@EXP_AVG"));
    }

    [Fact]
    public void DeleteCachesKeepsOnlyTheFirst()
    {
        Load();
        Cmd("INTEGRATE CHANNEL(V1)");
        Assert.Equal("Done", Cmd("DELETE_CACHES"));
        // The integrated cache is gone, and the first cache is active again.
        Assert.Single(Ch("V1").dataCache);
        Assert.Equal(0, Ch("V1").currentDataChace);
    }
}
