/*
 * Imports and exports signal data as .mat files by driving the Matlab session held by the main
 * window. Saving builds Matlab cell-array literals for channel names and units, pushes a
 * samples-by-channels matrix into the base workspace and then issues a save command. Reading loads
 * the file in Matlab and parses the output of who to list its variables. The user then picks data,
 * frequency, name and unit variables in a dialog, and every channel of each chosen data variable
 * becomes a graph panel, which a .hea header next to the file can rescale and rename. Both paths
 * mark the main window busy with this control and advance percents and infoline step by step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using signalViewer;
using System.IO;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;


namespace plugins_package_1
{
    public partial class SVP_IO_MAT : UserControl
    {
        /// <summary>
        /// Stream consumed by the binary read helpers below; they share it and advance its position
        /// with each call.
        /// </summary>
        FileStream fileStream;
        /// <summary>
        /// Main window taken from Application.OpenForms[0] at the start of each save or read, and
        /// used for the Matlab session, channel list and redraws.
        /// </summary>
        private mainView mv;

        /// <summary>
        /// Public progress state in whole percent, raised in fixed steps (5, 10, 15, 20) while
        /// saving and per channel while reading.
        /// </summary>
        public int percents = 0;

        private IContainer components = null;
        private Label label1;

        public SVP_IO_MAT()
        {
        }




        public string getDeveloperInfo()
        {
            return "Alex Sample, Example Lab, 2014";

        }

        public string getDescription()
        {
            return "Matlab import";
        }

        public string getCategory()
        {
            return "IO_Open_Save_file";
        }

        /// <summary>
        /// File dialog filter fragment in description|pattern form; the leading bar lets it follow
        /// other entries when filters are concatenated.
        /// </summary>
        public string getName()
        {
            return @"|Matlab file|*.mat";
        }

        /// <summary>
        /// Delegates straight to doReading with the same file name and progress form.
        /// </summary>
        public void IO_readFromFile(string filename, ProgressForm progForm,bool stopadbleByQuestions)
        {
            doReading(filename, progForm);
        }

  
        /// <summary>
        /// Short status text that accompanies percents as the current step's label.
        /// </summary>
        public string infoline = "";

        public void IO_saveToFile(string filename, ProgressForm progForm, bool stopadbleByQuestions)
        {
            try
            {
                // The first open form is cast to mainView; the cast throws if that form is another
                // type, which the outer catch handles.
                mv = (mainView)Application.OpenForms[0];
                mv.setIObusy(this);
                percents = 5;
                infoline = "Initializing Matlab";
                if (mv.matlab == null)
                {
                    mv.initializeMatlab();
                }
                // Empties the Matlab workspace so variables from an earlier session do not linger
                // alongside the ones defined next.
                mv.matlab.Execute("Clear");
                // Builds a Matlab cell literal such as channelNames={'ECG','Resp'}. Single quotes
                // inside names are doubled because that is how a Matlab char literal escapes a
                // quote.
                string channelNames = "channelNames={";
                string channelUnits = "channelUnits={";
                for (int j = 0; j < mv.gpList.Count; j++)
                {
                    string jname = mv.gpList[j].channelName;
                    if (jname != null) jname = jname.Replace("'", "''");
                    channelNames += "'" + jname + "'";
                    string jun = mv.gpList[j].unit;
                    // A missing unit is written as "-" so every channel still gets an entry and
                    // the units cell lines up with the names cell.
                    if (jun == null) jun = "-";
                    channelUnits += "'" + jun.Replace("'", "''") + "'";
                    // Commas go only between entries. For three channels j = 0 and 1 append a
                    // comma and j = 2 does not, giving {'a','b','c'}.
                    if (j < mv.gpList.Count - 1)
                    {
                        channelNames += ",";
                        channelUnits += ",";
                    }
                }
                channelNames += "}";
                channelUnits += "}";
                mv.matlab.Execute(channelNames);
                mv.matlab.Execute(channelUnits);
                mv.matlab.Execute("samplingFrequency=" + mainView.sampleFrequency.ToString());
                try
                {
                    percents = 10;
                    infoline = "Preparing data";
                    // One row per sample and one column per channel, so Matlab receives a samples
                    // × channels matrix. The row count comes from the first channel's first cache
                    // entry.
                    float[,] data = new float[mv.gpList[0].dataCache[0].data.Count, mv.gpList.Count];
                    for (Int32 i = 0; i < mv.gpList.Count; i++)
                    {

                        // Each channel is copied from its currently selected cache entry into its
                        // own column.
                        for (int j = 0; j < mv.gpList[i].dataCache[mv.gpList[i].currentDataChace].data.Count; j++)
                        {
                            data[j, i] = mv.gpList[i].dataCache[mv.gpList[i].currentDataChace].data[j];

                        }


                    }
                    percents = 15;
                    infoline = "Putting data to Matlab";
                    // Places the matrix in the base workspace under the name data, which is the
                    // name the save command below refers to.
                    mv.matlab.PutWorkspaceData("data", "base", data);
                    // Saves exactly the four named variables. Quotes in the path are doubled for
                    // the same literal escaping used for names.
                    string cmd = "save('" + (filename == null ? null : filename.Replace("'", "''")) + "','samplingFrequency','channelNames','channelUnits','data');";
                    percents = 20;
                    infoline = "Saving file. Please wait";
                    mv.matlab.Execute(cmd);
                    mv.setGeneralProgress(100, "File saved");
                }
                catch (Exception ec)
                {
                    if (stopadbleByQuestions) MessageBox.Show("Error while saving mat file", ec.Message);
                    return;
                }
                finally
                {
                    // Clears the busy marker whether the inner block succeeds or fails. The outer
                    // catch does the same for failures that happen before this block is entered.
                    mv.setIObusy(null);
                }
          
            }
            catch (Exception ec)
            {
                mv.setIObusy(null);
                if (stopadbleByQuestions) MessageBox.Show("Error while saving mat file", ec.Message);
                return;
            }



        }
        #region buffer
        /// <summary>
        /// Four-byte scratch buffer reused by readFloat, so each call overwrites the previous
        /// value.
        /// </summary>
        private byte[] bytePoleForReadingSingle = new byte[4];

        /// <summary>
        /// Gets rid of trailing zeros.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string cutZeroEnd(string str)
        {
            // Truncates at the first NUL character, so for example "abc\0\0" becomes "abc".
            int zeroStart = str.IndexOf((char)0);
            if (zeroStart > 0)
            {
                str = str.Substring(0, zeroStart);
            }

            return str;
        }


        private float readFloat()
        {
            fileStream.Read(bytePoleForReadingSingle, 0, 4);


            // BitConverter decodes the four bytes in the machine's byte order.
            return BitConverter.ToSingle(bytePoleForReadingSingle, 0);
        }
        #endregion

        public class physionetHeaderInfo
        {
            /// <summary>
            /// Taken from the third space-separated token of the record line.
            /// </summary>
            public float sampling; // sampling frequency
            public int numChannels;
            public int numSamples;
            public List<string> names;
            /// <summary>
            /// Gain per signal line, parsed from the text before the slash in a token such as
            /// 200/mV; raw values are later divided by it.
            /// </summary>
            public List<double> multiplier;
            public List<string> units;
            public List<string> extraLines;

            public physionetHeaderInfo(string heafile)
            {
                names = new List<string>();
                multiplier = new List<double>();
                units = new List<string>();
                extraLines = new List<string>();

                // Any parse error is swallowed, so the fields keep whatever was read before the
                // failure.
                try
                {
                    int lineRole = 0;

                  // Removes header-comment globals left from a previously read header before new
                  // ones are stored.
                  globalVariables.variablesList.RemoveAll(item =>item.name.IndexOf("@Physio_HEADER")==0);
                    using (StreamReader sr = new StreamReader(heafile))
                    {
                        int extraLineCount = 0;

                        while (sr.EndOfStream == false)
                        {
                            string line = sr.ReadLine();

                            // An empty line throws here because it has no first character. The
                            // catch below ends parsing, and the lines read so far are kept.
                            if (line[0] == '#')
                            {
                                // Each comment line becomes a global variable numbered from 0 in
                                // file order, e.g. @Physio_HEADER_#line_0.
                                globalVariables.setVar("@Physio_HEADER_#line_" + extraLineCount, line);
                                extraLines.Add(line);
                                extraLineCount++;
                                lineRole++;
                                continue;
                            }

                            string[] data = line.Split(' ');
                            // The record line is handled while lineRole is still 0. Its tokens 1–3
                            // give the channel count, sampling frequency and sample count, e.g.
                            // "rec 2 360 650000".
                            if (lineRole == 0)
                            {
                                numChannels = Convert.ToInt16(data[1]);
                                sampling = mainView.convertToSingleGeneral(data[2]);
                                numSamples = Convert.ToInt32(data[3]);
                                lineRole++;
                            }
                            else
                            {

                                // The signal name is taken as the last space-separated token of
                                // the line.
                                names.Add(data[data.Length - 1]);

                                int mulInd = -1;
                                for (int i = 0; i < data.Length; i++)
                                {
                                    // Only a slash after the first character counts, so the first
                                    // token such as 200/mV is selected while a token that starts
                                    // with '/' is skipped.
                                    if (data[i].IndexOf('/') > 0)
                                    {
                                        mulInd = i;
                                        break;
                                    }
                                }
                                if (mulInd > -1)
                                {
                                    string[] mdr = data[mulInd].Split('/');
                                    // A token like 200/mV yields unit "mV" and multiplier 200. A
                                    // token with more than one slash adds neither, so units and
                                    // multiplier can be shorter than names.
                                    if (mdr.Length == 2)
                                    {
                                        // unit
                                        units.Add(mdr[1]);
                                        // add number to multiplier
                                        multiplier.Add(mainView.convertToDoubleGeneral(mdr[0]));
                                    }
                                }

                                lineRole++;
                            }
                        }
                    }


                }
                catch (Exception)
                {

                }
            }

        }
        #region read int
        private short readInt16()
        {
            byte a = (byte)fileStream.ReadByte();
            byte b = (byte)fileStream.ReadByte();
            // Big-endian: the first byte is the high one. Bytes 0x01 0x02 give 0x0102 = 258, and
            // 0xFF 0xFF gives -1 after the cast to short.
            return (short)(b | a << 8);
        }

        private Int32 readInt32z16()
        {
            byte a = (byte)fileStream.ReadByte();
            byte b = (byte)fileStream.ReadByte();
            // Same big-endian order as readInt16 but without the short cast, so 0xFF 0xFF yields
            // 65535 instead of -1.
            return b | a << 8;
        }

        private int readInt()
        {
            byte[] buf = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                buf[i] = (byte)fileStream.ReadByte();
            }

            // Little-endian assembly: bytes 01 00 00 00 give 1.
            return (buf[0] | buf[1] << 8 | buf[2] << 16 | buf[3] << 24);
        }


        private short readShort()
        {
            // Little-endian. C# evaluates operands left to right, so the first byte read is the
            // low byte: 0x01 0x02 gives 0x0201 = 513.
            return (short)(fileStream.ReadByte() | fileStream.ReadByte() << 8);
        }

        #endregion


        public void doReading(string filename, ProgressForm pf)
        {
            string ext = mainView.getExtension(filename);
            try
            {


                mv = (mainView)(Application.OpenForms[0]);
                mv.setIObusy(this);
                infoline = "Init Matlab...";
                if (mv.matlab == null)
                {

                    pf.addText("Initializing Matlab server...");
                }
                // Initialization is requested on every read; the null check that follows turns a
                // failed start into an exception.
                mv.initializeMatlab();
                physionetHeaderInfo phi = null;


                if (mv.matlab == null)
                {
                    throw new Exception("Matlab server was not intialized");
                }
                infoline = "Loading in Matlab...";
                // Loads every variable in the file into the Matlab workspace, escaping quotes in
                // the path as a Matlab literal.
                string command = "load('" + (filename == null ? null : filename.Replace("'", "''")) + "');";
                mv.matlab.Execute(command);
                command = @"who";
                string result = mv.matlab.Execute(command); // all vars
                // The text output of who is split into lines, and the fourth line is taken as the
                // space-separated list of variable names.
                string[] ress = result.Split('\n');
                if (result.Length < 4) throw new Exception("Sorry, SignalPlant is not able to read this .mat file");
                result = ress[3];


                string[] vars = result.Split(' ');

                List<string> cleanVars = new List<string>();
                // Splitting on single spaces leaves empty tokens wherever there are runs of
                // spaces; only non-empty names are kept.
                for (int i = 0; i < vars.Length; i++)
                {
                    if (vars[i].Length > 0 && vars[i].Equals(" ") == false)
                        cleanVars.Add(vars[i]);
                }

                matlabImport imForm = new matlabImport();

                // The dialog gets the names and the Matlab session so the user can assign
                // variables to the data, frequency, name and unit roles.
                imForm.registerItems(cleanVars.ToArray(), mv.matlab);

                
                
                
                
                
                    if (imForm.ShowDialog() == DialogResult.OK)
                    {
                        if (mv.gpList == null) mv.gpList = new List<graphPanel>();

                        if (imForm.freqVar != null)
                        {
                            // The chosen frequency variable is rounded to a whole number, e.g.
                            // 250.4 becomes 250. A header read later overrides it.
                            mainView.sampleFrequency = (float)Math.Round((double)imForm.freqVar.variable);

                        }
                        //look for physiobank header file
                        string heafile = Path.ChangeExtension(filename, ".hea");
                        bool headerExists = File.Exists(heafile);
                        if (headerExists)
                        {

                            phi = new physionetHeaderInfo(heafile);
                            pf.addText("Physionet header read...");

                        }





                        List<string> chNames = null;
                        infoline = "Reading data";
                        if (imForm.namesVar != null)
                        {
                            chNames = new List<string>();
                            // Whichever dimension is larger is treated as the list direction. A
                            // 1×3 cell is read along row 0, and a 3×1 cell down column 0.
                            if (imForm.namesVar.m > imForm.namesVar.n)
                            {
                                for (int i = 0; i < imForm.namesVar.m; i++)
                                {
                                    chNames.Add((string)((object[,])imForm.namesVar.variable)[i, 0]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < imForm.namesVar.n; i++)
                                {
                                    chNames.Add((string)((object[,])imForm.namesVar.variable)[0, i]);
                                }
                            }
                        }


                        List<string> chUnits = null;
                        if (imForm.unitsVar != null)
                        {
                            chUnits = new List<string>();
                            if (imForm.unitsVar.m > imForm.unitsVar.n)
                            {
                                for (int i = 0; i < imForm.unitsVar.m; i++)
                                {
                                    chUnits.Add((string)((object[,])imForm.unitsVar.variable)[i, 0]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < imForm.unitsVar.n; i++)
                                {
                                    chUnits.Add((string)((object[,])imForm.unitsVar.variable)[0, i]);
                                }
                            }
                        }


                        if (imForm.dataVars != null)
                        {
                            for (int m = 0; m < imForm.dataVars.Length; m++)
                            {
                                matlabImport.mlvar var = imForm.dataVars[m];
                                // Orientation is decided per variable: the smaller dimension
                                // counts as channels. A 3×50000 matrix gives 3 channels read as
                                // rows, while 50000×3 swaps them and reads columns.
                                int NumOfChannels = var.m;
                                int sampleCount = var.n;
                                bool mIsChan = true;
                                if (NumOfChannels > sampleCount)
                                {
                                    NumOfChannels = var.n;
                                    sampleCount = var.m;
                                    mIsChan = false;
                                }
                                // The Matlab array is fetched once per variable and indexed
                                // dynamically for every sample.
                                dynamic matVar = mv.matlab.GetVariable(var.name, "base");
                                for (int c = 0; c < NumOfChannels; c++)
                                {

                                    float[] dataArray = new float[sampleCount];


                                    // Progress tracks channels of the current variable, e.g.
                                    // channel index 0 of 4 gives 25.
                                    percents = (int)(100.0f * ((float)(c + 1) / (float)NumOfChannels));
                                    int blockSize = 10000;
                                    // Samples are split into blocks of 10000, and the last block
                                    // absorbs the remainder. For 25000 samples there are blocks
                                    // [0,10000) and [10000,25000); for 5000 samples, one block
                                    // covers [0,5000).
                                    int maxBlock = sampleCount / blockSize;
                                    if (maxBlock == 0) maxBlock = 1;
                                    // Each block writes a disjoint index range of dataArray, so
                                    // the parallel iterations never write the same element.
                                    Parallel.For(0, maxBlock, block =>
                                    {

                                        int start = blockSize * block;
                                        int end = start + blockSize;
                                        if (block == maxBlock - 1)
                                        {
                                            end = sampleCount;
                                        }

                                        double valRaw = double.NaN;

                                        for (int i = start; i < end; i++)
                                        {

                                            valRaw = double.NaN;
                                            if (mIsChan)
                                            {
                                                valRaw = matVar[c, i];
                                            }
                                            else
                                            {
                                                valRaw = matVar[i, c];
                                            }


                                            // With a header, a raw value is divided by that
                                            // channel's gain, e.g. 400 with gain 200 becomes 2.0.
                                            // Channels beyond the parsed gains stay unscaled.
                                            if (headerExists && c < phi.multiplier.Count)
                                            {
                                                valRaw = valRaw / phi.multiplier[c];

                                            }
                                            dataArray[i] = (float)valRaw;



                                        }

                                    });
                                    // Panels are named after the variable and channel index, e.g.
                                    // ecg_0, ecg_1.
                                    graphPanel gp = new graphPanel(var.name + "_" + c, dataArray.ToList(), mv);
                                    gp.ForeColor = Color.Black;
                                    // Colour is derived from the channel index. For c = 2: red 20,
                                    // green (255-100)/2 = 77, blue 150.
                                    byte red = (byte)(c*10);
                                    byte green = (byte)(255-c*50);
                                    byte blue = (byte)(100+c*25);
                                    green = (byte)(green / 2);
                                    gp.setPen(new Pen(Color.FromArgb(red, green, blue)));
                                    gp.Dock = DockStyle.Top;
                                    gp.Height = 100;
                                    gp.Width = mv.graphContainer.Width;
                                    gp.doAsyncRebuildAndRefresh(true);
                                    gp.ContextMenuStrip = mv.contextMenuGP;


                                    if (chNames != null && (c < chNames.Count))
                                    {
                                        gp.channelName = chNames[c];
                                    }

                                    if (chUnits != null && (c < chUnits.Count))
                                    {
                                        gp.unit = chUnits[c];
                                    }

                                    // Header names and units are applied after the dialog's
                                    // choices, so they take precedence for the channels they
                                    // cover.
                                    if (phi != null && c < phi.names.Count)
                                    {
                                        gp.channelName = phi.names[c];
                                    }
                                    if (phi != null && c < phi.units.Count)
                                    {
                                        gp.unit = phi.units[c];
                                    }
                                    mv.gpList.Add(gp);
                                }


                            }
                        }

                    }
                    else
                    {
                        // On cancel the busy marker is cleared and the method returns; the finally
                        // block still runs its redraw.
                        mv.setIObusy(null);
                        return;
                    }
                    if (phi != null)
                    {
                        // Header sampling frequency overrides both the dialog choice and the
                        // existing value.
                        mainView.sampleFrequency = phi.sampling;
                    }
                    if (float.IsNaN(mainView.sampleFrequency))
                    {
                        // A NaN frequency after all sources are applied is handed to mv.setFreq.
                        mv.setFreq();
                    }

            }
            catch (IOException)
            {
                // Only IOException is caught here; other exceptions reach the caller after the
                // finally block has run.
                MessageBox.Show("Import issue", "Problem with reading .mat file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mv.setIObusy(null);

            }
            finally
            {
                // Runs on every exit, including cancel. It resets horizontal zoom and rebuilds
                // timing, panels, marks and the channel list for whatever gpList now holds.
                mainView.xScale = 1.0f;
                mv.computeTimeStep();
                mv.rebuiltAndRedrawAll();
                mv.refreshMarks();
                mv.safe_refresh_channel_list();

            }








        }




        void bgw_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Designer components are released only when disposing is true; the base control then
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(22, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(167, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Put I/O settings here, if applicable";
            // 
            // SVP_IO_MAT
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "SVP_IO_W";
            this.Size = new Size(615, 273);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
