/*
 * Builds and shows a colour-amplitude image, with one horizontal band per linked channel.
 * bgw_DoWork copies each channel's samples for the chosen time range and takes their average and
 * relative peak. It reduces each channel to one value per pixel column by block maximum or block
 * average, scales that by sensitivity over the largest relative peak, and paints the columns
 * through the selected jet map. It also adds names, a title, time labels or ticks, and mark
 * overlays into resultBitmap. pbx_Paint shows a prompt until that bitmap exists, then stretches it
 * and overlays selections and suspicious channels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using signalViewer;
using System.Linq;


namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    #region subclasses
    /// <summary>
    /// Pairs a range of elements with the pixel rows that paint fills for it.
    /// </summary>
    private class selection
    {
      public int startElelement;
      public int endElement;
      public int startPixel;
      public int endPixel;
      public selection(int start, int end, int pixStart, int pixEnd)
      {
        startElelement = start;
        endElement = end;
        startPixel = pixStart;
        endPixel = pixEnd;

      }
    }
    #endregion

    #region private global vars




    /// <summary>
    /// Filled by the marker dialog together with marksFilter.
    /// </summary>
    private List<selectionMember> marksList;
    private object result;
    /// <summary>
    /// This is the last reported percentage, shown as "00.0" while bgw is busy.
    /// </summary>
    private float bgwPercentDone = 0f;
    /// <summary>
    /// Null means there is no result yet; it is cleared each time processing starts.
    /// </summary>
    private Bitmap resultBitmap;



    #endregion

    #region draw functions
    private void pbx_Paint(object sender, PaintEventArgs e)
    {

      // The checks run in order: no channels, then work in progress, then no result; only after
      // all three does the image get drawn.
      if ((linkedChannels == null) || (linkedChannels.Count == 0))
      {
        e.Graphics.DrawString("Please attach any channels first", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
        return;
      }

      if (bgw.IsBusy)
      {
        e.Graphics.DrawString("Working " + bgwPercentDone.ToString("00.0") + "%", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
        return;
      }

      if (resultBitmap == null)
      {
        e.Graphics.DrawString("Adjust settings (optional - up) and then press PROCESS button (bottom-left)", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
        return;
      }

      try
      {
        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        // The bitmap is scaled to fill the whole box, whatever its pixel size.
        e.Graphics.DrawImage(resultBitmap, 0, 0, pbx.Width, pbx.Height);
        Pen pLeft = Pens.Black;
        Pen pBott = Pens.Black;

        // The pens turn blue or green, 2 pixels wide, when the mouse is in the left border band or
        // the bottom band of the graph.
        if (mouseX < leftBorder + leftSetBorder) pLeft = new Pen(Color.Blue, 2f);
        if (mouseY > topBorder + gHeight - bottSetBorder) pBott = new Pen(Color.Green, 2f);

        // A selection still being dragged is drawn more opaque (alpha 150), and only while
        // modyfingChannelsSelection is set.
        if ((justCreatedSelection != null) && (modyfingChannelsSelection))
        {
          Brush bGr = new SolidBrush(Color.FromArgb(150, Color.Aqua));
          int startPix = justCreatedSelection.startPixel;
          int actH = justCreatedSelection.endPixel - startPix;
          e.Graphics.FillRectangle(bGr, leftBorder, startPix, gWidth, actH);
        }

        Brush b = new SolidBrush(Color.FromArgb(50, Color.Aqua));
        // Committed selections are drawn faint (alpha 50), with aqua lines at their start and end
        // rows.
        foreach (selection sel in validChannels)
        {
          int startPix = sel.startPixel;
          int actH = sel.endPixel - startPix;
          e.Graphics.FillRectangle(b, leftBorder, startPix, gWidth, actH);
          e.Graphics.DrawLine(Pens.Aqua, leftBorder, startPix, leftBorder + gWidth, startPix);
          e.Graphics.DrawLine(Pens.Aqua, leftBorder, sel.endPixel, leftBorder + gWidth, sel.endPixel);
        }

        string st = "KURT AVG = " + globalKurtAVG.ToString() + "\tKURT STD = " + globalKurtSTD.ToString() + "\tKURT MED = " + globalKurtMED.ToString() + "\t THRESHOLD = " + kurtThreshold.ToString();

        if ((suspiciousChannels != null) && (suspiciousChannels.Count > 0))
        {
          for (int i = 0; i < linkedChannels.Count; i++)
          {
            if (suspiciousChannels.Contains(linkedChannels[i]))
            {
              // The band height uses the same integer division as the bitmap. For example, gHeight
              // 1400 with 3 channels gives 466 pixels, so channel index 2 starts at topBorder +
              // 932.
              int actH = gHeight / linkedChannels.Count;
              int startY = actH * i + topBorder;
              
              e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.Orange)), 0, startY, pbx.Width, actH);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any drawing error is written into the box instead of escaping the paint event.
        e.Graphics.DrawString("Error:" + ex.Message, SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
      }
    }
    #endregion

    #region worker
    private void bgw_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {

        // The per-channel arrays are recreated on each run, sized to the current channel count.
        multipliers = new float[linkedChannels.Count];
        avgs = new float[linkedChannels.Count];

        // The bitmap size comes from the size fields, each limited to 100..10000.
        bmpWidth = (int)nudGW.Value;
        bmpHeight = (int)nudGH.Value;
        // The graph area is the bitmap minus its borders, and each of its gWidth columns becomes
        // one drawn pixel column.
        gWidth = bmpWidth - leftBorder - rightBorder;
        gHeight = bmpHeight - topBorder - bottomBorder;

        // 0 selects block maximum and 1 selects block average; the same index picks the method
        // name in the title.
        if (rbMax.Checked) methodUsed = 0; else methodUsed = 1;

        leftData = graphPanel.leftI; rightData = graphPanel.rightI;

        // All data overrides the active view with the full range of the first channel's first
        // cache level.
        if (rbAllData.Checked) { leftData = 0; rightData = linkedChannels[0].dataCache[0].data.Count - 1; }

        // numData counts samples from leftData up to, but not including, rightData; for example,
        // 1000 samples give 999.
        numData = rightData - leftData;

        sourceData = new float[linkedChannels.Count][];
        maxData = new float[linkedChannels.Count][];

        sensitivity = (float)nudSens.Value;

        maximalMultiplier = 0f;

        //Paralelní smyčka
        Parallel.For(0, linkedChannels.Count, ch =>
        {
          // Each iteration writes only slot ch of the shared arrays.
          sourceData[ch] = new float[numData];
          linkedChannels[ch].dataCache[linkedChannels[ch].currentDataChace].data.CopyTo(leftData, sourceData[ch], 0, numData);

          avgs[ch] = sourceData[ch].Average();

          float max = sourceData[ch].Max();
          // The relative peak is (max - avg) / avg; for example, avg 2 and max 5 give 1.5. An
          // average of 0 gives infinity or NaN under float division.
          multipliers[ch] = (max - avgs[ch]) / avgs[ch];
        });

        // Dividing every channel by the largest peak puts all bands on one common scale.
        maximalMultiplier = multipliers.Max();

        bgw.ReportProgress(30);

        // This is the number of samples per pixel column; for example, 10000 samples over 1000
        // columns gives 10.
        pixelBlockSize = (float)numData / (float)gWidth;



        //Paralelní smyčka
        Parallel.For(0, linkedChannels.Count, c =>
        {
          maxData[c] = new float[gWidth];

          for (int i = 0; i < gWidth; i++)
          {
            // The block spans floor(i*size) to at least one sample further, clamped to numData.
            // For example, with a size of 2.5 and i=3, start 7.5 becomes 7, the end is 10, and the
            // length is 3.
            float start = i * pixelBlockSize;
            int end = Math.Max((int)(start + pixelBlockSize), (int)start + 1);

            start = (int)start;
            if (end >= numData) end = numData;

            int lenSource = (int)(end - start);

            float[] tmpArr = new float[lenSource];
            Array.Copy(sourceData[c], (int)start, tmpArr, 0, lenSource);

            float maxValue = 0f;

            switch (methodUsed)
            {
              case 0:
                maxValue = tmpArr.Max();
                break;
              case 1:
                maxValue = tmpArr.Average();
                break;
            }

            float difference = maxValue - avgs[c];
            // For example, with sensitivity 1, avg 2, a block value of 5 and a largest peak of
            // 1.5, the column value is 2.
            maxData[c][i] = sensitivity * difference / maximalMultiplier;
          }
        });

        bgw.ReportProgress(60);

        resultBitmap = new Bitmap(bmpWidth, bmpHeight);
        Graphics g = Graphics.FromImage(resultBitmap);

        g.Clear(Color.White);
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;


        // The band height is rounded down, so leftover pixels stay empty below the last band.
        int stepH = gHeight / linkedChannels.Count;

        string lastChannelName = "%";
        int bottomY = 0;
        bool inverseMap = chbInverse.Checked;

        int leftText = 4;

        for (int ch = 0; ch < linkedChannels.Count; ch++)
        {
          int startH = ch * stepH + topBorder;

          g.DrawString(linkedChannels[ch].channelName, SystemFonts.DefaultFont, Brushes.Black, leftBorder - leftText, startH, mainView.sfr);
          g.DrawString(linkedChannels[ch].channelName, SystemFonts.DefaultFont, Brushes.Black, leftBorder + gWidth + leftText, startH);
          Pen p = new Pen(Color.Black);

          for (int i = 0; i < maxData[ch].Length; i++)
          {
            int x = i + leftBorder;
            // Each column is a vertical line as tall as the band, coloured by the selected jet map
            // and inverted when chbInverse is checked.
            Pen pp = new Pen(mainView.jetMaps[selectedJetMap].getColor01(maxData[ch][i],inverseMap));
            g.DrawLine(pp, x, startH, x, startH + stepH);

          }

          // A separator is drawn when a name's first character differs from the previous name's.
          // "%" as the starting value usually gives the first band a line too; for example, Fp1,
          // Fp2, C3 get lines above Fp1 and C3. An empty name throws here and ends drawing through
          // the catch.
          if (linkedChannels[ch].channelName[0] != lastChannelName[0])
          {
            g.DrawLine(Pens.Black, leftBorder, startH, leftBorder + gWidth, startH);
          }

          lastChannelName = linkedChannels[ch].channelName;
          // After the loop this holds the bottom of the last band, which is used for the frame and
          // the labels.
          bottomY = startH + stepH;
        }

        string chnTit = linkedChannels[0].dataCache[linkedChannels[0].currentDataChace].name;
        string fn = signalViewer.mainView.currentFile;

        g.DrawString(fn + " | " + chnTit + " | Sensitivity = " + sensitivity.ToString() + " | Method : " + methods[methodUsed], SystemFonts.DefaultFont, Brushes.Black, bmpWidth / 2, bmpHeight - 15, mainView.sfc);

        float lessT = mainView.sampleToTime(leftData);
        float rightT = mainView.sampleToTime(rightData);
        string ltStr = lessT.ToString("G4") + " sec";
        string rtStr = rightT.ToString("G4") + " sec";

        // Without the X-grid, only the start and end times are written, at the top and bottom
        // corners.
        if (!chbXaxis.Checked)
        {
          g.DrawString(ltStr, SystemFonts.DefaultFont, Brushes.Black, leftBorder, topBorder - 14);
          g.DrawString(ltStr, SystemFonts.DefaultFont, Brushes.Black, leftBorder, bottomY);
          g.DrawString(rtStr, SystemFonts.DefaultFont, Brushes.Black, leftBorder + gWidth, topBorder - 14, mainView.sfr);
          g.DrawString(rtStr, SystemFonts.DefaultFont, Brushes.Black, leftBorder + gWidth, bottomY, mainView.sfr);
        }

        g.DrawRectangle(Pens.Black, leftBorder, topBorder, gWidth, bottomY - topBorder);

        if (sms.Count > 0)
        {
          // Marks are mapped from samples to x through gWidth / numData, offset from leftData, and
          // tinted with alpha 15 in their channel's pen colour.
          float pixelsInSample = (float)gWidth / (float)numData;
          foreach (selectionMember sm in sms)
          {
            float pl = (sm.leftIndex - leftData) * pixelsInSample + leftBorder;
            float pw = (sm.rightIndex - sm.leftIndex) * pixelsInSample;
            g.FillRectangle(new SolidBrush(Color.FromArgb(15, sm.linkedChannel.linePen.Color)), pl, topBorder, pw, gWidth);

          }


        }

        if (chbXaxis.Checked)
        {
          // The first tick is the first multiple of the interval at or after the start time. For
          // example, a start of 12.3 with interval 5 gives 10, which moves to 15; ticks then
          // continue at 20, 25 and so on while below rightT.
          float asRaw = (float)nudInt.Value;
          float pp = (int)(lessT / asRaw);
          float loc = pp * asRaw;
          if (loc < lessT) loc += asRaw;

          float tick = loc;


          while (tick < rightT)
          {
            int sampleT = mainView.timeToSample(tick);
            // A tick's x is its sample offset from leftData divided by the samples per column.
            float ticksX = (sampleT - leftData) / pixelBlockSize + leftBorder;
            if (chbGLines.Checked)
            {
              g.DrawLine(Pens.Black, ticksX, topBorder - 2, ticksX, bottomY + 3);
            }
            else
            {
              g.DrawLine(Pens.Black, ticksX, topBorder - 2, ticksX, topBorder);
              g.DrawLine(Pens.Black, ticksX, bottomY + 3, ticksX, bottomY);
            }
            string tickSt = tick.ToString("G4");
            // Only the first tick carries the unit.
            if (tick == loc) tickSt += " sec";
            g.DrawString(tickSt, SystemFonts.DefaultFont, Brushes.Black, ticksX, topBorder - 15, mainView.sfc);
            g.DrawString(tickSt, SystemFonts.DefaultFont, Brushes.Black, ticksX, bottomY + 6, mainView.sfc);
            tick += asRaw;
          }
        }

        g.Dispose();


      }
      catch (Exception ex)
      {
        // Errors are logged and not rethrown, so the final progress report and COMRE.Set() still
        // run after every attempt.
        mainView.log(ex, "BGW inside ColorAmp", this);
      }
      bgw.ReportProgress(99);
      COMRE.Set();

    }
    #endregion
  }
}
