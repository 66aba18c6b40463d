/*
 * Builds small synthetic recordings, opens them and runs the Threshold, Marks from signal values,
 * Accumulate, Atrial Fibrillation and TFA plug-ins from the Plugins menu, plus the ACCUMULATE
 * script command. The results are checked as marks, caches or the drawn map. Each test follows the
 * same sequence: Write produces the file, App.Open loads it, Plugin clicks the menu item, Choose
 * answers the channel chooser, and Idle waits for the plug-in's background worker. Marks sit in
 * the static graphPanel.selectionAreas, so each assertion reads them there and not from the form.
 * Several tests change a control while the worker is running to check that only the latest setting
 * reaches the result.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using signalViewer;
using Xunit;

/// <summary>Accumulate (and ACCUMULATE), Atrial Fibrillation, TFA, Marks from signal values, Threshold (trigger).</summary>
public class PluginsB1Tests
{
    /// <summary>Writes a TXT file of the given channels (an elapsed-time column first) at the given sampling frequency.</summary>
    static string Write(int fs, int n, string names, params Func<int, double>[] channels)
    {
        // The GUID in the name gives every call its own temporary file, so two tests never read
        // each other's data.
        string file = Path.Combine(Path.GetTempPath(), "spb1_" + Guid.NewGuid().ToString("N") + ".txt");
        // names is one comma-separated string and needs as many entries as there are functions, or
        // the header and data columns go out of step. For example, "A,B" with two channels gives
        // "'Elapsed time',A,B" followed by "'hh:mm:ss.mmm',mV,mV".
        var sb = new StringBuilder("'Elapsed time'," + names + "\n'hh:mm:ss.mmm'" + string.Concat(channels.Select(c => ",mV")) + "\n");
        // Each row starts with the elapsed time i*1000/fs ms in m:ss.fff form, so fs 250 and i 3
        // give '0:00.012'. The values are written with at most five decimals in invariant culture,
        // so the separator is a dot whatever culture the machine uses.
        for (int i = 0; i < n; i++)
            sb.Append(string.Format(CultureInfo.InvariantCulture, "'{0:m\\:ss\\.fff}'", TimeSpan.FromMilliseconds(i * 1000.0 / fs)))
              .Append(string.Concat(channels.Select(c => "," + c(i).ToString("0.#####", CultureInfo.InvariantCulture)))).Append('\n');
        // WriteAllText replaces any existing file, and the path is returned for App.Open.
        File.WriteAllText(file, sb.ToString());
        return file;
    }

    /// <summary>
    /// Looks up the category submenu under the "plugmenu" field by its text and clicks the named
    /// item. Single fails the test if either name is missing or appears twice. The last entry of
    /// mainView.pluginForms is taken as the form that click opened.
    /// </summary>
    static standardPluginForm Plugin(string category, string name) => App.Run(() =>
    {
        var cat = App.Field<ToolStripMenuItem>("plugmenu").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == category);
        cat.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        return mainView.pluginForms.Last();
    });

    /// <summary>
    /// Find searches nested child controls too, and Single fails if the name is absent or used by
    /// more than one control.
    /// </summary>
    static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    /// <summary>
    /// Reads a non-public instance field by reflection. A private field declared only on a base
    /// class is not found this way, and GetField then returns null.
    /// </summary>
    static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    /// <summary>Clicks a button that opens the channel chooser and picks the channel there.</summary>
    static void Choose(Form f, string button, string channel)
    {
        // The handler is registered before the click so that it is in place when the chooser
        // appears. It selects exactly the row whose text equals channel and then closes the
        // chooser with OK.
        App.WhenOpen<selectChannelForm>(d =>
        {
            foreach (ListViewItem it in d.lv.Items) it.Selected = it.Text == channel;
            d.DialogResult = DialogResult.OK;
        });
        App.Run(() => C<Button>(f, button).PerformClick());
    }

    /// <summary>Waits until the plug-in's background worker has finished (its completion handler included).</summary>
    static void Idle(Form f)
    {
        // bgw is a private field of pluginInstance, so the worker is reached through Get.
        var bgw = (BackgroundWorker)Get(((standardPluginForm)f).pluginInstance, "bgw");
        // Polls every 100 ms for at most 1200 rounds, about two minutes. It stops after three
        // not-busy reads in a row, so a worker that a completion handler restarts within that time
        // resets the count. Reaching the limit ends the wait without failing.
        for (int i = 0, idle = 0; i < 1200 && idle < 3; i++, Thread.Sleep(100))
            idle = App.Run(() => bgw.IsBusy) ? 0 : idle + 1;
    }

    /// <summary>
    /// Box–Muller: two uniform draws give a normal deviate with standard deviation sd. 1 -
    /// NextDouble lies in (0, 1], so the logarithm never receives zero.
    /// </summary>
    static double Noise(Random rnd, double sd) => sd * Math.Sqrt(-2 * Math.Log(1 - rnd.NextDouble())) * Math.Cos(2 * Math.PI * rnd.NextDouble());
    /// <summary>
    /// A Gaussian bump of height 1 centred at c. At i = c ± w it has fallen to exp(-0.5) ≈ 0.61.
    /// </summary>
    static double Bump(int i, double c, double w) => Math.Exp(-0.5 * (i - c) * (i - c) / (w * w));

    [Fact]
    public void ThresholdGivesOneMarkPerPeriodOfASine()
    {
        // A sine with a period of 50 samples. The half-sample shift means no sample falls exactly
        // on a zero crossing: sample 49 is just below zero and sample 50 just above it.
        App.Open(Write(250, 1000, "S", i => Math.Sin(2 * Math.PI * (i + 0.5) / 50)));
        var f = Plugin("Detection", "Threshold (trigger)");
        Choose(f, "butChans", "S");
        Idle(f);
        // This handler is added after the plug-in's own handlers, so it runs once the plug-in's
        // work for the current run is done. It then holds the worker: done signals the test, and
        // go keeps the worker busy until the test releases it.
        var bgw = (BackgroundWorker)Get(f.pluginInstance, "bgw");
        var done = new ManualResetEventSlim();
        var go = new ManualResetEventSlim();
        bgw.DoWork += (s, e) => { done.Set(); go.Wait(); }; // after the plug-in's own work
        // Setting nudUP starts a run, and the test waits until that run reaches the holding
        // handler.
        App.Run(() => C<NumericUpDown>(f, "nudUP").Value = 0.5m);
        done.Wait();
        App.Run(() => C<NumericUpDown>(f, "nudUP").Value = 0); // changed while working: computed again
        string shown = null;
        // The ?? keeps only the first completion, the one of the held run. Because a newer value
        // is pending, that run's preview must still read "Wait..." with export disabled (no ",
        // export" suffix).
        bgw.RunWorkerCompleted += (s, e) => shown = shown ?? C<Label>(f, "lbPreview").Text + (C<Button>(f, "butExport").Enabled ? ", export" : "");
        // Releasing the held run lets its completion start the recomputation for nudUP = 0, which
        // Idle then waits out.
        go.Set();
        Idle(f);
        Assert.Equal("Wait...", shown);
        App.Run(() => C<Button>(f, "butExport").PerformClick());
        // At threshold 0 there is one TRIG mark per upward crossing, at 50, 100, …, 950: nineteen
        // marks. Sample 0 itself produces no mark.
        Assert.Equal(Enumerable.Range(1, 19).Select(k => 50 * k), graphPanel.selectionAreas.Where(m => m.info == "TRIG").Select(m => m.leftIndex));
    }

    [Theory, InlineData(0.0), InlineData(0.4)] // with "Round values" (checked) noise under 0.2 changes nothing
    public void MarksFromSignalValuesGiveOneMarkPerPlateauNamedByItsValue(double noise)
    {
        // Six plateaus of 100 samples each. The plateaus at level 0 give no mark, so samples 0–99
        // and 400–499 are expected to stay unmarked.
        int[] levels = { 0, 2, 5, 2, 0, 5 };
        // A fixed seed makes the noise identical on every run. The term 0.4*(u - 0.5) stays within
        // ±0.2, so rounding still recovers 0, 2 or 5.
        var rnd = new Random(1);
        App.Open(Write(100, 600, "V", i => levels[i / 100] + noise * (rnd.NextDouble() - 0.5)));
        var f = Plugin("Detection", "Marks from signal values");
        Choose(f, "btChannels", "V");
        string said = null;
        // The predicate restricts the handler to the message that reports the count. Its text is
        // kept for the assertion and the message is closed so processing can finish.
        App.WhenOpen<Form>(m => { said = App.TextOf(m); m.Close(); }, m => App.TextOf(m).Contains("marks have been created"));
        App.Run(() => C<Button>(f, "btProcess").PerformClick());
        Idle(f);
        Assert.Contains("4 marks have been created", said);
        Assert.Equal(new[] { "Type_2 100-199", "Type_5 200-299", "Type_2 300-399", "Type_5 500-599" },
            graphPanel.selectionAreas.Select(m => m.info + " " + m.leftIndex + "-" + m.rightIndex));
        App.Run(() => f.Close());
    }

    [Fact]
    public void MarksFromSignalValuesOfADroppedChannelCancelledAddNoMarks()
    {
        // V is a constant 5, so any mark could only come from the channel dropped later.
        App.Open(Write(100, 600, "V", i => 5));
        // L has 3,000,000 samples whose value steps through 0, 1, 2 every 1000 samples. The second
        // click of btProcess therefore lands while L is still being processed.
        App.Run(() => App.MV.addNewChannel(new graphPanel("L", Enumerable.Range(0, 3000000).Select(i => (float)(i / 1000 % 3)).ToList(), App.MV), -1));
        var f = Plugin("Detection", "Marks from signal values");
        Choose(f, "btChannels", "V");
        // The drag carries the channel name as plain text, the same way a channel dragged from the
        // main view would.
        var drop = new DragEventArgs(new DataObject(DataFormats.Text, "L"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        // OnDragDrop is protected, so it is invoked by reflection on btChannels to raise its
        // DragDrop event. The button text then shows that L replaced V.
        App.Run(() => typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(C<Button>(f, "btChannels"), new object[] { drop }));
        Assert.Equal("Channel : L", App.Run(() => C<Button>(f, "btChannels").Text));
        App.Run(() => { C<Button>(f, "btProcess").PerformClick(); C<Button>(f, "btProcess").PerformClick(); }); // Process, Cancel
        Idle(f);
        // V was replaced by L before processing, and the run on L was cancelled, so no mark at all
        // may exist.
        Assert.Empty(graphPanel.selectionAreas);
        App.Run(() => f.Close());
    }

    /// <summary>a noisy pulse every 100 samples before sample 'until' (centred on the marks of GENMARKS DELAY(100))</summary>
    static string NoisyPulses(int until, int n)
    {
        var rnd = new Random(1);
        // A pulse of height 2 and width 3 sits at the nearest multiple of 100 for every i below
        // until, with noise of standard deviation 0.5 everywhere. For example, i 149 rounds to
        // centre 100 and i 150 rounds to 200, where the bump is practically zero.
        return Write(250, n, "PULSE", i => (i < until ? 2 * Bump(i, Math.Round(i / 100.0) * 100, 3) : 0) + Noise(rnd, 0.5));
    }

    [Fact]
    public void AccumulateWritesTheAverageAroundTheMarksIntoANewCache()
    {
        // Pulses run through the whole 3000 samples, and GENMARKS DELAY(100) is expected to leave
        // 28 marks, 100 to 2800.
        App.Open(NoisyPulses(3000, 3000));
        mainView.processCommand("GENMARKS DELAY(100)");
        var f = Plugin("Filters", "Accumulate");
        Idle(f); //the preview that opening starts, so that choosing the channel enables Process
        Choose(f, "btChooseC", "PULSE");
        Idle(f);
        App.Run(() =>
        {
            C<NumericUpDown>(f, "nudTI").Value = 0.1m;
            C<NumericUpDown>(f, "nudTI").Value = 0.15m; //back while 0.1 s is computed
            C<Button>(f, "button3").PerformClick(); //nothing is applied while the preview is computed
            // The channel still has only its loaded cache, because button3 does nothing while a
            // preview is running.
            Assert.Single(App.MV.getGPbyName("PULSE").dataCache);
        });
        Idle(f);
        // Once the preview has settled, button3 writes the averaged signal as a new active cache.
        App.Run(() => C<Button>(f, "button3").PerformClick());
        var gp = App.Run(() => App.MV.getGPbyName("PULSE"));
        var avg = gp.dataCache[gp.currentDataChace].data;
        Assert.Equal("ACCUM marks: (28)", gp.dataCache[gp.currentDataChace].name);
        // Averaging 28 copies shrinks the noise from 0.5 to about 0.5/√28 ≈ 0.09, which is why
        // both ranges of ±0.3 hold.
        for (int c = 100; c <= 2800; c += 100)
        {
            Assert.InRange(avg[c], 1.7, 2.3);      // the pulse, clean
            Assert.InRange(avg[c + 30], -0.3, 0.3); // noise gone around it
            // The same average is pasted into every window, so a given offset from any mark holds
            // the same value as it does at the mark at 200.
            Assert.Equal(avg[200 - 20], avg[c - 20]);
        }
        Assert.Equal(gp.dataCache[0].data[150], avg[150]); // outside the windows the channel stays
    }

    [Fact]
    public void AccumulateCommandPastesTheSourceAverageAtTheTargetMarks()
    {
        // Pulses stop before sample 2050, so sample 2500 has only noise until the average is
        // pasted there.
        App.Open(NoisyPulses(2050, 3000));
        var gp = App.Run(() => App.MV.getGPbyName("PULSE"));
        // Nineteen SRC marks at 100 to 1900 supply the average, and one TGT mark at 2500 receives
        // it.
        for (int c = 100; c < 2000; c += 100) graphPanel.selectionAreas.Add(new selectionMember(c, c, "SRC", gp));
        graphPanel.selectionAreas.Add(new selectionMember(2500, 2500, "TGT", gp));
        // The expected reply is the command processor's exact text.
        Assert.Equal("Completed Succesfully", mainView.processCommand("ACCUMULATE CHANNEL(PULSE) SOURCE(SRC) TARGET(TGT) REGION(-0.1;0.1)"));
        var avg = gp.dataCache[gp.currentDataChace].data;
        // The command adds exactly one cache on top of the loaded one.
        Assert.Equal(2, gp.dataCache.Count);
        Assert.InRange(avg[2500], 1.7, 2.3);            // no pulse there before
        Assert.Equal(gp.dataCache[0].data[1000], avg[1000]); // the source marks are no target
    }

    [Fact]
    public void AtrialFibrillationIsLikelierWhereBeatsAreIrregular()
    {
        const int fs = 250;
        var rnd = new Random(1);
        // The array is 150 s long, but beats stop at 119 s, so the last 31 s hold no beats.
        var ecg = new double[150 * fs]; // no beats after 119 s
        // Up to 60 s the beats come every 0.8 s; after that each interval is drawn at random
        // between 0.4 and 1.2 s.
        for (double t = 0.5; t < 119; t += t < 60 ? 0.8 : 0.4 + 0.8 * rnd.NextDouble())
            for (int i = Math.Max(0, (int)((t - 0.5) * fs)); i < Math.Min(ecg.Length, (int)((t + 0.6) * fs)); i++)
                ecg[i] += Bump(i, t * fs, 3) + 0.3 * Bump(i, (t + 0.3) * fs, 12.5) + (t < 60 ? 0.15 * Bump(i, (t - 0.16) * fs, 6) : 0);
        // A 6 Hz ripple of amplitude 0.05 is added between 60 and 120 s, overlapping the irregular
        // beats.
        App.Open(Write(fs, ecg.Length, "ECG", i => ecg[i] + (i >= 60 * fs && i < 120 * fs ? 0.05 * Math.Sin(2 * Math.PI * 6 * i / fs) : 0)));
        var f = Plugin("Analysis", "Atrial Fibrillation");
        Choose(f, "btChannels", "ECG");
        App.Run(() => { C<NumericUpDown>(f, "nudITON").Value = 2; C<Button>(f, "btProcess").PerformClick(); });
        Idle(f);
        // These two clicks are expected to create the AF_Probability channel and the A.Fib mark
        // that are read below.
        App.Run(() => { C<Button>(f, "btExpProbs").PerformClick(); C<Button>(f, "button1").PerformClick(); });
        var p = App.Run(() => App.MV.getGPbyName("AF_Probability")).dataCache[0].data;
        Assert.All(new[] { 5, 15, 25, 35 }, s => Assert.InRange(p[s * fs], 0, 0.3));  // windows of regular beats
        Assert.All(new[] { 65, 75, 85 }, s => Assert.InRange(p[s * fs], 0.7, 1));    // windows of irregular beats
        // Single requires exactly one A.Fib mark over the whole recording.
        var af = graphPanel.selectionAreas.Single(m => m.info == "A.Fib");
        // The mark must begin somewhere between 40 and 70 s, around the change at 60 s, and reach
        // at least 100 s.
        Assert.InRange(af.leftIndex, 40 * fs, 70 * fs);
        Assert.True(af.rightIndex >= 100 * fs);
        App.Run(() => f.Close());
    }

    [Fact]
    public void TfaShowsTwoSinesAsBandsAtTheirFrequencies()
    {
        // Twenty seconds at 250 Hz: a 10 Hz sine in the first half and a 40 Hz sine in the second.
        const int fs = 250, n = 20 * fs;
        App.Open(Write(fs, n, "TF", i => Math.Sin(2 * Math.PI * (i < n / 2 ? 10 : 40) * i / fs)));
        App.Click("osaXVšeToolStripMenuItem"); // the whole signal in view: the map is computed "From window"
        var f = Plugin("Analysis", "TFA");
        Choose(f, "button1", "TF");
        Idle(f);
        var map = (float[][])Get(f.pluginInstance, "resultMap"); // the map as drawn: [pixel column][pixel row from 0 Hz up to fs/4]
        Func<int, double> peakHz = s =>
        {
            // Converts a second into a map column. For example, with 500 columns, second 3 gives
            // 3*250*500/5000 = column 75.
            float[] col = map[s * fs * map.Length / n];
            // Ties are resolved to the lowest row, because OrderBy is a stable sort.
            int top = Enumerable.Range(col.Length / 32, col.Length - col.Length / 32).OrderBy(y => -col[y]).First(); // above the detrending's low end
            // Converts a row index into Hz over the range 0 to fs/4 = 62.5 Hz. For example, with
            // 512 rows, row 82 gives 82*62.5/512 ≈ 10.0 Hz.
            return top * fs / 4.0 / col.Length;
        };
        // Seconds 3 and 6 fall in the 10 Hz half, and seconds 13 and 16 in the 40 Hz half.
        Assert.All(new[] { 3, 6 }, s => Assert.InRange(peakHz(s), 9, 11));
        Assert.All(new[] { 13, 16 }, s => Assert.InRange(peakHz(s), 39, 41));

        App.WhenOpen<windowFunc>(d => //a Kaiser window of parameter 0 is rectangular
        {
            ((ComboBox)Get(d, "cbType")).SelectedIndex = WindowingFunction.windowsType.Kaiser;
            ((NumericUpDown)Get(d, "nudParam")).Value = 0;
            ((Button)Get(d, "btOK")).PerformClick();
        });
        // button3 opens the windowFunc dialog answered above and then computes the map again.
        App.Run(() => C<Button>(f, "button3").PerformClick());
        Idle(f);
        // The field is read again because the recomputation may have put a new array there.
        map = (float[][])Get(f.pluginInstance, "resultMap");
        Assert.All(new[] { 3, 6 }, s => Assert.InRange(peakHz(s), 9, 11));
        Assert.All(new[] { 13, 16 }, s => Assert.InRange(peakHz(s), 39, 41));
        App.Run(() => f.Close());
    }
}
