/*
 * Flags channels whose kurtosis stands out. button4 disables itself and starts bgw2. The worker
 * computes a statistics object for each linked channel, using the samples inside the marks in sms,
 * or all cached data when there are none. The kurtoses of all channels are then summarised into
 * average, deviation and median. Channels above a threshold (median times MED x, or the fixed
 * value) go into suspiciousChannels, which the paint handler shades orange. On completion, the bar
 * is reset, the button is re-enabled and the box is repainted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using signalViewer;
using System.Linq;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    #region kurt
    private void button4_Click(object sender, EventArgs e)
    {
      if (!bgw2.IsBusy)
      {

        button4.Enabled = false;
        bgw2.RunWorkerAsync();
      }
    }

    private void bgw2_DoWork(object sender, DoWorkEventArgs e)
    {
      globalKurtAVG = 0f;
      globalKurtSTD = 0f;

      // This is the progress denominator: 4 channels and 5 marks give 20 blocks, so 7 finished
      // blocks report 35%.
      int totalBLocks = linkedChannels.Count * sms.Count;
      int blocksDone = 0;

      // There is one slot per channel, and each parallel iteration writes only its own index.
      chanStats = new statistics[linkedChannels.Count];
      Parallel.For(0, linkedChannels.Count, ch =>
      {
        graphPanel gp = linkedChannels.ElementAt(ch);
        dataCacheLevel dcl = gp.dataCache[gp.currentDataChace];
        if (sms.Count == 0)
        {
          chanStats[ch] = new statistics(null, dcl.data, 0, 0, "");
        }
        else
        {
          List<float> vallsToShow = new List<float>();
          //kurt loop
          foreach (selectionMember sm in sms)
          {
            // Each block covers rightIndex - leftIndex samples starting at leftIndex, and all
            // marked blocks of a channel are concatenated before the statistics are taken.
            float[] subSetD = new float[sm.rightIndex - sm.leftIndex];
            dcl.data.CopyTo(sm.leftIndex, subSetD, 0, subSetD.Length);
            vallsToShow.AddRange(subSetD);
            // Interlocked is used because the iterations run on several threads at once.
            Interlocked.Increment(ref blocksDone);
            int percentDone = (int)(100f * (float)blocksDone / (float)totalBLocks);
            bgw2.ReportProgress(percentDone);
          }
          chanStats[ch] = new statistics(null, vallsToShow, 0, 0, "");
        }
      });
      //new stats by kurt
      List<float> allKurts = new List<float>();
      foreach (statistics s in chanStats)
      {
        allKurts.Add(s.kurtosis);
      }
      var kurtStats = new statistics(null, allKurts, 0, 0, "");
      this.globalKurtAVG = kurtStats.avg;
      this.globalKurtSTD = kurtStats.dev;
      this.globalKurtMED = kurtStats.med;
      // For example, a median of 3 with MED x 10 gives a threshold of 30, and choosing Fixed
      // replaces it with nudFixThr.
      kurtThreshold = globalKurtMED * (float)nudMedX.Value;
      if (rbTFixed.Checked) kurtThreshold = (float)nudFixThr.Value;

      suspiciousChannels = new List<graphPanel>();
      for (int i = 0; i < chanStats.Length; i++)
      {
        // A channel must be strictly above the threshold to be flagged.
        if (chanStats[i].kurtosis > kurtThreshold) suspiciousChannels.Add(linkedChannels[i]);
      }
    }

    private void bgw2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      pgb.Value = 0;
      button4.Enabled = true;
      pbx.Refresh();
    }

    private void bgw2_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pgb.Value = e.ProgressPercentage;
    }
    #endregion
  }
}
