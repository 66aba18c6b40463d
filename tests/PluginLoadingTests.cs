/*
 * Drives the running viewer through the App helper. It checks that the Plugins menu and the
 * open-file filter come from the plug-in DLLs, and that TXT files load with their channels and
 * rate, including a renamed time column and one in seconds. It also checks the Variables plug-in,
 * the recent-files menu and an unknown extension. UI state is read mostly inside App.Run. Dialogs
 * expected during a load are answered by handlers registered with App.WhenOpen before the file is
 * opened.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using Xunit;

public class PluginLoadingTests
{
    [Fact]
    public void PluginsMenuAndOpenFilterComeFromThePluginDlls()
    {
        App.Run(() =>
        {
            var menu = App.Field<ToolStripMenuItem>("plugmenu");
            var maintenance = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Maintenance");
            Assert.Contains(maintenance.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "Variables");
            // Every plug-in must appear as an item named after it, under the submenu named after
            // its category.
            Assert.All(App.MV.plugins, p => Assert.Contains(menu.DropDownItems.OfType<ToolStripMenuItem>().Single(c => c.Text == p.category).DropDownItems.Cast<ToolStripItem>(), i => i.Text == p.name));
            Assert.Contains("TXT file|*.txt", App.Field<OpenFileDialog>("openFileDialog").Filter);
            Assert.Contains(".txt", mainView.recognizableExtensions);
        });
    }

    [Fact]
    public void OpensATxtFileWithItsChannelsAndFrequency()
    {
        App.Open(App.WriteTxt(300, 500));
        App.Run(() =>
        {
            // The time column comes first, then the three data channels written by WriteTxt.
            Assert.Equal(new[] { "Elapsed time", "A", "B", "C" }, App.MV.gpList.Select(g => g.channelName));
            Assert.Equal(App.MV.gpList.Select(g => g.channelName), App.MV.lbChannels.Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(500, mainView.sampleFrequency);
            // gpList[3] is channel C, and its first data cache holds all 300 written samples.
            Assert.Equal(300, App.MV.gpList[3].dataCache[0].data.Count);
            Assert.All(App.MV.gpList, g => Assert.Same(App.MV.graphContainer, g.Parent));
        });

        string time = App.WriteTxt(300, 500), secs = Path.ChangeExtension(time, ".s.txt"); // a time column named Time, as hh:mm:ss and in seconds
        File.WriteAllText(time, File.ReadAllText(time).Replace("'Elapsed time'", "'Time'"));
        File.WriteAllLines(secs, new[] { "Time,A", "seconds,mV" }.Concat(Enumerable.Range(0, 300).Select(i => (i / 500.0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "," + i)));
        // Both files go through the same load: up to three dialogs are closed, then the channel
        // names, rate and time values are checked.
        foreach (string file in new[] { time, secs })
        {
            for (int i = 0; i < 3; i++) // an error or warning, the frequency not found, loading aborted
                App.WhenOpen<Form>(f => f.Close(), f => mainView.currentFile == file && App.Field<object>("currentIOworker") != null && (f is inputForm || f.GetType().Name == "MessageBoxForm"));
            // The handlers above match only forms that open while this file is current and an IO
            // worker exists, so dialogs from other loads are left alone.
            App.Open(file);
            App.Run(() => Assert.Equal(new[] { "Time", "A" }, App.MV.gpList.Take(2).Select(g => g.channelName)));
            Assert.Equal(500, mainView.sampleFrequency);
            // Expected time values: the hh:mm:ss file reads in milliseconds, 2 per sample at 500
            // Hz (sample 3 gives 6), and the seconds file reads in seconds (sample 3 gives 0.006).
            Assert.Equal(Enumerable.Range(0, 300).Select(i => file == time ? 2f * i : i / 500f), App.Run(() => App.MV.gpList[0].dataCache[0].data.ToArray()));
        }
    }

    [Fact]
    public void VariablesPluginShowsTheLoadedFilename()
    {
        string file = App.WriteTxt(50, 100);
        App.Open(file);
        App.Run(() =>
        {
            var maintenance = App.Field<ToolStripMenuItem>("plugmenu").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Maintenance");
            // The click opens the plug-in window, which becomes the last entry of pluginForms.
            maintenance.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Variables").PerformClick();
            var form = mainView.pluginForms.Last();
            Assert.True(form.Visible);
            var grid = form.Controls.Find("dgw", true).OfType<DataGridView>().Single();
            // Some grid cell must show the loaded file's full path.
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Cells.Cast<DataGridViewCell>().Any(c => file.Equals(c.Value?.ToString())));
            form.Close();
        });
    }

    [Fact]
    public void AnOpenedFileIsOfferedUnderOpenPrevious()
    {
        string file = App.WriteTxt(40, 200);
        App.Open(file);
        // Clearing first makes sure the 4 channels checked below come from the reopen, not from
        // the first load.
        App.Run(() => App.MV.clearAllData());
        // The recent-files item for this path is found by its Tag.
        App.Run(() => App.Field<ToolStripMenuItem>("openLastFiles").DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == file).PerformClick());
        App.Run(() => Assert.Equal(4, App.MV.gpList.Count));
        Assert.Equal(file, mainView.currentFile);
    }

    [Fact]
    public void AnUnknownExtensionSaysSoAndTheProgramStaysUsable()
    {
        string file = Path.Combine(Path.GetTempPath(), "unknown.xyz");
        File.WriteAllText(file, "1");
        string said = null;
        // The handler is registered before Open so that the cancel message is caught and closed,
        // with its text kept for the assert below.
        App.WhenOpen<Form>(f => { said = App.TextOf(f); f.Close(); }, f => f.Text == "Loading canceled");
        App.Open(file);
        // The empty fallback makes a missing dialog fail the Contains check instead of throwing.
        Assert.Contains("Plugin for .xyz was not found", said ?? "");
        // A later TXT load must still succeed after the failed one.
        App.Open(App.WriteTxt(20, 100));
        App.Run(() => Assert.Equal(4, App.MV.gpList.Count));
    }
}
