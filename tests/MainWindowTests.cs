/*
 * Drives the main window through its menus, mouse handlers and dialogs and checks the effect on
 * the loaded channels, view scale and marks. Protected mouse handlers and private event handlers
 * are reached by reflection, and UI-bound reads and actions run through App.Run. Most tests begin
 * by loading data with ScriptCommandTests.Load, and several depend on static state that stays
 * alive between tests: mainView.xBase and xScale, the graphPanel display switches, and the shared
 * graphPanel.selectionAreas list. Dialogs are answered by App.WhenOpen handlers registered before
 * the click that opens them. Some tests reset static state themselves so later tests start clean.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using signalViewer;
using Xunit;

public class MainWindowTests
{
    /// <summary>
    /// Calls the protected Control.On&lt;what&gt; method by name, for example OnMouseDown. This
    /// bypasses real input, so the call must already be on the UI thread. Passing MouseButtons.None
    /// to MouseMove only moves the pointer, which makes that panel the active channel for later
    /// menu actions.
    /// </summary>
    static void Mouse(graphPanel gp, string what, int x, int y = 20, MouseButtons b = MouseButtons.Left) =>
        typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gp, new object[] { new MouseEventArgs(b, 1, x, y, 0) });

    /// <summary>
    /// Invokes a private mainView event handler with the main view as sender and arg as the event
    /// arguments.
    /// </summary>
    static void Handler(string name, object arg) =>
        typeof(mainView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(App.MV, new[] { App.MV, arg });

    static graphPanel Ch(int i) => App.Run(() => App.MV.gpList[i]);

    static string[] ListItems() => App.Run(() => App.MV.lbChannels.Items.Cast<object>().Select(o => o.ToString()).ToArray());

    /// <summary>Answers the file dialog of Mono (a form with a file name box and a Save/Open button) with a path.</summary>
    static void AnswerFileDialog(string path = null) => App.WhenOpen<Form>(f =>
    {
        // Flattens the dialog's controls two levels deep, enough to reach the file name box and
        // the button nested one level down.
        var all = f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToList();
        // When no path is given, the dialog's proposed name is kept.
        if (path != null) all.OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        all.OfType<Button>().First(c => c.Text == "Save" || c.Text == "Open").PerformClick();
    }, f => f.GetType().Namespace == "System.Windows.Forms" && f.Controls.OfType<Control>().Any(c => c is ComboBox || c.Controls.OfType<ComboBox>().Any()));

    [Fact]
    public void ChannelsAreDrawnWithTheirTraces()
    {
        ScriptCommandTests.Load();
        // Waits for the panels to finish laying out and painting before their pixels are captured.
        System.Threading.Thread.Sleep(500);
        App.Run(() =>
        {
            var gp = App.MV.gpList[1];
            Assert.True(gp.Visible && gp.Height > 0 && gp.Width > 0);
            var bmp = new Bitmap(gp.Width, gp.Height);
            gp.DrawToBitmap(bmp, gp.ClientRectangle);
            // More than two distinct colours means something besides background and one line was
            // drawn.
            var colors = Enumerable.Range(0, gp.Width).SelectMany(x => Enumerable.Range(0, gp.Height).Select(y => bmp.GetPixel(x, y))).Distinct().Count();
            Assert.True(colors > 2, "the channel panel is blank");

            var settings = (System.Configuration.ApplicationSettingsBase)typeof(mainView).Assembly.GetType("signalViewer.Properties.Settings").GetProperty("Default").GetValue(null);
            // With automatic marker colour switched off, a mark covering most of the view shows
            // the fill colour behind the trace.
            settings["markerAutomaticColor"] = false; //a mark over most of the view is filled with the marker fill colour
            graphPanel.selectionAreas.Add(new selectionMember(100, 999, "m", gp));
            App.MV.refreshMarks();
            var marked = new Bitmap(gp.Width, gp.Height);
            gp.DrawToBitmap(marked, gp.ClientRectangle);
            // The setting is restored and the mark cleared before the final assert, so a failure
            // does not leave them set for other tests.
            settings["markerAutomaticColor"] = true;
            graphPanel.selectionAreas.Clear();
            // Takes the most common pixel colour along the middle row, which is the background, or
            // the mark fill where a mark covers it.
            Func<Bitmap, Color> background = b => Enumerable.Range(0, gp.Width).Select(x => b.GetPixel(x, gp.Height / 2)).GroupBy(c => c).OrderBy(g => -g.Count()).First().Key;
            Assert.NotEqual(background(bmp), background(marked));
        });
    }

    [Fact]
    public void ArrowsPanAndAMouseWindowZooms()
    {
        ScriptCommandTests.Load(2000);
        var gp = Ch(1);
        // Holding the spacebar flag during a left drag from x 100 to 300 zooms the view to that
        // window.
        mainView.spacebar = true;
        App.Run(() => { Mouse(gp, "MouseDown", 100); Mouse(gp, "MouseUp", 300); });
        mainView.spacebar = false;
        float scale = mainView.xScale, x0 = mainView.xBase;
        // After zooming, xBase must equal the negated left edge that the panel recorded for the
        // drag.
        Assert.Equal(-graphPanel.leftI, mainView.xBase);
        Assert.True(scale > 1);
        App.Run(() => Handler("graphContainer_PreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Right)));
        // The right arrow is expected to move the view 100 pixels, i.e. 100 / scale samples,
        // lowering xBase by that amount; the left arrow moves it back.
        Assert.Equal(x0 - 100 / scale, mainView.xBase, 2);
        App.Run(() => Handler("graphContainer_PreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Left)));
        Assert.Equal(x0, mainView.xBase, 2);
    }

    [Fact]
    public void AutoscaleXShowsTheWholeSignal()
    {
        ScriptCommandTests.Load(2000);
        // Moves and stretches the view first, so autoscale has to change both xBase and xScale.
        App.Run(() => App.MV.setView(-500, 3));
        App.Click("osaXVšeToolStripMenuItem");
        Assert.Equal(0, mainView.xBase);
        // The whole signal fills the width: xScale is the container width divided by 2000, the
        // value given to Load.
        Assert.Equal(App.Run(() => App.MV.graphContainer.ClientRectangle.Width) / 2000f, mainView.xScale, 4);
    }

    [Fact]
    public void FitVisibleChannelsGivesThemEqualHeightsFillingTheWindow()
    {
        ScriptCommandTests.Load();
        // One panel is made taller so the heights are unequal before the fit is applied.
        App.Run(() => App.MV.gpList[0].Height = 300);
        App.Click("pressAllChannelsToWindowToolStripMenuItem");
        // Four channels share the container height, each getting Height / 4 with integer division.
        App.Run(() => Assert.All(App.MV.gpList, g => Assert.Equal(App.MV.graphContainer.Height / 4, g.Height)));
    }

    [Fact]
    public void SetTimeWindowShowsTheSecondsTyped()
    {
        // Loaded with 1000 and 100; the expected values below match 100 samples per second.
        ScriptCommandTests.Load(1000, 100);
        App.Click("exactNavigationToolStripMenuItem");
        App.Run(() =>
        {
            var f = Application.OpenForms.OfType<setViewForm>().Last();
            Func<string, TextBox> tb = n => (TextBox)typeof(setViewForm).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            // Typing 2 s and 4 s: at 100 samples per second the view starts at sample 200 (xBase
            // -200) and spans 200 samples across the width.
            tb("tbLeft").Text = "2";
            tb("tbRight").Text = "4";
            ((Button)typeof(setViewForm).GetField("btApply", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
            f.Close();
        });
        Assert.Equal(-200, mainView.xBase);
        Assert.Equal(App.Run(() => App.MV.graphContainer.ClientRectangle.Width) / 200f, mainView.xScale, 4);
    }

    [Fact]
    public void ViewSwitchesChangeWhatTheyName()
    {
        ScriptCommandTests.Load();
        // Moving the pointer over a channel first makes it the active one, which some of these
        // items act on.
        App.Run(() => Mouse(App.MV.gpList[1], "MouseMove", 100, b: MouseButtons.None));
        var cases = new (string item, Func<object> state)[]
        {
            ("ygridTSI", () => graphPanel.yGridMode), ("tsYgrid", () => graphPanel.yGridMode),
            ("autoscaleTSI", () => graphPanel.scaleMode), ("tcYscale", () => graphPanel.scaleMode),
            ("tsShowFills", () => graphPanel.drawFills), ("tsShowMarks", () => graphPanel.showSelection),
            ("tsMarksStyle", () => graphPanel.showSelectionCorrespondingOnly), ("tsEnableMarksMovement", () => graphPanel.marksPositionLocked),
            ("vvb", () => graphPanel.showSelection), ("výběryPouzeZdrojKanáluToolStripMenuItem", () => graphPanel.showSelectionCorrespondingOnly),
            ("zobrazovatPravíToolStripMenuItem", () => graphPanel.showTrace), ("zobrazovatHodnotuToolStripMenuItem", () => graphPanel.showTraceNumbers),
            ("zobrazovatMinAMaxHodnotuToolStripMenuItem", () => graphPanel.showTraceLimitNumbers),
        };
        // Each item must change its state on the first click. For a menu item with a bool state,
        // its check mark must match the new value.
        foreach (var c in cases)
        {
            object before = c.state();
            App.Click(c.item);
            Assert.NotEqual(before, c.state());
            if (App.Field<ToolStripItem>(c.item) is ToolStripMenuItem mi && before is bool)
                Assert.Equal(c.state(), App.Run(() => mi.Checked));
            // The second click is expected to restore only bool states. Enum modes such as the
            // Y-grid mode may step through more than two values, so they are not compared.
            App.Click(c.item);
            if (before is bool) Assert.Equal(before, c.state());
        }
    }

    [Fact]
    public void F8NamesEachYGridModeInTheStatusStrip()
    {
        ScriptCommandTests.Load();
        // One click per enum value, so every Y-grid mode is named once in the status strip text.
        foreach (var _ in Enum.GetValues(typeof(graphPanel.yGridModes)))
        {
            App.Click("ygridTSI");
            Assert.Equal("Y-grid:  " + graphPanel.yGridMode + " (F8)", App.Run(() => App.Field<ToolStripItem>("tsYgrid").Text));
        }
    }

    [Fact]
    public void AMarkMadeWithTheMouseIsKeptAndTheContextMenuEditsItWithUndoAndRedo()
    {
        ScriptCommandTests.Load(5000);
        // With xBase 0 and xScale 1, a pixel x on the panel is sample x, so the mouse positions
        // below are the expected mark indices.
        App.Run(() => App.MV.setView(0, 1));
        var a = Ch(1); var b = Ch(2);
        App.Run(() =>
        {
            Mouse(a, "MouseMove", 100, b: MouseButtons.None);
            mainView.shiftKey = true;
            // A shift-drag from 100 to 150 makes a mark on channel a.
            Mouse(a, "MouseDown", 100); Mouse(a, "MouseMove", 150); Mouse(a, "MouseUp", 150);
            mainView.shiftKey = false;
            mainView.shiftKey = true;
            // A shift-click without a drag makes a second mark starting at 300.
            Mouse(a, "MouseDown", 300); Mouse(a, "MouseUp", 300);
            mainView.shiftKey = false;
        });
        Assert.Equal(2, graphPanel.selectionAreas.Count);
        Assert.Equal(new[] { 100, 150 }, new[] { graphPanel.selectionAreas[0].leftIndex, graphPanel.selectionAreas[0].rightIndex });
        Assert.Same(a, graphPanel.selectionAreas[0].linkedChannel);

        // Pointing at x 120 on b places the pointer inside the 100–150 mark, so the context
        // actions target that mark. Here the mark is relinked to b.
        App.Run(() => { Mouse(b, "MouseMove", 120, b: MouseButtons.None); App.Field<ToolStripItem>("markerSetParentage").PerformClick(); });
        Assert.Same(b, graphPanel.selectionAreas[0].linkedChannel);
        App.Run(() => { Mouse(b, "MouseMove", 120, b: MouseButtons.None); App.Field<ToolStripItem>("markerDeleteItem").PerformClick(); });
        Assert.Equal(300, graphPanel.selectionAreas.Single().leftIndex);
        // Undo history so far: S0 (both marks on a), S1 (first mark on b), S2 (first mark
        // deleted). This undo returns to S1.
        App.Click("undoToolStripMenuItem1");
        Assert.Equal(2, graphPanel.selectionAreas.Count);
        App.Click("markerDeleteAllItem");
        Assert.Empty(graphPanel.selectionAreas);
        // Delete-all made S3. The first undo returns to S1 and the second to S0, where the mark is
        // linked to a again.
        App.Click("undoToolStripMenuItem1");
        App.Click("undoToolStripMenuItem1");
        Assert.Same(a, graphPanel.selectionAreas[0].linkedChannel);
        // Two redos step forward again through S1 to S3, the empty list.
        App.Click("redoToolStripMenuItem");
        App.Click("redoToolStripMenuItem");
        Assert.Empty(graphPanel.selectionAreas);
    }

    [Fact]
    public void OneUndoTakesBackAMarkMadeWithTheMouseAndAcceptedInMarkerEdit()
    {
        ScriptCommandTests.Load(5000);
        // Clearing the marks and registering an undo gives a known empty state to go back to.
        App.Run(() => { App.MV.setView(0, 1); graphPanel.selectionAreas.Clear(); mainView.registerUndo(); });
        var a = Ch(1);
        App.Run(() =>
        {
            Mouse(a, "MouseMove", 100, b: MouseButtons.None);
            mainView.shiftKey = true;
            Mouse(a, "MouseDown", 100); Mouse(a, "MouseMove", 150); Mouse(a, "MouseUp", 150);
            mainView.shiftKey = false;
            // A mouse mark opens the marker edit form. With these radio and check box choices,
            // accepting it is expected to change nothing more.
            var f = mainView.pluginForms.Last(); //Marker edit, set to change nothing whatever its preset holds
            ((RadioButton)f.Controls.Find("radioButton2", true).Single()).Checked = true;
            foreach (var n in new[] { "chInfo", "chbVal", "chbGroup", "chLink" }) ((CheckBox)f.Controls.Find(n, true).Single()).Checked = false;
            ((Button)f.Controls.Find("btProcess", true).Single()).PerformClick(); //Accept
        });
        Assert.Single(graphPanel.selectionAreas);
        // A single undo must take back both the mouse mark and its accepted edit together.
        App.Click("undoToolStripMenuItem1");
        Assert.Empty(graphPanel.selectionAreas);
    }

    [Fact]
    public void WebLinksGoToTheBrowserThroughXdgOpenAndTheProgramKeepsItsData()
    {
        ScriptCommandTests.Load();
        string got = Path.Combine(Path.GetTempPath(), "sp_browser_" + Guid.NewGuid().ToString("N")), browser = got + ".sh";
        File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + got + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
        Environment.SetEnvironmentVariable("BROWSER", browser); //xdg-open hands the URL to it
        foreach (var item in new[] { "reportABugToolStripMenuItem", "funcionalitySuggestionToolStripMenuItem", "citingGoToJournalArticleAboutSignalPlantToolStripMenuItem", "goToProjectWebpageToolStripMenuItem" })
            App.Click(item);
        // xdg-open starts the browser on its own, so the test polls for up to 10 s until all four
        // lines have arrived.
        for (int i = 0; i < 100 && (!File.Exists(got) || File.ReadAllLines(got).Length < 4); i++) System.Threading.Thread.Sleep(100);
        Assert.Equal(new[] { "http://iopscience.iop.org/article/10.1088/0967-3334/37/7/N38", "http://www.project-site.example", "https://docs.google.com/forms/d/1ha5WvvisCAGaRXQdjS_1T6GDfGGc_aUfk-uXbE39xGA/viewform?c=0&w=1",
            "https://docs.google.com/forms/d/FORM_ID/viewform?c=0&w=1" }, File.ReadAllLines(got).OrderBy(l => l, StringComparer.Ordinal));
        // Opening the links must not drop or reload the loaded channels.
        Assert.Equal(4, App.Run(() => App.MV.gpList.Count));
    }

    [Fact]
    public void PanelsMarkersListsTheMarks()
    {
        ScriptCommandTests.Load();
        mainView.processCommand("GENMARKS DELAY(200)");
        App.Click("značkyToolStripMenuItem");
        App.Run(() =>
        {
            // The marker panel is expected to list three marks in its grid after the GENMARKS
            // command.
            Assert.Equal(3, mainView.tagForm.dgw.Rows.Count);
            mainView.tagForm.Close();
        });
    }

    [Fact]
    public void ExportedMarkersReadBackIntoTheSameMarksAndOpeningASelLeavesSavePossible()
    {
        // The data folder's name contains a dot, so the .sel file must be named from the data
        // file's own extension and not from the folder's.
        string dir = Path.Combine(Path.GetTempPath(), "mw.dotted");
        string file = ScriptCommandTests.Load(dir: dir);
        mainView.processCommand("GENMARKS DELAY(300)");
        // Moving one mark to another channel makes the round trip check channel links as well as
        // positions.
        graphPanel.selectionAreas[1].linkedChannel = Ch(2);
        // Each mark is recorded as its left index joined to its channel name, which is compared
        // after each reload.
        var before = graphPanel.selectionAreas.Select(s => s.leftIndex + s.linkedChannel.channelName).ToList();
        string sel = Path.ChangeExtension(file, ".sel");
        globalVariables.setVar("@LOAD_START_SAMPLE", null); //left by a segment of a file that an earlier test opened
        // The dialog's proposed name is accepted as it is, and the export is expected to appear as
        // the .sel file beside the data.
        AnswerFileDialog();
        App.Click("exportMarkersToolStripMenuItem");
        Assert.True(File.Exists(sel));

        // Marks are cleared first so that only the import can restore them.
        App.Run(() => graphPanel.selectionAreas.Clear());
        AnswerFileDialog(sel);
        App.Click("importMarkersToolStripMenuItem");
        Assert.Equal(before, graphPanel.selectionAreas.Select(s => s.leftIndex + s.linkedChannel.channelName));

        // Opening a .sel directly asks about importing marks. Answering No must still leave the
        // same marks in place.
        App.WhenOpen<Form>(f => ((Form)f).DialogResult = DialogResult.No, f => f.Text == "Import marks");
        App.Open(sel);
        Assert.Equal(before, graphPanel.selectionAreas.Select(s => s.leftIndex + s.linkedChannel.channelName));
        // The sample frequency must survive opening the .sel, and no IO worker may stay set, so
        // saving is still possible afterwards.
        Assert.NotEqual(float.NaN, mainView.sampleFrequency);
        Assert.Null(typeof(mainView).GetField("currentIOworker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(App.MV));
    }

    [Fact]
    public void ChannelListShowsTheSelectedChannelsAndItsFilterSelectsByName()
    {
        ScriptCommandTests.Load();
        App.Run(() =>
        {
            // A filter of names separated by | selects V1 and V6, the list's second and fourth
            // entries.
            App.Field<TextBox>("tbFilter").Text = "V1|V6";
            Assert.Equal(new[] { 1, 3 }, App.MV.lbChannels.SelectedIndices.Cast<int>());
            // The list's MouseUp handler shows only the selected channels and hides the rest.
            Handler("lbChannels_MouseUp", null);
            Assert.Equal(new[] { false, true, false, true }, App.MV.gpList.Select(g => g.Visible));
            App.MV.lbChannels.ClearSelected();
            // With nothing selected, the handler is called again so it applies an empty selection.
            Handler("lbChannels_MouseUp", null);
        });
    }

    [Fact]
    public void ChannelMenuClonesSwitchesValidityAndDeletesWithTheListInStep()
    {
        ScriptCommandTests.Load();
        Action<int, string> click = (i, item) => App.Run(() =>
        {
            Mouse(App.MV.gpList[i], "MouseMove", 100, b: MouseButtons.None); //the channel under the pointer is the active one
            App.Field<ToolStripItem>(item).PerformClick();
        });
        // The clone of V1 is inserted just above it, which moves V1 to index 2 and V2 to index 3.
        click(1, "createChannelFromDatacacheToolStripMenuItem");
        Assert.Equal(new[] { "Elapsed time", "CLONE_V1", "V1", "V2", "V6" }, ListItems());
        // Index 2 is now V1, so its validity is switched.
        click(2, "switchChannelValidityToolStripMenuItem");
        Assert.False(Ch(2).isChannelValid);
        App.WhenOpen<Form>(f => f.DialogResult = DialogResult.OK, f => f.Text == "Question");
        // Index 3 is V2. The confirmation is answered OK, and the list must lose V2 in step with
        // the panels.
        click(3, "deleteChnnelToolStripMenuItem");
        Assert.Equal(new[] { "Elapsed time", "CLONE_V1", "V1", "V6" }, ListItems());
        App.Run(() => Assert.Equal(ListItems(), App.MV.gpList.Select(g => g.channelName)));
    }

    [Fact]
    public void RightDraggingAPanelOutOfItsTopOrBottomMovesItThere()
    {
        ScriptCommandTests.Load();
        Action<int, int> drag = (i, y) => App.Run(() =>
        {
            var gp = App.MV.gpList[i];
            // Right-button down, move and up at the same y move the panel to wherever y lands
            // among the panels.
            foreach (var what in new[] { "MouseDown", "MouseMove", "MouseUp" }) Mouse(gp, what, 300, y, MouseButtons.Right);
        });
        Func<string[]> order = () => App.Run(() => App.MV.gpList.Select(g => g.channelName).ToArray());
        // Starting order Elapsed time, V1, V2, V6: V2 at index 2 moves to the top.
        drag(2, -10000); //far above the top panel
        Assert.Equal(new[] { "V2", "Elapsed time", "V1", "V6" }, order());
        drag(3, 10000); //below the bottom panel, which stays where it is
        Assert.Equal(new[] { "V2", "Elapsed time", "V1", "V6" }, order());
        // V2, now at index 0, moves to the bottom.
        drag(0, 10000); //far below the bottom panel
        Assert.Equal(new[] { "Elapsed time", "V1", "V6", "V2" }, order());
    }

    [Fact]
    public void CopyPicturePutsTheChannelOnTheClipboard()
    {
        ScriptCommandTests.Load();
        App.Run(() =>
        {
            // Clearing first means the assertion cannot pass on an image left by an earlier copy.
            Clipboard.Clear();
            Mouse(App.MV.gpList[1], "MouseMove", 100, b: MouseButtons.None);
            App.Field<ToolStripItem>("copyToClipboardToolStripMenuItem").PerformClick();
            Assert.True(Clipboard.ContainsImage());
        });
    }

    [Fact]
    public void CacheMenuOnTheNameSwitchesTheActiveCache()
    {
        ScriptCommandTests.Load();
        // Integrating V2 gives it a further data cache to choose from.
        mainView.processCommand("INTEGRATE CHANNEL(V2)");
        var gp = Ch(2);
        App.Run(() =>
        {
            Mouse(gp, "MouseMove", 100, 20, MouseButtons.None);
            // Moving to the panel's top-left corner, over its name, switches its context menu to
            // the cache menu.
            Mouse(gp, "MouseMove", 2, 2, MouseButtons.None);
            var menu = App.Field<ContextMenuStrip>("contextMenuCache");
            Assert.Same(menu, gp.ContextMenuStrip);
            // Clicking the first item makes cache 0 the active one.
            menu.Items[0].PerformClick();
        });
        Assert.Equal(0, gp.currentDataChace);
    }

    [Fact]
    public void FileSaveHandsTheChosenAbsolutePathToTheSavePlugin()
    {
        ScriptCommandTests.Load(20);
        // Wraps the test save plugin as the program's plugins do: the assembly path plus the index
        // of its type among the types getNumTypes lists.
        var gp = new generalPlugin(typeof(SVP_TestSave).Assembly.Location, Array.IndexOf(generalPlugin.getNumTypes(typeof(SVP_TestSave).Assembly.Location), typeof(SVP_TestSave)));
        App.Run(() => App.MV.ioPlugins.Add(gp));
        try
        {
            string path = Path.Combine(Path.GetTempPath(), "mw_save.tsv");
            // The file dialog is answered with an absolute path, which the save plugin must
            // receive unchanged.
            AnswerFileDialog(path);
            App.Click("saveToolStripMenuitem");
            Assert.Equal(path, SVP_TestSave.savedTo);
        }
        finally { App.Run(() => App.MV.ioPlugins.Remove(gp)); }
    }
}
