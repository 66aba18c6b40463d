 /*
  * Exports the visible graph panels of the main view as a one-page Encapsulated PostScript file.
  * IO_saveToFile and COMMAND_SAVETOEPS both end in doSaving, which takes its drawing options from
  * the add_svg dialog unless runFromBatch is set, sizes the page from the visible panels and
  * writes the header. It then makes two passes over the panels: the first paints backgrounds and
  * selection areas, and the second draws names, traces, Y grids and time axes over them. A cursor
  * ruler comes last. Screen y grows downward, so every coordinate is written as page height minus
  * screen y, and retRGB01string turns colours into 0-to-1 triples.
  */
 using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using signalViewer;

namespace plugins_package_1
{
    public partial class SVP_IO_EPS : UserControl
    {
        private ManualResetEvent COMRE = new ManualResetEvent(false);
        public string infoline = "";
        /// <summary>
        /// These drawing options are read by doSaving. An interactive export overwrites all seven
        /// from the dialog, while a batch run keeps whatever values they hold.
        /// </summary>
        private bool drawWhiteBackground = true;
        private bool drawChannelColors = true;
        private float channelFillopacity = 0.5f;
        private float channelLineThickness = 0.5f;
        private bool drawMarks = true;
        private bool drawRuller = true;
        private bool axisDrawInAllChannels = true;

        public SVP_IO_EPS()
        {
            InitializeComponent();
        }



        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void pbx_Paint(object sender, PaintEventArgs e)
        {
        }




        /// <summary>
        /// mv is only set when the control sits on a form. doSaving repeats the lookup when it is
        /// still null, so an export works without this handler having run.
        /// </summary>
        private void SVP_Eleshape_Load(object sender, EventArgs e)
        {
            if (ParentForm != null) mv = (mainView)Application.OpenForms[0];
        }



        private void tbNc_KeyUp(object sender, KeyEventArgs e)
        {
        }

        public int percents;
        /// <summary>
        /// mv is the main window, taken as the first entry of Application.OpenForms. It supplies
        /// gpList, graphContainer and the drag-and-drop lookup.
        /// </summary>
        private mainView mv;

        public string getDeveloperInfo()
        {
            return "Jane Doe, Example Institute, 2015";
        }
        public string getDescription()
        {
            return "IO_plugin_for_EPS files";
        }
        public string getCategory()
        {
            return "IO_Save_file";
        }
        public string getName()
        {
            return "|EPS image file of the screen|*.eps";
        }


        /// <summary>
        /// The stopadbleByQuestions flag is ignored here. progFm is passed on, but doSaving never
        /// reads its ProgressForm argument.
        /// </summary>
        public void IO_saveToFile(string filename, ProgressForm progFm, bool stopadbleByQuestions)
        {
            doSaving(filename, progFm);
        }


        /// <summary>
        /// The method writes the whole EPS text in one pass through a StreamWriter. The first panel
        /// loop only paints underlays, and the second draws the content on top, so the drawing
        /// order follows PostScript painting order. Any exception, from the panels, the dialog or
        /// the file, ends the export with a message box. Because the using block still closes the
        /// writer, whatever was written before the failure stays on disk.
        /// </summary>
        public void doSaving(string epsFile, ProgressForm pf)
        {
            char c = new char();
            c = '\"';
            try
            {
                if (mv == null)
                {
                    mv = (mainView)Application.OpenForms[0];
                }
                // generateLINES runs on every visible panel before any of its point lists are read
                // below.
                foreach (graphPanel gp in mv.gpList)
                    if (gp.Visible) gp.generateLINES();


                // The dialog is preset so that rbBC and the fill group can't be used, rbBcol is
                // checked and the line thickness starts at 0.25.
                add_svg f = new add_svg();
                f.rbBC.Enabled = false;
                f.gbFillApp.Enabled = false;
                f.rbBcol.Checked = true;
                f.nudLT.Value = (decimal)0.25f;

                // A batch run skips the dialog entirely and uses the current field values.
                if (!runFromBatch)
                {

                    // Cancelling returns before File.CreateText, so no file is created or
                    // overwritten.
                    if (f.ShowDialog() == DialogResult.Cancel) return;
                    drawWhiteBackground = f.rbBW.Checked;
                    drawChannelColors = f.rbChcol.Checked;
                    channelLineThickness = (float)f.nudLT.Value;
                    channelFillopacity = (float)f.nudFillOpacity.Value;
                    axisDrawInAllChannels = f.rbGAll.Checked;
                    drawMarks = f.chbMarks.Checked;
                    drawRuller = f.chbRuller.Checked;
                }

                // File.CreateText truncates an existing file at this path.
                using (StreamWriter sw = File.CreateText(epsFile))
                {
                    // w is the width of the external Y-grid strip. In external mode the page grows
                    // by w so that tick labels fit to the right of the graph container.
                    int w = (int)graphPanel.yGridWidth;
                    int height = 0;
                    int width = mv.graphContainer.Width;
                    if (graphPanel.yGridMode == graphPanel.yGridModes.external) width += w;
                    // Each visible panel takes its height plus one unit of gap. For example, two
                    // visible panels of 100 and 80 give 101 + 81 = 182, and adding topSpace gives
                    // a page height of 212.
                    int intertargetSpace = 1;
                    int visibleCount = 0;
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        if (mv.gpList[i].Visible)
                        {
                            height += mv.gpList[i].Height + intertargetSpace;
                            visibleCount++;
                        }

                    }

                    // Because y is flipped, this 30-unit band ends up at the bottom of the page (y
                    // 0 to 30), where the ruler label is drawn.
                    int topSpace = 30;
                    height += topSpace;


                    // The DSC header comments must come first. The BoundingBox is 0 0 width
                    // height, in the same units used for every coordinate below.
                    sw.WriteLine("%!PS-Adobe-3.0 EPSF-3.0");
                    sw.WriteLine("%%Creator: " + mainView.programName + " ver." + mainView.programVersion);
                    sw.WriteLine("%%Title: " + mainView.currentFile);
                    sw.WriteLine("%%CreationDate:" + System.DateTime.Now.ToLongDateString());
                    sw.WriteLine("%%Pages: 1");
                    sw.WriteLine("%%BoundingBox:    0    0   " + width.ToString() + "    " + height.ToString());
                    sw.WriteLine("%%Document-Fonts: Helvetica");
                    sw.WriteLine("%%LanguageLevel: 1");
                    sw.WriteLine("%%EndComments");
                    sw.WriteLine("%%BeginProlog");

                    sw.WriteLine("/inch {72 mul} def");

                    sw.WriteLine("%%EndProlog");


                    sw.WriteLine("/Verdana findfont");
                    sw.WriteLine("1.00 inch scalefont");
                    sw.WriteLine("setfont");
                    sw.WriteLine("%%Page:      1     1");
                    sw.WriteLine("save");

                    // show-ctr duplicates the string, measures its width, moves left by half of it
                    // and then shows it, which centres the text on the current point.
                    sw.WriteLine(" /show-ctr {");
                    sw.WriteLine("dup stringwidth pop");
                    sw.WriteLine("-2 div 0");
                    sw.WriteLine("rmoveto show");
                    sw.WriteLine("} def");

                    // First pass. actualHeight is the screen y of the current panel's top edge,
                    // and it advances by panel height plus gap for visible panels only.
                    int actualHeight = 0;
                    int n = 0;
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        if (mv.gpList[i].Visible)
                        {
                            n++;
                            graphPanel p = mv.gpList[i];
                            ColorTranslator.ToHtml(p.BackColor);

                            sw.WriteLine("%Channel[" + i.ToString() + "]:" + p.channelName);

                            if (!drawWhiteBackground)
                            {
                                //filling background!
                                float a = 0;
                                // These are the panel's top (b) and bottom (d) in page
                                // coordinates. With a page height of 212, the first panel of
                                // height 100 gets b = 212 and d = 112, and the second panel
                                // (actualHeight 101, height 80) gets b = 111 and d = 31.
                                float b = height - actualHeight;
                                float c1 = width;
                                float d = height - (actualHeight + p.Height);
                                sw.WriteLine("newpath");
                                sw.WriteLine(a.ToString().Replace(mainView.wdp, '.') + "  " + b.ToString().Replace(mainView.wdp, '.') + " moveto");
                                sw.WriteLine(c1.ToString().Replace(mainView.wdp, '.') + "  " + b.ToString().Replace(mainView.wdp, '.') + " lineto");
                                sw.WriteLine(c1.ToString().Replace(mainView.wdp, '.') + "  " + d.ToString().Replace(mainView.wdp, '.') + " lineto");
                                sw.WriteLine(a.ToString().Replace(mainView.wdp, '.') + "  " + d.ToString().Replace(mainView.wdp, '.') + " lineto");
                                // The colour is set after the path is built and before the fill,
                                // so it applies to the fill.
                                sw.WriteLine(retRGB01string(p.BackColor) + " setrgbcolor");
                                sw.WriteLine("closepath");
                                sw.WriteLine("fill");

                            }


                            string myColor = retRGB01string(p.linePen.Color);
                            if (!drawChannelColors) myColor = "0   0   0";

                            // yShift moves selection rectangles 6 units down on the screen, which
                            // is 6 units up on the page.
                            int yShift = -6;
                            if (drawMarks)
                                if (n == 1 || graphPanel.showSelectionCorrespondingOnly) //Draw selection only in the first channel or in corresponding channels
                                {
                                    foreach (selectionMember m in graphPanel.visibleSelectionAreas)
                                    {
                                        if (!graphPanel.showSelectionCorrespondingOnly || m.linkedChannel == p)
                                        {
                                            // y is clamped at 0 so the rectangle can't start above
                                            // the page top. When selections are not tied to
                                            // channels, the range is widened to cover the whole
                                            // panel stack, from 0 down to 3 units above the bottom
                                            // band.
                                            int y = actualHeight + yShift;
                                            int yh = actualHeight + p.Height + yShift;
                                            if (y < 0) y = 0;
                                            if (!graphPanel.showSelectionCorrespondingOnly)
                                            {
                                                y = 0;
                                                yh = height - topSpace - 3;
                                            }
                                            //This part belongs to selection
                                            if (m.rightIndex >= graphPanel.leftI && m.leftIndex <= graphPanel.rightI)
                                            {
                                                // Sample indices are mapped to pixels as (index +
                                                // xBase) * xScale. For example, leftIndex 100, xBase
                                                // -50 and xScale 2 give x = 100.
                                                float x = ((float)(m.leftIndex + mainView.xBase) * mainView.xScale);
                                                float xe = ((float)(m.rightIndex + mainView.xBase) * mainView.xScale);

                                                myColor = ColorTranslator.ToHtml(m.linkedChannel.linePen.Color);
                                                string tgl = " style = " + c + "fill:black;fill-opacity:0.2;stroke:black;stroke-width:0.25" + c;
                                                tgl = " style = " + c + "fill:" + myColor + ";fill-opacity:0.2;stroke:none;" + c;


                                                string left = x.ToString().Replace(mainView.wdp, '.');
                                                //drawing selection square
                                                sw.WriteLine("newpath");
                                                string rig = xe.ToString().Replace(mainView.wdp, '.');

                                                //filling back, if needed
                                                if (x != xe)
                                                {
                                                    // A grey fill is drawn only when the selection has a
                                                    // width. A single-index selection gets just the edge
                                                    // line.
                                                    float a = x;
                                                    float b = height - y;
                                                    float c1 = xe;
                                                    float d = height - yh;
                                                    sw.WriteLine("newpath");
                                                    sw.WriteLine(a.ToString().Replace(mainView.wdp, '.') + "  " + b.ToString().Replace(mainView.wdp, '.') + " moveto");
                                                    sw.WriteLine(c1.ToString().Replace(mainView.wdp, '.') + "  " + b.ToString().Replace(mainView.wdp, '.') + " lineto");
                                                    sw.WriteLine(c1.ToString().Replace(mainView.wdp, '.') + "  " + d.ToString().Replace(mainView.wdp, '.') + " lineto");
                                                    sw.WriteLine(a.ToString().Replace(mainView.wdp, '.') + "  " + d.ToString().Replace(mainView.wdp, '.') + " lineto");
                                                    sw.WriteLine("0.8  0.8   0.8   setrgbcolor");
                                                    sw.WriteLine("closepath");
                                                    sw.WriteLine("fill");
                                                }
                                                //lines of selection
                                                sw.WriteLine(left.ToString()+"  " +
                                                    (height - y).ToString()+" moveto");
                                                sw.WriteLine(left.ToString() + "  " +
                                                    (height -yh).ToString()+ " lineto");

                                                // The left edge line is stroked in black at 0.25
                                                // width. The right edge below inherits both settings
                                                // from the graphics state.
                                                sw.WriteLine("0   0   0   setrgbcolor");
                                                sw.WriteLine("0.25  setlinewidth");
                                                sw.WriteLine("stroke");

                                                if (x != xe)
                                                {
                                                    sw.WriteLine("newpath");
                                                    sw.WriteLine(rig.ToString() + "  " +
                                                        (height - y).ToString() + " moveto");
                                                    sw.WriteLine(rig.ToString() + "  " +
                                                      (height - yh).ToString() + " lineto");
                                                    sw.WriteLine("stroke");
                                                }

                                            }


                                        }
                                    }
                                }




                            // actualHeight must advance exactly as in the height loop, or later
                            // panels would be drawn offset.
                            actualHeight += p.Height + intertargetSpace;


                        }
                    }


                    // Second pass. The counters are reset so the panel positions repeat those used
                    // in the first pass.
                    actualHeight = 0;
                    n = 0;
                    for (int i = 0; i < mv.gpList.Count; i++)
                    {
                        if (mv.gpList[i].Visible)
                        {
                            n++;
                            graphPanel p = mv.gpList[i];
                            ColorTranslator.ToHtml(p.BackColor);


                            //drawing name of channel
                            string s = p.channelName;
                            // When a panel holds more than one data cache, the current cache's
                            // name is appended to the channel name.
                            if (p.dataCache.Count > 1) s += ":" + p.dataCache[p.currentDataChace].name;

                            sw.WriteLine("/Verdana 12 selectfont");
                            sw.WriteLine("0   0   0   setrgbcolor");
                            // The channel name is drawn 5 units from the left edge and 17 screen
                            // units below the panel top.
                            sw.WriteLine("5   " + (height - (actualHeight + 17)).ToString() + "   moveto");
                            sw.WriteLine("(" + s + ") show");


                            // xScale is pixels per sample (see the selection mapping above). Below
                            // 1, several samples share a pixel, so the trace is drawn as a filled
                            // band between lpU and lpD.
                            bool isLowScaleModeOn = mainView.xScale < 1;


                            sw.WriteLine("newpath");
                            // The trace starts at lpU[0], so an empty lpU throws and the catch
                            // ends the export.
                            sw.WriteLine(p.lpU[0].X.ToString().Replace(mainView.wdp, '.') + "    " +
                                (height - (p.lpU[0].Y + actualHeight)).ToString().Replace(mainView.wdp, '.') + "   moveto");
                            for (int j = 1; j < p.lpU.Count; j++)
                            {
                                sw.WriteLine(p.lpU[j].X.ToString().Replace(mainView.wdp, '.') + "    " +
                                    (height - (p.lpU[j].Y + actualHeight)).ToString().Replace(mainView.wdp, '.') + "   lineto");
                            }

                            if (isLowScaleModeOn)
                            {
                                // lpD is walked backwards so the path runs right along the upper
                                // points and returns left along the lower ones, which makes one
                                // closed outline.
                                for (int j = p.lpD.Count - 1; j >= 0; j--)
                                {
                                    sw.WriteLine(p.lpD[j].X.ToString().Replace(mainView.wdp, '.') + "    " +
                                        (height - (p.lpD[j].Y + actualHeight)).ToString().Replace(mainView.wdp, '.') + "   lineto");
                                }
                            }

                            string myColor = retRGB01string(p.linePen.Color);
                            if (!drawChannelColors) myColor = "0   0   0";
                            string fillOpacity = channelFillopacity.ToString().Replace(mainView.wdp, '.');
                            string lineThickness = channelLineThickness.ToString().Replace(mainView.wdp, '.');
                            if (isLowScaleModeOn)
                            {
                                sw.WriteLine(myColor + " setrgbcolor");
                                sw.WriteLine("closepath");
                                // gsave and grestore keep the path after the fill, so the stroke
                                // below can still outline it.
                                sw.WriteLine("gsave fill grestore");
                            }




                            // The stroke uses the channel colour, or black when channel colours
                            // are off, at the chosen line thickness.
                            sw.WriteLine(myColor + " setrgbcolor");
                            sw.WriteLine(lineThickness + " setlinewidth");
                            sw.WriteLine("stroke");

                            int yShift = -6;

                            //drawing Y grid
                            if (graphPanel.yGridMode == graphPanel.yGridModes.external)
                            {
                                // The axis line sits 4 units inside the extra strip. Tick marks
                                // run 4 units to its right, and labels start 4 units further on.
                                int mx = width - w + 4;
                                int topY = (int)(height - (p.yGridStart * p.yScale + p.yBase + actualHeight));
                                int botY = (int)(height - (p.yGridEnd * p.yScale + p.yBase + actualHeight));
                                int shortLine = mx + 4;
                                int TextX = shortLine + 4;
                                // The grid is drawn only with a positive divider and a range wider
                                // than half a step. This also keeps the loop below from running
                                // without end.
                                if (p.yGridStart < p.yGridEnd - p.yGridDivider / 2f && 0 < p.yGridDivider)
                                {
                                    sw.WriteLine("newpath");
                                    sw.WriteLine(mx.ToString() + "  " + topY.ToString() + " moveto");
                                    sw.WriteLine(mx.ToString() + "  " + botY.ToString() + " lineto");
                                    sw.WriteLine("0.25    setlinewidth");
                                    sw.WriteLine("stroke");

                                    // The bound gets a tenth of a step of slack so float rounding
                                    // does not drop the last tick. For example, start 0, end 10
                                    // and divider 2 give six ticks: 0, 2, 4, 6, 8 and 10.
                                    for (float gridValue = p.yGridStart; gridValue <= p.yGridEnd + p.yGridDivider / 10f; gridValue += p.yGridDivider)
                                    {
                                        int sy = (int)(height - (gridValue * p.yScale + p.yBase + actualHeight));
                                        sw.WriteLine("newpath");
                                        sw.WriteLine(mx.ToString() + "  " + sy.ToString() + " moveto");
                                        sw.WriteLine(shortLine.ToString() + "  " + sy.ToString() + " lineto");
                                        sw.WriteLine("0.25    setlinewidth");
                                        sw.WriteLine("stroke");

                                        string text = gridValue.ToString(graphPanel.yGridFormat);
                                        // Values within a tenth of a step of zero are labelled
                                        // "0", so a rounded sum such as -1E-07 does not print in
                                        // exponent form.
                                        if (gridValue > -p.yGridDivider / 10f && gridValue < p.yGridDivider / 10f) text = "0";
                                        //drawing number..
                                        sw.WriteLine("/Verdana 8 selectfont");
                                        sw.WriteLine(TextX.ToString() + "   " + (sy - 4).ToString() + "   moveto");
                                        sw.WriteLine("(" + text.Replace(mainView.wdp, '.') + ") show");
                                    }
                                }

                            }


                            // actualHeight now points at this panel's bottom edge, and the time
                            // axis below is placed from it.
                            actualHeight += p.Height + intertargetSpace;

                            if (graphPanel.gridLines != null)
                            {
                                // The time axis goes under every channel, or only under the last
                                // visible one when axisDrawInAllChannels is off.
                                if (axisDrawInAllChannels || n == visibleCount)
                                {
                                    //setting axis
                                    sw.WriteLine("newpath");
                                    // The axis line spans the full page width, 6 units above the
                                    // panel's bottom edge on the page.
                                    sw.WriteLine("0    " + (height - (actualHeight + yShift)).ToString() + " moveto");
                                    sw.WriteLine(width.ToString() + "  " + (height - (actualHeight + yShift)).ToString() + " lineto");
                                    sw.WriteLine("0     0    0   setrgbcolor");
                                    sw.WriteLine("0.5    setlinewidth");
                                    sw.WriteLine("stroke");
                                    // Tick marks run from 3 units above to 3 units below the axis
                                    // line.
                                    int yai = actualHeight - 3 + yShift;
                                    int yah = actualHeight + 3 + yShift;
                                    //drawing grid lines..
                                    foreach (PointF gridPoint in graphPanel.gridLines)
                                    {
                                        // Only finite X positions between 0 and 1000000 are drawn.
                                        // The Y of each grid point is a time, which is turned into
                                        // the label text.
                                        if (!float.IsInfinity(gridPoint.X) && gridPoint.X > 0 && gridPoint.X < 1000000) //draw only grids in index range.
                                        {
                                            string X = gridPoint.X.ToString().Replace(mainView.wdp, '.');
                                            sw.WriteLine("newpath");
                                            sw.WriteLine(X + "  " +
                                                (height - yai).ToString() + " moveto");
                                            sw.WriteLine(X + "  " +
                                                (height - yah).ToString() + " lineto");
                                            sw.WriteLine("0.25    setlinewidth");
                                            sw.WriteLine("stroke");

                                            // The label is centred under its tick with show-ctr, 6
                                            // screen units below the panel edge.
                                            string text = mainView.sampleToDisplay((float)mainView.timeToSample(gridPoint.Y), mainView.timeFormat);
                                            sw.WriteLine("/Verdana 8 selectfont");
                                            sw.WriteLine(X + "   " + (height - (actualHeight + 6)).ToString() + "   moveto");
                                            sw.WriteLine("(" + text + ") show-ctr");
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // The ruler is drawn only when a trace index is set (0 or more). It runs from
                    // y 20 up to the page top.
                    if (drawRuller)
                        if (graphPanel.traceDataIndex >= 0)
                        {
                            int x = graphPanel.returnPixelIndex((int)(graphPanel.traceDataIndex));
                            string text = (mainView.sampleToDisplay(graphPanel.traceDataIndex)).Replace(mainView.wdp, '.');
                            sw.WriteLine("newpath");
                            sw.WriteLine(x.ToString() + "  " + (topSpace - 10).ToString() + "  moveto");
                            sw.WriteLine(x.ToString() + "  " + height.ToString() + " lineto");
                            sw.WriteLine("0.5   setlinewidth");
                            sw.WriteLine("0     0    0   setrgbcolor");
                            sw.WriteLine("stroke");

                            sw.WriteLine("/Verdana 12 selectfont");
                            // The ruler label sits at y 5, inside the bottom band reserved by
                            // topSpace.
                            sw.WriteLine(x.ToString() + "   " + (topSpace - 25).ToString() + "   moveto");
                            sw.WriteLine("(" + text + ") show-ctr");

                        }




                    // The restore matches the save after the prolog, and the trailer closes the
                    // DSC structure.
                    sw.WriteLine("restore showpage");
                    sw.WriteLine("%%Trailer");
                    sw.WriteLine("%%EOF");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Error saving SVG:" + err.Message);
            }


        }

        /// <summary>
        /// Each channel is scaled to the 0-to-1 range PostScript expects, and mainView.wdp is
        /// swapped for a dot because PostScript numbers need one. For example, pure red (255, 0, 0)
        /// gives "1    0   0".
        /// </summary>
        public string retRGB01string(Color c)
        {
            return ((float)c.R / 255).ToString().Replace(mainView.wdp, '.') + "    " +
                                             ((float)c.G / 255).ToString().Replace(mainView.wdp, '.') + "   " +
                                                ((float)c.B / 255).ToString().Replace(mainView.wdp, '.');



        }
        /// <summary>
        /// This works like retRGB01string, but each component is capped at 1 before formatting.
        /// </summary>
        public string retRGB01Fillstring(Color c)
        {
            float r = ((float)c.R / 255);
            float g = ((float)c.G / 255);
            float b = ((float)c.B / 255);
            if (r > 1) r = 1;
            if (g > 1) g = 1;
            if (b > 1) b = 1;
            return r.ToString().Replace(mainView.wdp, '.') + "    " +
                                             g.ToString().Replace(mainView.wdp, '.') + "   " +
                                                b.ToString().Replace(mainView.wdp, '.');



        }
        #region Command handling

        /// <summary>
        /// runFromBatch is set by COMMAND_SAVETOEPS and never cleared in this class. After one
        /// batch command, every later export from this instance also skips the dialog.
        /// </summary>
        bool runFromBatch = false;
        public static string CMDDESCRIPTION_SAVETOEPS()
        {
            return "Export EPS. Usage: SAVETOEPS [FILE(C:\\test.eps)]";
        }
        /// <summary>
        /// The "SAVETOEPS " prefix is stripped, and a FILE(...) argument is read through
        /// insideAbbrevsString. Without one, the current file's path is reused with an .eps
        /// extension, so D:\data\rec.txt becomes D:\data\rec.eps.
        /// </summary>
        public string COMMAND_SAVETOEPS(string par)
        {
            runFromBatch = true;
            par = par.Replace("SAVETOEPS ", "");
            string f = "";
            if (par.IndexOf("FILE(") >= 0)
                f = mainView.insideAbbrevsString(par);
            if (f == "")
                f = Path.GetDirectoryName(mainView.currentFile) + Path.DirectorySeparatorChar +
                    Path.GetFileNameWithoutExtension(mainView.currentFile) + ".eps";


            // No progress form is passed. The command returns "Done" even when doSaving caught an
            // error and showed a message box.
            doSaving(f, null);
            return "Done";

        }
        #endregion
        /// <summary>
        /// A drag is accepted as a copy only when its text names a graph panel that getGPbyName can
        /// find.
        /// </summary>
        private void btChannels_DragEnter(object sender, DragEventArgs e)
        {
            string text = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(text) != null)
                e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
        }
    }

}
