/*
 * Keeps the plugin's buttons and options in step with the linked channels, the background worker's
 * state and the mark filter, then repaints the preview.
 */
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  partial class SVP_ColorAmp
  {
    #region small funcions and event handlers
    private void refrControls()
    {
      btChannels.Text = "";
      if (linkedChannels.Count == 0) btChannels.Text = "Drag a channel here or click";
      if (linkedChannels.Count == 1) btChannels.Text = "Channel : " + linkedChannels[0].channelName;
      if (linkedChannels.Count > 1) btChannels.Text = linkedChannels.Count.ToString() + " channels are choosed";
      btProcess.Enabled = linkedChannels.Count > 0;

      // The process button has three labels: idle shows Process, running shows Cancel, and running
      // with a cancel request pending shows a wait message.
      if ((bgw.IsBusy) && (bgw.CancellationPending)) btProcess.Text = "Wait for cancellation";
      if ((bgw.IsBusy) && (!bgw.CancellationPending)) btProcess.Text = "Cancel";
      if (!bgw.IsBusy) btProcess.Text = "Process";

      btMarks.Text = "Marks: " + sms.Count.ToString() + "\r\n Filter: " + currentFilter;

      nudInt.Enabled = chbXaxis.Checked;
      chbGLines.Enabled = chbXaxis.Checked;

      pbx.Refresh();
    }
    #endregion
  }
}
