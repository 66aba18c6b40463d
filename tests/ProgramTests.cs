/*
 * Checks the main window's start-up controls and the actions of the status-strip labels and the
 * About and settings menu items. Private controls are reached through App.Field and clicked
 * through App.Click, and any dialog is answered ahead of time with App.WhenOpen.
 */
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void StartsWithMenusAndStatusStrip()
    {
        var menu = App.Field<MenuStrip>("menuStrip1");
        var status = App.Field<StatusStrip>("stStr");
        App.Run(() =>
        {
            // The main view must be the first open form.
            Assert.Same(App.MV, Application.OpenForms[0]);
            Assert.True(menu.Visible && status.Visible);
            Assert.Contains(menu.Items.Cast<ToolStripItem>(), i => i.Text == "File");
            Assert.Contains(status.Items.Cast<ToolStripItem>(), i => i.Text.StartsWith("Sampling frequency"));
        });
    }

    [Fact]
    public void AboutOpensTheAboutForm()
    {
        bool seen = false;
        App.WhenOpen<AboutForm>(f => { seen = true; f.Close(); });
        App.Click("aboutSignalPlantToolStripMenuItem");
        Assert.True(seen);
    }

    [Fact]
    public void SamplingFrequencyLabelAsksForANumber()
    {
        float before = mainView.sampleFrequency;
        App.WhenOpen<inputForm>(f => { f.tb.Text = "250"; f.DialogResult = DialogResult.OK; });
        App.Click("sfLabel");
        // The static sample frequency takes the typed value, and the label shows it.
        Assert.Equal(250, mainView.sampleFrequency);
        Assert.Contains("250", App.Field<ToolStripItem>("sfLabel").Text);

        // Text that is not a number leaves the frequency at 250.
        App.WhenOpen<inputForm>(f => { f.tb.Text = "abc"; f.DialogResult = DialogResult.OK; });
        App.Click("sfLabel");
        Assert.Equal(250, mainView.sampleFrequency);
        // The frequency is static, so the earlier value is put back for the tests that follow.
        mainView.sampleFrequency = before;
    }

    [Fact]
    public void UnitsLabelCyclesTheTimeUnits()
    {
        var seen = Enumerable.Range(0, 4).Select(_ =>
        {
            App.Click("unitsLabel");
            return App.Field<ToolStripItem>("unitsLabel").Text;
        }).ToList();
        // Both lists are sorted, so the starting unit does not matter; four distinct texts in four
        // clicks show that every unit comes round once.
        Assert.Equal(new[] { "T", "ms", "us", "ns" }.Select(u => "Units: " + u).OrderBy(x => x), seen.OrderBy(x => x));
    }

    [Fact]
    public void SettingsOpensADialogOverTheSettings()
    {
        bool seen = false;
        App.WhenOpen<settingsForm>(f => { seen = true; f.Close(); });
        App.Click("nastaveníToolStripMenuItem");
        Assert.True(seen);
    }
}
