/*
 * Draws one signal channel in a WinForms panel and turns mouse gestures into navigation, marker
 * editing and channel reordering. Each panel owns a background thread that sleeps on MRE. When
 * doAsyncRebuildAndRefresh wakes it, the thread runs generateLINES, which folds the visible
 * samples into one min/max bin per pixel column, fits the vertical scale in computeAutoscale and
 * builds the lpU/lpD polylines. safe_refresh then marshals Refresh onto the UI thread so OnPaint
 * can draw them with grid, markers, trace and labels. generateLINES and OnPaint both lock locker.
 * Static fields hold view and pointer state that every panel shares.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using signalViewer.Properties;

namespace signalViewer;

public class graphPanel : Panel
{
    /// <summary>
    /// Vertical scaling rule read by computeAutoscale. AutoIndependent fits each panel to its own
    /// visible range plus margins. AutoDrivenBy gives every other panel the span of
    /// transformsDriver, centred on that panel's own average. Fixed leaves yScale and yBase
    /// unchanged unless manualYRange is set.
    /// </summary>
    public enum scaleModes
    {
        AutoIndependent = 0,
        AutoDrivenBy = 1,
        Fixed = 2
    }

    /// <summary>
    /// OnPaint only tests for None: any other value draws the same right-hand Y axis with ticks and
    /// labels.
    /// </summary>
    public enum yGridModes
    {
        None = 0,
        Ticks = 1,
        yseparate = 2,
        external = 3
    }

    private delegate void stringDelegate(string value);

    private delegate void numDelegate(float value);

    private delegate void simpleDelegate();

    /// <summary>
    /// Lock shared by generateLINES, OnPaint and deactivateRenderingThread, so the render thread
    /// never rewrites binList or lpU/lpD while the UI thread paints them.
    /// </summary>
    private object locker = new();
    /// <summary>
    /// The static fields from here on are shared by every graphPanel instance, so changing one
    /// affects all channels on their next render or paint.
    /// </summary>
    public static scaleModes scaleMode = scaleModes.AutoIndependent;
    public static yGridModes yGridMode = yGridModes.Ticks;
    public static float yGridWidth = 60;
    public static string yGridFormat = "G5";
    public static float lastX = 0;
    public static float lastY = 0;
    /// <summary>
    /// Height in pixels of the strip along the bottom edge where a left drag resizes the panel
    /// instead of panning or creating a marker.
    /// </summary>
    public static float bottomBan = 6;

    /// <summary>
    /// True while a panel height drag is in progress. OnPaint skips every panel except mainView.agp
    /// until OnMouseUp clears the flag.
    /// </summary>
    public static bool resizing = false;
    public static int cursorPosition = 0;
    public static float randomVariator = 0;
    public static bool drawFills = true;
    /// <summary>
    /// generateLINES builds lpU/lpD, and OnPaint draws them, only when this is 0.
    /// </summary>
    public static int drawStyle = 0; //0, 1,3,4, 5: VerticalBars
    /// <summary>
    /// Shift+click appends new markers to selectionAreas. Painting, hover tests and edge dragging
    /// all index into visibleSelectionAreas, so selIndex and aboveSelIndex are positions in that
    /// second list.
    /// </summary>
    public static List<selectionMember> selectionAreas = new();
    public static List<selectionMember> visibleSelectionAreas = new();
    public static bool selecting = false;

    /// <summary>
    /// Reassigned by OnPaint for each marker, either to a translucent brush in the linked channel's
    /// pen colour or to defaultMarkBrush.
    /// </summary>
    public static System.Drawing.Brush selectionBrush =
        new SolidBrush(Color.FromArgb(alphaSel, Color.Black));

    public static System.Drawing.Brush defaultMarkBrush =
        new SolidBrush(Color.FromArgb(alphaSel,
            Color.FromArgb(Settings.Default.markerFillColor)));

    public static System.Drawing.Brush selectionBrushDarker =
        new SolidBrush(Color.FromArgb(50, Color.Black));

    public static System.Drawing.Pen selectionPen = new(Color.Black, 1.0f);
    public static System.Drawing.Pen selectionPenWide = new(Color.Black, 2.0f);
    /// <summary>
    /// leftI is the first visible data index and rightI is the exclusive end of the visible range.
    /// Each generateLINES call overwrites them through recomputeLRiFromBaseAndScale using its own
    /// Width, and painting and hit tests then read them.
    /// </summary>
    public static int leftI = 0;
    public static int rightI = 0;
    public static float leftTimeGrid = 0;
    public static float rightTimeGrid = 0;
    public static Color selectedPanelColor = Color.LightGoldenrodYellow;

    public static List<graphPanel> renderAborted = new();
    public static bool drawGrid = true;
    /// <summary>
    /// Time grid ticks for the bottom edge. X is a pixel column; Y is a time that
    /// mainView.timeToSample turns into the label's sample.
    /// </summary>
    public static List<PointF> gridLines = new();
    public static System.Drawing.Pen gridPen = new(Color.Gray);

    public static System.Drawing.Font gridFont = new("Verdana", 8f,
        FontStyle.Regular);

    public static System.Drawing.Font gridFontm = new("Verdana", 7f,
        FontStyle.Regular);

    public static System.Drawing.Font expFont = new("Verdana", 6f,
        FontStyle.Regular);

    /// <summary>
    /// Length in pixels of the time grid ticks drawn up from the bottom edge.
    /// </summary>
    public static int gridHeight = 5;
    public static bool movingBorders = false;
    /// <summary>
    /// Index into visibleSelectionAreas of the marker under the cursor, or -1. OnMouseMove sets it.
    /// OnPaint uses it for the darker fill and the info box, and OnMouseDoubleClick uses it to pick
    /// the marker to edit.
    /// </summary>
    public static int aboveSelIndex = -1;
    private static bool movingLeftBorder = false;
    private static bool movingRightBorder = false;
    public static bool panning = false;
    public static int curSelGepRect = 2;
    public static System.Drawing.Pen curSelPen = new(Color.Black, 2.0f);
    public static bool showSelection = true;
    public static bool showSelectionCorrespondingOnly = false;
    /// <summary>
    /// Alpha out of 255 used for the translucent marker fills.
    /// </summary>
    public const int alphaSel = 32;
    public static System.Drawing.Pen traceLinePen = new(Color.Black, 2.0f);

    public static System.Drawing.Pen traceLinePenThick =
        new(Color.Gray, 1.0f);

    public static System.Drawing.Pen traceLineCrossPen =
        new(Color.Black, 2.0f);

    public static int traceLineCrossLength = 15;

    public static System.Drawing.Font traceFont = new("Verdana", 8f,
        FontStyle.Regular);

    public static System.Drawing.Brush traceFontBrush = new SolidBrush(Color.Black);
    public static System.Drawing.Brush traceFontMid = new SolidBrush(Color.White);

    public static System.Drawing.Brush traceFontBackground =
        new SolidBrush(Color.FromArgb(230, 240, 240, 240));

    public static System.Drawing.Brush traceFontMidBackground =
        new SolidBrush(Color.FromArgb(230, 0, 0, 0));
    public static bool showTrace = true;
    public static bool showTraceLimitNumbers = false;
    public static bool showTraceNumbers = false;
    public static bool movingGraph = false;
    /// <summary>
    /// Data index of the trace line, set by a Ctrl+left press or drag. OnPaint draws the trace only
    /// when the index is non-negative and inside the current cache level.
    /// </summary>
    public static float traceDataIndex = -1;
    /// <summary>
    /// Last pointer location over any panel, written by OnMouseMove. The Ctrl measurement in
    /// OnPaint uses it as the second measuring point.
    /// </summary>
    public static PointF lastMove = new(0, 0);
    /// <summary>
    /// Set by a Space+left press and cleared on release. While set, OnPaint hatches
    /// zoomWinLeft..zoomWinRight and mouse moves update the right end.
    /// </summary>
    public static bool zoomWindowOperation = false;
    public static bool zoomWindowOperationComplete = false;
    public static int lowPriority = 1;
    public static int highPriority = 10;
    public static int normalPriority = 5;
    public static string showMarkersFilter = "";
    public static float lineWidth = 1.0f;
    public static Color defaultBackColor = Color.Gray;
    public static bool marksPositionLocked = true;
    /// <summary>
    /// Index into displaySpeedNames. Value 1 makes generateLINES use only the first sample or cache
    /// entry that lands in each pixel column after column 0.
    /// </summary>
    public static int displaySpeed = 0;

    public static string[] displaySpeedNames =
    {
        "Precise display",
        "Raw and fast disp."
    };

    public static Color[] displayColors =
    {
        Color.White,
        Color.Orange
    };
    /// <summary>
    /// State for right-drag reordering. swapFrom is the panel where the press started; swapAbove is
    /// the panel the cursor reached after leaving it. OnPaint marks swapAbove with a thick line,
    /// and OnMouseUp moves the pressed panel next to it.
    /// </summary>
    public static graphPanel swapAbove = null;
    public static graphPanel swapFrom = null;
    public mainView appform;
    /// <summary>
    /// Vertical mapping pixelY = value * yScale + yBase, written by computeAutoscale. yScale comes
    /// out negative there, so larger values are drawn higher up.
    /// </summary>
    public float yBase = 25;
    public float yScale = 10;
    /// <summary>
    /// When manualYRange is true, computeAutoscale uses these two bounds in place of the measured
    /// range in every scale mode.
    /// </summary>
    public float manualYRangeMin = -1f;
    public float manualYRangeMax = 1f;
    public bool manualYRange;
    /// <summary>
    /// Step, first tick and last tick of the Y axis. They stay NaN until OnPaint first computes
    /// them.
    /// </summary>
    public float yGridDivider = float.NaN;
    public float yGridStart = float.NaN;
    public float yGridEnd = float.NaN;
    public float yGridDivisions = 10;
    public Bitmap BMP;
    public bool autoScale = true;
    /// <summary>
    /// Upper (bin max) and lower (bin min) polylines in pixel coordinates. Each has one point per
    /// column whose mapped value is not NaN.
    /// </summary>
    public List<PointF> lpU = new();
    public List<PointF> lpD = new();
    /// <summary>
    /// Range and average of the visible samples from the last generateLINES pass. computeAutoscale
    /// then widens or replaces the range before it is mapped to pixels.
    /// </summary>
    public float graphMin = float.NaN;
    public float graphMax = float.NaN;
    public float graphAVG = float.NaN;
    public Pen linePen = new(Color.Black, 1.0f);
    public Pen fillPen = new(Color.Red);
    /// <summary>
    /// Index into visibleSelectionAreas of the marker whose edge lies within selPXtolerance pixels
    /// of the cursor, or -1.
    /// </summary>
    public int selIndex = -1;
    public DateTime lastRepaintStartedAt;
    public DateTime lastRepaintCompletedAt;
    public Pen distancePen = new Pen(Color.Black);
    public Brush winBack = new SolidBrush(Color.FromArgb(200, 255, 255, 255));
    /// <summary>
    /// Wakes the rendering thread. doAsyncRebuildAndRefresh and deactivateRenderingThread set it,
    /// and the thread resets it at the start of each pass.
    /// </summary>
    public ManualResetEvent MRE = new(false);
    public Stopwatch sw = new();
    /// <summary>
    /// Panel whose span other panels follow in AutoDrivenBy mode. computeAutoscale reads it in that
    /// mode, so it must be non-null then.
    /// </summary>
    public static graphPanel transformsDriver;
    public float mouseY, mouseX;
    /// <summary>
    /// Cast of the first open form, taken when the panel is constructed. A panel can therefore only
    /// be created while Application.OpenForms[0] is a mainView.
    /// </summary>
    mainView mv = (mainView)Application.OpenForms[0];
    public bool isChannelValid = true;
    public Brush invalidChannelBrush = new SolidBrush(Color.FromArgb(200, Color.Silver));
    public Stopwatch displayWatch = new();
    public string channelName { get; set; }
    public string unit { get; set; }

    /// <summary>
    /// One bin per pixel column, reused between passes while Width is unchanged. It is null before
    /// the first generateLINES and after the thread sees destroying, and OnPaint draws nothing
    /// while it is null.
    /// </summary>
    private binBase[] binList;
    private float[] binListMin;
    private float[] binListMax;
    /// <summary>
    /// Pixel distance used both for hit-testing marker edges and for skipping markers that start
    /// too close to the previously drawn one.
    /// </summary>
    public const int selPXtolerance = 5;
    public static graphPanel movingTheGraph;
    /// <summary>
    /// Size of the channel-name label in the top-left corner, measured again on every paint. A
    /// press inside it starts drag-and-drop, a left click there cycles the cache level, and
    /// hovering switches the context menu.
    /// </summary>
    public SizeF dragPointer;
    /// <summary>
    /// Index into dataCache of the level being drawn. OnMouseUp cycles it.
    /// </summary>
    public int currentDataChace = 0;
    public bool cursorAboveDragArea;
    public bool validLines;
    /// <summary>
    /// While non-null, OnPaint overlays the loading progress text.
    /// </summary>
    public bool[] dataLoaded;
    public int dataLoadedCount;
    /// <summary>
    /// Data indices of the Space+drag zoom window, converted from pointer positions by
    /// returnDataIndex.
    /// </summary>
    public int zoomWinLeft;
    public int zoomWinRight;
    public Thread renderingThread;
    /// <summary>
    /// Volatile because the rendering thread reads it outside locker while
    /// deactivateRenderingThread writes it.
    /// </summary>
    private volatile bool destroying = false;
    /// <summary>
    /// Cache levels of the channel. Level 0 must hold at least two samples before generateLINES
    /// builds anything.
    /// </summary>
    public List<dataCacheLevel> dataCache = new();
    /// <summary>
    /// Creates a panel with an empty dataCache. generateLINES returns early until a level with data
    /// is added.
    /// </summary>
    public graphPanel(mainView appMainForm)
    {
        // UserPaint with double buffering makes OnPaint draw everything into an off-screen buffer,
        // avoiding flicker on the frequent refreshes.
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        appform = appMainForm;
        BackColor = Color.FromArgb(Settings.Default.defaultGrapBackground);
        // The thread starts here but stays blocked on MRE until the first doAsyncRebuildAndRefresh
        // or the two-minute wait timeout.
        setRenderingThread();
    }

    /// <summary>
    /// Wraps the given samples as cache level 0, named "RAW", and starts the rendering thread.
    /// </summary>
    public graphPanel(string nm, List<float> dt, mainView appMainForm)
    {
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        var tdcl = new dataCacheLevel("RAW", dt);
        channelName = nm;
        dataCache.Add(tdcl);
        // Placeholder label size used for hit tests until the first paint measures the real label.
        dragPointer = new SizeF(90, 14);
        appform = appMainForm;
        BackColor = Color.FromArgb(Settings.Default.defaultGrapBackground);
        setRenderingThread();
    }

    /// <summary>
    /// The finalizer only flags the thread to stop and wakes it, so the rendering loop can exit.
    /// </summary>
    ~graphPanel()
    {
        deactivateRenderingThread();
    }
    /// <summary>
    /// Releases the bitmap and empties every cache level, then drops the references. The rendering
    /// thread is not stopped here, but generateLINES returns early once dataCache is null.
    /// </summary>
    public void finalize()
    {
        if (BMP != null)
        {
            BMP.Dispose();
        }

        BMP = null;
        dataLoaded = null;
        if (dataCache != null)
        {
            // Each level's list is cleared in place, so any other holder of the same List object
            // also sees it empty.
            for (int i = 0; i < dataCache.Count(); i++)
            {
                dataCache[i].data.Clear();
                dataCache[i].name = null;
            }
            dataCache.Clear();
        }
        dataCache = null;
        this.ContextMenuStrip = null;
    }

    /// <summary>
    /// Lower-case name, so it does not override object.ToString; it just returns channelName.
    /// </summary>
    public string toString()
    {
        return channelName;
    }

    /// <summary>
    /// Compares the spread of a short window with that of a longer window, both centred on position
    /// in the chosen cache level. The result is stR.dev divided by stG.dev from the statistics
    /// class.
    /// </summary>
    public float getSignalQualityAt(int position, int cacheNumber)
    {
        // Window lengths in samples: 0.2 s and 0.7 s of mainView.sampleFrequency. For example, at
        // 500 Hz rl = 100 and sl = 350.
        int rl = (int)(0.200 * mainView.sampleFrequency);
        int sl = (int)(0.70 * mainView.sampleFrequency);
        var relative = new float[rl];
        var reference = new float[sl];
        // Start indices are centred on position and then clamped to [0, count - length]. At
        // position 1000 with 5000 samples and 500 Hz, relI = 950 and refI = 825.
        int relI = Math.Max(0, Math.Min(position - rl / 2, dataCache[cacheNumber].data.Count - rl));
        int refI = Math.Max(0, Math.Min(position - sl / 2, dataCache[cacheNumber].data.Count - sl));
        dataCache[cacheNumber].data.CopyTo(relI, relative, 0, relative.Length);
        dataCache[cacheNumber].data.CopyTo(refI, reference, 0, reference.Length);
        var stR = new statistics(null, relative.ToList(), 0, relative.Length, "");
        var stG = new statistics(null, reference.ToList(), 0, reference.Length, "");
        return stR.dev / stG.dev;
    }
    /// <summary>
    /// Builds the per-panel render loop. Each wake-up either stops the thread, skips work for
    /// hidden or scrolled-out panels, or rebuilds the lines and repaints.
    /// </summary>
    private void setRenderingThread()
    {
        renderingThread = new Thread(() =>
        {
            do
            {
                // Blocks until MRE is set, or for at most 120000 ms, after which the pass runs
                // anyway.
                MRE.WaitOne(120000);
                // Nulling binList makes any later OnPaint return before drawing stale bins.
                if (destroying)
                {
                    binList = null;
                }

                // Resetting before the work starts means a Set that arrives during this pass
                // triggers one more pass instead of being lost.
                MRE.Reset();
                bool _visible = Visible;
                bool _inVerticalRange = true;
                if (Parent != null)
                {
                    // The panel counts as in range when any part of it overlaps the parent's
                    // client height, in the parent's coordinates.
                    _inVerticalRange = Top < Parent.Height && Top + Height >= 0;
                }

                iterations++;
                // In a do-while, continue jumps to the while (!destroying) test, so a hidden panel
                // being destroyed still leaves the loop.
                if (!_visible)
                {
                    renderingThread.Priority = ThreadPriority.Lowest;
                    continue;
                }

                if (destroying)
                {
                    break;
                }

                if (_visible)
                {
                    if (_inVerticalRange)
                    {
                        renderingThread.Priority = ThreadPriority.Highest;
                    }
                    else
                    {
                        renderingThread.Priority = ThreadPriority.Lowest;
                        continue;
                    }

                    // Only the line rebuild is suppressed by mainView.doNotRedraw; the refresh
                    // below still runs.
                    if (!mv.doNotRedraw) generateLINES(); //a Batch run draws nothing, exported pictures still generate their lines
                    // Called after generateLINES has released locker, so OnPaint on the UI thread
                    // can take it. The call blocks until that paint finishes.
                    safe_refresh("refrText");
                    if (_inVerticalRange)
                    {
                        lastRepaintCompletedAt = DateTime.Now;
                    }
                    else
                    {
                        lastRepaintCompletedAt = lastRepaintStartedAt;
                    }
                }
            } while (!destroying);
        });

        // The name uses channelName as it is at construction, which is null for the constructor
        // without data.
        renderingThread.Name = "graphPanelThread " + channelName;
        renderingThread.Start();
    }

    /// <summary>
    ///     thread is killed...because its idle anyway
    /// </summary>
    public void deactivateRenderingThread()
    {
        // Taking locker means that if generateLINES is running, destroying is set only after that
        // pass releases the lock.
        lock (locker)
        {
            destroying = true;
            // The swap pointers are static, so this cancels any pending reorder for all panels.
            swapAbove = null;
            swapFrom = null;
            // Wakes the thread so it sees destroying and leaves its loop without waiting for the
            // timeout.
            MRE.Set();
        }
    }

    /// <summary>
    ///     called from outside this class to recompute whats visible
    /// </summary>
    /// <param name="contW"></param>
    public static void recomputeLRiFromBaseAndScale(float contW)
    {
        // xBase holds the negated first visible sample and xScale is pixels per sample. With xBase
        // = -1000, xScale = 0.5 and contW = 800: leftI = 1000, wid = 1600, rightI = 2600.
        leftI = (int)-mainView.xBase;
        int wid = (int)(contW / mainView.xScale);
        rightI = leftI + wid;
    }

    ///
    ///<summary> decides whether to use full data or precomputed bins</summary>
    public void generateLINES()
    {
        // Once destroying is set, no new bins or lines are built.
        if (destroying)
        {
            return;
        }
        // Needs at least two samples in level 0. A single point cannot form a line.
        if (dataCache == null || dataCache[0] == null || dataCache[0].data.Count < 2)
        {
            return;
        }

        lock (locker)
        {
            // A zero-sized panel has no columns to bin.
            if (Height == 0 || Width == 0)
            {
                return;
            }

            float place = 1;
            try
            {
                // Hands the current pan and scale to mainView before the visible range is derived
                // from them.
                appform.checkPanAndScale(mainView.xBase, mainView.xScale);
                validLines = true;
                recomputeLRiFromBaseAndScale(Width);
                // An empty visible range leaves the previous lines in place.
                if (leftI == rightI)
                {
                    return;
                }

                // One bin per pixel column, whatever the number of visible samples.
                int numberOfBins = Width;
                if (rightI - leftI != Width)
                {
                    numberOfBins = Width;
                }

                // Bins are reallocated only when the panel width changed. Otherwise the existing
                // objects are reset and reused.
                if (binList == null || binList.Length != numberOfBins)
                {
                    binList = new binBase[numberOfBins];
                }

                for (int i = 0; i < numberOfBins; i++)
                {
                    if (binList[i] == null)
                    {
                        binList[i] = new binBase(float.NaN, i);
                    }
                    else
                    {
                        binList[i].reset();
                    }
                }

                place = 2;
                float pixelPerSignal = 1 / mainView.xScale;
                if (pixelPerSignal < 1)
                {
                    pixelPerSignal = 1;
                }

                int pixPerSig = (int)Math.Round(pixelPerSignal);
                int lastIdx = -1;
                if (dataCache == null)
                {
                    return;
                }

                int ourDataLen = dataCache[currentDataChace].data.Count;
                List<float> cached = dataCache[currentDataChace].data;
                // The visible range is seeded from the first visible sample. In Fixed mode
                // graphMin/graphMax keep their earlier values.
                if (scaleMode != scaleModes.Fixed)
                {
                    graphMin = cached[leftI];
                    graphMax = graphMin; //better for show;}
                }

                place = 3;
                float v;
                int lastBinIndex = 0;
                graphAVG = 0;
                // Level-of-detail path, used when zoomed out further than the cache level's
                // zoomedScale. Entry i of zoomedCache covers data from index i / zoomedScale, so
                // the visible entries are leftI and rightI multiplied by zoomedScale.
                if (dataCache[currentDataChace].zoomedCache != null &&
                    mainView.xScale < dataCache[currentDataChace].zoomedScale) //lod optimization
                {
                    usedZoomedDraw = true;
                    var zleft = (int)(leftI * dataCache[currentDataChace].zoomedScale);
                    var zright = (int)(rightI * dataCache[currentDataChace].zoomedScale);
                    // Maps cache entries to columns. Example: zoomedScale 0.01, xScale 0.005,
                    // Width 800 gives leftI 0, rightI 160000, zleft 0, zright 1600 and scale 0.5,
                    // so entries 2k and 2k+1 fall into column k.
                    float scale = Width / ((float)(zright - zleft));
                    place = 4;
                    for (int i = zleft; i < zright; i++) //i is data index
                    {
                        float indexF = i / (float)dataCache[currentDataChace].zoomedScale;
                        var index = (int)((i - zleft) * scale);
                        // In fast mode (displaySpeed 1), an entry that maps to the same column as
                        // the one just processed is skipped. Every column after the first
                        // therefore uses only its first entry. In other modes every entry is
                        // folded in.
                        if (lastBinIndex != index || displaySpeed != 1 || lastBinIndex == 0)
                        {
                            // Entry 0 is never used, in either path.
                            if (i >= 1)
                            {
                                place = 5;
                                float min = dataCache[currentDataChace].zoomedCache[i].min;
                                float max = dataCache[currentDataChace].zoomedCache[i].max;
                                // Adds each entry's midpoint divided by the entry count, so in
                                // precise mode graphAVG ends as the mean midpoint.
                                graphAVG += (max + min) / 2 / (zright - zleft);
                                if (scaleMode != scaleModes.Fixed)
                                {
                                    if (max > graphMax)
                                    {
                                        graphMax = max;
                                    }

                                    if (min < graphMin)
                                    {
                                        graphMin = min;
                                    }
                                }

                                place = 6;
                                if (index >= 0 && index < binList.Length && binList[index] != null)
                                {
                                    // The first entry landing in a column overwrites its min/max,
                                    // discarding values from the previous pass. Later entries in
                                    // the same column only widen them.
                                    if (lastIdx != index)
                                    {
                                        binList[index].min = min;
                                        binList[index].max = max;
                                    }
                                    else
                                    {
                                        if (min < binList[index].min)
                                        {
                                            binList[index].min = min;
                                        }

                                        if (max > binList[index].max)
                                        {
                                            binList[index].max = max;
                                        }
                                    }

                                    lastIdx = index;

                                    // Records the cache index i of the first entry in the column.
                                    // In this path it is an index into zoomedCache, not into the
                                    // raw data.
                                    if (binList[index].binMembers == 0)
                                    {
                                        binList[index].startIndex = i;
                                    }

                                    // Adds the number of raw samples the cache entry represents,
                                    // so N in the trace label still counts samples.
                                    binList[index].binMembers += dataCache[currentDataChace].zoomedCache[i].binMembers;
                                    place = 7;
                                }

                                lastBinIndex = lastIdx;
                            }
                        }
                    }
                }
                else
                {
                    // Raw path: each visible sample maps to column (i - leftI) * xScale. At xScale
                    // 0.5, samples 1000 and 1001 share column 0. At xScale 2, sample 1001 lands in
                    // column 2 and column 1 receives nothing.
                    for (int i = leftI; i < rightI; i++) //i is data index
                    {
                        // Drives the hollow or filled square shown in the label while Ctrl is
                        // held.
                        usedZoomedDraw = false;
                        var index = (int)((i - leftI) * mainView.xScale);
                        if (lastBinIndex != index || displaySpeed != 1 || lastBinIndex == 0)
                        {
                            if (i >= 1)
                            {
                                // The visible window may reach past the end of the data; binning
                                // stops there.
                                if (i >= ourDataLen)
                                {
                                    break;
                                }

                                v = cached[i];
                                // Accumulates the mean of the visible samples; the divisor is the
                                // full visible width.
                                graphAVG += v / (rightI - leftI);
                                if (scaleMode != scaleModes.Fixed)
                                {
                                    if (v > graphMax)
                                    {
                                        graphMax = v;
                                    }

                                    if (v < graphMin)
                                    {
                                        graphMin = v;
                                    }
                                }

                                place = 8;
                                if (index >= 0 && index < binList.Length && binList[index] != null)
                                {
                                    if (lastIdx != index)
                                    {
                                        binList[index].min = v;
                                        binList[index].max = v;
                                    }
                                    else
                                    {
                                        if (v < binList[index].min)
                                        {
                                            binList[index].min = v;
                                        }

                                        if (v > binList[index].max)
                                        {
                                            binList[index].max = v;
                                        }
                                    }

                                    if (binList[index].binMembers == 0)
                                    {
                                        binList[index].startIndex = i;
                                    }

                                    // Unlike the cached path, each raw sample adds exactly one
                                    // member.
                                    binList[index].binMembers++;
                                    lastIdx = index;
                                }

                                lastBinIndex = lastIdx;
                            }
                        }
                    }
                }

                place = 9;
                // Must run after the min/max/average pass and before the loop below, because it
                // sets the yScale and yBase that turn bin values into pixels.
                computeAutoscale();
                lpD.Clear();
                lpU.Clear();
                //proces line no matter if autoscaled or fixed1
                for (int i = 0; i < binList.Length; i++)
                {
                    if (drawStyle == 0)
                    {
                        // With yScale negative, a bin's min maps to the larger pixel y (lower on
                        // screen) and its max to the smaller y.
                        float pMin = binList[i].min * yScale + yBase; //down - higher value
                        float pMax = binList[i].max * yScale + yBase; //upper - smaller value
                        place = 10;
                        // A column holding a single value gets pMin one pixel above pMax, so the
                        // fill and the two lines still have extent there.
                        if (pMin == pMax)
                        {
                            pMin = pMax - 1;
                        }

                        // Columns with NaN values are left out of the polylines. The point's X
                        // stays the column index, so later points keep their positions.
                        if (!float.IsNaN(pMax))
                        {
                            lpU.Add(new PointF(i, pMax));
                        }

                        if (!float.IsNaN(pMin))
                        {
                            lpD.Add(new PointF(i, pMin));
                        }

                        // Each column's mapped values are tested for NaN, infinity and the float
                        // extremes, and the outcome is stored in validLines, which OnPaint uses to
                        // decide between drawing and an error message.
                        validLines = !(float.IsNaN(pMax) || float.IsNaN(pMin) || float.IsInfinity(pMax) ||
                                        float.IsInfinity(pMin) || pMin == float.MaxValue || pMin == float.MinValue ||
                                        pMax == float.MinValue || pMax == float.MaxValue);
                        // At xScale 0.5 or more the lines are always marked valid.
                        if (mainView.xScale >= 0.5)
                        {
                            validLines = true;
                        }
                    }

                    place = 11;
                }
            }
            catch (Exception e)
            {
                // place records how far the pass got, so the log shows which stage threw.
                // validLines false makes OnPaint show an error text.
                mainView.log(e, "GraphPanel.generateLines at place =" + place, this);
                validLines = false;
            }
        }
    }

    /// <summary>
    ///     component for regeneration
    /// </summary>
    /// <param name="onlyRebuild"></param>
    public void doAsyncRebuildAndRefresh(bool onlyRebuild)
    {
        // Only wakes the rendering thread, which rebuilds and repaints on its next pass. The
        // onlyRebuild argument is not read.
        MRE.Set();
    }

    public void setPen(Pen aPen)
    {
        linePen = aPen;
        // The fill pen is the line colour at alpha 64, so filled columns show as a translucent
        // band behind the outline.
        fillPen = new Pen(Color.FromArgb(64, linePen.Color));
    }

    /// <summary>
    ///     bypasing multithreading in form controls
    /// </summary>
    /// <param name="str"></param>
    public void safe_refresh(string str)
    {
        // Lets the rendering thread request a repaint. Control.Invoke runs the call synchronously
        // on the UI thread, so the caller waits until Refresh has painted.
        try
        {
            if (InvokeRequired)
            {
                // calling thread is not the UI thread
                // create delegates and finally invoke
                var d = new stringDelegate(safe_refresh);
                this.Invoke(d, new object[] { str });
            }
            else
            {
                // calling thread is same as UI thread
                // here you can directly call your method
                // without creating any delegates
                Refresh();
            }
        }
        catch (Exception e)
        {
            // Failures such as a handle that is already gone are logged instead of ending the
            // rendering thread.
            mainView.log(e, "", this);
        }
    }

    /// <summary>
    /// Draws a polyline broken at points that mainView.isRealF rejects. Each run of at least two
    /// accepted points is drawn separately. Points A, B, NaN, C, D, E give the segments A-B and
    /// C-D-E.
    /// </summary>
    protected void drawNANLines(Graphics g, List<PointF> lines, Pen pn)
    {
        var mem = new List<PointF>();
        for (int i = 0; i < lines.Count; i++)
        {
            if (mainView.isRealF(lines[i].X))
            {
                if (mainView.isRealF(lines[i].Y))
                {
                    mem.Add(lines[i]);
                    // For the last point the loop falls through to the flush below, so a final run
                    // is drawn as well.
                    if (i < lines.Count - 1)
                    {
                        continue;
                    }
                }
            }

            if (mem.Count > 1)
            {
                g.DrawLines(pn, mem.ToArray());
            }

            mem = new List<PointF>();
        }
    }

    /// <summary>
    /// Paints the bins, grid, markers, trace, measurement, zoom window, Y axis and labels under
    /// locker. The finally block always draws the channel label and any error text, whether drawing
    /// succeeded or failed.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        {
            bool drawingCrashed = false;
            string drawingErrorMsg = "";
            // Counts paint calls, next to iterations counted by the rendering thread.
            refreshes++;
            lock (locker)
            {
                // No bins have been built yet, or the panel is being destroyed. Nothing but the
                // background is painted.
                if (binList == null)
                {
                    return;
                }

                // During a height drag only the panel under the pointer repaints. Other panels
                // keep their current image.
                if (resizing && mainView.agp != this)
                {
                    return;
                }

                if (Settings.Default.useAntialiasing)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                }

                try
                {
                    // Reorder indicator. The line is drawn at the top when the dragged panel would
                    // land above swapAbove, and near the bottom when swapAbove comes later in
                    // gpList than swapFrom.
                    if (this == swapAbove)
                    {
                        int lineY = 1;
                        if (mv.gpList.IndexOf(swapAbove) > mv.gpList.IndexOf(swapFrom))
                        {
                            lineY = Height - 4;
                        }

                        e.Graphics.DrawLine(new Pen(Color.Black, 4), 0, lineY, Width, lineY);
                        e.Graphics.DrawLine(Pens.White, 0, lineY - 1, Width, lineY - 1);
                    }

                    // Lines are drawn only if generateLINES produced them and the vertical mapping
                    // is finite.
                    if (validLines &&
                        !(float.IsNaN(yScale) || float.IsNaN(yBase) || float.IsInfinity(yScale) ||
                          float.IsInfinity(yBase)))
                    {
                        //self  proces line
                        if (drawStyle == 0 && linePen != null && fillPen != null && lpD != null && lpU != null)
                        {
                            //process the fill
                            if (mainView.xScale < 1.0f)
                            {
                                // Runs only when zoomed out (fewer than one pixel per sample). One
                                // translucent vertical stroke per column spans the bin from max to
                                // min, showing the envelope of many samples per pixel.
                                if (drawFills)
                                {
                                    for (int i = 0; i < lpU.Count; i++)
                                    {
                                        if (mainView.isRealF(lpU[i].Y))
                                        {
                                            e.Graphics.DrawLine(fillPen, i, lpU[i].Y, i,
                                                lpD[i].Y);
                                        }
                                    }
                                }

                                if (lpU.Count > 0)
                                {
                                    // The upper envelope is drawn only when zoomed out. Zoomed in,
                                    // each column holds at most one sample, so the lower line
                                    // carries the shape.
                                    e.Graphics.DrawLines(linePen, lpU.ToArray());
                                }
                            }

                            try
                            {
                                if (lpD.Count > 0)
                                {
                                    // The lower line is always drawn. Errors from DrawLines here
                                    // are swallowed so the rest of the paint continues.
                                    e.Graphics.DrawLines(linePen, lpD.ToArray());
                                }
                            }
                            catch
                            {
                            }

                            // Beyond 4 pixels per sample, each sample point gets a 7-pixel cross
                            // so individual samples can be seen.
                            if (mainView.xScale > 4)
                            {
                                int crosH = 3;
                                for (int i = 0; i < lpU.Count; i++)
                                {
                                    if (mainView.isRealF(lpU[i].Y))
                                    {
                                        e.Graphics.DrawLine(Pens.Black, lpU[i].X - crosH, lpU[i].Y, lpU[i].X + crosH,
                                            lpU[i].Y);
                                        e.Graphics.DrawLine(Pens.Black, lpU[i].X, lpU[i].Y - crosH, lpU[i].X,
                                            lpU[i].Y + crosH);
                                    }
                                }
                            }
                        }

                        //draw grid
                        gridPen.Color = Color.FromArgb(Settings.Default.timeSignColor);
                        // Pen, text colour and brush for the time grid, taken from the
                        // timeSignColor setting on each paint.
                        var textColor = gridPen.Color;
                        var normBrush = new SolidBrush(gridPen.Color);
                        if (drawGrid && gridLines != null)
                        {
                            foreach (var pair in gridLines)
                            {
                                if (float.IsInfinity(pair.X))
                                {
                                    continue;
                                }

                                // Ticks at or left of column 0, or at implausibly large positions,
                                // are skipped.
                                if (pair.X <= 0 || pair.X >= 1000000)
                                {
                                    continue;
                                }

                                e.Graphics.DrawLine(gridPen, pair.X, Height - gridHeight, pair.X, Height);
                                // Only the panel under the pointer (mainView.agp) prints the time
                                // labels, so they are not repeated on every channel.
                                if (mainView.agp == this)
                                {
                                    int sampl = mainView.timeToSample(pair.Y);
                                    e.Graphics.DrawString(
                                        mainView.sampleToDisplay(sampl, mainView.timeFormat),
                                        gridFont, normBrush, pair.X, Height - gridHeight, mainView.sfcd);
                                }
                            }
                        }

                        //process selection areas, should happen lastly not to be overdrawn by graff lines
                        selectionPen.Color = Color.FromArgb(Settings.Default.markerLineColor);
                        // The marker edge colour is reloaded from settings on every paint.
                        selectionPenWide.Color = selectionPen.Color;
                        // Pixel start of the last marker actually drawn. It is used to skip
                        // markers that start within selPXtolerance of it.
                        int prevPix = -1;
                        if (showSelection)
                        {
                            foreach (var dss in visibleSelectionAreas)
                            {
                                // Markers entirely outside [leftI, rightI] are skipped.
                                if (dss.rightIndex < leftI || dss.leftIndex > rightI)
                                {
                                    continue; // not visible
                                }

                                float pix = (dss.leftIndex + mainView.xBase) * mainView.xScale;
                                float pig = (dss.rightIndex + mainView.xBase) * mainView.xScale;
                                // Markers are skipped when their start is within 5 pixels of the
                                // previously drawn start. With starts at 100, 103 and 104 pixels,
                                // only the first is drawn, because prevPix stays 100.
                                bool areasMergePossible = Math.Abs(pix - prevPix) < selPXtolerance;
                                if (!areasMergePossible)
                                {
                                    // In corresponding-only mode a panel draws only the markers
                                    // linked to it.
                                    if (showSelectionCorrespondingOnly && dss.linkedChannel != this)
                                        continue;
                                    if (pix != pig)
                                    {
                                        // With automatic marker colour the fill takes the linked
                                        // channel's line colour at alpha 32. Otherwise it uses
                                        // defaultMarkBrush.
                                        if (Settings.Default.markerAutomaticColor)
                                        {
                                            selectionBrush = new SolidBrush(Color.FromArgb(alphaSel,
                                                dss.linkedChannel
                                                    .linePen.Color));
                                        }
                                        else
                                        {
                                            selectionBrush = defaultMarkBrush;
                                        }

                                        // On the agp panel, a marker with a group other than empty
                                        // or "0" gets a 14-pixel badge with the group text just
                                        // left of its start, at the bottom edge.
                                        if (dss.group != null && !dss.group.Equals("") && this == mainView.agp &&
                                            !dss.group.Equals("0")
                                            && !areasMergePossible)
                                        {
                                            int ts = 14;
                                            e.Graphics.FillRectangle(selectionBrush, pix - ts,
                                                (Height - ts + 2), ts,
                                                ts);
                                            e.Graphics.DrawString(dss.group, SystemFonts.DefaultFont, Brushes.White,
                                                pix - ts + 2,
                                                Height - 14 + 1);
                                        }

                                        if (!areasMergePossible)
                                        {
                                            // Only range markers (start differs from end) get a
                                            // fill. Point markers get just an edge line.
                                            e.Graphics.FillRectangle(selectionBrush, pix, 0, pig - pix, Height);
                                        }
                                    }

                                    // Looked up by reference, so the index matches aboveSelIndex
                                    // and selIndex, which are positions in visibleSelectionAreas.
                                    int indx = visibleSelectionAreas.IndexOf(dss);

                                    if (pix != pig)
                                    {
                                        // The hovered range marker is shaded darker, on the agp
                                        // panel only.
                                        if (aboveSelIndex == indx && this == mainView.agp && !areasMergePossible)
                                        {
                                            e.Graphics.FillRectangle(selectionBrushDarker, pix, 0, pig - pix,
                                                Height);
                                        }
                                    }

                                    if (!areasMergePossible)
                                    {
                                        e.Graphics.DrawLine(selectionPen, pix, 0, pix, Height);
                                        if (pig != pix)
                                        {
                                            e.Graphics.DrawLine(selectionPen, pig, 0, pig, Height);
                                        }
                                    }

                                    // Time labels are printed only when the marker starts more
                                    // than 20 pixels from the previous drawn one, which keeps
                                    // labels from overlapping.
                                    if (Math.Abs(pix - prevPix) > 20)
                                    {
                                        if (this == mainView.agp)
                                        {
                                            // && binds tighter than ||, so labels show for the
                                            // selected marker, for the newest marker while one is
                                            // being created, or for the hovered marker.
                                            if (selIndex == indx || (selecting)
                                                && indx == selectionAreas.Count - 1 || aboveSelIndex == indx)
                                            {
                                                int indexToShow = aboveSelIndex;
                                                if (indexToShow == -1) indexToShow = selIndex;
                                                float wid = pig - pix;
                                                float ls = dss.leftIndex;
                                                float rs = dss.rightIndex;
                                                string rts = mainView.sampleToDisplay(rs);
                                                string lts = mainView.sampleToDisplay(ls);
                                                // Without a sample frequency the labels show raw
                                                // sample indices followed by "[-]".
                                                if (float.IsNaN(mainView.sampleFrequency))
                                                {
                                                    rts = rs + "[-]";
                                                    lts = ls + "[-]";
                                                }

                                                var lsz = e.Graphics.MeasureString(lts, gridFont);
                                                var rsz = e.Graphics.MeasureString(rts, gridFont);
                                                // The end time sits in a black box right of the end
                                                // edge. The start time is right-aligned in a box
                                                // left of the start edge (mainView.sfr format).
                                                e.Graphics.FillRectangle(Brushes.Black, pig, 0, rsz.Width + 4,
                                                    rsz.Height + 2);
                                                e.Graphics.DrawString(rts, gridFont, Brushes.White, pig + 3, 1);
                                                int extraRight = 2;
                                                if (pix != pig)
                                                {
                                                    e.Graphics.FillRectangle(Brushes.Black, pix - lsz.Width - 5, 0,
                                                        lsz.Width + 5,
                                                        lsz.Height + 2);
                                                    e.Graphics.DrawString(lts, gridFont, Brushes.White, pix - 3, 1,
                                                        mainView.sfr);
                                                }
                                                else
                                                {
                                                    extraRight += 18;
                                                }

                                                // The info box describes the hovered marker, or the
                                                // selected one if none is hovered. It is placed at
                                                // the bottom edge.
                                                if (indexToShow > -1)
                                                {
                                                    string markInfoCh = "Channel:" +
                                                                          visibleSelectionAreas[indexToShow]
                                                                              .linkedChannel.channelName;
                                                    string markInfoInfo = "Info:" + visibleSelectionAreas[indexToShow].info;
                                                    var chSiz = e.Graphics.MeasureString(markInfoCh, gridFont);
                                                    var ifSiz = e.Graphics.MeasureString(markInfoInfo, gridFont);
                                                    float anchor = pix;
                                                    // The box starts at the marker's start edge, or at
                                                    // its end edge if the marker is narrower than either
                                                    // text plus 10 pixels.
                                                    if (wid < chSiz.Width + 10 || wid < ifSiz.Width + 10)
                                                    {
                                                        anchor = pig;
                                                    }

                                                    e.Graphics.FillRectangle(Brushes.White, anchor + 1,
                                                        Height - ifSiz.Height - chSiz.Height - 7, chSiz.Width + 4,
                                                        chSiz.Height + 2);
                                                    e.Graphics.FillRectangle(Brushes.White, anchor + 1,
                                                        Height - ifSiz.Height - 5, ifSiz.Width + 4,
                                                        ifSiz.Height + 3);
                                                    e.Graphics.DrawRectangle(Pens.Gray, anchor + 1,
                                                        Height - ifSiz.Height - chSiz.Height - 7, chSiz.Width + 4,
                                                        chSiz.Height + 2);
                                                    e.Graphics.DrawRectangle(Pens.Gray, anchor + 1,
                                                        Height - ifSiz.Height - 5, ifSiz.Width + 4, ifSiz.Height + 3);
                                                    e.Graphics.DrawString(markInfoCh, gridFont, Brushes.Black,
                                                        anchor + 2,
                                                        Height - ifSiz.Height - chSiz.Height - 4);
                                                    e.Graphics.DrawString(markInfoInfo, gridFont, Brushes.Black,
                                                        anchor + 2,
                                                        Height - ifSiz.Height - 2);
                                                }
                                            }
                                        }
                                    }

                                    // Updated only for markers that were drawn, so a run of close
                                    // markers is measured against the first one in the run.
                                    prevPix = (int)pix;
                                }
                            }
                        }


                        //showing trace reference line and traceback
                        if (showTrace)
                        {
                            // Converts the trace data index to a pixel column with the shared pan
                            // and scale. It is drawn only if that column exists in binList and the
                            // index is inside the current cache level.
                            int pix = returnPixelIndex((int)traceDataIndex);
                            if (pix < binList.Length && pix >= 0 && binList.Length != 0 && traceDataIndex >= 0 &&
                                traceDataIndex < dataCache[currentDataChace].data.Count)
                            {
                                e.Graphics.DrawLine(traceLinePenThick, pix, 0, pix, Height);
                                float spix = pix - traceLineCrossLength;
                                float dpix = pix + traceLineCrossLength;
                                // The column's min, max and member count describe everything
                                // folded into that pixel, while tval is the exact sample at the
                                // trace index.
                                float tmin = binList[pix].min;
                                float tmax = binList[pix].max;
                                int tmem = binList[pix].binMembers;
                                int rstart = binList[pix].startIndex;
                                float tval = dataCache[currentDataChace].data[(int)traceDataIndex];
                                float tymin = tmin * yScale + yBase;
                                float tymax = tmax * yScale + yBase;
                                float tyval = tval * yScale + yBase;
                                int numPad = 2;
                                // A thick segment over the column's min-to-max extent sits on the
                                // thin full-height trace line.
                                e.Graphics.DrawLine(traceLinePen, pix, tymin, pix, tymax);
                                var tminstr = tmin.ToString();
                                var tmaxstr = tmax.ToString();
                                var tvalstr = tval + " [" + unit + "] " + "N=" + tmem;
                                var szmin = e.Graphics.MeasureString(tminstr, traceFont);
                                var szmax = e.Graphics.MeasureString(tmaxstr, traceFont);
                                var szval = e.Graphics.MeasureString(tvalstr, traceFont);
                                // Optional min and max values in boxed labels left of the trace:
                                // the min label below its crossbar, the max label above its
                                // crossbar.
                                if (showTraceLimitNumbers)
                                {
                                    e.Graphics.DrawLine(traceLineCrossPen, spix, tymin, pix, tymin);
                                    e.Graphics.DrawLine(traceLineCrossPen, spix, tymax, pix, tymax);
                                    e.Graphics.FillRectangle(traceFontBackground, pix - szmin.Width - 4 - 1, tymin + 1,
                                        szmin.Width + 4, szmin.Height + 2 * numPad);
                                    e.Graphics.FillRectangle(traceFontBackground, pix - szmax.Width - 4 - 1,
                                        tymax - 1 - 2 * numPad - szmax.Height, szmax.Width + 4, szmax.Height + 2 * numPad);
                                    e.Graphics.DrawRectangle(Pens.Black, pix - szmin.Width - 4 - 1, tymin + 1,
                                        szmin.Width + 4,
                                        szmin.Height + 2 * numPad);
                                    e.Graphics.DrawRectangle(Pens.Black, pix - szmax.Width - 4 - 1,
                                        tymax - 1 - 2 * numPad - szmax.Height, szmax.Width + 4, szmax.Height + 2 * numPad);
                                    e.Graphics.DrawString(tminstr, traceFont, traceFontBrush, pix - szmin.Width - 4,
                                        tymin + numPad);
                                    e.Graphics.DrawString(tmaxstr, traceFont, traceFontBrush, pix - szmax.Width - 4,
                                        tymax - szmax.Height - numPad);
                                }

                                // Optional value label right of the trace at the sample's height,
                                // with the unit and N, the number of samples in the column.
                                if (showTraceNumbers)
                                {
                                    e.Graphics.DrawLine(traceLineCrossPen, pix, tyval, dpix, tyval);
                                    e.Graphics.FillRectangle(traceFontMidBackground, dpix, tyval - szval.Height / 2 - numPad,
                                        szval.Width + 2 * numPad, szval.Height + 2 * numPad);
                                    e.Graphics.DrawString(tvalstr, traceFont, traceFontMid, dpix + numPad,
                                        tyval - szval.Height / 2);
                                }

                                // The agp panel also prints the trace position as time at the top
                                // edge.
                                if (this == mainView.agp)
                                {
                                    string pozs = mainView.sampleToDisplay(traceDataIndex);
                                    var pozsz = e.Graphics.MeasureString(pozs, SystemFonts.DefaultFont);
                                    var rect = new Rectangle(pix, 0, (int)pozsz.Width + 8, (int)pozsz.Height);
                                    e.Graphics.FillRectangle(winBack, rect);
                                    e.Graphics.DrawRectangle(Pens.Black, rect);
                                    e.Graphics.DrawString(pozs, traceFont, Brushes.Black, pix, 0);
                                }
                            }

                            //offering distance / slope measurement
                            if (mainView.ctrlKey && MouseButtons == MouseButtons.None && pix > 0 &&
                                traceDataIndex > leftI && traceDataIndex < rightI)
                            {
                                //minumin delta miliseconds
                                int lastIndex = (int)lastMove.X;
                                // Ctrl measurement between the trace and the pointer column. The
                                // pointer's pixel is turned into a data index and back, so it
                                // snaps to the column its sample maps to. ddelta is the distance
                                // between the two in samples.
                                int straI = returnDataIndex(lastIndex);
                                lastIndex = returnPixelIndex(straI);
                                float ddelta = Math.Abs(straI - traceDataIndex);
                                float tmin = binList[lastIndex].min;
                                float tmax = binList[lastIndex].max;
                                float tminr = binList[pix].min;
                                float tmaxr = binList[pix].max;
                                string maxstr = " max";
                                // If either column's bin values are not finite, the exact samples
                                // at both indices are used instead.
                                if (float.IsNaN(tmin) || float.IsInfinity(tmin) || float.IsInfinity(tmax) ||
                                    float.IsNaN(tmax) || float.IsNaN(tminr) || float.IsInfinity(tminr) ||
                                    float.IsInfinity(tmaxr) || float.IsNaN(tmaxr))
                                {
                                    tmin = dataCache[currentDataChace].data[straI];
                                    tmax = tmin;
                                    tminr = dataCache[currentDataChace].data[(int)traceDataIndex];
                                    tmaxr = tminr;
                                }

                                // The " max" suffix is dropped when both columns hold single
                                // values, because the amplitude is then a plain difference.
                                if (tminr == tmaxr && tmin == tmax)
                                {
                                    maxstr = "";
                                }

                                // Amplitude from the higher column's max down to the other
                                // column's min. Pointer bin [2,5] and trace bin [1,3] give tmax 5
                                // > tmaxr 3, so tamp = 5 - 1 = 4.
                                float tamp = tmax > tmaxr ? tmax - tminr : tmaxr - tmin;
                                float ytmin = tmax * yScale + yBase;
                                float ytminr = tminr * yScale + yBase;
                                // When the trace column peaks higher, the two y positions swap so
                                // ytmin follows the pointer column's min and ytminr the trace
                                // column's max.
                                if (tmax < tmaxr)
                                {
                                    ytmin = tmin * yScale + yBase;
                                    ytminr = tmaxr * yScale + yBase;
                                }

                                // The horizontal line overshoots the trace column by 13 pixels on
                                // the side away from the pointer.
                                bool rightSide = lastIndex > pix;
                                float timedist = ddelta / mainView.sampleFrequency;
                                float horDist = Math.Abs(pix - lastMove.X);
                                float midmark = ytminr;
                                if (!(float.IsNaN(ytmin) || float.IsInfinity(ytmin) || float.IsNaN(ytminr) ||
                                      float.IsInfinity(ytminr)))
                                {
                                    // Geometry: a horizontal line at ytminr runs from near the
                                    // trace to the pointer x, a short 10-pixel tick marks ytmin at
                                    // the pointer x, and a vertical line joins them. The amplitude
                                    // label sits right of the pointer at their midpoint.
                                    int vfrom = 14;
                                    int from = pix;
                                    var x1 = (int)lastMove.X;
                                    var to = x1 + vfrom + 2;
                                    var ym = (int)((ytminr + ytmin) / 2);
                                    int smatch = vfrom - 4;
                                    int dejure = x1 - smatch;
                                    int dejura = x1 + smatch;
                                    int jurorder = -13;
                                    if (!rightSide)
                                    {
                                        jurorder = 13;
                                    }

                                    // Only the agp panel draws the full measurement. Other panels
                                    // draw only a vertical line at the pointer's x.
                                    if (this == mainView.agp)
                                    {
                                        //vertical
                                        e.Graphics.DrawLine(distancePen, from + jurorder, ytminr, x1,
                                            ytminr); //horizontal
                                        e.Graphics.DrawLine(distancePen, dejure, ytmin, dejura, ytmin);
                                        e.Graphics.DrawLine(distancePen, x1, ytmin, x1, ytminr);
                                        string str = tamp.ToString("G4") + " " + unit + maxstr;
                                        var sz = e.Graphics.MeasureString(str, SystemFonts.DefaultFont,
                                            new PointF(to, ym),
                                            mainView.sfcv);
                                        var rec = new Rectangle((int)(to - sz.Width / 2),
                                            (int)(ym - sz.Height / 2), (int)(sz.Width + 4), (int)sz.Height);
                                        e.Graphics.FillRectangle(winBack, rec);
                                        e.Graphics.DrawRectangle(Pens.Black, rec);
                                        e.Graphics.DrawString(str, SystemFonts.DefaultFont, Brushes.Black, to,
                                            ym, mainView.sfcv);
                                        // The horizontal label is the sample distance as time.
                                        // With Shift held it shows the frequency 1/time instead:
                                        // 250 samples at 1000 Hz is 0.25 s, shown as 4.00 Hz.
                                        string hstr = mainView.sampleToDisplay(ddelta);
                                        if (mainView.shiftKey)
                                        {
                                            timedist = 1 / timedist;
                                            hstr = timedist.ToString("0.00") + " Hz";
                                        }

                                        var hsz = e.Graphics.MeasureString(hstr, SystemFonts.DefaultFont);
                                        // The label is centred between the two points when it fits
                                        // between them. Otherwise it is placed 10 pixels right of
                                        // the pointer.
                                        float hanchor = lastMove.X + 10;
                                        if (horDist > hsz.Width)
                                        {
                                            hanchor = (pix + lastMove.X) / 2 - hsz.Width / 2;
                                        }

                                        float topfill = ytmin - 13;
                                        float botfill = ytmin + 13;
                                        // If the midpoint cannot be mapped, the label follows the
                                        // pointer's y and the vertical guide spans the whole
                                        // panel.
                                        if (float.IsNaN(midmark)||float.IsInfinity(midmark))
                                        {
                                            midmark = lastMove.Y;
                                            topfill = 0;
                                            botfill = Height;

                                        }
                                        // The horizontal label sits 7 pixels above the midpoint,
                                        // or below it when ytminr lies lower on screen than ytmin.
                                        int tofill = (int)midmark - 7;
                                        if (ytminr > ytmin)
                                        {
                                            tofill = (int)midmark + 7;
                                        }
                                        //draw vertical grid line where markers are required
                                        e.Graphics.DrawLine(distancePen, lastMove.X, topfill, lastMove.X, botfill);
                                        var rechor = new Rectangle((int)hanchor, (int)(tofill - hsz.Height),
                                            (int)(hsz.Width + 2), (int)hsz.Height);

                                        e.Graphics.FillRectangle(winBack, rechor);
                                        e.Graphics.DrawRectangle(Pens.Black, rechor);
                                        e.Graphics.DrawString(hstr, SystemFonts.DefaultFont, Brushes.Black,
                                            hanchor,
                                            tofill - hsz.Height);
                                    }
                                    else
                                    {
                                        e.Graphics.DrawLine(distancePen, x1, 0, x1, Height);
                                    }
                                }
                            }
                        }

                        //zoomWindowOperation

                        if (zoomWindowOperation)
                        {
                            // Hatched area between the pixel columns of the zoom window's two data
                            // indices.
                            int x1 = returnPixelIndex(zoomWinLeft);
                            int width = returnPixelIndex(zoomWinRight) - x1;
                            var rec = new Rectangle(x1, 0, width, Height - 2);
                            HatchBrush hatchBrush = new HatchBrush(
                                HatchStyle.BackwardDiagonal,
                                Color.White, //color
                                Color.Transparent); //background color
                            e.Graphics.FillRectangle(hatchBrush, rec);
                            e.Graphics.DrawRectangle(Pens.DarkGray, rec);
                            var help = new Point(0, 0);
                            help = PointToScreen(help);
                        }

                        //draw Y axis stuff
                        yGridDivisions = 10;
                        // Y divisions by panel height: 200 px or more gives 10, 150-199 gives 5,
                        // 100-149 gives 4, 80-99 gives 3, and below 80 gives 2.
                        if (Height < 200)
                        {
                            yGridDivisions = 5;
                        }

                        if (Height < 150)
                        {
                            yGridDivisions = 4;
                        }

                        if (Height < 100)
                        {
                            yGridDivisions = 3;
                        }

                        if (Height < 80)
                        {
                            yGridDivisions = 2;
                        }

                        if (yGridMode != yGridModes.None)
                        {
                            // Raw step is the value range divided by the number of divisions, made
                            // positive.
                            float dst = (graphMax - graphMin) / yGridDivisions;
                            if (dst < 0)
                            {
                                dst = -dst;
                            }

                            // The step's leading digit (via "E0") is rounded to 1, 2, 5 or 10: 3
                            // becomes 2, 4 and 6 become 5, and 7-9 become 10. A range of 12 with 4
                            // divisions gives 3, formatted "3E+000" and rewritten to "2E+000".
                            string ydstx = dst.ToString("E0");
                            string ydstr = "";
                            float chartarea = Width - yGridWidth;
                            for (int i = 0; i < ydstx.Length; i++)
                            {
                                string b = ydstx[i].ToString();
                                if (i == 0)
                                {
                                    if (b.Equals("3"))
                                    {
                                        b = "2";
                                    }

                                    if (b.Equals("4"))
                                    {
                                        b = "5";
                                    }

                                    if (b.Equals("6"))
                                    {
                                        b = "5";
                                    }

                                    if (b.Equals("7"))
                                    {
                                        b = "10";
                                    }

                                    if (b.Equals("8"))
                                    {
                                        b = "10";
                                    }

                                    if (b.Equals("9"))
                                    {
                                        b = "10";
                                    }
                                }

                                ydstr += b;
                            }

                            int nudge = 4;
                            // Parses the rewritten exponent string back, so the example above
                            // yields a step of 2.
                            float.TryParse(ydstr, out yGridDivider);
                            // The first and last ticks are multiples of the step just inside the
                            // range, truncated toward zero. Range -1..11 with step 2 gives start
                            // (int)(0.5)*2 = 0 and end (int)(4.5)*2 = 8, so ticks 0, 2, 4, 6, 8.
                            yGridStart = ((int)(graphMin / yGridDivider + 1)) * yGridDivider;
                            yGridEnd = ((int)(graphMax / yGridDivider - 1)) * yGridDivider;
                            var xcoor = chartarea + gridHeight;
                            float ystart = yGridStart * yScale + yBase;
                            float yend = yGridEnd * yScale + yBase;
                            // The axis is drawn only when the first and last ticks are more than
                            // half a step apart.
                            if (yGridStart < yGridEnd - yGridDivider / 2)
                            {
                                // The right-hand strip is repainted with the background colour so
                                // tick labels do not overlap the signal.
                                e.Graphics.FillRectangle(new SolidBrush(BackColor), chartarea, 0, yGridWidth, Height);
                                e.Graphics.DrawLine(gridPen, chartarea + nudge, ystart, chartarea + nudge, yend);
                                if (0 < yGridDivider)
                                {
                                    // The extra tenth of a step on the bound keeps the last tick
                                    // when repeated float additions land slightly past yGridEnd.
                                    for (float i = yGridStart; i <= yGridEnd + yGridDivider / 10; i += yGridDivider)
                                    {
                                        float pos = i * yScale + yBase;
                                        e.Graphics.DrawLine(gridPen, chartarea + nudge, pos, xcoor + nudge, pos);
                                        string str = i.ToString(yGridFormat);
                                        // Values within a tenth of a step of zero print as "0"
                                        // rather than a tiny residue left by float addition.
                                        if (i > -yGridDivider / 10 && i < yGridDivider / 10)
                                        {
                                            str = "0";
                                        }

                                        // mainView.wdp characters in the label are replaced by a
                                        // dot.
                                        e.Graphics.DrawString(str.Replace(mainView.wdp, '.'), gridFontm,
                                            Brushes.Black,
                                            xcoor + 6,
                                            pos, mainView.sflc);
                                    }
                                }

                                //draw horizontal line
                                if (this == mainView.agp)
                                {
                                    // On the agp panel a dark red tick on the axis marks the
                                    // pointer's height.
                                    e.Graphics.DrawLine(Pens.DarkRed, chartarea + nudge - 2, mouseY, xcoor + nudge,
                                        mouseY);
                                }
                            }
                        }

                        // In driven mode, the driver panel is outlined in cyan.
                        if (this == transformsDriver && scaleMode == scaleModes.AutoDrivenBy)
                        {
                            e.Graphics.DrawRectangle(Pens.DarkCyan, 0, 0, Width - 1, Height - 2);
                        }

                        string manStr = ("M");
                        // A navy "M" badge in the top-right corner marks a panel that uses a
                        // manual Y range.
                        if (manualYRange)
                        {
                            var mrect = new Rectangle(Width - 20, 0, 20, 20);
                            e.Graphics.FillRectangle(Brushes.Navy, mrect);
                            e.Graphics.DrawString(manStr, SystemFonts.DefaultFont, Brushes.White, Width - 4, 4,
                                mainView.sfr);
                        }

                        //signal is at the end of the data...visually detect it.
                        if (rightI >= dataCache[currentDataChace].data.Count)
                        {
                            // When the view reaches past the data end, everything right of the
                            // last upper-line point is greyed out and labelled.
                            float startX = 0;
                            if (drawStyle == 0)
                            {
                                startX = lpU[lpU.Count - 1].X;
                            }

                            e.Graphics.FillRectangle(Brushes.DarkGray,
                                startX,
                                0, Width - startX, Height);
                            e.Graphics.DrawString("(End of data)... Hīc sunt leōnē... Lions here!",
                                SystemFonts.DefaultFont,
                                Brushes.Black,
                                startX, Height / 2);
                        }
                    }

                    // Invalid lines turn into the error message drawn in the finally block.
                    if (!validLines)
                    {
                        drawingErrorMsg = "Not valid data (NaN or Infinity)";
                        drawingCrashed = true;
                    }
                }
                catch (Exception x)
                {
                    mainView.log(x, "GraphPanel.onPaint", this);
                    drawingCrashed = true;
                    drawingErrorMsg = x.Message;
                }
                finally
                {
                    // The finally block runs on success, on failure and on invalid data, so the
                    // channel label and error text always appear.
                    if (drawingCrashed)
                    {
                        e.Graphics.DrawString("Could not show any data. Reason:" + drawingErrorMsg,
                            SystemFonts.DefaultFont,
                            Brushes.DarkRed, Width / 2, Height / 2, mainView.sfc);
                    }

                    // The label adds the cache level name when more than one level exists.
                    // Clicking the label cycles through the levels.
                    string drawnText = channelName;
                    if (dataCache.Count > 1)
                    {
                        drawnText += ":" + dataCache[currentDataChace].name;
                    }

                    // With Ctrl held, the label shows a hollow square when a zoomed cache exists
                    // but was not used, and a filled square when it was used.
                    if (mainView.ctrlKey)
                    {
                        if (dataCache[currentDataChace].zoomedCache != null && !usedZoomedDraw)
                        {
                            drawnText += " □";
                        }

                        if (dataCache[currentDataChace].zoomedCache != null && usedZoomedDraw)
                        {
                            drawnText += " ■";
                        }
                    }

                    // The label's measured size becomes the hotspot that the mouse handlers test
                    // against.
                    dragPointer = e.Graphics.MeasureString(drawnText, SystemFonts.DefaultFont);
                    dragPointer.Width += 4;
                    dragPointer.Height += 4;
                    e.Graphics.FillRectangle(Brushes.White, 0, 0, dragPointer.Width, dragPointer.Height);
                    e.Graphics.DrawRectangle(Pens.Black, 0, 0, dragPointer.Width, dragPointer.Height);
                    e.Graphics.DrawString(drawnText, SystemFonts.DefaultFont, Brushes.Black, 2, 2);
                    // The name of the panel being moved is shown below the label.
                    if (movingTheGraph != null)
                    {
                        e.Graphics.DrawString(movingTheGraph.channelName, SystemFonts.DefaultFont, Brushes.Black, 2, 32);
                    }

                    e.Graphics.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
                    if (mainView.ctrlKey && mainView.shiftKey)
                    {
                        e.Graphics.DrawString("Tg = " + sw.ElapsedMilliseconds + " ms", SystemFonts.DefaultFont,
                            Brushes.Black, 5, 5);
                    }

                    //initial back to front load
                    if (dataLoaded != null)
                    {
                        // Loading progress box, placed just under the channel label.
                        string load = "Loading data..." + mainView.loadingProgress.ToString() + " %";
                        var loadSize = e.Graphics.MeasureString(load, SystemFonts.DefaultFont);
                        var loadRec = new Rectangle(0, (int)dragPointer.Height, (int)loadSize.Width + 4,
                            (int)loadSize.Height + 4);
                        e.Graphics.FillRectangle(Brushes.LightCyan, loadRec);
                        e.Graphics.DrawRectangle(Pens.Black, loadRec);
                        e.Graphics.DrawString(load, SystemFonts.DefaultFont, Brushes.Black, 2, dragPointer.Height + 2);
                    }
                }
            }

            // The invalid-channel overlay is drawn after the lock is released, over everything
            // else.
            if (!isChannelValid)
            {
                e.Graphics.FillRectangle(invalidChannelBrush,this.ClientRectangle);
            }
            displayWatch.Stop();
        }
    }

    /// <summary>
    /// Inverse of returnPixelIndex, clamped to [0, count - 1]. With xBase -1000 and xScale 0.5,
    /// pixel 100 gives 200 + 1000 = 1200. An empty level yields -1.
    /// </summary>
    public int returnDataIndex(int pos)
    {
        int index = (int)(pos / mainView.xScale - mainView.xBase);
        if (index < 0)
        {
            index = 0;
        }

        if (index >= dataCache[currentDataChace].data.Count)
        {
            index = dataCache[currentDataChace].data.Count - 1;
        }

        return index;
    }

    /// <summary>
    /// Forward mapping from data index to pixel, without clamping: index 1200 with xBase -1000 and
    /// xScale 0.5 gives column 100.
    /// </summary>
    public static int returnPixelIndex(int dataIndex)
    {
        return (int)(mainView.xScale * (dataIndex + mainView.xBase));
    }


    /// <summary>
    /// Dispatches a press by position and modifier keys: drag-and-drop from the label, zoom window
    /// start with Space, marker creation with Shift, and trace placement with Ctrl.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (!mainView.reactPannelsToMouse)
        {
            return;
        }

        // Every press records the source panel for a possible right-drag reorder.
        swapFrom = this;
        if (e.X < dragPointer.Width && e.Y < dragPointer.Height && e.Button == MouseButtons.Left &&
            !mainView.shiftKey)
        {
            // DoDragDrop is modal and returns only when the drag ends, so nothing else in this
            // press runs.
            DoDragDrop(channelName, DragDropEffects.Copy | DragDropEffects.Move);
            return;
        }

        //view event - window zooming or new marker creation
        if (e.Button == MouseButtons.Left && mainView.spacebar)
        {
            // Space+left press starts a zoom window anchored at the pressed data index.
            zoomWindowOperation = true;
            zoomWindowOperationComplete = false;
            zoomWinLeft = returnDataIndex(e.X);
            Cursor = Cursors.Cross;
        }

        // Press position is the reference for the pan and resize deltas computed in OnMouseMove.
        lastX = e.X;
        lastY = e.Y;
        // Markers are created only above the resize strip and outside the label area.
        if (e.Button == MouseButtons.Left && !resizing && e.Y < Height - bottomBan && !cursorAboveDragArea)
        {
            int index = returnDataIndex(e.X);
            if (mainView.shiftKey)
            {
                //with key indexes in working indexes and not file indexes...because of separation to paused, non pased segments - memory agent
                var dss = new selectionMember(index, index, (selectionAreas.Count + 1).ToString(), mainView.agp);
                // The new marker starts with zero width at the pressed index, is named by the list
                // count plus one, and is linked to mainView.agp.
                selectionAreas.Add(dss);
                selectedMarker = dss;
                ((mainView)Application.OpenForms[0]).refreshMarks();
                // These flags make OnMouseMove stretch the new marker and make OnMouseUp open the
                // marker editor for it.
                creatingNewMarker = true;
                selecting = true;
                showSelection = true;
            }
        }

        if (mainView.ctrlKey && e.Button == MouseButtons.Left && !cursorAboveDragArea)
        {
            // Ctrl+left press moves the trace to the pressed sample.
            traceDataIndex = returnDataIndex(e.X);
        }
    }


    /// <summary>
    /// Ends the current gesture. It records undo, applies a reorder or zoom window, finishes a
    /// resize or panel move, cycles the cache level, or opens the editor for a new marker.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (!mainView.reactPannelsToMouse)
        {
            return;
        }

        Cursor = Cursors.Default;
        selecting = false;
        // An undo step is recorded after marker edges were dragged or a Shift+left marker gesture
        // ended.
        if (movingBorders || movingLeftBorder || movingRightBorder ||
            (mainView.shiftKey && e.Button == MouseButtons.Left))
        {
            mainView.registerUndo();
        }

        movingBorders = false;
        movingLeftBorder = false;
        movingRightBorder = false;
        panning = false;

        // Moves this panel to swapAbove's slot. With gpList [A, B, C], dropping A onto C gives [B,
        // C, A]; dropping C onto A gives [C, A, B]. The container's child index is set to match.
        if (swapAbove != null)
        {
            int maino = mv.graphContainer.Controls.IndexOf(swapAbove);
            int li = mv.gpList.IndexOf(swapAbove);
            mv.gpList.Remove(this);
            mv.gpList.Insert(li, this);
            mv.graphContainer.Controls.SetChildIndex(this, maino);
            swapAbove = null;
            mv.safe_refresh_channel_list();
        }

        else if (e.Button == MouseButtons.Left && zoomWindowOperation)
        {
            // Applies the zoom window. The previous pan and scale are saved in mainView.twmSpace
            // first, and an empty or reversed window returns without changing the view.
            zoomWindowOperation = false;
            zoomWinRight = returnDataIndex(e.X);
            mainView.twmSpace = new mainView.timeWindowMemory(mainView.xBase, mainView.xScale);
            leftI = zoomWinLeft;
            rightI = zoomWinRight;
            if (rightI <= leftI)
            {
                return;
            }

            // The view starts at the window's left index. xBase is clamped to 0 or below, so the
            // view never starts before sample 0.
            mainView.xBase = -leftI;
            if (mainView.xBase > 0)
            {
                mainView.xBase = 0;
            }

            float zoomedWindow = rightI - leftI;
            // The new scale makes the window fill the first panel's width. A window of 2000..4000
            // on an 800-pixel panel gives xScale 0.4 and xBase -2000.
            float newScale = mv.gpList[0].Width / zoomedWindow;
            if (float.IsInfinity(mainView.xScale) || float.IsNaN(mainView.xScale))
            {
                return;
            }
            mainView.xScale = newScale;
            mv.computeTimeStep();
            mv.rebuiltAndRedrawAll();
            zoomWindowOperationComplete = true;
            
        }

        else
        {
            //release the resizing
            if (resizing)
            {
                // Ends a height drag. With Ctrl, mainView.resizeAll is called; otherwise all
                // panels are repainted.
                resizing = false;
                Cursor = Cursors.Default;
                if (mainView.ctrlKey)
                {
                    mv.resizeAll();
                }
                else
                {
                    mv.repaintAll();
                }
            }
            //pereform moving the graphpanel between this and lastXY
            if (movingTheGraph != null)
            {
                // A pending panel move places the moved panel at this panel's child index in the
                // container.
                var movingTheGraphIndex =
                    mainView.contPointer.Controls.GetChildIndex(movingTheGraph);
                var itemAboveIndex =
                    mainView.contPointer.Controls.GetChildIndex(this);
                Parent.Controls.SetChildIndex(movingTheGraph, itemAboveIndex);
            }

            if (e.Button == MouseButtons.Left && cursorAboveDragArea)
            {
                // A click on the label cycles the cache level, wrapping to 0: with three levels, 0
                // goes to 1, 1 to 2 and 2 back to 0.
                currentDataChace++;
                if (currentDataChace >= dataCache.Count)
                {
                    currentDataChace = 0;
                }

                doAsyncRebuildAndRefresh(false);
            }

            // A newly created marker opens the "Marker edit" plugin near the pointer. The marker
            // state is then cleared, and this branch skips the repaint.
            if (creatingNewMarker)
            {
                generalPlugin plug = appform.getPlugin("Marker edit");
                if (plug != null && selectedMarker != null)
                {
                    appform.executePluginToFormWithParameter(plug, selectedMarker,
                        new Point(e.X + appform.Left, e.Y + appform.Top + Top));
                }

                creatingNewMarker = false;
                selectedMarker = null;
            }
            else
            {
                mv.repaintAll();
            }
        }
    }

    /// <summary>
    ///     sets the centering position and width of visible window...vertically wise
    /// </summary>
    private void computeAutoscale()
    {
        if (Width <= 0 || Height <= 0)
        {
            return;
        }

        // Sets graphMin/graphMax and then yScale/yBase. Self-fitted panels first get a 10% margin
        // on each side: a visible range of 0..10 becomes -1..11.
        if (scaleMode == scaleModes.AutoIndependent ||
            (scaleMode == scaleModes.AutoDrivenBy && transformsDriver == this))
        {
            if (graphMin == graphMax)
            {
                graphMax = graphMin;
                graphMin = graphMin + 1;
                graphMax = graphMax - 1;
            }

            float span = graphMax - graphMin;
            graphMax = graphMax + (0.1f) * span;
            graphMin = graphMin - (0.1f) * span;
        }

        if (scaleMode == scaleModes.AutoDrivenBy && this != transformsDriver)
        {
            // Driven panels take half the driver's final span around their own average. Driver
            // span -1..11 gives distance 6, so average 3 becomes -3..9.
            float distance = (transformsDriver.graphMax - transformsDriver.graphMin) / 2;
            float avg = graphAVG;
            graphMin = avg - distance;
            graphMax = avg + distance;
        }

        // A manual range overrides every mode.
        if (manualYRange)
        {
            graphMin = manualYRangeMin;
            graphMax = manualYRangeMax;
        }

        // Maps graphMax to pixel y 0 and graphMin to Height. With Height 120 and range -1..11,
        // yScale = 120 / -12 = -10 and yBase = 110, so 11 maps to 0 and -1 to 120. Fixed mode
        // without a manual range keeps the old mapping.
        if (scaleMode != scaleModes.Fixed || manualYRange)
        {
            float diff = graphMin - graphMax;
            if (diff != 0)
            {
                yScale = Height / diff; 
            }
            else
            {
                yScale = 1;
            }

            yBase = -graphMax * yScale;
        }

        if (yScale == float.NaN || yBase == float.NaN)
        {
            yScale = 1;
            yBase = 0;
        }
    }

    /// <summary>
    /// Passing false leaves mainView.agp unchanged. OnMouseMove reassigns it through the new panel
    /// and invalidates the old one.
    /// </summary>
    public void setAsAgp(bool willBeAGP)
    {
        if (willBeAGP)
        { 
            mainView.agp = this;
        }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        if (!mainView.reactPannelsToMouse)
        {
            return;
        }
    }

    /// <summary>
    /// Double-click opens a plugin near the pointer: "Marker edit" for the hovered marker,
    /// otherwise "Channel detail" for this channel. Nothing happens while Shift is held.
    /// </summary>
    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        if (!mainView.reactPannelsToMouse)
        {
            return;
        }

        if (mainView.shiftKey)
        {
            return;
        }

        if (aboveSelIndex == -1)
        {
            generalPlugin plug = appform.getPlugin("Channel detail");
            if (plug != null)
            {
                appform.executePluginToForm(plug, this, new Point(e.X + appform.Left, e.Y + appform.Top + Top));
            }

            return;
        }

        var mark_plugin = appform.getPlugin("Marker edit");
        if (mark_plugin != null)
        {
            appform.executePluginToFormWithParameter(mark_plugin, visibleSelectionAreas[aboveSelIndex],
                new Point(e.X + appform.Left, e.Y + appform.Top + Top));
        }
    }

    /// <summary>
    /// Handles pointer movement in order of priority: label hover, agp handoff, right-drag
    /// reordering, marker hover and edge dragging, new marker stretching, resizing, zoom window,
    /// panning and trace. The first matching gesture returns.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (!mainView.reactPannelsToMouse)
        {
            return;
        }

        // Focus is read before the code below may move focus to the parent, so edge dragging can
        // restore it afterwards.
        bool comIsAtFocus = mainView.tagForm is { Focused: true };
        mouseX = e.X;
        mouseY = e.Y;
        //schow context toolbar if is above himself
        if (e.X < dragPointer.Width && e.Y < dragPointer.Height)
        {
            // Hovering the label switches the context menu to mode 1 and skips all other handling.
            cursorAboveDragArea = true;
            if(appform!=null)
                appform.setContextMenu(this, 1);
            return;
        }

        cursorAboveDragArea = false;
        if (appform != null)
            appform.setContextMenu(this, 0);

        //this a  must..for grapChannelList plugin
        if (mainView.tagForm != null)
        {
            // Focus moves off a focused tagForm onto the parent panel container.
            if (mainView.tagForm.Focused)
            {
                Parent.Focus();
            }
        }

        mv.setReactToNavControls(true);
        // Stored for every move, so the Ctrl measurement in OnPaint follows the pointer.
        lastMove = (PointF)e.Location;
        //runs only on the movement of pointer above this pannel
        if (mainView.agp != this)
        {
            // The panel under the pointer becomes mainView.agp. The previous one is invalidated so
            // its agp-only labels are removed.
            var oldA = mainView.agp;
            setAsAgp(true);
            if (oldA != null)
            {
                oldA.setAsAgp(false);
                oldA.Invalidate();
            }
        }

        cursorPosition = e.X;
        // Data indices at the cursor and 5 pixels to either side, used to hit-test marker edges in
        // data units.
        float relcen = returnDataIndex(e.X);
        float pozm = returnDataIndex(e.X - selPXtolerance);
        float posp = returnDataIndex(e.X + selPXtolerance);

        //if not doing anything else...sense where is the mouse doint
        if (e.Button == MouseButtons.None && e.Y < Height - bottomBan)
        {
            Cursor = Cursors.Default;
        }

        bool aboveSelMark = false;
        // Right-drag out of the panel picks a reorder target among the panels actually in the
        // container.
        if (e.Button == MouseButtons.Right && !resizing)
        {
            //engage the swapping of graph pannels in the order
            if (e.Y < 0 || e.Y > Height)
            {
                var shownPanels = new List<graphPanel>();
                foreach (var panel in mv.gpList)
                {
                    if (mv.graphContainer.Controls.IndexOf(panel) >= 0)
                    {
                        shownPanels.Add(panel);
                    }
                }

                int ownIndex = shownPanels.IndexOf(this);
                // Dragging above the first panel or below the last one does nothing.
                if (ownIndex == 0 && e.Y < 0)
                {
                    return;
                }

                if (ownIndex >= shownPanels.Count - 1 && e.Y > Height)
                {
                    return;
                }

                //mouse is going out of my top
                if (e.Y < 0)
                {
                    // Walks upward, adding panel heights to the negative offset until it turns
                    // non-negative. At index 2 with e.Y -150 and two 100-pixel panels above: -50,
                    // then 50, so the target is index 0.
                    int dh = e.Y;
                    int idx = ownIndex;
                    do
                    {
                        idx--;
                        dh += shownPanels[idx].Height;
                    } while (dh < 0 && idx > 0);

                    Cursor = Cursors.PanNorth;
                    swapAbove = shownPanels[idx];
                    swapAbove.Refresh();
                }

                //mouse is going out of below
                if (e.Y > Height)
                {
                    // Walks downward, subtracting the heights of the following panels; own height
                    // is not subtracted. With Height 100 and two following 100-pixel panels: e.Y
                    // 150 targets the first, e.Y 250 the second.
                    int mouseYpos = e.Y;
                    int idx = ownIndex;
                    do
                    {
                        idx++;
                        if (idx >= shownPanels.Count)
                        {
                            idx = shownPanels.Count;
                            break;
                        }

                        mouseYpos -= shownPanels[idx].Height;
                    } while (mouseYpos > 0);

                    Cursor = Cursors.PanSouth;
                    swapAbove = shownPanels[idx - 1];
                    swapAbove.Refresh();
                }

                return;
            }
        }

        // selIndex is kept while an edge drag is in progress, so the dragged marker stays selected
        // even when the pointer moves away from its edge.
        if (!movingBorders)
        {
            selIndex = -1;
        }

        aboveSelIndex = -1;
        //hilight markers traspassing under the cursor
        if (!selecting && !movingBorders && showSelection && !mainView.ctrlKey && !zoomWindowOperation)
        {
            // Hover test over visible markers, skipped while creating, dragging, measuring or
            // zooming.
            for (int i = 0; i < visibleSelectionAreas.Count; i++)
            {
                if (visibleSelectionAreas[i].rightIndex < leftI || visibleSelectionAreas[i].leftIndex > rightI)
                {
                    continue; // not visible
                }

                if (showSelectionCorrespondingOnly && visibleSelectionAreas[i].linkedChannel != this)
                    continue;
                
                // The cursor counts as over a marker edge when the start or end lies within ±5
                // pixels of it, converted to data indices.
                if ((visibleSelectionAreas[i].leftIndex >= pozm && visibleSelectionAreas[i].leftIndex <= posp)
                    || (visibleSelectionAreas[i].rightIndex >= pozm && visibleSelectionAreas[i].rightIndex <= posp))
                {
                    aboveSelMark = true;
                    selIndex = i;
                    if (!marksPositionLocked)
                    {
                        Cursor = Cursors.SizeWE;
                    }
                }

                // The cursor strictly inside a marker's range makes it the hovered one.
                if (relcen > visibleSelectionAreas[i].leftIndex && relcen < visibleSelectionAreas[i].rightIndex)
                {
                    aboveSelIndex = i;
                }

                // An edge hit takes precedence over being inside another marker.
                if (selIndex >= 0)
                {
                    aboveSelIndex = selIndex;
                }
            }
        }

        //move the markers - limits
        if (!selecting && !panning && !mainView.ctrlKey && !zoomWindowOperation && !marksPositionLocked)
            if (e.Button == MouseButtons.Left && !resizing)
            {
                
                // With unlocked markers, a left drag near an edge moves that edge to the cursor.
                // The moving flags stay set until release, so the edge follows even after leaving
                // the ±5 pixel band.
                if (aboveSelMark && selIndex >= 0 || movingBorders)
                {
                   
                    if (selIndex >= 0 && visibleSelectionAreas[selIndex].leftIndex >= pozm &&
                        visibleSelectionAreas[selIndex].leftIndex <= posp)
                    {
                        movingLeftBorder = true;
                    }

                    if (movingLeftBorder)
                    {
                        visibleSelectionAreas[selIndex].leftIndex = (int)relcen;
                    }

                    if (selIndex >= 0 && visibleSelectionAreas[selIndex].rightIndex >= pozm &&
                        visibleSelectionAreas[selIndex].rightIndex <= posp)
                    {
                        movingRightBorder = true;
                    }

                    if (movingRightBorder)
                    {
                        visibleSelectionAreas[selIndex].rightIndex = (int)relcen;
                    }

                    // movingBorders keeps later moves in this branch and blocks the hover reset of
                    // selIndex.
                    movingBorders = movingLeftBorder || movingRightBorder || movingBorders;
                    Refresh();
                    // Focus returns to tagForm's grid if it had focus before this move.
                    if (comIsAtFocus)
                    {
                        mainView.tagForm.dgw.Focus();
                    }

                    return;
                }
            }

        //adjust the ending border of new created object
        if (e.Button == MouseButtons.Left && selecting && !resizing && !mainView.ctrlKey && !zoomWindowOperation)
        {
            // Stretches the newest visible marker to the cursor. If the cursor is left of the
            // start, both ends move to it: start 500 and cursor 450 give 450..450, then cursor 480
            // gives 450..480.
            float pom = visibleSelectionAreas[visibleSelectionAreas.Count - 1].leftIndex;
            if (pom > relcen)
            {
                pom = relcen;
            }

            visibleSelectionAreas[visibleSelectionAreas.Count - 1].leftIndex = (int)pom;
            visibleSelectionAreas[visibleSelectionAreas.Count - 1].rightIndex = (int)relcen;
            movingBorders = true;
            Refresh();
            return;
        }

        //Realize the panning event
        if (!panning)
        {
            // Height drag starts inside the bottom strip or continues while resizing is already
            // set.
            if (e.Y >= Height - bottomBan || resizing)
            {
                if (!selecting && e.Button != MouseButtons.Middle && !zoomWindowOperation)
                {
                    Cursor = Cursors.HSplit;
                    if (e.Button == MouseButtons.Left)
                    {
                        //handle the resizig event
                        float heightDelta = lastY - e.Y;
                        // The height follows the vertical mouse delta since the last move: lastY
                        // 50 to e.Y 70 adds 20 pixels. The height never goes below 15 pixels.
                        Height -= (int)heightDelta;
                        lastY = e.Y;
                        if (Height < 15)
                        {
                            Height = 15;
                        }

                        // Wakes the render thread so the bins match the new height.
                        doAsyncRebuildAndRefresh(false); //correspond dgw
                        resizing = true;
                    }

                    return;
                }
            }
        }

        //move the anchors of time window
        if (e.Button == MouseButtons.Left && zoomWindowOperation)
        {
            // While the zoom window is being dragged, its right end follows the pointer.
            zoomWinRight = returnDataIndex(e.X);
            Refresh();
            return;
        }

        //PAN THE GRAPH finally
        if (e.Button == MouseButtons.Left && !mainView.shiftKey && !resizing && !mainView.ctrlKey)
        {
            // Pans by the pointer delta converted to samples. At xScale 0.5, dragging 100 pixels
            // left shifts xBase by -200, so the view starts 200 samples later.
            Cursor = Cursors.Hand;
            panning = true;
            float r = lastX - e.X; //r is delta
            mainView.xBase = mainView.xBase - r / mainView.xScale;
            int wid = (int)(Width / mainView.xScale);
            // Clamps so the view does not run past the data end. With 10000 samples and wid 1600,
            // xBase stays at or above -8399.
            if (mainView.xBase <= -dataCache[currentDataChace].data.Count + wid + 1)
            {
                mainView.xBase = -dataCache[currentDataChace].data.Count + wid + 1;
            }

            if (mainView.xBase > 0)
            {
                mainView.xBase = 0;
            }

            mv.computeTimeStep();
            mv.rebuiltAndRedrawAll();
            lastX = e.X;
            return;
        }

        if (mainView.ctrlKey && e.Button == MouseButtons.Left)
        {
            // Ctrl+left drag moves the trace along with the pointer.
            traceDataIndex = returnDataIndex(e.X);
        }

        //no event so just redraw
        Refresh();
    }
    /// <summary>
    /// Set when Shift+press creates a marker, and read in OnMouseUp to open the editor for
    /// selectedMarker.
    /// </summary>
    private bool creatingNewMarker = false;
    public int iterations = 0;
    public int refreshes = 0;
    public int numNAN = 0;
    public selectionMember selectedMarker = null;
    public bool usedZoomedDraw = false;


    /// <summary>
    /// GDI and user32 entry points for drawing directly on a window's device context with a chosen
    /// raster operation.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// GDI draw mode that inverts the destination pixels, so drawing the same line twice
        /// restores the original image.
        /// </summary>
        public const int R2_NOT = 6;

        [DllImport("gdi32.dll")]
        public static extern int SetROP2(IntPtr hdc, int fnDrawMode);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern bool MoveToEx(IntPtr hdc, int x, int y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        public static extern bool LineTo(IntPtr hdc, int x, int y);

        [DllImport("gdi32.dll")]
        public static extern bool Rectangle(IntPtr hdc, int x, int y, int width, int height);
    }
}
