/*
 * Relays bgw progress to the bar and to bgwPercentDone, which paint shows; on completion it resets
 * the bar and button labels.
 */
using System.ComponentModel;
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      bgwPercentDone = e.ProgressPercentage;
      pgb.Value = e.ProgressPercentage;
      pbx.Refresh();
    }

    void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      refrControls();
      pgb.Value = 0;
    }
  }
}
