/*
 * Exercises AmpToColor, Detrend, Marker edit and Mount against a generated 500 Hz file with a
 * burst channel X, a flat channel Y and a ramp-plus-sine channel R. Each test opens the file,
 * clears the static mark list and opens the plug-in from the menu. Channel and marker dialogs are
 * answered through handlers registered before the click that opens them. Each test then waits for
 * the plug-in's worker or window before checking pixels, new data caches, mark fields or new
 * channels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using signalViewer;
using Xunit;

public class PluginsATests
{
    /// <summary>TXT file: X = 1, 5 in samples 1000-1499; Y = 1; R = ramp 0.01*i + sin(i/20); 3000 samples at 500 Hz.</summary>
    static void OpenData()
    {
        string file = Path.Combine(Path.GetTempPath(), "spA_" + Guid.NewGuid().ToString("N") + ".txt");
        var sb = new System.Text.StringBuilder("'Elapsed time',X,Y,R\n'hh:mm:ss.mmm',mV,mV,mV\n");
        for (int i = 0; i < 3000; i++)
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "'{0:m\\:ss\\.fff}',{1},1,{2}\n",
                TimeSpan.FromMilliseconds(i * 2.0), i >= 1000 && i < 1500 ? 5 : 1, 0.01 * i + Math.Sin(i / 20.0));
        File.WriteAllText(file, sb.ToString());
        App.Open(file);
        // selectionAreas is static, so marks left over from earlier tests are cleared here.
        App.Run(() => graphPanel.selectionAreas.Clear());
    }

    /// <summary>Clicks Plugins > category > name and gives the new plug-in window.</summary>
    static standardPluginForm OpenPlugin(string category, string name) => App.Run(() =>
    {
        var cat = App.Field<ToolStripMenuItem>("plugmenu").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == category);
        cat.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        return mainView.pluginForms.Last();
    });

    /// <summary>
    /// Single fails if the name matches no control or several, and the cast fails if the control
    /// has another type.
    /// </summary>
    static T C<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    /// <summary>Clicks a button that opens the channel dialog and picks the given channels there.</summary>
    static void ClickChoosingChannels(Control f, string button, params string[] names)
    {
        App.WhenOpen<selectChannelForm>(d =>
        {
            // Selects exactly the named items and deselects all others.
            foreach (ListViewItem item in d.lv.Items) item.Selected = names.Contains(item.Text);
            d.DialogResult = DialogResult.OK;
        });
        App.Run(() => C<Button>(f, button).PerformClick());
    }

    /// <summary>
    /// Walks every descendant depth first, each control before its children.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

    static void WaitFor(Func<bool> done)
    {
        // Polls up to 300 times, 100 ms apart (about 30 s), then asserts once more.
        for (int i = 0; i < 300 && !App.Run(done); i++) Thread.Sleep(100);
        Assert.True(App.Run(done));
    }

    [Fact]
    public void AmpToColorDrawsABandPerChannelWithTheChosenMarksAndSavesIt()
    {
        OpenData();
        // gpList[2] is Y, after the time column and X; the mark spans samples 2000 to 2500.
        App.Run(() => graphPanel.selectionAreas.Add(new selectionMember(2000, 2500, "m", App.MV.gpList[2])));
        var f = OpenPlugin("Analysis", "AmpToColor");
        ClickChoosingChannels(f, "btChannels", "X", "Y");
        // Keeps the marks that match the filter m.
        App.WhenOpen<selectMarkersForm>(d => { d.setFilter("m"); d.DialogResult = DialogResult.OK; });
        App.Run(() => C<Button>(f, "btMarks").PerformClick());
        // Asks for a 2000 × 1500 image over all the data.
        App.Run(() => { C<NumericUpDown>(f, "nudGW").Value = 2000; C<NumericUpDown>(f, "nudGH").Value = 1500; C<RadioButton>(f, "rbAllData").Checked = true; C<Button>(f, "btProcess").PerformClick(); });
        object plugin = f.pluginInstance;
        // The result is ready once a bitmap exists and bgw is idle.
        Func<bool> drawn = () => plugin.GetType().GetField("resultBitmap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plugin) != null
            && !((System.ComponentModel.BackgroundWorker)plugin.GetType().GetField("bgw", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plugin)).IsBusy;
        WaitFor(drawn);

        string png = Path.Combine(Path.GetTempPath(), "spA_" + Guid.NewGuid().ToString("N") + ".png");
        // Matched by dialog type name or by a title containing Save; the temporary PNG path is
        // written into the editable combo box.
        App.WhenOpen<Form>(d =>
        {   //Mono's save dialog: the file name box, then its Save button
            All(d).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = png;
            All(d).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
        }, d => d.GetType().Name.Contains("FileDialog") || d.Text.Contains("Save"));
        // button2 saves the bitmap, and the test then reads the written PNG back.
        App.Run(() => C<Button>(f, "button2").PerformClick());
        using (var bmp = new Bitmap(png))
        {
            Assert.Equal(new Size(2000, 1500), bmp.Size);
            //band X (top half): the burst at samples 1000-1499 is coloured apart from the rest; band Y: only the mark 2000-2500 changes it
            Assert.NotEqual(bmp.GetPixel(300, 390), bmp.GetPixel(840, 390));
            // In band Y, x 300 and x 1000 share a colour, while x 1450 falls inside the marked
            // span.
            Assert.Equal(bmp.GetPixel(300, 1110), bmp.GetPixel(1000, 1110));
            Assert.NotEqual(bmp.GetPixel(300, 1110), bmp.GetPixel(1450, 1110));
        }

        //the active view only, 800 samples: fewer than the image is wide
        App.Run(() =>
        {
            // An offset of −1300 starts the view at sample 1300, and the scale fits 800 samples
            // across the container width.
            App.MV.setView(-1300, App.MV.graphContainer.ClientRectangle.Width / 800f);
            C<RadioButton>(f, "rbActView").Checked = true;
            C<Button>(f, "btProcess").PerformClick();
        });
        WaitFor(drawn);
        var view = (Bitmap)plugin.GetType().GetField("resultBitmap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plugin);
        //band Y: the mark from sample 2000 on tints it from 50 + 700 * 1900 / 800 = 1712 px on
        Assert.Equal(view.GetPixel(300, 1110), view.GetPixel(1650, 1110));
        Assert.NotEqual(view.GetPixel(300, 1110), view.GetPixel(1800, 1110));
        App.Run(() => f.Close());
    }

    [Fact]
    public void DetrendLeavesTheSineOfARampPlusSineInANewDataCache()
    {
        OpenData();
        var f = OpenPlugin("Filters", "Detrend");
        // A file drop offered with Copy as both its allowed and its current effect; the handler
        // must reset the effect to None.
        var fileOver = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { "a.txt" }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        App.Run(() => typeof(Control).GetMethod("OnDragEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(C<Button>(f, "btChannels"), new object[] { fileOver }));
        Assert.Equal(DragDropEffects.None, fileOver.Effect); //a file dragged over the channel button is no channel
        ClickChoosingChannels(f, "btChannels", "R");
        // Sets nudFN to 1, checks chbDc and selects rbLR; the result name checked below starts
        // with Detrend Lin.Reg.
        App.Run(() => { C<NumericUpDown>(f, "nudFN").Value = 1; C<CheckBox>(f, "chbDc").Checked = true; C<RadioButton>(f, "rbLR").Checked = true; C<Button>(f, "btProcess").PerformClick(); });
        // The window closes once the detrended data is in place.
        WaitFor(() => f.IsDisposed);
        App.Run(() =>
        {
            graphPanel r = App.MV.getGPbyName("R");
            // The result is a second cache on R and becomes the current one.
            Assert.Equal(2, r.dataCache.Count);
            Assert.Equal(1, r.currentDataChace);
            Assert.StartsWith("Detrend Lin.Reg.", r.dataCache[1].name);
            // Once the sine is subtracted, what remains must vary by less than 0.1.
            var rest = r.dataCache[1].data.Select((v, i) => v - Math.Sin(i / 20.0)).ToList();
            Assert.True(rest.Max() - rest.Min() < 0.1, "what is left besides the sine is a constant");
        });
    }

    [Fact]
    public void DetrendOfChannelsOfDifferentLengthSaysWhyItFailedAndStaysOpen()
    {
        OpenData();
        // S has 1000 samples, against R's 3000.
        App.Run(() => App.MV.addNewChannel(new graphPanel("S", Enumerable.Repeat(1f, 1000).ToList(), App.MV), -1));
        var f = OpenPlugin("Filters", "Detrend");
        ClickChoosingChannels(f, "btChannels", "R", "S");
        string said = null;
        App.WhenOpen<Form>(m => { said = App.TextOf(m); m.Close(); }, m => App.TextOf(m).Contains("Error:"));
        App.Run(() => { C<NumericUpDown>(f, "nudFN").Value = 2; C<Button>(f, "btProcess").PerformClick(); });
        WaitFor(() => said != null);
        // After the error, the plug-in window must still be open.
        Assert.False(App.Run(() => f.IsDisposed));
        App.Run(() => f.Close());
    }

    [Fact]
    public void MarkerEditOpenedOnAMarkChangesItAndUndoBringsItBack()
    {
        OpenData();
        selectionMember other = null, mark = null;
        App.Run(() =>
        {
            graphPanel.selectionAreas.Add(other = new selectionMember(10, 20, "a", App.MV.gpList[1]));
            graphPanel.selectionAreas.Add(mark = new selectionMember(100, 200, "b", App.MV.gpList[1]));
            // Registered before the edit so that undo can restore both marks.
            mainView.registerUndo();
            App.MV.executePluginToFormWithParameter(App.MV.getPlugin("Marker edit"), mark, Point.Empty); //as a double-click on the mark does
        });
        var f = App.Run(() => mainView.pluginForms.Last());
        // Moves the edited mark's link to channel Y.
        ClickChoosingChannels(f, "btTargetChannel", "Y");
        App.Run(() =>
        {
            // The first line of the button shows one mark, so only the mark passed in is edited.
            Assert.Equal("Marks: 1", C<Button>(f, "btProtoMark").Text.Split('\r')[0]);
            Assert.Equal("Y", C<Button>(f, "btTargetChannel").Text);
            C<RadioButton>(f, "rbMove").Checked = true; C<TextBox>(f, "tbMove").Text = "100";
            C<CheckBox>(f, "chInfo").Checked = true; C<TextBox>(f, "tbInfo").Text = "moved";
            C<CheckBox>(f, "chbVal").Checked = true; C<TextBox>(f, "tbVal").Text = (0.25f).ToString();
            C<CheckBox>(f, "chbGroup").Checked = true; C<TextBox>(f, "tbGroup").Text = "g";
            C<Button>(f, "btProcess").PerformClick();

            // Moving by 100 turns 100–200 into 200–300, and info, validity, group and channel take
            // the typed values.
            Assert.Equal(new object[] { 200, 300, "moved", 0.25f, "g", "Y" }, new object[] { mark.leftIndex, mark.rightIndex, mark.info, mark.validity, mark.group, mark.linkedChannel.channelName });
            // The other mark must be untouched.
            Assert.Equal(10, other.leftIndex);
            Assert.Equal("a", other.info);
            App.Field<ToolStripItem>("undoToolStripMenuItem1").PerformClick();
            // After undo, the mark is read from the list rather than through mark.
            var back = graphPanel.selectionAreas[1];
            // The old range, info and channel X must come back.
            Assert.Equal(new object[] { 100, 200, "b", "X" }, new object[] { back.leftIndex, back.rightIndex, back.info, back.linkedChannel.channelName });
        });
    }

    [Fact]
    public void MountMakesChannelsFromFormulasAndMarksAWrongLine()
    {
        OpenData();
        //the lines as the plug-in window restores them (its last preset)
        string preset = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SignalPlant", "presets", "SVP_Mount.preset");
        Directory.CreateDirectory(Path.GetDirectoryName(preset));
        // The lines are URL-escaped into one codelines entry, with a blank line between C2 and Q2.
        File.WriteAllText(preset, "codelines:Text\t" + Uri.EscapeDataString("E2=X+Q9\r\nM2=Math.abs(X)\r\nC2=(X+2*Y)/3\r\n\r\nQ2=X % (X-5)\r\nD2=C2*2\r\n") + "\n");
        var f = OpenPlugin("Generate data", "Mount");
        var grid = App.Run(() => C<DataGridView>(f, "dgw"));
        App.Run(() =>
        {
            // E2 refers to Q9, which is no channel.
            Assert.StartsWith("Error", grid.Rows[0].Cells[1].Value.ToString());
            Assert.StartsWith("Error", grid.Rows[1].Cells[1].Value.ToString()); //no script but arithmetic is evaluated
            // C2 = (X + 2Y) / 3 is valid.
            Assert.Equal("OK", grid.Rows[2].Cells[1].Value);
            C<Button>(f, "btProcess").PerformClick();
        });
        // Processing is done when D2 exists and the grid is enabled again.
        WaitFor(() => App.MV.getGPbyName("D2") != null && C<DataGridView>(f, "dgw").Enabled);
        App.Run(() =>
        {
            var x = App.MV.getGPbyName("X").dataCache[0].data;
            var d2 = App.MV.getGPbyName("D2").dataCache[0].data;
            // At sample 1200, X is 5 and Y is 1, so C2 = 7/3 and D2 = 14/3 ≈ 4.667; at sample 10,
            // X is 1, which gives D2 = 2.
            Assert.Equal(2 * (5 + 2) / 3f, d2[1200], 4);
            Assert.Equal(2 * (1 + 2) / 3f, d2[10], 4);
            Assert.Equal(x.Count, d2.Count);
            var q2 = App.MV.getGPbyName("Q2").dataCache[0].data;
            // 1 % (1 − 5) is 1 % −4, which is 1.
            Assert.Equal(1f, q2[10]);
            Assert.True(float.IsNaN(q2[1200]), "5 % 0 has no value"); //not the value of the sample before
            // Lines that failed produce no channel.
            Assert.Null(App.MV.getGPbyName("E2"));
            Assert.Null(App.MV.getGPbyName("M2"));
            Assert.StartsWith("Error", grid.Rows[0].Cells[1].Value.ToString());
            f.Close();
        });
    }
}
