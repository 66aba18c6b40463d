/*
 * Implements a WinForms plugin control that reports its identity through string getters and
 * handles user actions for a multichannel amplitude-to-color display. When a preset is loaded,
 * presetLoaded refreshes the controls and starts the background worker bgw. The Load handler takes
 * the first open form as mainView and fills the color-map combo from mainView.jetMaps. The
 * remaining handlers copy or save resultBitmap, copy the picture box size into the grid-size
 * fields and apply a marker filter chosen in selectMarkersForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    #region plugin identification 
    public string getDeveloperInfo()
    {
      return "A. Author, Example Lab, 2015";
    }

    public string getDescription()
    {
      return "Multichannel amplitude -> color display";
    }

    public string getCategory()
    {
      return "Analysis";
    }

    public string getName()
    {
      return "AmpToColor";
    }

    public void doExternalRefresh()
    {
    }

    public void presetBeforeLoaded()
    {
    }

    public void presetLoaded()
    {
      refrControls();
      // The IsBusy check is needed because BackgroundWorker.RunWorkerAsync throws
      // InvalidOperationException if the worker is already running.
      if (!bgw.IsBusy) bgw.RunWorkerAsync();
    }

    #endregion

    #region global vars
    /// <summary>
    /// The number of entries here sets each channel's row height in exactY.
    /// </summary>
    private List<graphPanel> linkedChannels = new List<graphPanel>();

    public string helpNamedDest = "SignalPlant.indd:AmpToColor:343"; // název odkazu (pokud je nalinkováno, jinak prázdný)
    public string helpFile = "SignalPlant.pdf"; // kam se to mám dívat
    private ManualResetEvent COMRE = new ManualResetEvent(false);

    #endregion

    #region other event handlers
    private void SVP_plugin_v3_Load(object sender, EventArgs e)
    {
      // When the control is not placed on a form, mv stays unset and the color-map combo stays
      // empty.
      if (this.ParentForm != null)
      {
        // The cast throws InvalidCastException if the first open form is not a mainView.
        mv = (mainView)Application.OpenForms[0];

        for (int i = 0; i < mainView.jetMaps.Count; i++)
          cbJet.Items.Add(mainView.jetMaps[i]);

        // selectedJetMap, 4 by default, must be lower than jetMaps.Count for this assignment to
        // succeed.
        if (mainView.jetMaps.Count > 0)
          cbJet.SelectedIndex = selectedJetMap;
      }
    }

    private void cbJet_SelectedIndexChanged(object sender, EventArgs e)
    {
      selectedJetMap = cbJet.SelectedIndex;
    }

    private void button1_Click(object sender, EventArgs e)
    {
      // Nothing is copied until a bitmap has been produced.
      if (resultBitmap != null) Clipboard.SetImage(resultBitmap);
    }

    private void btSet11_Click(object sender, EventArgs e)
    {
      // NumericUpDown.Value throws ArgumentOutOfRangeException when the picture box size falls
      // outside the spinner's Minimum/Maximum.
      nudGW.Value = pbx.Width;
      nudGH.Value = pbx.Height;
    }

    private void pbx_Resize(object sender, EventArgs e)
    {
      pbx.Refresh();
    }

    void exportImage(string filename)
    {
      resultBitmap.Save(filename);
    }

    private void button3_Click(object sender, EventArgs e)
    {

    }

    private void button2_Click(object sender, EventArgs e)
    {
      // The suggested name is the base name of the current file with a png extension, so
      // "rec01.edf" becomes "rec01.png".
      sfd.FileName = Path.GetFileNameWithoutExtension(mainView.currentFile) + ".png";
      if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        exportImage(sfd.FileName);
    }

    private void chbXaxis_CheckedChanged(object sender, EventArgs e)
    {
      refrControls();
    }

    private void rbActView_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void rbAllData_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void pbx_MouseMove(object sender, MouseEventArgs e)
    {

    }





    /// <summary>
    /// Snaps a pixel y to the top edge of the channel row that contains it. For example, with
    /// topBorder 30, gHeight 400 and 4 channels, the row height is 100, and y=275 gives
    /// 245/100*100+30 = 230. Integer division truncates toward zero, so y=20 gives 30. At least one
    /// linked channel is required, and gHeight must be no smaller than the channel count, or the
    /// divisor is zero.
    /// </summary>
    public int exactY(int y)
    {
      int tmpY = y - topBorder;
      int actH = gHeight / linkedChannels.Count;
      return (tmpY / actH) * actH + topBorder;
    }
    #endregion

    private void pbx_MouseDown(object sender, MouseEventArgs e)
    {
    }

    private void pbx_MouseUp(object sender, MouseEventArgs e)
    {

    }

    private void button3_Click_1(object sender, EventArgs e)
    {
      selectMarkersForm smf = new selectMarkersForm();
      // The dialog opens with the previous filter. Cancelling leaves sms and currentFilter
      // unchanged.
      smf.setFilter(currentFilter);

      if (smf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        sms = smf.result;
        currentFilter = smf.filter;
        refrControls();
      }
    }
  }
}
