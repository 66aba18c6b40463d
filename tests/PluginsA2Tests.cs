/*
 * Exercises three plug-ins opened from the Plugins menu against a generated ECG file: MultiDisplay
 * taking over the graph area and following the main view, Pearson correlation with a marked
 * prototype pulse, and Time difference pairing R and P marks. Helpers open the file and the
 * plug-in, find controls and private fields by name, poll until background workers are idle, and
 * raise mouse events directly. Marks are added to the static graphPanel.selectionAreas list.
 * Results are read only after Until sees the relevant worker idle or the window disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using signalViewer;
using Xunit;

/// <summary>The plug-ins MultiDisplay, Pearson correlation and Time difference, opened from the Plugins menu.</summary>
public class PluginsA2Tests
{
    /// <summary>
    /// There is one pulse every 200 samples from sample 100, so the 12 pulses end at sample 2300,
    /// inside the 2500 samples written.
    /// </summary>
    const int Beat = 200, FirstBeat = 100, Beats = 12;

    /// <summary>Opens a TXT file (250 Hz) with channel ECG: a QRS-like pulse every 200 samples (0.8 s) from sample 100, and channel SIN.</summary>
    static void OpenEcg()
    {
        // The fixed seed keeps the 0 to 0.04 noise the same on every run.
        var rnd = new Random(1);
        var sb = new System.Text.StringBuilder("'Elapsed time',ECG,SIN\n'hh:mm:ss.mmm',mV,mV\n");
        for (int i = 0; i < 2500; i++)
        {
            double v = rnd.NextDouble() * 0.04;
            for (int k = 0; k < Beats; k++)
                v += Math.Exp(-Math.Pow((i - FirstBeat - Beat * k) / 4.0, 2)) - 0.3 * Math.Exp(-Math.Pow((i - FirstBeat - Beat * k - 8) / 5.0, 2));
            // Rows advance 4 ms, giving 250 Hz; SIN has a period of 80π, about 251 samples.
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "'{0:m\\:ss\\.fff}',{1},{2}\n", TimeSpan.FromMilliseconds(i * 4), v, Math.Sin(i / 40.0));
        }
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sp_" + Guid.NewGuid().ToString("N") + ".txt");
        System.IO.File.WriteAllText(file, sb.ToString());
        App.Open(file);
    }

    /// <summary>
    /// The channel is looked up by name on each use, so it follows whichever file is currently
    /// open.
    /// </summary>
    static graphPanel Ecg => App.MV.getGPbyName("ECG");

    static standardPluginForm OpenPlugin(string category, string name) => App.Run(() =>
    {
        var menu = App.Field<ToolStripMenuItem>("plugmenu").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == category);
        menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        return mainView.pluginForms.Last();
    });

    /// <summary>
    /// Single makes the lookup fail if the name matches no control of type T or several.
    /// </summary>
    static T Find<T>(Control c, string name) where T : Control => c.Controls.Find(name, true).OfType<T>().Single();

    /// <summary>
    /// Reads a private instance field by reflection; a missing field name throws, which fails the
    /// test.
    /// </summary>
    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    static void Until(Func<bool> done)
    {
        // Polls up to 300 times, 50 ms apart (about 15 s), then asserts once more so that a
        // timeout fails the test.
        for (int i = 0; i < 300 && !App.Run(done); i++) Thread.Sleep(50);
        Assert.True(App.Run(done));
    }

    static void Mouse(Control c, string what, int x, int y) =>
        typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

    [Fact]
    public void MultiDisplayTakesOverTheMainDisplayAndFollowsItsView()
    {
        OpenEcg();
        // Adds a mark on ECG, samples 300 to 340, before MultiDisplay opens.
        App.Run(() => graphPanel.selectionAreas.Add(new selectionMember(300, 340, "R", Ecg)));
        var form = OpenPlugin("Display", "MultiDisplay");
        var view = (Control)form.pluginInstance;
        try
        {
            App.Run(() => Mouse(Find<PictureBox>(view, "pbx"), "MouseDown", 600, 300)); //a press before the first picture is drawn
            // The plug-in window must be disposed and its view left as the graph container's only
            // control.
            Until(() => form.IsDisposed && App.MV.graphContainer.Controls.Cast<Control>().SequenceEqual(new[] { view }));
            // glI must equal the main view's left index, with the drawing worker idle.
            Until(() => Get<int>(view, "glI") == graphPanel.leftI && !Get<BackgroundWorker>(view, "displayWorker").IsBusy);
            // The main window must stay open.
            Assert.True(App.Run(() => Application.OpenForms.Cast<Form>().Contains(App.MV)));

            App.Run(() => App.MV.setView(-500, mainView.xScale)); //the main view moves: MultiDisplay redraws from sample 500
            // grI must follow the main view's right index as well.
            Until(() => Get<int>(view, "glI") == 500 && Get<int>(view, "grI") == graphPanel.rightI && !Get<BackgroundWorker>(view, "displayWorker").IsBusy);

            var pbx = Find<PictureBox>(view, "pbx"); //dragging it to the left moves the main view to later samples
            App.Run(() => { Mouse(pbx, "MouseDown", 600, 300); Mouse(pbx, "MouseMove", 400, 300); Mouse(pbx, "MouseUp", 400, 300); });
            // A 200 px drag to the left, from x 600 to 400, must move the main view past sample
            // 500.
            Assert.True(App.Run(() => graphPanel.leftI) > 500);
        }
        finally
        {
            // Removes and disposes the view, then rebuilds the main display so that later tests
            // see the normal graph panels.
            App.Run(() => { App.MV.graphContainer.Controls.Remove(view); view.Dispose(); App.MV.rebuiltAndRedrawAll(); });
        }
    }

    [Fact]
    public void PearsonCorrelationWithAMarkedPulseIsNearOneAtEachPulse()
    {
        OpenEcg();
        // The prototype spans samples 70 to 140, covering the first pulse at sample 100.
        App.Run(() => graphPanel.selectionAreas.Add(new selectionMember(70, 140, "PROTO", Ecg)));
        var form = OpenPlugin("Statistics", "Pearson correlation");
        // Answers the channel dialog opened by the next click by selecting ECG.
        App.WhenOpen<selectChannelForm>(f => { f.lv.Items.Cast<ListViewItem>().Single(i => i.Text == "ECG").Selected = true; f.DialogResult = DialogResult.OK; });
        App.Run(() => Find<Button>(form, "btTargetChannel").PerformClick());
        App.Run(() => Find<Button>(form, "button3").PerformClick()); //Copy ->: the prototype comes from the same channel
        // The preview worker must be idle before Process is clicked.
        Until(() => !Get<BackgroundWorker>(form.pluginInstance, "bwPreview").IsBusy);
        App.Run(() => Find<Button>(form, "btProcess").PerformClick());
        // Disposal of the window marks the end of processing.
        Until(() => form.IsDisposed);

        App.Run(() =>
        {
            // With no channel name given, the result becomes ECG's current data cache, with one
            // value per sample.
            Assert.Equal("Correlation", Ecg.dataCache[Ecg.currentDataChace].name);
            List<float> r = Ecg.dataCache[Ecg.currentDataChace].data;
            Assert.Equal(Ecg.dataCache[0].data.Count, r.Count);
            // Beats 1 to 10 are checked; beat 0 holds the prototype itself, and the last beat is
            // left out.
            for (int k = 1; k < Beats - 1; k++)
            {
                int pulse = FirstBeat + Beat * k;
                // Within 10 samples of each pulse the correlation must peak between 0.95 and 1,
                // with a tiny float overshoot allowed.
                Assert.InRange(r.GetRange(pulse - 10, 20).Max(), 0.95f, 1.0001f);
                // Halfway to the next pulse, 100 samples on, it must be at most 0.5.
                Assert.InRange(r[pulse + Beat / 2], -1f, 0.5f);
            }
        });
    }

    [Fact]
    public void PearsonCorrelationToANewChannelOfTheTypedName()
    {
        OpenEcg();
        App.Run(() => graphPanel.selectionAreas.Add(new selectionMember(70, 140, "PROTO", Ecg)));
        var form = OpenPlugin("Statistics", "Pearson correlation");
        App.WhenOpen<selectChannelForm>(f => { f.lv.Items.Cast<ListViewItem>().Single(i => i.Text == "ECG").Selected = true; f.DialogResult = DialogResult.OK; });
        App.Run(() => Find<Button>(form, "btTargetChannel").PerformClick());
        // Choosing rbChannel with the name r sends the result to a new channel instead of a new
        // ECG cache.
        App.Run(() => { Find<Button>(form, "button3").PerformClick(); Find<RadioButton>(form, "rbChannel").Checked = true; Find<TextBox>(form, "tbName").Text = "r"; });
        Until(() => !Get<BackgroundWorker>(form.pluginInstance, "bwPreview").IsBusy);
        App.Run(() => Find<Button>(form, "btProcess").PerformClick());
        Until(() => form.IsDisposed);

        App.Run(() =>
        {
            graphPanel gp = App.MV.getGPbyName("r");
            Assert.Same(App.MV.graphContainer, gp.Parent);
            Assert.Contains("r", App.MV.lbChannels.Items.Cast<object>().Select(i => i.ToString()));
            // Pulse 5 is at sample 1100.
            Assert.InRange(gp.dataCache[0].data.GetRange(FirstBeat + Beat * 5 - 10, 20).Max(), 0.95f, 1.0001f);
            // ECG keeps only its original cache.
            Assert.Equal(1, Ecg.dataCache.Count);
        });
    }

    [Fact]
    public void PearsonCorrelationSaysWhyItCannotExportAndAddsNothing()
    {
        OpenEcg();
        var proto = new selectionMember(70, 140, "PROTO", Ecg);
        App.Run(() => graphPanel.selectionAreas.Add(proto));
        var form = OpenPlugin("Statistics", "Pearson correlation");
        string said = null;
        // Clears the message, waits for the preview worker, arms a handler for the next error box,
        // clicks Process and waits until that box has been seen.
        Action process = () =>
        {
            said = null;
            Until(() => !Get<BackgroundWorker>(form.pluginInstance, "bwPreview").IsBusy);
            App.WhenOpen<Form>(m => { said = App.TextOf(m); m.Close(); }, m => App.TextOf(m).Contains("Error: "));
            App.Run(() => Find<Button>(form, "btProcess").PerformClick());
            Until(() => said != null);
        };
        App.WhenOpen<selectChannelForm>(f => { f.lv.Items.Cast<ListViewItem>().Single(i => i.Text == "ECG").Selected = true; f.DialogResult = DialogResult.OK; });
        // Only the prototype channel is chosen, so processing must refuse.
        App.Run(() => Find<Button>(form, "btProtoChannel").PerformClick()); //no source channel yet
        process();
        Assert.Contains("Select source channel", said);
        App.Run(() => { proto.leftIndex = 2450; proto.rightIndex = 2550; }); //past the end of the data
        App.WhenOpen<selectChannelForm>(f => { f.lv.Items.Cast<ListViewItem>().Single(i => i.Text == "ECG").Selected = true; f.DialogResult = DialogResult.OK; });
        App.Run(() => Find<Button>(form, "btTargetChannel").PerformClick());
        // After the second error, ECG still has a single cache and Process stays enabled for
        // another try.
        process();
        App.Run(() =>
        {
            Assert.Single(Ecg.dataCache);
            Assert.True(Find<Button>(form, "btProcess").Enabled);
            form.Close();
        });
    }

    [Fact]
    public void TimeDifferencePairsMarksAndAClickOnTheGraphCentresTheMainView()
    {
        OpenEcg();
        App.Run(() =>
        {
            for (int k = 0; k < Beats; k++)
            {
                // R marks sit on each pulse, and P marks sit 50 samples (0.2 s at 250 Hz) later.
                graphPanel.selectionAreas.Add(new selectionMember(FirstBeat + Beat * k, FirstBeat + Beat * k, "R", Ecg));
                graphPanel.selectionAreas.Add(new selectionMember(FirstBeat + Beat * k + 50, FirstBeat + Beat * k + 50, "P", Ecg));
            }
        });
        var form = OpenPlugin("Analysis", "Time difference");
        // An idle bgw means the pairing has been computed.
        Func<bool> idle = () => !Get<BackgroundWorker>(form.pluginInstance, "bgw").IsBusy;
        Until(idle);
        // The two marks dialogs are answered with info filters that pick R, then P.
        App.WhenOpen<selectMarkersForm>(f => { f.setFilter("#INFO=R"); f.DialogResult = DialogResult.OK; });
        App.Run(() => Find<Button>(form, "btMarks").PerformClick());
        Until(idle);
        App.WhenOpen<selectMarkersForm>(f => { f.setFilter("#INFO=P"); f.DialogResult = DialogResult.OK; });
        App.Run(() => Find<Button>(form, "btSeccMarks").PerformClick());
        Until(idle);

        App.Run(() =>
        {
            var rows = Find<DataGridView>(form, "dgw").Rows.Cast<DataGridViewRow>().ToList();
            Assert.Equal(Beats, rows.Count);
            // Every R pairs with its own P, 50 samples (0.2 s) later.
            Assert.All(rows, r => Assert.Equal(0.2f, (float)r.Cells["delaySecs"].Value, 3));
            string stats = Find<TextBox>(form, "tbStats").Text;
            Assert.Contains("Pairs: 12", stats);
            Assert.Contains("Orphans: 0", stats);
            Assert.Contains("Average: 0.2", stats);
            var left = Find<NumericUpDown>(form, "nudLeftOffset");
            left.Value = 0.3m; //no pair within 0.3 s: each R pairs with the next beat's P
            // The value is set back before the 0.3 s run finishes, so a computation is still
            // running.
            left.Value = 0.15m; //back while that is computed
            // x maps a sample into the plot as sample × (width − 130) / sample count + 100; here
            // that is beat 6 at sample 1300.
            int shown = graphPanel.leftI, x = (int)((FirstBeat + Beat * 6) * (Find<PictureBox>(form, "pbx").Width - 130f) / Ecg.dataCache[0].data.Count + 100);
            Mouse(Find<PictureBox>(form, "pbx"), "MouseMove", x, 100);
            Mouse(Find<PictureBox>(form, "pbx"), "MouseClick", x, 100);
            Assert.Equal(shown, graphPanel.leftI); //no pair is taken from the list being computed
        });
        // After recomputing with 0.15 s, all 12 pairs return.
        Until(idle);
        App.Run(() => Assert.Contains("Pairs: 12", Find<TextBox>(form, "tbStats").Text));

        int pair = FirstBeat + Beat * 6;
        App.Run(() =>
        {
            var pbx = Find<PictureBox>(form, "pbx");
            int x = (int)(pair * (pbx.Width - 130f) / Ecg.dataCache[0].data.Count + 100);
            Mouse(pbx, "MouseMove", x, 100);
            Mouse(pbx, "MouseClick", x, 100);
            // The click must centre the main view within 5 samples of sample 1300.
            Assert.InRange((graphPanel.leftI + graphPanel.rightI) / 2, pair - 5, pair + 5);
        });
        App.Run(() => form.Close());
    }
}
