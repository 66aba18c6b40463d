/*
 * Handles how channels are chosen and how the image computation starts. Channels come from
 * drag-and-drop of a name or from a selection dialog. Each name is resolved through mv.getGPbyName
 * into linkedChannels, and each change refreshes the controls and repaints. The process button
 * starts bgw when it is idle and cancels it otherwise.
 */
using System;
using System.Data;
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    #region small functions and event handlers (2)
    private void doPreviewWork()
    {
      pbx.Refresh();
    }

    private void btChannels_DragDrop(object sender, DragEventArgs e)
    {
      string s = e.Data.GetData(DataFormats.Text).ToString();
      try
      {
        linkedChannels.Add(mv.getGPbyName(s));
        refrControls();
        doPreviewWork();
      }
      catch (Exception ex)
      {
        mainView.log(ex, "Error while drag&drop", this);
        MessageBox.Show("Error:" + ex.Message);
      }
    }

    private void btChannels_DragEnter(object sender, DragEventArgs e)
    {
      string s = e.Data.GetData(DataFormats.Text)?.ToString();
      // Copy is offered only when the dragged text resolves to a channel, so other drops are
      // refused.
      if ((mv.getGPbyName(s) != null)) e.Effect = DragDropEffects.Copy;
      else
        e.Effect = DragDropEffects.None;
    }

    private void btChannels_Click(object sender, EventArgs e)
    {
      selectChannelForm scf = new selectChannelForm();
      scf.regenerateList(linkedChannels);
      if (scf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // Confirming the dialog replaces the whole list with the selected items.
        linkedChannels.Clear();
        for (int i = 0; i < scf.lv.SelectedItems.Count; i++)
        {
          linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
        }
        refrControls();
        doPreviewWork();
      }
    }


    private void btProcess_Click(object sender, EventArgs e)
    {
      if (!bgw.IsBusy)
      {
        // Clearing the bitmap makes the paint handler show progress instead of the previous
        // result.
        resultBitmap = null;
        bgw.RunWorkerAsync();
      }
      else
        bgw.CancelAsync();
      refrControls();
    }
    #endregion
  }
}
