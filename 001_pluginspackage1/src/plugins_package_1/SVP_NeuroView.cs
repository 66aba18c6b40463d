/*
 * Shows every visible channel of the main view as stacked min/max traces in one picture box, with
 * a time grid, selection markers, a trace line and labels drawn over them. doRebuildAndRefresh
 * copies the settings from the controls on the UI thread and starts displayWorker. bgw_DoWork then
 * holds polylinesLocker while it bins the samples between graphPanel.leftI and rightI into one
 * column per pixel, builds a polyline per channel and paints traces and grid into the displayCache
 * bitmap. pbx_Paint copies that bitmap to the screen, shifted by shiftX while the user drags, and
 * draws the interactive overlays. The mouse handlers change the view, the markers and the selected
 * channel, and then ask for a repaint or a rebuild.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using signalViewer;
using System.Drawing.Drawing2D;
using System.Data;

using System.Threading;
using System.Threading.Tasks;


namespace plugins_package_1
{
    public partial class SVP_NeuroView : UserControl
    {

        // data processing variables         
        private float bgwPercentDone;
        /// <summary>
        /// Main form, taken from Application.OpenForms[0]; it supplies gpList (the channels), the
        /// background color, plugin lookup and view changes.
        /// </summary>
        private mainView mv;
        /// <summary>
        /// Used by safePBXrefresh to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void simpleDelegate();


        /// <summary>
        /// Vertical multiplier for fixed scale. Every rebuild reloads it from the tbFS text, so the
        /// +/- buttons first write their new value back into tbFS.
        /// </summary>
        private float yScaleGlobal = 0.1f;
       
        // variables for computing
        private int scaleType = 2;

        /// <summary>
        /// True until the first VisibleChanged, which does the one-time hookup and docking.
        /// </summary>
        bool onStart = true;

        /// <summary>
        /// Margins in pixels around the plot area. The channel names go in the left strip, and the
        /// plot is width - leftGraph - rightGraph columns wide.
        /// </summary>
        int leftGraph = 70;
        int topGraph = 10;
        int rightGraph = 30;
        int bottomGraph = 10;

        int spaceBetweenChannels;
        /// <summary>
        /// Equals (rightI - leftI) / plot width and may be fractional. For example, 9840 samples
        /// over 984 pixels gives 10. Below 1 there are fewer samples than pixel columns.
        /// </summary>
        float binSize = 1;      // number of samples averaged into one pixel

        /// <summary>
        /// Smallest and largest sample that fell into one pixel column. The constructor starts both
        /// at the first sample it receives.
        /// </summary>
        private class bin
        {
            public float min = float.NaN;
            public float max = float.NaN;
            public bin(float initValue)
            {
                min = initValue;
                max = initValue;
            }
        }

        /// <summary>
        /// Per-channel result of one rebuild. polylines[i] always belongs to panelsToDisplay[i].
        /// </summary>
        private class graphPolyline
        {
            public int index = -1;
            /// <summary>
            /// With binSize &gt;= 1 this holds 2 * pixelNum points: the bin maxima from left to
            /// right, then the minima from right to left, which closes an outline for FillPolygon.
            /// With binSize &lt; 1 it holds one point per column.
            /// </summary>
            public PointF[] points;
            /// <summary>
            /// Indexed by pixel column inside the plot; a column that received no sample stays
            /// null.
            /// </summary>
            public bin[] bins;
            /// <summary>
            /// Extremes over the whole visible range; NaN until the first sample is read.
            /// </summary>
            public float globalMax = float.NaN;
            public float globalMin = float.NaN;
            /// <summary>
            /// Sum of every processed sample divided by pixelNum.
            /// </summary>
            public float globalMean = 0;
            /// <summary>
            /// The data cache level the channel had selected when the rebuild started.
            /// </summary>
            public dataCacheLevel dataCache;    // source data
            /// <summary>
            /// Screen y of a raw value is value * polylineScale + polylineBaseShift. pbx_Paint uses
            /// this for margin traces and trace labels.
            /// </summary>
            public float polylineScale;
            public float polylineBaseShift;
        }

        // the order of displayed signals
        int numDisplayedChannels = 0;
        /// <summary>
        /// Visible channels in gpList order, rebuilt each time the worker runs.
        /// </summary>
        List<graphPanel> panelsToDisplay = new List<graphPanel>();

        /// <summary>
        /// Traces and time grid drawn by the worker. It is reused until the picture box changes
        /// size.
        /// </summary>
        Bitmap displayCache = null;

        // the controls' values for the background worker, read on the UI thread when it starts
        private Size pbxSize;
        /// <summary>
        /// Text box contents copied on the UI thread so the worker thread does not read controls.
        /// </summary>
        private string fsText, asText;
        private bool showTime;
        private int timeOpacity;
        /// <summary>
        /// bgw_RunWorkerCompleted checks this flag to start one more pass.
        /// </summary>
        private bool rebuildAgain = false;  // a rebuild was asked for while the worker was busy

        /// <summary>
        /// Copies of graphPanel.leftI and rightI taken by the last rebuild. The completion handler
        /// compares them with the live values to find a view change that happened during the run.
        /// </summary>
        private int glI, grI;    // left and right displayed indexes


        /// <summary>
        /// Font for marker border labels and the marker info window.
        /// </summary>
        private Font gridFont = new Font("Helvetica", 10, System.Drawing.FontStyle.Regular);

        /// <summary>
        /// Largest pixel distance from a trace point at which getNearestChannel still reports that
        /// channel.
        /// </summary>
        private int distanceToleration = 25;

        /// <summary>
        /// bgw_DoWork holds this for its whole run. pbx_Paint returns before taking it while the
        /// worker is busy.
        /// </summary>
        private object polylinesLocker= new object();    // lock this before operating with polyline...
        private graphPolyline[] polylines;

       
        // mouse control
        private Point lastMousePosLeftButton = new Point();
        /// <summary>
        /// Set during a left drag; pbx_MouseUp turns the pixel drag into a new view.
        /// </summary>
        private bool isPanning = false;
        /// <summary>
        /// Horizontal pixel offset at which the cached image is drawn while dragging. It is reset
        /// to 0 when the mouse moves with no button, or when a pan is committed.
        /// </summary>
        private int shiftX = 0;

        /// <summary>
        /// Measured in pixels and converted to samples by multiplying with binSize; for example,
        /// binSize 4 gives ±40 samples.
        /// </summary>
        private int horizontalTolerationRad = 10;   //tolerance for grabbing selection borders

        /// <summary>
        /// Counts repaints; the count is printed in the top-left corner.
        /// </summary>
        public int refreshCalls = 0;

        /// <summary>
        /// Half-transparent white shown behind the trace time label.
        /// </summary>
        public Brush winBack = new SolidBrush(Color.FromArgb(200, 255, 255, 255));

        // selectedMember represents left mouse button selection
        private selectionMember selectedMarker = null;   // currently selected marker
        /// <summary>
        /// Set while hovering in pbx_MouseMove. A marker set here is drawn with the wide pen and
        /// gets labels.
        /// </summary>
        private selectionMember markerBelowCursor = null;   // right click on this member
        /// <summary>
        /// Updated from getNearestChannel on mouse move. It drives the hover label, the trace
        /// values and the double-click target.
        /// </summary>
        private graphPanel channelBelowCursor = null;   // right click above this graph
        /// <summary>
        /// Toggled by clicking a channel; it is drawn highlighted in DarkCyan.
        /// </summary>
        private graphPanel selectedChannel = null;      // left click selects the channel

        /// <summary>
        /// Stays true from a shift-click that creates a marker until the mouse is released. While
        /// true the marker border follows the cursor even when marks are locked.
        /// </summary>
        public bool creatingMarker = false;


        /// <summary>
        /// Decided while hovering; while a marker is dragged it selects which of its indexes
        /// follows the cursor.
        /// </summary>
        private int cursorAboveBorder = 0;  // 0== middle; 1==left;  2==right; 3==both;
        private Stopwatch measureEfficiency = new Stopwatch();
        /// <summary>
        /// Alpha from 0 to 255 for trace outlines, taken from tbOpacity. Fills use half of it.
        /// </summary>
        private int channelColorOpacity = 128;
       



        /// <summary>
        /// The text boxes get the initial scale and opacity right after the designer controls are
        /// created, so these field values replace the designer text.
        /// </summary>
        public SVP_NeuroView()
        {
            this.InitializeComponent();
           
            // initializations and settings
            refrControls();
        }

        /// <summary>
        /// Returns the channel whose trace has a point closest to location, or null when none is
        /// within distanceToleration pixels. It checks every point of every polyline by Euclidean
        /// distance.
        /// </summary>
        public graphPanel getNearestChannel(Point location)
        {
            lock (polylinesLocker)
            {
                // A cursor in the name column is measured from the plot's left edge; for example,
                // (30, 200) is treated as (70, 200), so names can be hovered.
                if (location.X < leftGraph) location.X = leftGraph;

                // No rebuild has run yet.
                if (polylines == null) return null;

                float nearestDistance = float.NaN;
                int nearestIndex = -1;

                for (int i = 0; i < polylines.Length; i++)
                {
                    if (polylines[i].points == null) continue;

                    for (int k = 0; k < polylines[i].points.Length; k++)
                    {
                        float dx = location.X - polylines[i].points[k].X;
                        float dy = location.Y - polylines[i].points[k].Y;
                        float distance = (float)Math.Sqrt(dx * dx + dy * dy);

                        // The NaN check lets the first point seed the search.
                        if (float.IsNaN(nearestDistance) || distance < nearestDistance)
                        {
                            nearestDistance = distance;
                            nearestIndex = i;
                        }
                    }
                }

                // nearestIndex can index panelsToDisplay because both arrays are built in the same
                // order.
                if (nearestIndex >= 0 && nearestDistance < distanceToleration) return panelsToDisplay[nearestIndex];

                return null;
            }
        }

        #region backgroundworker

         /// <summary>
         /// Signalled by bgw_DoWork at the end of each rebuild.
         /// </summary>
         private ManualResetEvent COMRE = new ManualResetEvent(false);




        /// <summary>
        /// Gets the 0, 50 and 100 progress reports from the worker and ignores them.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }


        /// <summary>
        /// Draws in layers: the cached bitmap, traces for the margins exposed by a drag, marker
        /// areas and labels, the trace line with values, channel names, then the selected and
        /// hovered channel highlights.
        /// </summary>
        private void pbx_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                
                // labRC is created hidden, so only the count drawn at the origin is visible.
                labRC.Text = refreshCalls.ToString();
                refreshCalls++;

                // Drawn before the busy check, so the counter also shows while a rebuild runs.
                e.Graphics.DrawString(refreshCalls.ToString() + ".", System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, 0, 0);

                // While the worker runs it owns displayCache and polylines. Its completion handler
                // refreshes again.
                if (displayWorker.IsBusy) return;

                lock (polylinesLocker)
                {
                    

                    // Nothing has been built yet.
                    if (displayCache == null)
                    {
                        e.Graphics.DrawString("No data in display cache", System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, this.pbx.Width / 2, this.pbx.Height / 2, mainView.sfc);
                        return;
                    }

                    // binSize is 0 when leftI equals rightI. Positions below divide by it.
                    if (binSize == 0 || float.IsNaN(binSize))
                    {
                        e.Graphics.DrawString("Internal display error", System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, this.pbx.Width / 2, this.pbx.Height / 2, mainView.sfc);
                        return;
                    }


                    // Dragging 50 pixels to the right draws the whole image 50 pixels to the
                    // right.
                    e.Graphics.DrawImage(displayCache, shiftX, 0);




                    // fill entering and leaving panels
                    if (shiftX != 0)
                    {
                        // The shifted image slides into the margins, so they are blanked before
                        // the exposed strips are filled.
                        e.Graphics.FillRectangle(new SolidBrush(this.pbx.BackColor), 0, 0, leftGraph, this.pbx.Height);
                        e.Graphics.FillRectangle(new SolidBrush(this.pbx.BackColor), this.pbx.Width - rightGraph, 0, rightGraph, this.pbx.Height);

                        // Matches the worker's trace pen so the added strips blend in.
                        System.Drawing.Pen p = new Pen(Color.FromArgb(channelColorOpacity, 0, 0, 0));

                        // A drag to the right exposes earlier samples on the left. Column left
                        // takes sample leftI - t * binSize, with t the distance from the image's
                        // shifted left edge. With binSize 10, shiftX 30 and leftI 1000, column 100
                        // gets sample 1000 and column 71 gets 710. One raw sample is taken per
                        // column, not a min/max bin.
                        if (shiftX > 0)
                        {
                            List<PointF> lp = new List<PointF>();

                            int plynum = 0;

                            for (int i = 0; i < panelsToDisplay.Count; i++)
                            {
                                lp.Clear();

                                int draw_start = shiftX + leftGraph;

                                for (int left = draw_start; left > leftGraph; left--)
                                {
                                    int t = draw_start - left;

                                    // Stops at the start of the recording.
                                    int rSexI = (int)(graphPanel.leftI - t * binSize);
                                    if (rSexI < 0 || left < leftGraph) break;

                                    // Uses the channel's current cache level, the level its
                                    // polyline scale was computed from.
                                    float dataAtRsex = panelsToDisplay[i].dataCache[panelsToDisplay[i].currentDataChace].data[rSexI];

                                    // Same value-to-y mapping the worker used, so the strip lines
                                    // up with the cached trace.
                                    float rsexV = (dataAtRsex * polylines[plynum].polylineScale) + polylines[plynum].polylineBaseShift;

                                    lp.Add(new PointF(left, rsexV));
                                }

                                try
                                {
                                    // DrawLines needs at least two points; a strip of zero or one
                                    // column is skipped.
                                    if (lp != null && lp.Count > 1) e.Graphics.DrawLines(p, lp.ToArray());
                                }
                                catch (Exception) { }

                                // plynum follows i because polylines and panelsToDisplay share
                                // order and length.
                                plynum++;
                            }



                        }

                        // A drag to the left exposes later samples on the right, starting from
                        // rightI. With width 1084, rightGraph 30 and shiftX -40, columns 1014 to
                        // 1053 are filled.
                        if (shiftX < 0)
                        {
                            List<PointF> lp = new List<PointF>();



                            int plynum = 0;


                            for (int i = 0; i < panelsToDisplay.Count; i++)
                            {
                                lp.Clear();


                                int draw_start = shiftX + this.pbx.Width - rightGraph;

                                for (int right_border = draw_start; right_border < this.pbx.Width - rightGraph; right_border++)
                                {

                                    int time = right_border - draw_start;

                                    int pos = (int)(graphPanel.rightI + time * binSize);
                                    // Uses the length of the first channel's base cache as the end
                                    // of the recording.
                                    if (pos >= mv.gpList[0].dataCache[0].data.Count || right_border > this.pbx.Width - rightGraph) break;

                                    float dataAtRsex = panelsToDisplay[i].dataCache[panelsToDisplay[i].currentDataChace].data[pos];

                                    float rsexV = (dataAtRsex * polylines[plynum].polylineScale) + polylines[plynum].polylineBaseShift;

                                    lp.Add(new PointF(right_border, rsexV));
                                }

                                try
                                {
                                    if (lp != null && lp.Count > 1) e.Graphics.DrawLines(p, lp.ToArray());
                                }
                                catch (Exception) { }

                                plynum++;
                            }
                        }

                    }


                    // draw selections
                    if (graphPanel.showSelection)
                    {
                        // Drag offset in samples. It widens the visibility test by the part of the
                        // timeline that the drag reveals.
                        int scrollOffset = (int)(binSize * shiftX);

                        foreach (selectionMember selectionMember in graphPanel.visibleSelectionAreas)
                        {
                            // Skipped only when both borders lie on the same side outside the
                            // view; a marker that spans the view still draws.
                            if (selectionMember.leftIndex < glI - scrollOffset && selectionMember.rightIndex < glI - scrollOffset) continue; //out of view
                            if (selectionMember.leftIndex > grI - scrollOffset && selectionMember.rightIndex > grI - scrollOffset) continue; //out of view

                            // Sample to pixel: with glI 1000, binSize 10 and shiftX 0, index 1500
                            // lands at (500 / 10) + 70 = 120.
                            float leftBorderX = (selectionMember.leftIndex - glI) / binSize + this.leftGraph + shiftX;
                            float rightBorderX = (selectionMember.rightIndex - glI) / binSize + this.leftGraph + shiftX;

                            int selectionTransparency = 20;

                            Pen selectionPen = graphPanel.selectionPen;
                            // The hovered marker is outlined with the wide pen.
                            if (selectionMember == markerBelowCursor) selectionPen = graphPanel.selectionPenWide;

                            // A zero-width marker is a single vertical line.
                            if (leftBorderX == rightBorderX)
                            {
                                e.Graphics.DrawLine(selectionPen, leftBorderX, 0, leftBorderX, this.pbx.Height);
                            }
                            else
                            {
                                // A translucent band (alpha 20) tinted with the linked channel's
                                // line color.
                                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(selectionTransparency, selectionMember.linkedChannel.linePen.Color)), leftBorderX, 0, rightBorderX - leftBorderX, this.pbx.Height);

                                e.Graphics.DrawLine(selectionPen, leftBorderX, 0, leftBorderX, this.pbx.Height);
                                e.Graphics.DrawLine(selectionPen, rightBorderX, 0, rightBorderX, this.pbx.Height);
                            }

                            // Border values and the info window appear only for the hovered or
                            // dragged marker.
                            if (selectionMember == markerBelowCursor || selectionMember == selectedMarker)
                            {
                                // Values are read back from the border pixels through
                                // returnDataIndex, so they are clamped to the recording.
                                float leftValue = returnDataIndex((int)leftBorderX);
                                float rightValue = returnDataIndex((int)rightBorderX);

                                string rightSide = mainView.sampleToDisplay(rightValue);
                                string leftSide = mainView.sampleToDisplay(leftValue);

                                // Without a sample frequency, raw sample indexes are shown with
                                // "[-]".
                                if (float.IsNaN(mainView.sampleFrequency))
                                {
                                    rightSide = rightValue.ToString() + "[-]";
                                    leftSide = leftValue.ToString() + "[-]";
                                }

                                SizeF mll = e.Graphics.MeasureString(leftSide, this.gridFont);
                                SizeF mrl = e.Graphics.MeasureString(rightSide, this.gridFont);

                                // The right label sits just right of the right border on a black
                                // box.
                                e.Graphics.FillRectangle(System.Drawing.Brushes.Black, (rightBorderX + 1), 0, mrl.Width + 5, mrl.Height + 2);
                                e.Graphics.DrawString(rightSide, this.gridFont, System.Drawing.Brushes.White, rightBorderX + 5, 1);

                                // The left label goes just left of the left border, and only when
                                // the marker has width.
                                if (leftBorderX != rightBorderX)
                                {
                                    e.Graphics.FillRectangle(System.Drawing.Brushes.Black, leftBorderX - mll.Width - 6, 0, mll.Width + 5, mll.Height + 2);
                                    e.Graphics.DrawString(leftSide, this.gridFont, System.Drawing.Brushes.White, leftBorderX - 4, 1, mainView.sfr);
                                }


                                // Draw info window 
                                string channelInfo = "Channel:" + selectionMember.linkedChannel.channelName;
                                // The channel and info boxes stack upward from bottomGraph,
                                // starting at the left border.
                                string infoText = "Info:" + selectionMember.info;

                                SizeF mis = e.Graphics.MeasureString(channelInfo, this.gridFont);
                                SizeF mit = e.Graphics.MeasureString(infoText, this.gridFont);

                                float infoWindowLeftBorder = leftBorderX;

                                // The info box is lowest; the channel box sits mis.Height above
                                // it.
                                e.Graphics.FillRectangle(System.Drawing.Brushes.White, infoWindowLeftBorder + 2, this.pbx.Height - bottomGraph - mit.Height - mis.Height - 7, mis.Width + 4, mis.Height + 2);
                                e.Graphics.FillRectangle(System.Drawing.Brushes.White, infoWindowLeftBorder + 2, this.pbx.Height - bottomGraph - mit.Height - 5, mit.Width + 4, mit.Height + 3);


                                e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, infoWindowLeftBorder + 2, this.pbx.Height - bottomGraph - mit.Height - mis.Height - 7, mis.Width + 4, mis.Height + 2);
                                e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, infoWindowLeftBorder + 2, this.pbx.Height - bottomGraph - mit.Height - 5, mit.Width + 4, mit.Height + 3);

                                e.Graphics.DrawString(channelInfo, this.gridFont, System.Drawing.Brushes.Black, infoWindowLeftBorder + 3, this.pbx.Height - bottomGraph - mit.Height - mis.Height - 4);
                                e.Graphics.DrawString(infoText, this.gridFont, System.Drawing.Brushes.Black, infoWindowLeftBorder + 3, this.pbx.Height - bottomGraph - mit.Height - 2);
                            }
                        }
                    }


                    // draw scanning line
                    if (graphPanel.traceDataIndex >= 0)
                    {
                        // Same sample-to-pixel mapping as the marker borders, including the drag
                        // offset.
                        float x = ((float)(graphPanel.traceDataIndex - glI) / binSize) + this.leftGraph + shiftX;
                        e.Graphics.DrawLine(System.Drawing.Pens.Black, x, 0, x, this.pbx.Height);

                        if (graphPanel.showTrace)
                        {
                            string xValue = mainView.sampleToDisplay(graphPanel.traceDataIndex);
                            SizeF rects = e.Graphics.MeasureString(xValue, System.Drawing.SystemFonts.DefaultFont);

                            Rectangle winRect = new Rectangle((int)x, 0, (int)(rects.Width + 8), (int)rects.Height);

                            e.Graphics.FillRectangle(winBack, winRect);
                            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, winRect);

                            e.Graphics.DrawString(xValue, graphPanel.traceFont, System.Drawing.Brushes.Black, x, 0);

                            // find nearest channel from which the value can be display     
                            if (graphPanel.showTraceNumbers && channelBelowCursor != null)
                            {
                                // Position in panelsToDisplay, which is also the polylines index.
                                int channelIndex = panelsToDisplay.IndexOf(channelBelowCursor);
                                // Plot column under the trace line, which indexes bins.
                                int binOfInterest = (int)(x - leftGraph);
                                // Values are shown only when the trace line is inside the plot.
                                if (channelIndex >= 0 && binOfInterest >= 0 && binOfInterest < polylines[channelIndex].bins.Length)
                                {
                                    bin binToConvert = polylines[channelIndex].bins[binOfInterest];

                                    // if null search for nearest nonnull
                                    if (binToConvert == null)
                                    {
                                        // For an empty column, looks right then left at growing
                                        // distances up to 99 and takes the first filled bin. With
                                        // bin 500 empty and bins 498 and 503 filled, step 2 checks
                                        // 502 and then 498, so 498 is used.
                                        for (int aj = 0; aj < 100; aj++)
                                        {
                                            int bd = binOfInterest + aj;
                                            if (bd < polylines[channelIndex].bins.Length)
                                                if (polylines[channelIndex].bins[bd] != null)
                                                {
                                                    binToConvert = polylines[channelIndex].bins[bd];
                                                    break;
                                                }

                                            bd = binOfInterest - aj;
                                            if (bd > 0)
                                                if (polylines[channelIndex].bins[bd] != null)
                                                {
                                                    binToConvert = polylines[channelIndex].bins[bd];
                                                    break;
                                                }
                                        }
                                    }

                                    if (binToConvert != null)
                                    {
                                        float minValue = binToConvert.min;
                                        float maxValue = binToConvert.max;

                                        string printChannelNumbers = panelsToDisplay[channelIndex].channelName + " = ";
                                        // Unequal min and max mean several samples shared the
                                        // column; the midpoint is shown with "~".
                                        if (minValue != maxValue)
                                        {
                                            printChannelNumbers += "~ " + ((minValue + maxValue) / 2).ToString();
                                        }
                                        else printChannelNumbers += minValue.ToString();

                                        printChannelNumbers = printChannelNumbers + " " + panelsToDisplay[channelIndex].unit;

                                        SizeF csz = e.Graphics.MeasureString(printChannelNumbers, System.Drawing.SystemFonts.DefaultFont);

                                        // The label is placed at the screen y of the bin's
                                        // maximum.
                                        float tlocY = ((maxValue * polylines[channelIndex].polylineScale) + polylines[channelIndex].polylineBaseShift);

                                        e.Graphics.FillRectangle(System.Drawing.Brushes.Black, x + 5 - 2, tlocY - 2, csz.Width + 4, csz.Height + 2);
                                        e.Graphics.DrawString(printChannelNumbers, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.White, x + 5, tlocY);
                                    }
                                }
                            }

                        }
                    }



                    // Smallest vertical gap between channel names. A name closer than 16 pixels to
                    // the last one drawn is skipped, so channels 10 pixels apart get every other
                    // name.
                    int labelHeight = 16;

                    // print control numbers
                    float lastNum = 0.0f;

                    // The count check keeps the loop from indexing past either list.
                    if (panelsToDisplay != null && panelsToDisplay.Count > 0 && panelsToDisplay.Count == polylines.Length)
                    {
                        for (int i = 0; i < polylines.Length; i++)
                        {
                            string pValue = panelsToDisplay[i].channelName;

                            // A non-zero cache level is shown as name:level.
                            if (panelsToDisplay[i].currentDataChace > 0) pValue += ":" + panelsToDisplay[i].currentDataChace;


                            // printing the channel names

                            //find the middle y value
                            float yv=((polylines[i].points[0].Y + polylines[i].points[polylines[i].points.Length-1].Y)/2);
                            // Invalid channels get a name faded to alpha 40.
                            Brush printingBrush = Brushes.Black;

                            if (!panelsToDisplay[i].isChannelValid)
                            {
                                printingBrush = new SolidBrush(Color.FromArgb(40, Color.Black));
                            }

                            if (panelsToDisplay[i] != channelBelowCursor)
                                if (Math.Abs(lastNum - yv) > labelHeight) 
                                {
                                    // lastNum advances only when a name is drawn, so the gap is
                                    // measured from the last visible label.
                                    e.Graphics.DrawString(pValue, System.Drawing.SystemFonts.DefaultFont, printingBrush, leftGraph-5, yv, mainView.sfrc); 
                                    lastNum = yv;
                                }
                        }

                        // highlight selected channel
                        Color highlightColor = Color.DarkCyan;
                        // Fill and outline color shared by the selected channel's trace and name
                        // box.
                        Brush fillPolyColor = new SolidBrush(highlightColor);
                        Pen drawPenColor = new Pen(highlightColor, 1);

                        if (selectedChannel != null)
                            if (shiftX == 0)
                            {
                                // Drawn only with no drag in progress, because the polyline points
                                // are not shifted.
                                int highlightedChannelIndex = panelsToDisplay.IndexOf(selectedChannel);

                                if (highlightedChannelIndex >= 0)
                                {
                                    string highlightedChannelName = panelsToDisplay[highlightedChannelIndex].channelName;

                                    if (panelsToDisplay[highlightedChannelIndex].currentDataChace > 0) highlightedChannelName += ":" + panelsToDisplay[highlightedChannelIndex].currentDataChace;

                                    // In polygon mode the first point is column 0's maximum and
                                    // the last is column 0's minimum, so the midpoint is the
                                    // trace's height at the plot's left edge.
                                    float hYv = ((polylines[highlightedChannelIndex].points[0].Y + polylines[highlightedChannelIndex].points[polylines[highlightedChannelIndex].points.Length - 1].Y) / 2);


                                    // The outline is filled only when more than two samples share
                                    // a column.
                                    if (binSize > 2f)
                                        e.Graphics.FillPolygon(fillPolyColor, polylines[highlightedChannelIndex].points);

                                    e.Graphics.DrawLines(drawPenColor, polylines[highlightedChannelIndex].points);

                                    // The highlight box covers the name column at the label
                                    // height.
                                    e.Graphics.FillRectangle(fillPolyColor, 0, hYv - 9, leftGraph, 16);
                                    e.Graphics.DrawString(highlightedChannelName, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.White, leftGraph - 5, hYv, mainView.sfrc);

                                }

                            }


                        // draw below mouse cursor
                        if (channelBelowCursor != null)
                        {
                            // Shown only with no drag in progress, for the same reason as the
                            // selection highlight.
                            if (shiftX == 0)
                            {
                                int highlightedChannelIndex = panelsToDisplay.IndexOf(channelBelowCursor);

                                if (highlightedChannelIndex >= 0)
                                {
                                    string highlightedChannelName = panelsToDisplay[highlightedChannelIndex].channelName;

                                    if (panelsToDisplay[highlightedChannelIndex].currentDataChace > 0) highlightedChannelName += ":" + panelsToDisplay[highlightedChannelIndex].currentDataChace;

                                    string nodeName = "";
                                    // A non-zero cache level also shows that level's name next to
                                    // the label, inside the plot.
                                    if (panelsToDisplay[highlightedChannelIndex].currentDataChace > 0) nodeName = panelsToDisplay[highlightedChannelIndex].dataCache[panelsToDisplay[highlightedChannelIndex].currentDataChace].name;

                                    float hYv = ((polylines[highlightedChannelIndex].points[0].Y + polylines[highlightedChannelIndex].points[polylines[highlightedChannelIndex].points.Length - 1].Y) / 2);

                                    e.Graphics.FillRectangle(System.Drawing.Brushes.White, 0, hYv - 9, leftGraph, 16);
                                    e.Graphics.DrawRectangle(System.Drawing.Pens.Black, 0, hYv - 9, leftGraph, 16);
                                    e.Graphics.DrawString(highlightedChannelName, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, leftGraph - 5, hYv, mainView.sfrc);

                                    if (nodeName.Length > 0)
                                    {
                                        SizeF nwz = e.Graphics.MeasureString(nodeName, System.Drawing.SystemFonts.DefaultFont);

                                        e.Graphics.FillRectangle(System.Drawing.Brushes.White, leftGraph, hYv - 9, nwz.Width + 4, 16);
                                        e.Graphics.DrawRectangle(System.Drawing.Pens.Black, leftGraph, hYv - 9, nwz.Width + 4, 16);
                                        e.Graphics.DrawString(nodeName, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, leftGraph + 5, hYv-7);
                                    }

                                }

                            }
                        }

                    }

                  

                }

                // Stop keeps the elapsed time, so later paints publish the same latency until the
                // next rebuild restarts the watch.
                measureEfficiency.Stop();
                globalVariables.setVar("@MultidisplayLatency", measureEfficiency.ElapsedMilliseconds);

            }
            catch (Exception ae)
            {
                // Any drawing error is logged, and its message is drawn in the centre instead of
                // the overlays.
                mainView.log(ae, "Paint event", this);
                e.Graphics.DrawString("Error occured while painting:" + ae.Message, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, this.pbx.Width / 2, this.pbx.Height / 2, mainView.sfc);
            }
        }


        /// <summary>
        /// Runs on the worker thread and holds polylinesLocker for the whole rebuild. Control
        /// values come only from the copies taken in doRebuildAndRefresh.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (polylinesLocker)
            {
                // Called before graphPanel.leftI and rightI are read below.
                mv.computeTimeStep();


                displayWorker.ReportProgress(0);


                        // The bitmap is created again only when the picture box size has changed.
                        if (displayCache == null || displayCache.Width != pbxSize.Width || displayCache.Height !=pbxSize.Height)
                            displayCache = new Bitmap(pbxSize.Width, pbxSize.Height);

                        
                        Graphics g = Graphics.FromImage(displayCache);
                        g.Clear(mv.getDefaultBackColor());
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        

                            // prepare data                  
                            panelsToDisplay.Clear();

                            // Only visible channels are binned and drawn, in gpList order.
                            for (int i = 0; i < mv.gpList.Count; i++)
                            {
                                if (mv.gpList[i].Visible) panelsToDisplay.Add(mv.gpList[i]);
                            }
                         

                            numDisplayedChannels = panelsToDisplay.Count;


                            // Each channel gets a slot of height / (count + 1); 642 pixels and 5
                            // channels give 107.4.
                            float spaceBeforeChannel = ((float)pbxSize.Height) / (float)(numDisplayedChannels+1);
                            int[] baseOffsets = new int[numDisplayedChannels];


                            polylines = new graphPolyline[numDisplayedChannels];

                            for (float c = 0; c < numDisplayedChannels; c++)
                            {
                                // The channel line lies half a slot into its slot: with 107.4 that
                                // is 53, 161, 268, 375 and 483 before topGraph is added.
                                baseOffsets[(int)c] = (int)((c + 0.5) * spaceBeforeChannel);
                                polylines[(int)c] = new graphPolyline();
                                // The rebuild reads the channel's data from the cache level
                                // selected now.
                                polylines[(int)c].dataCache = panelsToDisplay[(int)c].dataCache[panelsToDisplay[(int)c].currentDataChace];

                            }


                            // source data offset
                            int pixelNum = pbxSize.Width - leftGraph - rightGraph;
                            // Number of samples in view; binSize spreads them over the plot width.
                            int selectedArea = graphPanel.rightI - graphPanel.leftI;
                            binSize = ((float)selectedArea) / ((float)pixelNum);

                            // Kept so completion can tell whether the view moved during the run.
                            glI = graphPanel.leftI;
                            grI = graphPanel.rightI;

                            // The fixed-scale factor is taken from the tbFS text copy on each
                            // rebuild.
                            yScaleGlobal = mainView.convertToSingleGeneral(fsText);
                        


                            // One channel per parallel iteration. Each iteration writes only its
                            // own polyline; the other values it uses are read-only.
                            Parallel.For(0, panelsToDisplay.Count, (int sci) =>
                            {
                                

                                graphPolyline polyline = polylines[sci];
                                // One bin per plot pixel column.
                                polyline.bins = new bin[pixelNum];
                                polyline.globalMean = 0;
                                int lastBin = 0;
                                // Walks sample indexes of the view. Indexes beyond this channel's
                                // data length are skipped, so a shorter channel leaves empty bins
                                // at the right.
                                for (float i = glI; i < grI; i++)   // go and compute bins
                                {
                                    if(i>=polyline.dataCache.data.Count) continue;
                                    // Column of a sample: with binSize 10, sample glI + 57 goes to
                                    // column 5.
                                    int targetBin = (int)((float)(i - glI) / this.binSize);
                                    // With displaySpeed 1, only the first sample of each column
                                    // past column 0 is read, so later columns get a single value
                                    // rather than a min/max pair.
                                    if (targetBin == lastBin && graphPanel.displaySpeed == 1 && lastBin != 0) continue; // only necessary when bin size < 1

                                    float processed = polyline.dataCache.data[((int)i)];


                                    // Seeds the range with the first sample read.
                                    if (i == glI || float.IsNaN(polyline.globalMax))
                                    {
                                        polyline.globalMax = processed;
                                        polyline.globalMin = processed;
                                    }

                                    // A bin is created on the first sample of its column.
                                    if (polyline.bins[targetBin] == null)
                                    {
                                        polyline.bins[targetBin] = new bin(processed);
                                    }


                                    if (processed < polyline.bins[targetBin].min)
                                        polyline.bins[targetBin].min = processed;

                                    if (processed > polyline.bins[targetBin].max)
                                        polyline.bins[targetBin].max = processed;

                                    if (processed > polyline.globalMax) polyline.globalMax = processed;

                                    if (processed < polyline.globalMin) polyline.globalMin = processed;

                                    polyline.globalMean += processed / pixelNum;

                                    lastBin = targetBin;
                                }


                                // Room for the maxima pass followed by the minima pass.
                                polyline.points = new PointF[pixelNum * 2];

                                // Fixed scale uses the text box factor unchanged.
                                float mainScale = yScaleGlobal;

                                // Autoscale lets a channel's full range fill half its slot.
                                float lineHeight = spaceBeforeChannel / 2f;


                                // Half-autoscale: the range fills the pixel height typed in tbAS.
                                // A range of -50 to 50 with 200 pixels gives a scale of 2. A flat
                                // channel gets scale 1.
                                if (scaleType == 1)
                                {
                                    lineHeight = mainView.convertToSingleGeneral(asText);

                                    float scaleScale = polyline.globalMax - polyline.globalMin;
                                    if (scaleScale != 0) mainScale = lineHeight / scaleScale;
                                    else mainScale = 1;
                                }

                                // Autoscale: with a 107.4 slot, the channel's range is stretched
                                // to 53.7 pixels.
                                if (scaleType == 2)
                                {
                                    float scaleScale = polyline.globalMax - polyline.globalMin;
                                    if (scaleScale != 0) mainScale = lineHeight / scaleScale;
                                    else mainScale = 1;
                                }

                                // Negated because screen y grows downward, so larger values plot
                                // higher.
                                mainScale = -mainScale;

                                // Stays 0 until column 0 sets it.
                                float base_shift = 0;
                                List<PointF> tempPolylines = null;

                                // With fewer samples than pixels, a plain polyline with one point
                                // per column is built instead of an outline.
                                if (binSize < 1)
                                    tempPolylines = new List<PointF>();

                                polyline.polylineScale = mainScale;



                                // Holds the last point placed, which is repeated into empty
                                // columns.
                                PointF p = new PointF(0, 0);
                                PointF newPoint;

                                for (int i = 0; i < pixelNum; i++)
                                {
                                    if (polyline.bins[i] != null)
                                    {
                                        // The maximum gives the upper edge of the outline.
                                        float ply = (polyline.bins[i].max * mainScale) + baseOffsets[sci] + topGraph + base_shift;

                                        // Column 0 fixes the shift that centres the channel's
                                        // midrange on its line, but only when column 0 has a bin.
                                        // With a range 0..100 and scale -0.535, base_shift is
                                        // 26.75, so value 50 lands exactly on the line. ply was
                                        // computed before the shift, so it is added here.
                                        if (i == 0)
                                        {
                                            base_shift = -(polyline.globalMax + polyline.globalMin) / 2 * mainScale;
                                            polyline.polylineBaseShift = baseOffsets[sci] + topGraph + base_shift;

                                            ply = ply + base_shift;

                                        }

                                        // X is the column plus the left margin.
                                        newPoint = new PointF(i + leftGraph, ply);

                                        // A point with a zero coordinate is not taken; the
                                        // previous point is reused.
                                        if (newPoint.X != 0 && newPoint.Y != 0)
                                        {
                                            p = newPoint;
                                        }

                                        if (tempPolylines == null)
                                            polyline.points[i] = p;
                                        else
                                            tempPolylines.Add(p);
                                    }
                                    else
                                    {
                                        // Empty columns repeat the previous point so the outline
                                        // stays continuous.
                                        if(tempPolylines==null)
                                            polyline.points[i] = p; // previously added point
                                        else 
                                            tempPolylines.Add(p);
                                    }

                                }

                                // The minima pass walks i from pixelNum up while binIndex runs
                                // from the last column down to 0. With pixelNum 984, i = 984 reads
                                // bin 983 and i = 1967 reads bin 0.
                                if (tempPolylines == null)
                                {
                                    for (int i = pixelNum; i < polyline.points.Length; i++)
                                    {
                                        try
                                        {
                                            int binIndex = polyline.points.Length - i - 1;

                                            if (polyline.bins[binIndex] == null)
                                            {
                                                polyline.points[i] = p;
                                                continue;
                                            }

                                            polyline.points[i] = new PointF(binIndex + leftGraph, polyline.bins[binIndex].min * mainScale + baseOffsets[sci] + topGraph + base_shift);
                                        }
                                        catch (Exception) { }
                                    }
                                }

                                if (binSize < 1)
                                {
                                    // The list built for small bins replaces the doubled array.
                                    polyline.points = tempPolylines.ToArray();
                                }

                            });


                            // Binning is done; drawing into the cache follows.
                            displayWorker.ReportProgress(50);

                            // DRAWING GRAPH

                            Pen markerPen = new Pen(Color.FromArgb(channelColorOpacity, 0, 0, 0));

                            // Fill alpha is half of the trace alpha.
                            Brush markerBack = new SolidBrush(Color.FromArgb(channelColorOpacity / 2, 0, 0, 0));


                            // Invalid channels are drawn at alpha 40 instead of the chosen
                            // opacity.
                            Pen invalidPen = new Pen(Color.FromArgb(40, markerPen.Color));
                            Brush invalidBack = new SolidBrush(Color.FromArgb(40, markerPen.Color));




                            // first pass - draw fills
                            for (int j = 0; j < panelsToDisplay.Count; j++)
                            {
                                // Outlines are drawn as polygons when samples are at least one per
                                // column, and as open polylines otherwise.
                                if (this.binSize >= 1)
                                {
                                    // polygons
                                    if (graphPanel.drawFills)
                                    {
                                        if (panelsToDisplay[j].isChannelValid)
                                            g.FillPolygon(markerBack, polylines[j].points);
                                        else g.FillPolygon(invalidBack, polylines[j].points);
                                    }
                                    if (panelsToDisplay[j].isChannelValid)
                                        g.DrawPolygon(markerPen, polylines[j].points);
                                    else
                                        g.DrawPolygon(invalidPen, polylines[j].points);

                                }
                                else
                                {
                                    // polyline
                                    if (panelsToDisplay[j].isChannelValid)
                                        g.DrawLines(markerPen, polylines[j].points);
                                    else
                                        g.DrawLines(invalidPen, polylines[j].points);

                                    // At 2.5 or more pixels per sample, each sample also gets a
                                    // vertical tick of ±4 pixels.
                                    if (binSize > 0.4) continue;
                                    int pointsThickness = 4;
                                    foreach (PointF pf in polylines[j].points) g.DrawLine(markerPen, pf.X, pf.Y - pointsThickness, pf.X, pf.Y + pointsThickness);
                                }
                            }



                            // compute borders of the time-area visible
                            float tenthBorder = (int)(glI / (mainView.sampleFrequency * 0.1)) * (int)(mainView.sampleFrequency * 0.1);
                            // Grid starts are rounded down to whole periods in samples. At 1000 Hz
                            // with glI 2345, the second border is 2000 and the ten-second border
                            // is 0.
                            float secondBorder = (int)(glI / mainView.sampleFrequency) * mainView.sampleFrequency;
                            float minuteBorder = (int)(glI / (mainView.sampleFrequency * 10f)) * mainView.sampleFrequency * 10f;
                            
                            // Inverse of binSize, used to turn sample distances into pixels.
                            float pixelsPerSample = ((float)pixelNum) / ((float)selectedArea);
                            int textCounter = 0;

                                                       
                            // Smallest pixel spacing at which a grid level is drawn.
                            int textHeight = 35;

                            // A grid level is drawn only if its spacing exceeds 35 pixels. At 1000
                            // Hz and 0.1 pixels per sample, tenths are 10 pixels apart and
                            // skipped, seconds are 100 apart and drawn.
                            bool drawTenths = mainView.sampleFrequency/10f * pixelsPerSample > textHeight && showTime;
                            bool drawSeconds = mainView.sampleFrequency * pixelsPerSample > textHeight && showTime;
                            bool drawMinutes = mainView.sampleFrequency * 10f * pixelsPerSample > textHeight && showTime;

                            // Records grid positions already drawn so a finer level does not draw
                            // over them.
                            List<float> drawnSeconds = new List<float>();

                            // Grid lines and labels use the opacity chosen in nudTOP.
                            Pen vp = new Pen(Color.FromArgb(timeOpacity,0,0,0));
                            Brush vb = new SolidBrush(Color.FromArgb(timeOpacity, 0, 0, 0));

                           


                            // Solid lines every ten seconds, labelled in whole seconds.
                            if (drawMinutes)
                            {
                                // The first line falls one period after the rounded border, so it
                                // lies past glI.
                                float i = minuteBorder + mainView.sampleFrequency * 10f;
                                while (i < grI)
                                {
                                    textCounter = textCounter + 12;

                                    float x = (i - glI) * pixelsPerSample + leftGraph;
                                    g.DrawLine(vp, x, topGraph+5, x,pbxSize.Height-bottomGraph);
                                    g.DrawString((i / mainView.sampleFrequency).ToString("0"), System.Drawing.SystemFonts.DefaultFont, vb, x, topGraph-10, mainView.sfc);
                                    drawnSeconds.Add(i);

                                    i = i + mainView.sampleFrequency * 10f;
                                }
                            }


                            // Dotted second lines (2 pixels on, 5 off), skipping positions already
                            // drawn.
                            if (drawSeconds)
                            {
                                float i = secondBorder + mainView.sampleFrequency;
                                while (i < grI)
                                {
                                    if (!drawnSeconds.Contains(i))
                                    {
                                        textCounter = textCounter + 12;

                                        float x = (i - glI) * pixelsPerSample + leftGraph;
                                        drawDottedVertical(vp, x, topGraph + 5, pbxSize.Height - bottomGraph,g,5,2);
                                        g.DrawString((i / mainView.sampleFrequency).ToString("0"), System.Drawing.SystemFonts.DefaultFont, vb, x, topGraph - 10, mainView.sfc);
                                        drawnSeconds.Add(i);
                                    }

                                    i = i + mainView.sampleFrequency;
                                }
                            }


                            textCounter = 0;

                            // Tenth-second lines are dotted more sparsely (1 on, 10 off) and
                            // labelled with one decimal. They are not recorded in drawnSeconds.
                            if (drawTenths)
                            {
                                float i = tenthBorder + mainView.sampleFrequency / 10f;

                                while (i < grI)
                                {
                                    if (!drawnSeconds.Contains(i))
                                    {
                                        textCounter = textCounter + 12;

                                        float x = (i - glI) * pixelsPerSample + leftGraph;

                                        drawDottedVertical(vp, x, topGraph + 5, pbxSize.Height - bottomGraph, g, 10, 1);
                                        g.DrawString((i / mainView.sampleFrequency).ToString("0.0"), System.Drawing.SystemFonts.DefaultFont, vb, x, topGraph - 10, mainView.sfc);
                                    }

                                    i = i + mainView.sampleFrequency / 10f;
                                }
                            }

                            textCounter = 0;



                            // Releases the Graphics created from the cache bitmap.
                            g.Dispose();
                

                displayWorker.ReportProgress(100);
                // Signalled while the lock is still held, right after the final progress report.
                COMRE.Set();
            }
        }

        /// <summary>
        /// Draws dashes of darkStep length separated by blankStep gaps from y toward y2. Starting
        /// at 15 with a dash of 2 and a gap of 5, dashes begin at 15, 22, 29 and so on. The
        /// do-while always draws at least one dash.
        /// </summary>
        void drawDottedVertical(Pen p, float x, float y,float y2, Graphics g,float blankStep,float darkStep)
        {

            do
            {

                g.DrawLine(p, x, y, x, y + darkStep);
                y = y + darkStep+blankStep;
            } while (y < y2);
             
        }

        /// <summary>
        /// Repaints the picture box from any thread, invoking itself on the UI thread when needed.
        /// </summary>
        private void safePBXrefresh()
        {
            if (this.pbx.InvokeRequired)
            {
                pbx.Invoke(new simpleDelegate(safePBXrefresh));
                return;
            }

            pbx.Refresh();
        }





        /// <summary>
        /// Clears the wait cursor and repaints. If the view moved during the run or another rebuild
        /// was requested, it also starts a new rebuild at once.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Application.UseWaitCursor = false;

            // Nothing changed since the worker started, so the current image is up to date.
            if (glI == graphPanel.leftI && grI == graphPanel.rightI && !rebuildAgain)
            {
                safePBXrefresh();
                return;
            }
            rebuildAgain = false;


            safePBXrefresh();

            doRebuildAndRefresh();
        }



        #endregion
       

        #region gui

        /// <summary>
        /// Writes the scale factor and opacity into their text boxes; the worker reads the scale
        /// back from tbFS.
        /// </summary>
        private void refrControls()
        {

            tbFS.Text = yScaleGlobal.ToString();
            tbOpacity.Text = channelColorOpacity.ToString();

        }


        private void doPreviewWork()
        {
            
        }


        private void btChannels_DragDrop(object sender, DragEventArgs e)
        {
        }

        

        /// <summary>
        /// Accepts a dragged text only when it names an existing channel, such as one started from
        /// the name column in pbx_MouseDown.
        /// </summary>
        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            String NameOfDragObject = e.Data.GetData(DataFormats.Text).ToString();

            if (mv.getGPbyName(NameOfDragObject) != null)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        

        private void btChannels_Click(object sender, EventArgs e)
        {
            
        }

        void btProcess_Click(object sender, EventArgs e)
        {
        
            dockToFrame();

        }

        /// <summary>
        /// Moves this control from its temporary form into the main view's graph container,
        /// replacing what was there, and closes the temporary form. ParentForm is read first
        /// because it changes after re-parenting. Then the main view is rebuilt, the main context
        /// menu is attached and the first rebuild is started.
        /// </summary>
        private void dockToFrame()
        {
            Form old = this.ParentForm;
            mv.graphContainer.Controls.Clear();
            mv.graphContainer.Controls.Add(this);
            old.Close();

            mv.rebuiltAndRedrawAll();
            mv.computeTimeStep();

            this.pbx.ContextMenuStrip = mv.contextMenuGP;

            doRebuildAndRefresh();
        }

        #endregion

        #region gui_events

        /// <summary>
        /// Converts a pixel x into a sample index: (x - leftGraph) * binSize - mainView.xBase,
        /// clamped to the first channel's base cache. With x 120, binSize 10 and xBase -1000, the
        /// result is 1500.
        /// </summary>
        public int returnDataIndex(int pos)
        {
            int value = (int)((pos - this.leftGraph) * binSize - mainView.xBase);

            // Without channels there is no length to clamp against.
            if (mv.gpList == null || mv.gpList.Count == 0) return value;

            if (value >= mv.gpList[0].dataCache[0].data.Count) value = mv.gpList[0].dataCache[0].data.Count - 1;
            if (value < 0) value = 0;

            return value;
        }

        #endregion


        #region CONTROLS


        private void btMarks_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only when hosted in a form, the main view is taken as the first open form.
        /// </summary>
        private void SVP_NeuroView_Load(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                mv = (mainView)(Application.OpenForms[0]);
            }
        }

        /// <summary>
        /// The single entry point for rebuilds. If the worker is busy, the request is only flagged
        /// for the completion handler. Otherwise the control values are copied here on the UI
        /// thread, and the latency watch restarts.
        /// </summary>
        private void doRebuildAndRefresh()
        {
            if (displayWorker.IsBusy)
            {
                rebuildAgain = true;
                return;
            }

            Application.UseWaitCursor = true;
            pbxSize = pbx.Size;
            fsText = tbFS.Text;
            asText = tbAS.Text;
            showTime = chbShowTime.Checked;
            timeOpacity = (int)nudTOP.Value;
            measureEfficiency.Restart();
            displayWorker.RunWorkerAsync();
        }


        private void button1_Click(object sender, EventArgs e)
        {
            doRebuildAndRefresh();
        }

       
        /// <summary>
        /// Enter in tbAS switches to half-autoscale with the typed height.
        /// </summary>
        private void tbAS_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {

                scaleType = 1;
                doRebuildAndRefresh();

            }
        }

        /// <summary>
        /// CheckedChanged fires on unchecking too, so switching radios can request two rebuilds;
        /// one arriving while busy becomes rebuildAgain.
        /// </summary>
        private void rbCS_CheckedChanged(object sender, EventArgs e)
        {
            scaleType = 2;
            doRebuildAndRefresh();
        }

       

        private void rbAS_CheckedChanged(object sender, EventArgs e)
        {
            scaleType = 1;
            doRebuildAndRefresh();
        }

        /// <summary>
        /// Enter in tbFS switches to fixed scale; the factor is read from the box on rebuild.
        /// </summary>
        private void tbFS_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                scaleType = 0;
                doRebuildAndRefresh();
            }

            
            
        }

        private void rbFS_CheckedChanged(object sender, EventArgs e)
        {
            scaleType = 0;
            doRebuildAndRefresh();
        }



        #endregion

        private void SVP_NeuroView_VisibleChanged(object sender, EventArgs e)
        {

            if (onStart)
            {
                // Same main-form lookup as in Load.
                mv = (mainView)(Application.OpenForms[0]);

                this.Dock = DockStyle.Fill;
                this.pbx.BackColor = Control.DefaultBackColor;
                mv.computeTimeStep();
                
                onStart = false; //Mono raises VisibleChanged again when dockToFrame re-parents this control
                mv.BeginInvoke((MethodInvoker)dockToFrame); //Mono disposes a form closed inside its own Show(), so dock after it
            }
        }

        #region movement

        /// <summary>
        /// Order of checks matters: panning first, then the Ctrl trace line, then dragging a marker
        /// border, then hover detection of channels and markers.
        /// </summary>
        private void pbx_MouseMove(object sender, MouseEventArgs e)
        {
            pbx.Focus();
            // Turned back on here after the text boxes turn it off on Enter.
            mv.setReactToNavControls(true);
            // Cursor column relative to the plot's left edge.
            graphPanel.cursorPosition = e.X - leftGraph;

            // No button held means any drag has ended, so the image offset and the dragged marker
            // are cleared.
            if (e.Button == MouseButtons.None)
            {
                shiftX = 0;
                selectedMarker = null;
            }

            if (e.Button == MouseButtons.Left && !mainView.ctrlKey&& !mainView.shiftKey)
            {
                // A left drag pans unless it started on the border of a hovered marker. The offset
                // is measured from the point stored at MouseDown.
                if (!graphPanel.showSelection || markerBelowCursor == null || cursorAboveBorder==0)
                {
                    isPanning = true;
                    int distance = e.X - lastMousePosLeftButton.X;
                    shiftX = distance;

                    pbx.Refresh();

                    return;
                }

            }

            // Ctrl plus left drag moves the trace line to the cursor sample.
            if (e.Button == MouseButtons.Left && mainView.ctrlKey)
            {
                graphPanel.traceDataIndex = returnDataIndex(e.X);
                mainView.actualizePluginForms();
                pbx.Refresh();

                return;
            }




            // move marker to the cursor position
            if (e.Button == MouseButtons.Left && selectedMarker != null)
            {
                // Locked marks can still be shaped while being created.
                if (!graphPanel.marksPositionLocked || creatingMarker)
                {
                    int tempIndex = returnDataIndex(e.X);

                    // 1 moves the left border, 2 the right, 3 sets both to the cursor, and 0 moves
                    // nothing. Borders are not reordered if one crosses the other.
                    switch (cursorAboveBorder)
                    {
                        case 0: break;
                        case 1:
                            {
                                selectedMarker.leftIndex = tempIndex;
                                break;
                            }
                        case 2: { selectedMarker.rightIndex = tempIndex; break; }
                        case 3:
                            {
                                selectedMarker.rightIndex = tempIndex;
                                selectedMarker.leftIndex = tempIndex;
                                break;
                            }
                    }


                    pbx.Refresh();
                    return;
                }
            }



            // Remembers the previous channel so a repaint happens only when the hover changes.
            graphPanel a = channelBelowCursor;

            // Polylines are being replaced while the worker runs, so the hovered channel is kept
            // as it was.
            if (!displayWorker.IsBusy) 
                channelBelowCursor = getNearestChannel(e.Location);
            if (channelBelowCursor != null)
            {
                mainView.agp = channelBelowCursor;
            }


            // Over a channel's name the hand cursor signals that it can be dragged or clicked.
            if (e.X < leftGraph && channelBelowCursor != null)
            {
                this.Cursor = Cursors.Hand;
                pbx.Refresh();
                return;
            }

            this.Cursor = Cursors.Default;

            // Marker hover is checked only with no button or modifier held and no marker being
            // dragged.
            if (e.Button == MouseButtons.None && !mainView.shiftKey && !mainView.ctrlKey && selectedMarker == null)
            {

                if (graphPanel.showSelection && !displayWorker.IsBusy)
                {
                    int clickValue = returnDataIndex(e.X);               


                    markerBelowCursor = null;
                    cursorAboveBorder = 0;
                    foreach (selectionMember selectionMember in graphPanel.visibleSelectionAreas)
                    {

                        // The tolerance becomes 10 * binSize samples. With a marker from 1000 to
                        // 2000 and binSize 5, hovering from 950 to 2050 hits it. 950 to 1050 is
                        // the left border and 1950 to 2050 the right. A marker from 1000 to 1040
                        // matches both, giving 3.
                        if (clickValue >= selectionMember.leftIndex - horizontalTolerationRad * binSize && clickValue <= selectionMember.rightIndex + horizontalTolerationRad * binSize)
                        {
                            markerBelowCursor = selectionMember;
                            cursorAboveBorder = 0;

                            if (clickValue >= selectionMember.leftIndex - horizontalTolerationRad * binSize && clickValue <= selectionMember.leftIndex + horizontalTolerationRad * binSize) cursorAboveBorder = 1;

                            if (!mainView.shiftKey)
                                if (clickValue >= selectionMember.rightIndex - horizontalTolerationRad * binSize && clickValue <= selectionMember.rightIndex + horizontalTolerationRad * binSize)
                                {
                                    if (cursorAboveBorder == 0)
                                        cursorAboveBorder = 2;
                                    else cursorAboveBorder = 3;
                                }

                            // The first marker whose border is under the cursor wins. With locked
                            // marks the cursor stays default, so the user sees that borders cannot
                            // be moved.
                            if (cursorAboveBorder > 0)
                            {

                                if (graphPanel.marksPositionLocked) break;
                                this.Cursor = Cursors.NoMoveHoriz;
                                break;
                            }
                        }
                    }

                    if (cursorAboveBorder == 0)
                    {
                        this.Cursor = Cursors.Default;
                    }

                    // Repaints to update marker hover highlighting even when the channel did not
                    // change.
                    if (a == channelBelowCursor) { pbx.Refresh(); return; }
                }
            }

            // The hovered channel changed, so its label and highlights must be redrawn.
            if (a != channelBelowCursor && !displayWorker.IsBusy) { pbx.Refresh(); return; }


        }

        private void pbx_MouseDown(object sender, MouseEventArgs e)
        {
            pbx.Focus();

            // Shift-click on a name cycles the channel through its cache levels and wraps to 0.
            // With three levels, level 2 goes back to 0.
            if (e.X < leftGraph)
                if (mainView.shiftKey && channelBelowCursor != null && e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    int ch = channelBelowCursor.currentDataChace;
                    ch++;

                    if (ch >= channelBelowCursor.dataCache.Count) ch = 0;

                    channelBelowCursor.currentDataChace = ch;

                    doRebuildAndRefresh();
                    return;
                }

            // A plain click on a name starts a drag carrying the channel name as text.
            if (e.X < leftGraph && channelBelowCursor != null && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // initiate drag and drop
                DoDragDrop(channelBelowCursor.channelName, DragDropEffects.Copy | DragDropEffects.Move);

                return;
            }

            // Pressing on a hovered border starts dragging that marker.
            if (markerBelowCursor != null && cursorAboveBorder != 0)
            {
                selectedMarker = markerBelowCursor;
                return;
            }

            if (e.Button == MouseButtons.Left && !mainView.ctrlKey && !mainView.shiftKey)
            {               
               

                       // Start point for measuring the pan offset in pbx_MouseMove.
                       lastMousePosLeftButton = new Point(e.X, e.Y);
                       if (displayCache == null || displayWorker.IsBusy) return;   // the worker draws on the cache


                       // Paints the left strip of the cached image with the background color.
                       Graphics gx = Graphics.FromImage(displayCache);

                       gx.FillRectangle(new SolidBrush(mv.getDefaultBackColor()), 0, 0, leftGraph, this.Height);

                       gx.Dispose();

            }
            else
            {              

                if (mainView.ctrlKey && e.Button == MouseButtons.Left)
                {
                    graphPanel.traceDataIndex = returnDataIndex(e.X);
                    mainView.actualizePluginForms();
                    pbx.Refresh();
                    return;

                }

                // add new marker
                if (e.Button == MouseButtons.Left && mainView.shiftKey && e.X>leftGraph && e.X<this.pbx.Width-this.rightGraph)
                {
                    
                    // Shift-click inside the plot creates a zero-width marker at the cursor
                    // sample. It is linked to the hovered channel or else to the first one.
                    // cursorAboveBorder 2 makes the following drag stretch its right border.
                    int newMarkerDataI = returnDataIndex(e.X);
                    string newMarkerName = "Art";

                   

                    graphPanel theOneToAffect = channelBelowCursor;

                    if (channelBelowCursor == null)
                    {
                        theOneToAffect = mv.gpList[0];
                    }

                    selectedMarker = new selectionMember(newMarkerDataI, newMarkerDataI, newMarkerName, theOneToAffect);
                    graphPanel.selectionAreas.Add(selectedMarker);

                    mv.refreshMarks();

                    creatingMarker = true;
                    cursorAboveBorder = 2;
                    pbx.Refresh();
                    return;
                    
                }

                // Any other press clears the channel selection.
                selectedChannel = null;
               
            }






        }
        

      

        /// <summary>
        /// Ends a pan by shifting the view, or else ends a channel click or a marker drag.
        /// </summary>
        private void pbx_MouseUp(object sender, MouseEventArgs e)
        {          

            if (isPanning && selectedMarker == null && shiftX!=0)
            {
                // Pixel drag in samples: binSize 10 and a 50 pixel drag to the right move the view
                // 500 samples earlier.
                int scrollOffset = (int)(binSize * shiftX);




               
                glI = graphPanel.leftI;
               grI = graphPanel.rightI;

     


                // Keeps the view width and clamps it into the recording. With 100000 samples, a
                // width of 10000 and a start of 95000, the start becomes 89999.
                int hadLeftIndex = glI - scrollOffset;
                int hadRightIndex = grI - scrollOffset;
                int hadDuration = hadRightIndex - hadLeftIndex;

                if (hadLeftIndex<0) hadLeftIndex = 0;
                if (hadLeftIndex + hadDuration > mv.gpList[0].dataCache[0].data.Count)
                    hadLeftIndex = (mv.gpList[0].dataCache[0].data.Count - hadDuration)-1;
                
                hadRightIndex = hadLeftIndex + hadDuration;


                // setView receives the start index negated, consistent with the xBase subtraction
                // in returnDataIndex.
                float shiftBase = -hadLeftIndex;


                {
                    // An out-of-range result is not applied. The offset then stays until the next
                    // button-free mouse move resets it.
                    if (hadLeftIndex >= 0 && hadRightIndex < mv.gpList[0].dataCache[0].data.Count && shiftX != 0)
                    {
                        shiftX = 0;
                        mv.setView(shiftBase, mainView.xScale);


                    }

                }
                mainView.actualizePluginForms();
                isPanning = false;
            }
            else
            {
                // A click without dragging on a channel toggles its selection and makes it the
                // active panel.
                if (channelBelowCursor != null && shiftX == 0)
                    if (selectedMarker==null || cursorAboveBorder==0)
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            if (selectedChannel == channelBelowCursor)
                            {                               
                                
                                selectedChannel = null;
                                pbx.Refresh();
                                return; 
                            
                            }

                           
                            selectedChannel = channelBelowCursor;
                            mainView.agp = selectedChannel;
                            return;
                        }



                // Releasing after creating a marker opens the "Marker edit" plugin near the
                // cursor. In all cases the released marker stays as the hovered one.
                if (selectedMarker != null && e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (creatingMarker)
                    {

                        generalPlugin gp = mv.getPlugin("Marker edit");

                        if (gp != null && selectedMarker != null) mv.executePluginToFormWithParameter(gp, selectedMarker, new Point(e.X + mv.Left, e.Y + mv.Top + this.Top));

                        creatingMarker = false;
                    }

                    markerBelowCursor = selectedMarker;
                    selectedMarker = null;

                }
            }
        }




        #endregion


        /// <summary>
        /// Enlarges the fixed-scale factor by 20 percent. It is written to tbFS before rebuilding
        /// because the worker reads the factor from that box.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            yScaleGlobal = yScaleGlobal * 1.2f;

            refrControls();
            doRebuildAndRefresh();
        }

        /// <summary>
        /// Shrinks the fixed-scale factor by the same 1.2 ratio.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            yScaleGlobal = yScaleGlobal * 1 / 1.2f;

            refrControls();
            doRebuildAndRefresh();
        }

        private void pbx_MouseClick(object sender, MouseEventArgs e)
        {
           
        }

        /// <summary>
        /// Double-click opens channel details when hovering a channel and no marker, and marker
        /// editing otherwise. Shift double-clicks are ignored.
        /// </summary>
        private void pbx_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (mainView.shiftKey) return;

            // open channel details form
            if (markerBelowCursor == null && channelBelowCursor != null)
            {

                generalPlugin gp = mv.getPlugin("Channel detail");

                if (gp != null) mv.executePluginToForm(gp, channelBelowCursor, new Point(e.X + mv.Left, e.Y + mv.Top + this.Top));
            }
            else
            {
                // open marker details form

                generalPlugin gp = mv.getPlugin("Marker edit");

                if (gp != null) mv.executePluginToFormWithParameter(gp, markerBelowCursor, new Point(e.X + mv.Left, e.Y + mv.Top + this.Top));
            }

        }

        /// <summary>
        /// On Enter, parses the opacity and clamps it to 0 to 255, so 300 becomes 255. The box is
        /// then rewritten with the value in use, which also restores it after unparsable input.
        /// </summary>
        private void tbOpacity_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    float tempFloat = 0;

                    if (Single.TryParse(tbOpacity.Text, out tempFloat))
                    {
                        if (tempFloat < 0) tempFloat = 0;
                        if (tempFloat > 255) tempFloat = 255;

                        channelColorOpacity = (int)tempFloat;

                        doRebuildAndRefresh();
                    }

                    tbOpacity.Text = channelColorOpacity.ToString();

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Navigation reactions of the main view are turned off while one of these boxes has focus,
        /// so typing stays in the box.
        /// </summary>
        private void tbFS_Enter(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);
        }

        private void tbFS_Leave(object sender, EventArgs e)
        {
            mv.setReactToNavControls(true);
        }

        private void tbAS_Enter(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);
        }

        private void maskedTextBox1_Enter(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);
        }

        private void tbOpacity_Enter(object sender, EventArgs e)
        {
            mv.setReactToNavControls(false);
        }

        private void SVP_NeuroView_KeyUp(object sender, KeyEventArgs e)
        {
        }

       

        /// <summary>
        /// The time grid settings are read only at rebuild, so changing them starts one.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            doRebuildAndRefresh();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            doRebuildAndRefresh();
        }

        private void nudTOP_ValueChanged(object sender, EventArgs e)
        {
            doRebuildAndRefresh();
        }

      

        #region hints

        /// <summary>
        /// Lets the host request a rebuild from outside.
        /// </summary>
        public void doExternalRefresh()
        {
            doRebuildAndRefresh();
        }

        public void presetBeforeLoaded() { }
        /// <summary>
        /// After a preset is loaded, the text boxes are refreshed from the fields.
        /// </summary>
        public void presetLoaded() { refrControls(); }


        public string getDeveloperInfo()
        {
            return "Example Developer, Example Institute, 2015";
        }

        /// <summary>
        /// Fixed description, category and name strings for this plugin.
        /// </summary>
        public string getDescription()
        {
            return "SignalViewer Plugin template";
        }

        public string getCategory() { return "Display"; }

        public string getName()
        {
            return "MultiDisplay";  // display name of the plugin...
        }

        #endregion
    }
}
