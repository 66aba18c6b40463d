/*
 * Tests the Batch, Evaluator, Basic Statistics and Peak detection plug-ins through their forms and
 * through the EXPRESSION and FINDPEAK commands. Inputs come from WriteChannels, mostly by way of
 * WritePulsesAndNoise, whose pulse channel has a known count and position of peaks. Forms are
 * driven by control name through Ctl. Results are awaited with WaitFor on what the form shows, not
 * on a worker. Several tests change a setting while a computation is running and then check that
 * the final display matches the last setting. The Batch test points the scriptsPath application
 * setting at its own folder and restores the setting in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using signalViewer;
using Xunit;

/// <summary>Batch, Evaluator, Basic Statistics and Peak detection, used from the Plugins menu and by their commands.</summary>
public class PluginsB2Tests
{
    /// <summary>A TXT file of the given channels (elapsed time first) at fs Hz.</summary>
    static string WriteChannels(string file, int fs, int samples, string[] names, Func<int, int, double> value)
    {
        // The header matches the one PluginsB1Tests writes: an elapsed-time column, then one ",mV"
        // unit per channel name.
        var sb = new System.Text.StringBuilder("'Elapsed time'," + string.Join(",", names) + "\n'hh:mm:ss.mmm'" + string.Concat(names.Select(n => ",mV")) + "\n");
        // value(c, i) supplies channel c at sample i, and each value is written with the invariant
        // culture's default formatting.
        for (int i = 0; i < samples; i++)
            sb.Append(string.Format("'{0:m\\:ss\\.fff}'", TimeSpan.FromMilliseconds(i * 1000.0 / fs)) +
                string.Concat(names.Select((n, c) => "," + value(c, i).ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\n");
        // A null file is replaced by a unique temporary path, and the assignment inside the call
        // makes the returned path the one that was written.
        File.WriteAllText(file ?? (file = Path.Combine(Path.GetTempPath(), "spb2_" + Guid.NewGuid().ToString("N") + ".txt")), sb.ToString());
        return file;
    }

    /// <summary>Channel P: a pulse (height 1, 11 samples wide) every 100 samples over small noise; channel N: Gaussian noise.</summary>
    static string WritePulsesAndNoise(string file = null)
    {
        // The single seeded Random is drawn for every value in turn, channel 0 and then channel 1
        // within each row, so both columns come from the same reproducible stream.
        var r = new Random(7);
        return WriteChannels(file, 500, 2000, new[] { "P", "N" }, (c, i) =>
        {
            // A standard normal deviate made by Box–Muller; 1 - NextDouble avoids Log(0).
            double g = Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble());
            // k is the offset from sample 50 of each block of 100. P rises linearly from 0 at k =
            // -5 to 1 at k = 0 and back down, so each pulse sums to 5. N has mean 3 and standard
            // deviation 2.
            int k = i % 100 - 50;
            return c == 0 ? Math.Max(0, 1 - Math.Abs(k) / 5.0) + 0.02 * g : 3 + 2 * g;
        });
    }

    /// <summary>
    /// Clicks the named item in the category submenu, then takes the last plug-in form as the one
    /// the click opened.
    /// </summary>
    static standardPluginForm OpenPlugin(string category, string name)
    {
        App.Run(() => App.Field<ToolStripMenuItem>("plugmenu").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == category)
            .DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick());
        return App.Run(() => mainView.pluginForms.Last());
    }

    static T Ctl<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    /// <summary>
    /// Polls every 100 ms, for at most about 30 s. The final assertion turns a timeout into a test
    /// failure.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 300 && !App.Run(done); i++) Thread.Sleep(100);
        Assert.True(App.Run(done));
    }

    /// <summary>
    /// Every row whose text is in names is selected, so several channels can be chosen in one
    /// dialog.
    /// </summary>
    static void ChooseChannels(Control button, params string[] names)
    {
        App.WhenOpen<selectChannelForm>(f =>
        {
            foreach (ListViewItem it in f.lv.Items) it.Selected = names.Contains(it.Text);
            f.DialogResult = DialogResult.OK;
        });
        App.Run(() => ((Button)button).PerformClick());
    }

    [Fact]
    public void BatchRunsTheScriptOverEveryFileOfAFolder()
    {
        // data holds the two recordings, a sibling folder ending in _scripts holds the scripts,
        // and the log file sits beside them.
        string data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "spb2_batch_" + Guid.NewGuid().ToString("N"))).FullName;
        string scripts = Directory.CreateDirectory(data + "_scripts").FullName;
        var files = new[] { "one.txt", "two.txt" }.Select(n => WritePulsesAndNoise(Path.Combine(data, n))).ToArray();
        string log = data + ".log";
        // lb_DragDrop is private, so it is invoked by reflection with a FileDrop of the data
        // folder. The test expects this to list the folder's files in lb.
        Action<standardPluginForm> drop = form => typeof(plugins_package_special.SVP_Batch).GetMethod("lb_DragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(form.pluginInstance, new object[] { Ctl<ListBox>(form, "lb"), new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { data }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        // Settings.Default is reached by reflection, and its string indexer reads and writes the
        // named setting.
        var settings = (System.Configuration.ApplicationSettingsBase)typeof(mainView).Assembly.GetType("signalViewer.Properties.Settings").GetProperty("Default").GetValue(null);
        object oldDir = settings["scriptsPath"];
        settings["scriptsPath"] = scripts; // the folder Batch lists its scripts from
        // The scripts folder is still empty here, which is what keeps btProc disabled.
        var empty = OpenPlugin("Maintenance", "Batch");
        App.Run(() =>
        {
            drop(empty);
            Ctl<ListBox>(empty, "lb").SelectedIndex = 1;
            Ctl<TextBox>(empty, "tbRem").Text = Path.GetFileName(Ctl<ListBox>(empty, "lb").Items[1].ToString());
            ((plugins_package_special.SVP_Batch)empty.pluginInstance).doRemove(); // Enter: the filter removes the selected file
            Assert.Single(Ctl<ListBox>(empty, "lb").Items);
            Assert.False(Ctl<Button>(empty, "btProc").Enabled); // no script to run yet
            empty.Close();
        });
        // Lines beginning with % are the script's description, shown in tbd. The rest marks peaks,
        // exports marks, SVG and EPS files, logs two variables into log, and adds channels and
        // marks after each file.
        File.WriteAllText(Path.Combine(scripts, "peaks.txt"), "%peaks to .sel, pictures, variables\nFINDPEAK CHANNEL(P) MIN_HEIGHT(0.5) MIN_DISTANCE(50) INFO(R)\nEXPORTM OVERWRITE\n" +
            "SAVETOSVG\nCLONE_ACTDATA N\nSAVETOEPS\nSETVAR NAME(@note) VALUE(batch)\nLOG_VARS " + log + ";@Filename;@note\nSTATS\nGENMARKS DELAY(500)\nCLONE_ACTDATA P\n");
        try
        {
            var form = OpenPlugin("Maintenance", "Batch");
            App.Run(() =>
            {
                var lb = Ctl<ListBox>(form, "lb");
                drop(form);
                // Both files of the folder must be listed, in whatever order the listing returns
                // them.
                Assert.Equal(files.OrderBy(f => f), lb.Items.Cast<string>().OrderBy(f => f));
                Assert.Contains("FINDPEAK", Ctl<TextBox>(form, "tbd").Text);
                Ctl<Button>(form, "btProc").PerformClick();
                // The pause lets the worker start on the first file before the removal is
                // attempted.
                Thread.Sleep(500); // the worker waits here to load the first file
                Ctl<TextBox>(form, "tbRem").Text = Path.GetFileName(lb.Items[0].ToString());
                ((plugins_package_special.SVP_Batch)form.pluginInstance).doRemove(); // the list stays as it is while it is processed
            });
            // The worker reports its progress in tbOutput, and the final message marks the end of
            // the whole folder.
            WaitFor(() => Ctl<TextBox>(form, "tbOutput").Text.Contains("Processing completed"));
            foreach (string f in files)
            {
                // Every file has 20 pulses two samples apart... each file holds 20 pulses 100
                // samples apart, so MIN_DISTANCE(50) keeps each one and the .sel file must hold 20
                // data lines ending in the info R.
                Assert.Equal(20, File.ReadAllLines(Path.ChangeExtension(f, ".sel")).Count(l => !l.StartsWith("%") && l.EndsWith("R")));
                // A finished EPS file ends with %%EOF, which shows SAVETOEPS completed for each
                // file.
                Assert.EndsWith("%%EOF", File.ReadAllText(Path.ChangeExtension(f, ".eps")).TrimEnd());
                Assert.Contains("<polyline points = \" 1,", File.ReadAllText(Path.ChangeExtension(f, ".svg"))); //the signal is drawn
                // LOG_VARS writes the values tab-separated, so each file's row holds its path
                // followed by the SETVAR value batch.
                Assert.Contains(f + "\tbatch", File.ReadAllText(log));
            }
            App.Run(() => Assert.Empty(Application.OpenForms.OfType<ProgressForm>())); //each run closed its window
            WaitFor(() => App.MV.gpList.All(gp => gp.validLines)); //the last file's channels are drawn
            // A second script appears in the folder only after the form was opened, so the drop
            // must list it again.
            File.WriteAllText(Path.Combine(scripts, "again.txt"), "%a second script\nSTATS\n");
            App.Run(() =>
            {
                drop(form);
                var cbs = Ctl<ComboBox>(form, "cbs");
                // The combo box lists scripts by name without their extension.
                cbs.SelectedIndex = cbs.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("again");
                Assert.Contains("a second script", Ctl<TextBox>(form, "tbd").Text);
                form.Close();
            });
        }
        finally { settings["scriptsPath"] = oldDir; }
    }

    [Fact]
    public void EvaluatorMakesAChannelFromAnExpressionAndSaysWhenItDoesNotCompile()
    {
        App.Open(WritePulsesAndNoise());
        var form = OpenPlugin("Generate data", "Evaluator");
        App.Run(() =>
        {
            // An unbalanced parenthesis must be reported at once, while btProc stays disabled.
            Ctl<TextBox>(form, "tbe").Text = "G=Math.Sin(";
            Assert.StartsWith("Code is wrong", Ctl<Label>(form, "lbCodeCheck").Text);
            Assert.False(Ctl<Button>(form, "btProc").Enabled);
            Ctl<TextBox>(form, "tbe").Text = "G=Math.Sin(#TIME*30)";
            Assert.Equal("Code is OK", Ctl<Label>(form, "lbCodeCheck").Text);
            // G does not exist before processing, so WaitFor below detects completion by the new
            // channel appearing.
            Ctl<Button>(form, "btProc").PerformClick();
        });
        WaitFor(() => App.MV.getGPbyName("G") != null);
        App.Run(() =>
        {
            // The new channel has a single cache that is as long as the loaded data.
            var g = Assert.Single(App.MV.getGPbyName("G").dataCache).data;
            Assert.Equal(2000, g.Count);
            // #TIME is the sample's time in seconds, so sample 777 at 500 Hz gives
            // Math.Sin(777/500*30).
            Assert.Equal(Math.Sin(777 / 500.0 * 30), g[777], 4);
        });
    }

    [Fact]
    public void ExpressionCommandAddsTheChannelOrReportsTheError()
    {
        App.Open(WritePulsesAndNoise());
        // #P_VAL is channel P's value and #SAMPLE is the index, so sample 150 must hold P[150]*2 +
        // 150.
        Assert.Equal("Completed Succesfully", mainView.processCommand("EXPRESSION H=#P_VAL*2+#SAMPLE"));
        App.Run(() => Assert.Equal(App.MV.getGPbyName("P").dataCache[0].data[150] * 2 + 150, App.MV.getGPbyName("H").dataCache[0].data[150], 3));
        Assert.Equal("Completed Succesfully", mainView.processCommand("EXPRESSION M=Math.Max(#P_VAL,#N_VAL)")); // a channel before a comma
        App.Run(() => Assert.Equal(Math.Max(App.MV.getGPbyName("P").dataCache[0].data[150], App.MV.getGPbyName("N").dataCache[0].data[150]), App.MV.getGPbyName("M").dataCache[0].data[150]));
        // The lowercase Math.sin does not compile, and the reply is just "Error".
        Assert.Equal("Error", mainView.processCommand("EXPRESSION K=Math.sin(#TIME)"));
        Assert.Equal(" Error:Attempted to divide by zero.", mainView.processCommand("EXPRESSION D=1000/(int)#SAMPLE")); // at sample 0
        // Neither failing expression may leave a channel behind.
        App.Run(() => Assert.Null(App.MV.getGPbyName("D")));
        App.Run(() => Assert.Null(App.MV.getGPbyName("K")));

        // Channel TIME holds i and T_2 holds 2i.
        App.Open(WriteChannels(null, 500, 2000, new[] { "TIME", "T_2" }, (c, i) => i * (c + 1))); // #TIME is the start of #TIME_VAL
        Assert.Equal("Completed Succesfully", mainView.processCommand("EXPRESSION G=#TIME_VAL-#TIME"));
        // #TIME_VAL reads channel TIME (777) while #TIME stays the time in seconds (777/500).
        App.Run(() => Assert.Equal(777 - 777 / 500f, App.MV.getGPbyName("G").dataCache[0].data[777], 3));
        Assert.Equal("Completed Succesfully", mainView.processCommand("EXPRESSION F=#T_2_VAL+#T_2_DN")); // a name with an underscore
        // 2*777 comes from #T_2_VAL, and the test expects #T_2_DN to add 2.
        App.Run(() => Assert.Equal(2 * 777 + 2, App.MV.getGPbyName("F").dataCache[0].data[777]));
    }

    [Fact]
    public void ExpressionCommandAddsOneCacheForEachResult()
    {
        App.Open(WritePulsesAndNoise());
        mainView.processCommand("EXPRESSION H=#SAMPLE");
        // Reusing the name H adds a second cache to the same channel instead of creating another
        // channel.
        mainView.processCommand("EXPRESSION H=#SAMPLE*0");
        Thread.Sleep(1000); // the worker's own completion comes after the command
        // Sample 150 is 150 in the first cache and 0 in the second, so the caches are in the order
        // of the commands.
        Assert.Equal(new[] { 150f, 0f }, App.Run(() => App.MV.getGPbyName("H").dataCache.Select(d => d.data[150]).ToArray()));
    }

    [Fact]
    public void BasicStatisticsOfAllDataAndInsideMarks()
    {
        App.Open(WritePulsesAndNoise());
        var form = OpenPlugin("Statistics", "Basic Statistics");
        ChooseChannels(App.Run(() => Ctl<Button>(form, "button1")), "P", "N");
        var dgv = App.Run(() => Ctl<DataGridView>(form, "dgv"));
        // One row per chosen channel once the statistics are ready.
        WaitFor(() => dgv.Rows.Count == 2);
        App.Run(() =>
        {
            var n = (statistics)dgv.Rows.Cast<DataGridViewRow>().Single(r => ((statistics)r.DataBoundItem).channelName == "N").DataBoundItem;
            // Without marks the whole recording, 2000 samples, is counted.
            Assert.Equal(2000, n.dataEnd - n.dataStart);
            Assert.InRange(n.avg, 2.8, 3.2);
            // For Gaussian noise the median lies close to the mean.
            Assert.InRange(n.avg - n.med, -0.15, 0.15);
            // Each mark covers 100 samples and holds one pulse, centred at 150 and at 350.
            graphPanel.selectionAreas.Add(new selectionMember(100, 199, "M", App.MV.getGPbyName("P")));
            graphPanel.selectionAreas.Add(new selectionMember(300, 399, "M", App.MV.getGPbyName("P")));
            Ctl<RadioButton>(form, "rbMarks").Checked = true;
        });
        WaitFor(() => dgv.Rows.Count == 2 && ((statistics)dgv.Rows[0].DataBoundItem).markerInfo == "2 marks");
        App.Run(() =>
        {
            var p = (statistics)dgv.Rows.Cast<DataGridViewRow>().Single(r => ((statistics)r.DataBoundItem).channelName == "P").DataBoundItem;
            Assert.InRange(p.max, 0.95, 1.1);
            // Two pulses of area 5 over 200 marked samples give a mean of 10/200 = 0.05.
            Assert.InRange(p.avg, 0.04, 0.06); // two pulses of area 5 in 200 samples
            var histograms = (List<float[]>)typeof(plugins_package_special.SVP_Statistics).GetField("histograms", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form.pluginInstance);
            Assert.All(histograms, h => Assert.Equal(200, h.Sum())); // the samples inside the two marks
            // 150 more marks start at 0, 5, …, 745, each 1000 samples wide, for 152 marks in all.
            for (int k = 0; k < 150; k++) graphPanel.selectionAreas.Add(new selectionMember(5 * k, 5 * k + 1000, "K" + k, App.MV.getGPbyName("P")));
            Ctl<CheckBox>(form, "chbComb").Checked = false; // a row for each channel and mark
        });
        // With chbComb off there is a row per channel and mark: 2 × 152 = 304.
        WaitFor(() => dgv.Rows.Count == 304);
        App.Run(() =>
        {
            var marks = graphPanel.selectionAreas.Select(m => m.leftIndex + m.info).ToList();
            // Rows list every mark in mark order for the first channel, then the same marks for
            // the second.
            Assert.Equal(marks.Concat(marks), dgv.Rows.Cast<DataGridViewRow>().Select(r => ((statistics)r.DataBoundItem).dataStart + ((statistics)r.DataBoundItem).markerInfo));
            mainView.actualizePluginForms(); // as after a change of the main view: the statistics are computed again
            var pbh = Ctl<PictureBox>(form, "pbh");
            // Repaints the histogram box repeatedly for 300 ms while the recomputation started
            // above is still running.
            for (var sw = System.Diagnostics.Stopwatch.StartNew(); sw.ElapsedMilliseconds < 300;)
                pbh.DrawToBitmap(new System.Drawing.Bitmap(400, 300), new System.Drawing.Rectangle(0, 0, 400, 300)); // the histograms repaint while the worker runs
            Ctl<CheckBox>(form, "chbComb").Checked = true; // chosen while the worker runs, as the preset had it
        });
        // Combined again: one row per channel, covering all 152 marks.
        WaitFor(() => dgv.Rows.Count == 2 && ((statistics)dgv.Rows[0].DataBoundItem).markerInfo == "152 marks");
        App.Run(() => form.Close());
        form = OpenPlugin("Statistics", "Basic Statistics"); // a new window uses all data, as it shows
        ChooseChannels(App.Run(() => Ctl<Button>(form, "button1")), "N");
        dgv = App.Run(() => Ctl<DataGridView>(form, "dgv"));
        WaitFor(() => dgv.Rows.Count == 1);
        // dataEnd of 2000 shows that the new form starts from all data, not from the marks chosen
        // earlier.
        App.Run(() => Assert.Equal(2000, ((statistics)dgv.Rows[0].DataBoundItem).dataEnd));
        var pbx = App.Run(() => Ctl<PictureBox>(form, "pbx"));
        App.Run(() => Ctl<TextBox>(form, "tbGridLarge").Text = "0"); // the axis division
        // The draw is queued on the main view with BeginInvoke. The assertion requires it to
        // finish within 10 s with the division set to 0.
        Assert.True(App.MV.BeginInvoke((Action)(() => pbx.DrawToBitmap(new System.Drawing.Bitmap(400, 300), new System.Drawing.Rectangle(0, 0, 400, 300)))).AsyncWaitHandle.WaitOne(10000));
        App.Run(() => form.Close());
    }

    [Fact]
    public void PeakDetectionMarksEachPulse()
    {
        App.Open(WritePulsesAndNoise());
        var form = OpenPlugin("Detection", "Peak detection");
        ChooseChannels(App.Run(() => Ctl<Button>(form, "btTargetChannel")), "P");
        // The three values match the ones the FINDPEAK command below uses. Each is set on its own,
        // and its preview must finish before the next is set.
        foreach (var set in new[] { ("tbHeight", "0.5"), ("textBox2", "50"), ("textBox5", "Pulse") })
        {   // one filter after another, each previewed as the user types it
            App.Run(() => Ctl<TextBox>(form, set.Item1).Text = set.Item2);
            // The results label starts with "Computing" while a preview is running.
            WaitFor(() => !Ctl<Label>(form, "lbResults").Text.StartsWith("Computing"));
        }
        // P has 20 pulses in 2000 samples, each above 0.5 and 100 samples from the next.
        Assert.StartsWith("20 marks", App.Run(() => Ctl<Label>(form, "lbResults").Text));
        App.Run(() => Ctl<Button>(form, "btProcess").PerformClick());
        var marks = App.Run(() => graphPanel.selectionAreas.Where(s => s.info == "Pulse").ToList());
        Assert.Equal(20, marks.Count);
        // Each mark must lie within 5 samples of its pulse peak at i % 100 == 50.
        Assert.All(marks, m => Assert.InRange(m.leftIndex % 100, 45, 55));
        App.Run(() =>
        {
            Ctl<TextBox>(form, "tbHeight").Text = "0.6";
            Ctl<TextBox>(form, "textBox2").Text = "150"; // typed while the first change is previewed
        });
        WaitFor(() => !Ctl<Label>(form, "lbResults").Text.StartsWith("Computing"));
        // With the new values only every second pulse remains, because 150 samples is more than
        // one pulse spacing: 10 marks.
        Assert.StartsWith("10 marks", App.Run(() => Ctl<Label>(form, "lbResults").Text));
        App.Run(() => form.Close());

        // The command with the first values must find the same 20 peaks the form did.
        Assert.Equal("Completed Succesfully", mainView.processCommand("FINDPEAK CHANNEL(P) MIN_HEIGHT(0.5) MIN_DISTANCE(50) INFO(Cmd)"));
        Assert.Equal(20, App.Run(() => graphPanel.selectionAreas.Count(s => s.info == "Cmd")));
    }

    [Fact]
    public void FindpeakTakesOneDigitValues()
    {
        // S alternates 0 and 1 sample by sample, and every 100 samples a 5 takes the place of a 0.
        // MIN_HEIGHT(2) therefore lets only the twenty 5s through.
        App.Open(WriteChannels(null, 500, 2000, new[] { "S" }, (c, i) => i % 100 == 50 ? 5 : i % 2)); // a peak of 1 every 2 samples, of 5 every 100
        Assert.Equal("Completed Succesfully", mainView.processCommand("FINDPEAK CHANNEL(S) MIN_HEIGHT(2) INFO(Five)"));
        Assert.Equal(20, App.Run(() => graphPanel.selectionAreas.Count(s => s.info == "Five")));
    }
}
