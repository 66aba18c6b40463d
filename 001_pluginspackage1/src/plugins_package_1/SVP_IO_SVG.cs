/*
 * Writes the visible channel panels of the main view to an SVG file. doSaving first calls
 * generateLINES on each visible panel, and the resulting lpU and lpD point lists are read later.
 * Unless runFromBatch is set, it then fills the drawing options from the add_svg dialog. After
 * that it streams markup: the header, then for each visible panel a background, a label, the
 * signal shape, selection marks and a y scale, with an x axis under each panel or only under the
 * last one, and finally a trace ruler. COMMAND_SAVETOSVG sets runFromBatch and never clears it, so
 * later saves from the same instance also skip the dialog and reuse the stored options.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using signalViewer;
using System.Threading;

namespace plugins_package_1 {
    /// <summary>
    /// Plugin package component that saves the screen as an SVG image file. 
    /// </summary>
    public partial class SVP_IO_SVG : UserControl {

        public int percents;
        /// <summary>
        /// Resolved lazily from Application.OpenForms[0], either by the Load handler when the
        /// control sits in a form or by doSaving when it is still null.
        /// </summary>
        private mainView mv;
        /// <summary>
        /// When true, doSaving skips the options dialog and draws with the values already held in
        /// the option fields.
        /// </summary>
        private bool runFromBatch;

        public string getDeveloperInfo() {
            return "Example Developer, Example Lab, 2015";
        }

        public string getDescription() {
            return "IO_plugin_for_SVG files";
        }
        public string getCategory() {
            return "IO_Save_file";
        }

        /// <summary>
        /// Returned in the description|pattern form of a Windows Forms file-dialog filter, with a
        /// leading separator.
        /// </summary>
        public string getName() {
            return "|SVG image file of the screen|*.svg";
        }


        /// <summary>
        /// Both the progress form and stopadbleByQuestions go unused, because doSaving never reads
        /// its ProgressForm argument.
        /// </summary>
        public void IO_saveToFile(string filename, ProgressForm progFm, bool stopadbleByQuestions) {
            doSaving(filename, progFm);
        }

        public void doSaving(string svgFile, ProgressForm pf) {
            // Character 34 is the ASCII double quote, used to wrap every attribute value in the
            // markup.
            char q = (char)34;
            try {
                if (mv == null) {
                    mv = (mainView)(Application.OpenForms[0]);
                }
                foreach (graphPanel GP in mv.gpList) {
                    if (GP.Visible) {
                        GP.generateLINES();
                    }
                }
                
                // Cancelling the dialog returns before File.CreateText runs, so no file is created
                // or overwritten.
                add_svg addsvgform = new add_svg();
                if (!runFromBatch) {
                    if (addsvgform.ShowDialog() == DialogResult.Cancel)
                        return;
                    drawWhiteBackground = addsvgform.rbBW.Checked;
                    drawChannelColors = addsvgform.rbChcol.Checked;
                    channelLineThickness = (float)addsvgform.nudLT.Value;
                    channelFillopacity = (float)addsvgform.nudFillOpacity.Value;
                    axisDrawInAllChannels = addsvgform.rbGAll.Checked;
                    drawMarks = addsvgform.chbMarks.Checked;
                    drawRuller = addsvgform.chbRuller.Checked;
                }
                // Any failure while creating or writing the file lands in the catch below, which
                // leaves whatever was written so far.
                using (StreamWriter sw2 = File.CreateText(svgFile)) {
                    int height = 0;
                    int yseparatorwidth = (int)graphPanel.yGridWidth;
                    int widthkontrols = mv.graphContainer.Width;
                    // In yseparate mode the canvas is widened by the y-scale strip, and the ticks
                    // and numbers are drawn inside that strip.
                    if (graphPanel.yGridMode == graphPanel.yGridModes.yseparate) widthkontrols += yseparatorwidth;
                    int channelseparation = 1;
                    int channelcount = 0;
                    // The canvas height is the sum of the visible panel heights, each plus the 1
                    // px separation, and channelcount lets the last visible panel be recognised
                    // when the x axis is drawn.
                    for (int cnt = 0; cnt < mv.gpList.Count; cnt++) {
                        if (mv.gpList[cnt].Visible == true) {
                            height += mv.gpList[cnt].Height + channelseparation;
                            channelcount++;
                        }
                    }
                    //this is time
                    height += 30;
       
                    sw2.WriteLine("<?xml version=" + q + "1.0" + q + " encoding=" + q + "utf-8" + q + "?>");
                    sw2.WriteLine("<!-- Generator: " + mainView.programName + " version " + mainView.programVersion + "  Source file:" + mainView.currentFile + " -->");
                    sw2.WriteLine("<!DOCTYPE svg PUBLIC " + q + " -//W3C//DTD SVG 1.1//EN" + q + " " + q + "http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd" + q + ">");
                    // Uses the height that includes the 30 px extra. For example, visible panels
                    // of 100 and 120 give 101 + 121 + 30 = 252.
                    sw2.WriteLine("<svg xmlns=" + q + "http://www.w3.org/2000/svg" + q + " height=" + q + height + q + " width=" + q + widthkontrols + q + ">");
                    //svg body
                    int lastOffset = 0;
                    int visibleCounter = 0;
                    for (int cnt = 0; cnt < mv.gpList.Count; cnt++) {
                        if (mv.gpList[cnt].Visible == true) {
                            visibleCounter++;
                            graphPanel GP = mv.gpList[cnt];
                            String bgcolor = ColorTranslator.ToHtml(GP.BackColor);
                            // The background rectangle spans the container width only, not the
                            // added y-scale strip.
                            if (!drawWhiteBackground) {
                                sw2.WriteLine("<rect x = " + q + 0 + q + " y = " + q + lastOffset + q + " width = " + q + mv.graphContainer.Width + q + " height = " + q + GP.Height + q + " style = " + q + "fill:" + bgcolor + ";stroke:black;stroke-width:0.5;opacity:1" + q + " />");
                            }
                            String sometext = GP.channelName;
                            // The name of the current data cache entry is added only when the
                            // panel holds more than one.
                            if (GP.dataCache.Count > 1) {
                                sometext += ":" + GP.dataCache[GP.currentDataChace].name;
                            }
                            // Angle brackets are swapped for parentheses so the channel name
                            // cannot open or close an element inside the text node.
                            sometext = sometext.Replace('<', '(').Replace('>', ')');
                            sw2.WriteLine("<text x = " + q + 5 + q + " y = " + q + (lastOffset + 17) + q + " style = " + q + "font-family:Verdana;font-size:12;" + q + ">" + sometext + "</text>");
                            String lineline = "<polygon points = " + q.ToString();
                            bool filledPoly = true;
                            // x is (index + xBase) * xScale, so an xScale below 1 packs several
                            // samples into a pixel. In that case lpU is emitted forward and lpD
                            // backward, making one closed, filled outline. At 1 or more, a single
                            // open polyline from lpU is drawn.
                            if (mainView.xScale >= 1) {
                                filledPoly = false;
                                lineline = "<polyline points = " + q;
                            }
                            for (int cp = 0; cp < GP.lpU.Count; cp++) {
                                // mainView.wdp is swapped for '.' because SVG numbers need a dot
                                // decimal separator whatever the current culture prints.
                                lineline += @" " + GP.lpU[cp].X.ToString().Replace(mainView.wdp, '.') + @"," + (GP.lpU[cp].Y + lastOffset).ToString().Replace(mainView.wdp, '.');
                            }
                            if (filledPoly) {
                                for (int cp = GP.lpD.Count - 1; cp >= 0; cp--) {
                                    lineline += @" " + GP.lpD[cp].X.ToString().Replace(mainView.wdp, '.') + @"," + (GP.lpD[cp].Y + lastOffset).ToString().Replace(mainView.wdp, '.');
                                }
                            }
                            string chcol = ColorTranslator.ToHtml(GP.linePen.Color);
                            if (!drawChannelColors) {
                                chcol = "#000000";
                            }
                            // The option floats are formatted the same way. An opacity of 0.5
                            // becomes "0,5" under a comma culture and is then turned back into
                            // "0.5".
                            string chopac = channelFillopacity.ToString().Replace(mainView.wdp, '.');
                            string chthic = channelLineThickness.ToString().Replace(mainView.wdp, '.');
                            if (filledPoly) {
                                lineline += q + " style = " + q + @"fill:" + chcol.ToString() + ";fill-opacity:" + chopac + ";stroke:" + chcol + ";stroke-width:" + chthic + q + @"/>";
                            } else {
                                lineline += q + " style = " + q + @"fill:none;stroke:" + chcol + ";stroke-width:" + chthic + q + @"/>";
                            }
                                
                            sw2.WriteLine(lineline);
                            // Marks and the x axis are drawn 6 px above the panel's bottom edge.
                            const int offsetmarks = -6;
                            //output selections lines
                            if (drawMarks) {
                                // Selections are drawn once, on the first visible panel, across
                                // all panels, or on every panel limited to the selections linked
                                // to it when showSelectionCorrespondingOnly is set.
                                if ((visibleCounter == 1) || graphPanel.showSelectionCorrespondingOnly) {
                                    foreach (selectionMember sm in graphPanel.visibleSelectionAreas) {
                                        if (!graphPanel.showSelectionCorrespondingOnly ||
                                             (sm.linkedChannel == GP)
                                            ) {
                                            int lowy = lastOffset + offsetmarks;
                                            int highy = lastOffset + GP.Height + offsetmarks;
                                            int highh = GP.Height;
                                            // On the first panel lastOffset is 0, so lowy would be
                                            // -6. It is clamped to 0 and the rectangle height is
                                            // cut by the same 6 px.
                                            if (lowy < 0) {
                                                lowy = 0;
                                                highh -= 6 ;
                                            }
                                            // Full-height marks run from 0 to height - 33, which
                                            // is 219 in the 252 example: 30 px are reserved below
                                            // the panels, and the extra 3 px keep the marks inside
                                            // them.
                                            if (!graphPanel.showSelectionCorrespondingOnly) {
                                                lowy = 0;
                                                highy = height - 33;
                                                highh = height - 33;
                                            }
                                            // Only selections that overlap the visible sample
                                            // range leftI..rightI are drawn.
                                            if (sm.rightIndex >= graphPanel.leftI && sm.leftIndex <= graphPanel.rightI) {

                                                float xleft = (sm.leftIndex + mainView.xBase) * mainView.xScale;
                                                float xright = (sm.rightIndex + mainView.xBase) * mainView.xScale;
                                                String semicol = ColorTranslator.ToHtml(sm.linkedChannel.linePen.Color);
                                                String semistyle = " style = " + q + "fill:black;fill-opacity:0.2;stroke:black;stroke-width:0.25" + q;
                                                String semistylesmall = " style = " + q + "fill:" + semicol + ";fill-opacity:0.2;stroke:none;" + q;
                                                string xlefts = xleft.ToString().Replace(mainView.wdp, '.');
                                                // A zero-width selection becomes one vertical line.
                                                // A wider one gets two edge lines and a translucent
                                                // rectangle in the linked channel's colour.
                                                if (xleft == xright) {
                                                    sw2.WriteLine(@"<line x1=" + q + xlefts + q + " y1=" + q + lowy + q + " x2=" + q + xlefts + q + " y2=" + q + highy + q + semistyle + " />");
                                                } else {
                                                    string xrights = xright.ToString().Replace(mainView.wdp, '.');
                                                    sw2.WriteLine(@"<line x1=" + q + xrights + q + " y1=" + q + lowy + q + " x2=" + q + xrights + q + " y2=" + q + highy + q + semistyle + " />");
                                                    sw2.WriteLine(@"<line x1=" + q + xlefts + q + " y1=" + q + lowy + q + " x2=" + q + xlefts + q + " y2=" + q + highy + q + semistyle + " />");
                                                    sw2.WriteLine(@"<rect x = " + q + xlefts + q + " y = " + q + lowy + q + " width = " + q + (xright - xleft).ToString().Replace(mainView.wdp, '.') + q + " height = " + q + highh  + q + semistylesmall + " />");
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //so the scale now
                            if (graphPanel.yGridMode == graphPanel.yGridModes.yseparate) {
                                // The scale line sits 4 px into the separator strip, each tick
                                // extends 4 px to its right, and each label starts 4 px after the
                                // tick.
                                int midix = widthkontrols - yseparatorwidth + 4;
                                int miniy1 = (int)(GP.yGridStart * GP.yScale + GP.yBase + lastOffset);
                                int miniy2 = (int)(GP.yGridEnd * GP.yScale + GP.yBase + lastOffset);
                                int otherx = midix + 4;
                                int ytextx = otherx + 4;
                                // Requiring a positive divider keeps the tick loop from running
                                // forever, and the span must be at least half a divider before a
                                // scale is drawn.
                                if ((GP.yGridStart < GP.yGridEnd - GP.yGridDivider / 2) && (0 < GP.yGridDivider)) {
                                    //main separator
                                    sw2.WriteLine(@"<line x1=" + q + midix + q + " y1=" + q + miniy1 + q + " x2=" + q + midix + q + " y2=" + q + miniy2 + q + " style=" + q + " stroke:black;stroke-width:0.5" + q + " />");
                                    //tick separator
                                    for (float yval = GP.yGridStart; yval <= GP.yGridEnd + GP.yGridDivider / 10; yval += GP.yGridDivider) {
                                        int yk = (int)(yval * GP.yScale + GP.yBase + lastOffset);
                                        sw2.WriteLine(@"<line x1=" + q + (midix) + q + " y1=" + q + yk + q + " x2=" + q + (otherx) + q + " y2=" + q + yk + q + " style=" + q + " stroke:black;stroke-width:0.5" + q + " />");
                                        String yvalString = yval.ToString(graphPanel.yGridFormat);
                                        // Values within a tenth of a divider of zero print as "0",
                                        // so rounding residue such as a tiny negative value does
                                        // not appear as a label.
                                        if ((yval > -GP.yGridDivider / 10) && (yval < GP.yGridDivider / 10)) {
                                            yvalString = "0";
                                        }
                                        sw2.WriteLine("<text x = " + q + ytextx + q + " y = " + q + yk + q + " style = " + q + "font-family:Verdana;font-size:8; " + q + ">" + yvalString.Replace(mainView.wdp, '.') + "</text>");
                                    }         
                                }
                            }

                            // The offset must advance before the x axis is drawn, so that the axis
                            // sits under this panel rather than above it.
                            lastOffset += GP.Height + channelseparation;
                            //x axis
                            if (graphPanel.gridLines != null)
                                if (axisDrawInAllChannels || (visibleCounter == channelcount)) {
                                    sw2.WriteLine("<line x1=" + q + "0" + q + " y1=" + q + (lastOffset + offsetmarks) + q + " x2=" + q + widthkontrols + q + " y2=" + q + (lastOffset + offsetmarks) + q + " style=" + q + " stroke:black;stroke-width:0.5" + q + " />");
                                    int axisystart = lastOffset - 3 + offsetmarks;
                                    int axisyend = lastOffset + 3 + offsetmarks;
                                    foreach (PointF p in graphPanel.gridLines) {
                                        // Grid points that are infinite, not positive, or
                                        // 1,000,000 or beyond are skipped. p.Y holds a time, which
                                        // is turned into a sample and then into display text.
                                        if (!float.IsInfinity(p.X) && (p.X > 0) && (p.X < 1000000)) {
                                        sw2.WriteLine("<line x1=" + q + p.X.ToString().Replace(mainView.wdp, '.') + q + " y1=" + q + (axisystart) + q + " x2=" + q + (p.X).ToString().Replace(mainView.wdp, '.') + q + " y2=" + q + (axisyend) + q + " style=" + q + " stroke:black;stroke-width:0.5" + q + " />");
                                        string timeadisplay = mainView.sampleToDisplay((float)mainView.timeToSample(p.Y), mainView.timeFormat);
                                        sw2.WriteLine("<text x = " + q + p.X.ToString().Replace(mainView.wdp, '.') + q + " y = " + q + (lastOffset + 6) + q + " style = " + q + "font-family:Verdana;font-size:8;text-anchor:middle; " + q + ">" + timeadisplay + "</text>");
                                        }
                                    }
                                }
                        }
                    }
                    //trace line
                    if (drawRuller && graphPanel.traceDataIndex >= 0) {
                        int tc = graphPanel.returnPixelIndex((int)graphPanel.traceDataIndex);
                        string tcs = mainView.sampleToDisplay(graphPanel.traceDataIndex).Replace(mainView.wdp, '.');
                        string tstyle = " style = " + q + "stroke:black;stroke-width:1" + q ;
                        sw2.WriteLine("<line x1=" + q + tc + q + " y1=" + q + 0 + q + " x2=" + q + tc + q + " y2=" + q + lastOffset + q + tstyle + " />");
                        sw2.WriteLine("<text x = " + q + tc + q + " y = " + q + (lastOffset + 17) + q + " style = " + q + "font-family:Verdana;font-size:12;text-anchor:middle; " + q + ">" + tcs + "</text>");
                    }
                    sw2.WriteLine(@"</svg>");
                }
            } catch (Exception er) {
                MessageBox.Show("Error saving SVG:" + er.Message);
            }
        }

        private ManualResetEvent COMRE = new ManualResetEvent(false);

        public static string CMDDESCRIPTION_SAVETOSVG() {
            return "Export SVG. Usage: SAVETOSVG [FILE(C:\test.svg)]";
        }

        public string COMMAND_SAVETOSVG(string par) {
            runFromBatch = true;
            // Only the first "SAVETOSVG " is stripped, and a filename is extracted only when the
            // parameter contains "FILE(".
            par = par.Replace("SAVETOSVG ", "");
            string filename = "";
            if (par.IndexOf("FILE(") >= 0) {
                filename = mainView.insideAbbrevsString(par);
            }
            // With no usable FILE argument, the output goes next to the current source file with
            // the extension changed. For example, C:\data\rec.dat gives C:\data\rec.svg.
            if (filename == "")
                filename = Path.GetDirectoryName(mainView.currentFile) +
                    Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(mainView.currentFile) + ".svg";
            doSaving(filename, null);
            return "Done";
        }

        public string infoline = "";
        /// <summary>
        /// These defaults apply to batch runs and to any save where the dialog is skipped.
        /// </summary>
        private bool drawWhiteBackground = true;
        private bool drawChannelColors = true;
        private float channelFillopacity = 0.5f;
        private float channelLineThickness = 0.5f;
        private bool drawMarks = true;
        private bool drawRuller = true;
        private bool axisDrawInAllChannels = true;

        public SVP_IO_SVG() {
            InitializeComponent();
        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
        }


        private void pbx_Paint(object sender, PaintEventArgs e) {
        }

        /// <summary>
        /// When the control is created without a parent form, mv stays null here and is resolved
        /// later in doSaving.
        /// </summary>
        private void SVP_Eleshape_Load(object sender, EventArgs e) {
            //it can be loaded also to the simple component...
            if (this.ParentForm != null) {
                mv = (mainView)(Application.OpenForms[0]);
            }
        }

        private void tbNc_KeyUp(object sender, KeyEventArgs e) {
        }

        private void btChannels_DragEnter(object sender, DragEventArgs e) {
            // Drag-enter allows a copy only when the dragged text matches the name of an existing
            // channel panel.
            String s = e.Data.GetData(DataFormats.Text).ToString();
            if (mv.getGPbyName(s) != null) {
                e.Effect = DragDropEffects.Copy;
            } else {
                e.Effect = DragDropEffects.None;
            }
        }
    }
}
