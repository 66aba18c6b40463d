namespace signalViewer
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class mainView : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainView));
            this.button1 = new System.Windows.Forms.Button();
            this.pBottom = new System.Windows.Forms.Panel();
            this.stStr = new System.Windows.Forms.StatusStrip();
            this.lbMEM = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.lra = new System.Windows.Forms.ToolStripStatusLabel();
            this.sfLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsINFO = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsPB = new System.Windows.Forms.ToolStripProgressBar();
            this.unitsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsYgrid = new System.Windows.Forms.ToolStripStatusLabel();
            this.tcYscale = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsShowFills = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsShowMarks = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsMarksStyle = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDisplaySpeed = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsEnableMarksMovement = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslb = new System.Windows.Forms.ToolStripStatusLabel();
            this.autoscaleCHB = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.chbFill = new System.Windows.Forms.CheckBox();
            this.cbDrawStyle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TopPart = new System.Windows.Forms.Panel();
            this.graphContainer = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.selectPanel = new System.Windows.Forms.Panel();
            this.lbChannels = new System.Windows.Forms.ListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.filemenu = new System.Windows.Forms.ToolStripMenuItem();
            this.otevřítToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSegmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLastFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMarkersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ukončitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.viewmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pressAllChannelsToWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.osaXVšeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ygridTSI = new System.Windows.Forms.ToolStripMenuItem();
            this.autoscaleTSI = new System.Windows.Forms.ToolStripMenuItem();
            this.výběryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vvb = new System.Windows.Forms.ToolStripMenuItem();
            this.výběryPouzeZdrojKanáluToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.proměřováníToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazovatPravíToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazovatHodnotuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pannelsmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.značkyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exactNavigationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nastaveníToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plugmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.getDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tESTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rEBREFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qualChanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oProgramuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutSignalPlantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.funcionalitySuggestionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportABugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cudaTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToProjectWebpageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmBW = new System.Windows.Forms.Timer(this.components);
            this.contextMenuGP = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.markerDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markerDeleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markerSetParentage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.createChannelFromDatacacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchChannelValidityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.přesunoutZcelaNahoruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.přesunoutZcelaDolůToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.přesunoutOJedenGrafNahoruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.přesunoutOJedenGrafDolůToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteChnnelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.ifd = new System.Windows.Forms.OpenFileDialog();
            this.sysan = new System.Windows.Forms.Timer(this.components);
            this.contextMenuCache = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cACHE1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sfpic = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveDownload = new System.Windows.Forms.SaveFileDialog();
            this.pBottom.SuspendLayout();
            this.stStr.SuspendLayout();
            this.TopPart.SuspendLayout();
            this.selectPanel.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuGP.SuspendLayout();
            this.contextMenuCache.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 24);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.stStr);
            this.pBottom.Controls.Add(this.autoscaleCHB);
            this.pBottom.Controls.Add(this.button2);
            this.pBottom.Controls.Add(this.chbFill);
            this.pBottom.Controls.Add(this.cbDrawStyle);
            this.pBottom.Controls.Add(this.label1);
            this.pBottom.Controls.Add(this.button1);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 895);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(1494, 58);
            this.pBottom.TabIndex = 2;
            // 
            // stStr
            // 
            this.stStr.BackColor = System.Drawing.Color.Gray;
            this.stStr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbMEM,
            this.tsFileName,
            this.lra,
            this.sfLabel,
            this.tsINFO,
            this.tsPB,
            this.unitsLabel,
            this.tsYgrid,
            this.tcYscale,
            this.tsShowFills,
            this.tsShowMarks,
            this.tsMarksStyle,
            this.tsDisplaySpeed,
            this.tsEnableMarksMovement,
            this.tslb});
            this.stStr.Location = new System.Drawing.Point(0, 34);
            this.stStr.Name = "stStr";
            this.stStr.Size = new System.Drawing.Size(1494, 24);
            this.stStr.TabIndex = 9;
            this.stStr.Text = "statusStrip1";
            this.stStr.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.stStr_ItemClicked);
            // 
            // lbMEM
            // 
            this.lbMEM.ForeColor = System.Drawing.Color.White;
            this.lbMEM.Name = "lbMEM";
            this.lbMEM.Size = new System.Drawing.Size(58, 19);
            this.lbMEM.Text = "MEMORY";
            // 
            // tsFileName
            // 
            this.tsFileName.Name = "tsFileName";
            this.tsFileName.Size = new System.Drawing.Size(12, 19);
            this.tsFileName.Text = "-";
            this.tsFileName.Visible = false;
            // 
            // lra
            // 
            this.lra.Name = "lra";
            this.lra.Size = new System.Drawing.Size(12, 19);
            this.lra.Text = "-";
            // 
            // sfLabel
            // 
            this.sfLabel.BackColor = System.Drawing.Color.White;
            this.sfLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.sfLabel.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.sfLabel.Name = "sfLabel";
            this.sfLabel.Size = new System.Drawing.Size(120, 19);
            this.sfLabel.Text = "Sampling frequency:";
            this.sfLabel.Click += new System.EventHandler(this.sfLabel_Click_1);
            // 
            // tsINFO
            // 
            this.tsINFO.BackColor = System.Drawing.Color.Honeydew;
            this.tsINFO.Name = "tsINFO";
            this.tsINFO.Size = new System.Drawing.Size(92, 19);
            this.tsINFO.Text = "Loading file xxxx";
            this.tsINFO.Visible = false;
            // 
            // tsPB
            // 
            this.tsPB.BackColor = System.Drawing.SystemColors.Control;
            this.tsPB.Margin = new System.Windows.Forms.Padding(3);
            this.tsPB.Name = "tsPB";
            this.tsPB.Size = new System.Drawing.Size(200, 18);
            // 
            // unitsLabel
            // 
            this.unitsLabel.BackColor = System.Drawing.Color.White;
            this.unitsLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.unitsLabel.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(88, 19);
            this.unitsLabel.Text = "Units: Seconds";
            this.unitsLabel.Click += new System.EventHandler(this.unitsLabel_Click);
            // 
            // tsYgrid
            // 
            this.tsYgrid.BackColor = System.Drawing.Color.White;
            this.tsYgrid.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsYgrid.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.tsYgrid.Name = "tsYgrid";
            this.tsYgrid.Size = new System.Drawing.Size(44, 19);
            this.tsYgrid.Text = "Y-grid";
            this.tsYgrid.Click += new System.EventHandler(this.tsYgrid_Click);
            // 
            // tcYscale
            // 
            this.tcYscale.BackColor = System.Drawing.Color.White;
            this.tcYscale.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tcYscale.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.tcYscale.Name = "tcYscale";
            this.tcYscale.Size = new System.Drawing.Size(49, 19);
            this.tcYscale.Text = "Y-scale";
            this.tcYscale.Click += new System.EventHandler(this.tcYscale_Click);
            // 
            // tsShowFills
            // 
            this.tsShowFills.BackColor = System.Drawing.Color.White;
            this.tsShowFills.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsShowFills.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.tsShowFills.Name = "tsShowFills";
            this.tsShowFills.Size = new System.Drawing.Size(26, 19);
            this.tsShowFills.Text = "Fill";
            this.tsShowFills.Click += new System.EventHandler(this.tsShowFills_Click);
            // 
            // tsShowMarks
            // 
            this.tsShowMarks.BackColor = System.Drawing.Color.White;
            this.tsShowMarks.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsShowMarks.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.tsShowMarks.Name = "tsShowMarks";
            this.tsShowMarks.Size = new System.Drawing.Size(75, 19);
            this.tsShowMarks.Text = "Show marks";
            this.tsShowMarks.Click += new System.EventHandler(this.tsShowMarks_Click);
            // 
            // tsMarksStyle
            // 
            this.tsMarksStyle.BackColor = System.Drawing.Color.White;
            this.tsMarksStyle.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsMarksStyle.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.tsMarksStyle.Name = "tsMarksStyle";
            this.tsMarksStyle.Size = new System.Drawing.Size(26, 19);
            this.tsMarksStyle.Text = " | | ";
            this.tsMarksStyle.Click += new System.EventHandler(this.tsMarksStyle_Click);
            // 
            // tsDisplaySpeed
            // 
            this.tsDisplaySpeed.BackColor = System.Drawing.Color.White;
            this.tsDisplaySpeed.Name = "tsDisplaySpeed";
            this.tsDisplaySpeed.Size = new System.Drawing.Size(84, 19);
            this.tsDisplaySpeed.Text = "Precise display";
            this.tsDisplaySpeed.Visible = false;
            this.tsDisplaySpeed.Click += new System.EventHandler(this.toolStripStatusLabel1_Click);
            // 
            // tsEnableMarksMovement
            // 
            this.tsEnableMarksMovement.BackColor = System.Drawing.Color.LightGray;
            this.tsEnableMarksMovement.Name = "tsEnableMarksMovement";
            this.tsEnableMarksMovement.Size = new System.Drawing.Size(132, 19);
            this.tsEnableMarksMovement.Text = "Marks position LOCKED";
            this.tsEnableMarksMovement.Click += new System.EventHandler(this.tsEnableMarksMovement_Click);
            // 
            // tslb
            // 
            this.tslb.BackColor = System.Drawing.SystemColors.Control;
            this.tslb.Name = "tslb";
            this.tslb.Size = new System.Drawing.Size(22, 19);
            this.tslb.Text = "---";
            // 
            // autoscaleCHB
            // 
            this.autoscaleCHB.AutoSize = true;
            this.autoscaleCHB.Checked = true;
            this.autoscaleCHB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoscaleCHB.Location = new System.Drawing.Point(226, 49);
            this.autoscaleCHB.Name = "autoscaleCHB";
            this.autoscaleCHB.Size = new System.Drawing.Size(73, 17);
            this.autoscaleCHB.TabIndex = 8;
            this.autoscaleCHB.Text = "Autoscale";
            this.autoscaleCHB.UseVisualStyleBackColor = true;
            this.autoscaleCHB.Visible = false;
            this.autoscaleCHB.CheckedChanged += new System.EventHandler(this.autoscaleCHB_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(127, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(118, 16);
            this.button2.TabIndex = 5;
            this.button2.Text = "open";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // chbFill
            // 
            this.chbFill.AutoSize = true;
            this.chbFill.Checked = true;
            this.chbFill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbFill.Location = new System.Drawing.Point(177, 48);
            this.chbFill.Name = "chbFill";
            this.chbFill.Size = new System.Drawing.Size(38, 17);
            this.chbFill.TabIndex = 4;
            this.chbFill.Text = "Fill";
            this.chbFill.UseVisualStyleBackColor = true;
            this.chbFill.Visible = false;
            this.chbFill.CheckedChanged += new System.EventHandler(this.chbFill_CheckedChanged);
            // 
            // cbDrawStyle
            // 
            this.cbDrawStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDrawStyle.FormattingEnabled = true;
            this.cbDrawStyle.Items.AddRange(new object[] {
            "Min/Max/Fill",
            "Average"});
            this.cbDrawStyle.Location = new System.Drawing.Point(10, 44);
            this.cbDrawStyle.Name = "cbDrawStyle";
            this.cbDrawStyle.Size = new System.Drawing.Size(150, 21);
            this.cbDrawStyle.TabIndex = 3;
            this.cbDrawStyle.TabStop = false;
            this.cbDrawStyle.Visible = false;
            this.cbDrawStyle.SelectedIndexChanged += new System.EventHandler(this.cbDrawStyle_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(86, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // TopPart
            // 
            this.TopPart.BackColor = System.Drawing.Color.Silver;
            this.TopPart.Controls.Add(this.graphContainer);
            this.TopPart.Controls.Add(this.splitter1);
            this.TopPart.Controls.Add(this.selectPanel);
            this.TopPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopPart.Location = new System.Drawing.Point(0, 24);
            this.TopPart.Name = "TopPart";
            this.TopPart.Size = new System.Drawing.Size(1494, 871);
            this.TopPart.TabIndex = 0;
            // 
            // graphContainer
            // 
            this.graphContainer.AllowDrop = true;
            this.graphContainer.AutoScroll = true;
            this.graphContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.graphContainer.ForeColor = System.Drawing.Color.Gray;
            this.graphContainer.Location = new System.Drawing.Point(135, 0);
            this.graphContainer.Name = "graphContainer";
            this.graphContainer.Size = new System.Drawing.Size(1359, 871);
            this.graphContainer.TabIndex = 4;
            this.graphContainer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.graphContainer_Scroll);
            this.graphContainer.VisibleChanged += new System.EventHandler(this.graphContainer_VisibleChanged);
            this.graphContainer.DragDrop += new System.Windows.Forms.DragEventHandler(this.graphContainer_DragDrop);
            this.graphContainer.DragEnter += new System.Windows.Forms.DragEventHandler(this.graphContainer_DragEnter);
            this.graphContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.graphContainer_Paint);
            this.graphContainer.MouseLeave += new System.EventHandler(this.graphContainer_MouseLeave);
            this.graphContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.graphContainer_MouseMove);
            this.graphContainer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.graphContainer_PreviewKeyDown);
            this.graphContainer.Resize += new System.EventHandler(this.graphContainer_Resize);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.DimGray;
            this.splitter1.Location = new System.Drawing.Point(130, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 871);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // selectPanel
            // 
            this.selectPanel.BackColor = System.Drawing.Color.DarkGray;
            this.selectPanel.Controls.Add(this.lbChannels);
            this.selectPanel.Controls.Add(this.panel2);
            this.selectPanel.Controls.Add(this.tbFilter);
            this.selectPanel.Controls.Add(this.label2);
            this.selectPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.selectPanel.Location = new System.Drawing.Point(0, 0);
            this.selectPanel.Name = "selectPanel";
            this.selectPanel.Size = new System.Drawing.Size(130, 871);
            this.selectPanel.TabIndex = 1;
            // 
            // lbChannels
            // 
            this.lbChannels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbChannels.ColumnWidth = 40;
            this.lbChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbChannels.FormattingEnabled = true;
            this.lbChannels.Location = new System.Drawing.Point(6, 43);
            this.lbChannels.MultiColumn = true;
            this.lbChannels.Name = "lbChannels";
            this.lbChannels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbChannels.Size = new System.Drawing.Size(124, 828);
            this.lbChannels.TabIndex = 4;
            this.lbChannels.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbChannels_DrawItem);
            this.lbChannels.SelectedIndexChanged += new System.EventHandler(this.lbChannels_SelectedIndexChanged);
            this.lbChannels.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbChannels_MouseMove);
            this.lbChannels.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbChannels_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(6, 828);
            this.panel2.TabIndex = 3;
            // 
            // tbFilter
            // 
            this.tbFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbFilter.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.tbFilter.Location = new System.Drawing.Point(0, 23);
            this.tbFilter.Margin = new System.Windows.Forms.Padding(5);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(130, 20);
            this.tbFilter.TabIndex = 10;
            this.tbFilter.Text = "...set a filter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            this.tbFilter.Enter += new System.EventHandler(this.tbFilter_Enter);
            this.tbFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbFilter_KeyPress);
            this.tbFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbFilter_KeyUp);
            this.tbFilter.Leave += new System.EventHandler(this.tbFilter_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(5);
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Channels:";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.*";
            this.openFileDialog.Tag = "ScopeWin|*.w|D-file|*.d|SignalPlant marks|*.sel|TXT file TAB separated|*.txt|EGI fil" +
                "e|*.xml";
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filemenu,
            this.editmenu,
            this.viewmenu,
            this.pannelsmenu,
            this.nastaveníToolStripMenuItem,
            this.plugmenu,
            this.getDToolStripMenuItem,
            this.tESTToolStripMenuItem,
            this.rEBREFToolStripMenuItem,
            this.qualChanToolStripMenuItem,
            this.oProgramuToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1494, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // filemenu
            // 
            this.filemenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otevřítToolStripMenuItem,
            this.openSegmentToolStripMenuItem,
            this.openLastFiles,
            this.saveToolStripMenuitem,
            this.toolStripSeparator1,
            this.importMarkersToolStripMenuItem,
            this.exportMarkersToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exportPictureToolStripMenuItem,
            this.ukončitToolStripMenuItem});
            this.filemenu.Name = "filemenu";
            this.filemenu.Size = new System.Drawing.Size(37, 20);
            this.filemenu.Text = "File";
            this.filemenu.Click += new System.EventHandler(this.filemenu_Click);
            // 
            // otevřítToolStripMenuItem
            // 
            this.otevřítToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.otevřítToolStripMenuItem.Name = "otevřítToolStripMenuItem";
            this.otevřítToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.otevřítToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.otevřítToolStripMenuItem.Text = "Open ...";
            this.otevřítToolStripMenuItem.Click += new System.EventHandler(this.otevřítToolStripMenuItem_Click);
            // 
            // openSegmentToolStripMenuItem
            // 
            this.openSegmentToolStripMenuItem.Name = "openSegmentToolStripMenuItem";
            this.openSegmentToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.openSegmentToolStripMenuItem.Text = "Open segment (d files only!)";
            this.openSegmentToolStripMenuItem.Visible = false;
            this.openSegmentToolStripMenuItem.Click += new System.EventHandler(this.openSegmentToolStripMenuItem_Click);
            // 
            // openLastFiles
            // 
            this.openLastFiles.Enabled = false;
            this.openLastFiles.Name = "openLastFiles";
            this.openLastFiles.Size = new System.Drawing.Size(223, 22);
            this.openLastFiles.Text = "Open previous";
            // 
            // saveToolStripMenuitem
            // 
            this.saveToolStripMenuitem.Name = "saveToolStripMenuitem";
            this.saveToolStripMenuitem.Size = new System.Drawing.Size(223, 22);
            this.saveToolStripMenuitem.Text = "Save (data or picture)";
            this.saveToolStripMenuitem.Click += new System.EventHandler(this.uLožitToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(220, 6);
            // 
            // importMarkersToolStripMenuItem
            // 
            this.importMarkersToolStripMenuItem.Name = "importMarkersToolStripMenuItem";
            this.importMarkersToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.importMarkersToolStripMenuItem.Text = "Import markers ...";
            this.importMarkersToolStripMenuItem.Click += new System.EventHandler(this.importMarkersToolStripMenuItem_Click);
            // 
            // exportMarkersToolStripMenuItem
            // 
            this.exportMarkersToolStripMenuItem.Name = "exportMarkersToolStripMenuItem";
            this.exportMarkersToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.exportMarkersToolStripMenuItem.Text = "Export markers ...";
            this.exportMarkersToolStripMenuItem.Click += new System.EventHandler(this.exportMarkersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(220, 6);
            // 
            // exportPictureToolStripMenuItem
            // 
            this.exportPictureToolStripMenuItem.Name = "exportPictureToolStripMenuItem";
            this.exportPictureToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.exportPictureToolStripMenuItem.Text = "Export picture";
            this.exportPictureToolStripMenuItem.Visible = false;
            this.exportPictureToolStripMenuItem.Click += new System.EventHandler(this.exportPictureToolStripMenuItem_Click);
            // 
            // ukončitToolStripMenuItem
            // 
            this.ukončitToolStripMenuItem.Name = "ukončitToolStripMenuItem";
            this.ukončitToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.ukončitToolStripMenuItem.Text = "Close";
            this.ukončitToolStripMenuItem.Click += new System.EventHandler(this.ukončitToolStripMenuItem_Click);
            // 
            // editmenu
            // 
            this.editmenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem1,
            this.redoToolStripMenuItem,
            this.toolStripMenuItem5});
            this.editmenu.Name = "editmenu";
            this.editmenu.Size = new System.Drawing.Size(74, 20);
            this.editmenu.Text = "Edit marks";
            this.editmenu.Visible = false;
            // 
            // undoToolStripMenuItem1
            // 
            this.undoToolStripMenuItem1.Name = "undoToolStripMenuItem1";
            this.undoToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.undoToolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
            this.undoToolStripMenuItem1.Text = "Undo";
            this.undoToolStripMenuItem1.Click += new System.EventHandler(this.undoToolStripMenuItem1_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.redoToolStripMenuItem.Text = "Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(141, 6);
            // 
            // viewmenu
            // 
            this.viewmenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pressAllChannelsToWindowToolStripMenuItem,
            this.osaXVšeToolStripMenuItem,
            this.ygridTSI,
            this.autoscaleTSI,
            this.výběryToolStripMenuItem,
            this.proměřováníToolStripMenuItem});
            this.viewmenu.Name = "viewmenu";
            this.viewmenu.Size = new System.Drawing.Size(44, 20);
            this.viewmenu.Text = "View";
            // 
            // pressAllChannelsToWindowToolStripMenuItem
            // 
            this.pressAllChannelsToWindowToolStripMenuItem.Name = "pressAllChannelsToWindowToolStripMenuItem";
            this.pressAllChannelsToWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.pressAllChannelsToWindowToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.pressAllChannelsToWindowToolStripMenuItem.Text = "Fit visible channels";
            this.pressAllChannelsToWindowToolStripMenuItem.Click += new System.EventHandler(this.pressAllChannelsToWindowToolStripMenuItem_Click);
            // 
            // osaXVšeToolStripMenuItem
            // 
            this.osaXVšeToolStripMenuItem.Name = "osaXVšeToolStripMenuItem";
            this.osaXVšeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.osaXVšeToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.osaXVšeToolStripMenuItem.Text = "Autoscale X";
            this.osaXVšeToolStripMenuItem.Click += new System.EventHandler(this.osaXVšeToolStripMenuItem_Click);
            // 
            // ygridTSI
            // 
            this.ygridTSI.Name = "ygridTSI";
            this.ygridTSI.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.ygridTSI.Size = new System.Drawing.Size(192, 22);
            this.ygridTSI.Text = "Y - axis";
            this.ygridTSI.Click += new System.EventHandler(this.ygridTSI_Click);
            // 
            // autoscaleTSI
            // 
            this.autoscaleTSI.Name = "autoscaleTSI";
            this.autoscaleTSI.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.autoscaleTSI.Size = new System.Drawing.Size(192, 22);
            this.autoscaleTSI.Text = "Autoscale Y";
            this.autoscaleTSI.Click += new System.EventHandler(this.autoscaleTSI_Click);
            // 
            // výběryToolStripMenuItem
            // 
            this.výběryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vvb,
            this.výběryPouzeZdrojKanáluToolStripMenuItem});
            this.výběryToolStripMenuItem.Name = "výběryToolStripMenuItem";
            this.výběryToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.výběryToolStripMenuItem.Text = "Markers";
            this.výběryToolStripMenuItem.Click += new System.EventHandler(this.výběryToolStripMenuItem_Click);
            // 
            // vvb
            // 
            this.vvb.Checked = true;
            this.vvb.CheckOnClick = true;
            this.vvb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vvb.Name = "vvb";
            this.vvb.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
            this.vvb.Size = new System.Drawing.Size(231, 22);
            this.vvb.Text = "Show markers";
            this.vvb.Click += new System.EventHandler(this.viditelnéVýběryToolStripMenuItem_Click);
            // 
            // výběryPouzeZdrojKanáluToolStripMenuItem
            // 
            this.výběryPouzeZdrojKanáluToolStripMenuItem.Checked = true;
            this.výběryPouzeZdrojKanáluToolStripMenuItem.CheckOnClick = true;
            this.výběryPouzeZdrojKanáluToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.výběryPouzeZdrojKanáluToolStripMenuItem.Name = "výběryPouzeZdrojKanáluToolStripMenuItem";
            this.výběryPouzeZdrojKanáluToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.výběryPouzeZdrojKanáluToolStripMenuItem.Text = "Show in related channels only";
            this.výběryPouzeZdrojKanáluToolStripMenuItem.Click += new System.EventHandler(this.výběryPouzeZdrojKanáluToolStripMenuItem_Click);
            // 
            // proměřováníToolStripMenuItem
            // 
            this.proměřováníToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zobrazovatPravíToolStripMenuItem,
            this.zobrazovatHodnotuToolStripMenuItem,
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem});
            this.proměřováníToolStripMenuItem.Name = "proměřováníToolStripMenuItem";
            this.proměřováníToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.proměřováníToolStripMenuItem.Text = "Ruller";
            // 
            // zobrazovatPravíToolStripMenuItem
            // 
            this.zobrazovatPravíToolStripMenuItem.Checked = true;
            this.zobrazovatPravíToolStripMenuItem.CheckOnClick = true;
            this.zobrazovatPravíToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zobrazovatPravíToolStripMenuItem.Name = "zobrazovatPravíToolStripMenuItem";
            this.zobrazovatPravíToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zobrazovatPravíToolStripMenuItem.Text = "Show";
            this.zobrazovatPravíToolStripMenuItem.Click += new System.EventHandler(this.zobrazovatPravíToolStripMenuItem_Click);
            // 
            // zobrazovatHodnotuToolStripMenuItem
            // 
            this.zobrazovatHodnotuToolStripMenuItem.CheckOnClick = true;
            this.zobrazovatHodnotuToolStripMenuItem.Name = "zobrazovatHodnotuToolStripMenuItem";
            this.zobrazovatHodnotuToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zobrazovatHodnotuToolStripMenuItem.Text = "Show value";
            this.zobrazovatHodnotuToolStripMenuItem.Click += new System.EventHandler(this.zobrazovatHodnotuToolStripMenuItem_Click);
            // 
            // zobrazovatMinAMaxHodnotuToolStripMenuItem
            // 
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem.CheckOnClick = true;
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem.Name = "zobrazovatMinAMaxHodnotuToolStripMenuItem";
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem.Text = "Show range";
            this.zobrazovatMinAMaxHodnotuToolStripMenuItem.Click += new System.EventHandler(this.zobrazovatMinAMaxHodnotuToolStripMenuItem_Click);
            // 
            // pannelsmenu
            // 
            this.pannelsmenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.značkyToolStripMenuItem,
            this.exactNavigationToolStripMenuItem});
            this.pannelsmenu.Name = "pannelsmenu";
            this.pannelsmenu.Size = new System.Drawing.Size(53, 20);
            this.pannelsmenu.Text = "Panels";
            // 
            // značkyToolStripMenuItem
            // 
            this.značkyToolStripMenuItem.Name = "značkyToolStripMenuItem";
            this.značkyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
            this.značkyToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.značkyToolStripMenuItem.Text = "Markers";
            this.značkyToolStripMenuItem.Click += new System.EventHandler(this.značkyToolStripMenuItem_Click);
            // 
            // exactNavigationToolStripMenuItem
            // 
            this.exactNavigationToolStripMenuItem.Name = "exactNavigationToolStripMenuItem";
            this.exactNavigationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.exactNavigationToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.exactNavigationToolStripMenuItem.Text = "Set time window";
            this.exactNavigationToolStripMenuItem.Click += new System.EventHandler(this.exactNavigationToolStripMenuItem_Click);
            // 
            // nastaveníToolStripMenuItem
            // 
            this.nastaveníToolStripMenuItem.Name = "nastaveníToolStripMenuItem";
            this.nastaveníToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.nastaveníToolStripMenuItem.Text = "Settings";
            this.nastaveníToolStripMenuItem.Click += new System.EventHandler(this.nastaveníToolStripMenuItem_Click);
            // 
            // plugmenu
            // 
            this.plugmenu.Name = "plugmenu";
            this.plugmenu.Size = new System.Drawing.Size(58, 20);
            this.plugmenu.Text = "Plugins";
            this.plugmenu.Click += new System.EventHandler(this.plugmenu_Click);
            // 
            // getDToolStripMenuItem
            // 
            this.getDToolStripMenuItem.Name = "getDToolStripMenuItem";
            this.getDToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.getDToolStripMenuItem.Text = "Test quality";
            this.getDToolStripMenuItem.Visible = false;
            this.getDToolStripMenuItem.Click += new System.EventHandler(this.getDToolStripMenuItem_Click);
            // 
            // tESTToolStripMenuItem
            // 
            this.tESTToolStripMenuItem.Name = "tESTToolStripMenuItem";
            this.tESTToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.tESTToolStripMenuItem.Text = "TEST";
            this.tESTToolStripMenuItem.Visible = false;
            this.tESTToolStripMenuItem.Click += new System.EventHandler(this.tESTToolStripMenuItem_Click_1);
            // 
            // rEBREFToolStripMenuItem
            // 
            this.rEBREFToolStripMenuItem.Name = "rEBREFToolStripMenuItem";
            this.rEBREFToolStripMenuItem.Size = new System.Drawing.Size(114, 20);
            this.rEBREFToolStripMenuItem.Text = "Matlab command";
            this.rEBREFToolStripMenuItem.Visible = false;
            this.rEBREFToolStripMenuItem.Click += new System.EventHandler(this.rEBREFToolStripMenuItem_Click);
            // 
            // qualChanToolStripMenuItem
            // 
            this.qualChanToolStripMenuItem.Name = "qualChanToolStripMenuItem";
            this.qualChanToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.qualChanToolStripMenuItem.Text = "QualChan";
            this.qualChanToolStripMenuItem.Visible = false;
            this.qualChanToolStripMenuItem.Click += new System.EventHandler(this.qualChanToolStripMenuItem_Click);
            // 
            // oProgramuToolStripMenuItem
            // 
            this.oProgramuToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.oProgramuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutSignalPlantToolStripMenuItem,
            this.funcionalitySuggestionToolStripMenuItem,
            this.reportABugToolStripMenuItem,
            this.cudaTestToolStripMenuItem,
            this.openHelpToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.goToProjectWebpageToolStripMenuItem,
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem});
            this.oProgramuToolStripMenuItem.Name = "oProgramuToolStripMenuItem";
            this.oProgramuToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
            this.oProgramuToolStripMenuItem.Text = "Help and info";
            this.oProgramuToolStripMenuItem.Click += new System.EventHandler(this.oProgramuToolStripMenuItem_Click);
            // 
            // aboutSignalPlantToolStripMenuItem
            // 
            this.aboutSignalPlantToolStripMenuItem.Name = "aboutSignalPlantToolStripMenuItem";
            this.aboutSignalPlantToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.aboutSignalPlantToolStripMenuItem.Text = "About SignalPlant (and license agreeement)";
            this.aboutSignalPlantToolStripMenuItem.Click += new System.EventHandler(this.aboutSignalPlantToolStripMenuItem_Click);
            // 
            // funcionalitySuggestionToolStripMenuItem
            // 
            this.funcionalitySuggestionToolStripMenuItem.Name = "funcionalitySuggestionToolStripMenuItem";
            this.funcionalitySuggestionToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.funcionalitySuggestionToolStripMenuItem.Text = "Funcionality wishlist";
            this.funcionalitySuggestionToolStripMenuItem.Click += new System.EventHandler(this.funcionalitySuggestionToolStripMenuItem_Click);
            // 
            // reportABugToolStripMenuItem
            // 
            this.reportABugToolStripMenuItem.Name = "reportABugToolStripMenuItem";
            this.reportABugToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.reportABugToolStripMenuItem.Text = "Report a bug";
            this.reportABugToolStripMenuItem.Click += new System.EventHandler(this.reportABugToolStripMenuItem_Click);
            // 
            // cudaTestToolStripMenuItem
            // 
            this.cudaTestToolStripMenuItem.Name = "cudaTestToolStripMenuItem";
            this.cudaTestToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.cudaTestToolStripMenuItem.Text = "CudaTest";
            this.cudaTestToolStripMenuItem.Visible = false;
            this.cudaTestToolStripMenuItem.Click += new System.EventHandler(this.cudaTestToolStripMenuItem_Click);
            // 
            // openHelpToolStripMenuItem
            // 
            this.openHelpToolStripMenuItem.Name = "openHelpToolStripMenuItem";
            this.openHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.openHelpToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.openHelpToolStripMenuItem.Text = "Open help";
            this.openHelpToolStripMenuItem.Click += new System.EventHandler(this.openHelpToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Visible = false;
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // goToProjectWebpageToolStripMenuItem
            // 
            this.goToProjectWebpageToolStripMenuItem.Name = "goToProjectWebpageToolStripMenuItem";
            this.goToProjectWebpageToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.goToProjectWebpageToolStripMenuItem.Text = "Go to project webpage";
            this.goToProjectWebpageToolStripMenuItem.Click += new System.EventHandler(this.goToProjectWebpageToolStripMenuItem_Click);
            // 
            // citingGoToJournalArticleAboutSignalPlantToolStripMenuItem
            // 
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.Name = "citingGoToJournalArticleAboutSignalPlantToolStripMenuItem";
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.Size = new System.Drawing.Size(305, 22);
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.Text = "Citing - journal article about SignalPlant";
            this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem.Click += new System.EventHandler(this.citingGoToJournalArticleAboutSignalPlantToolStripMenuItem_Click);
            // 
            // tmBW
            // 
            this.tmBW.Enabled = true;
            this.tmBW.Tick += new System.EventHandler(this.tmBW_Tick);
            // 
            // contextMenuGP
            // 
            this.contextMenuGP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markerDeleteItem,
            this.markerDeleteAllItem,
            this.markerSetParentage,
            this.toolStripMenuItem2,
            this.createChannelFromDatacacheToolStripMenuItem,
            this.switchChannelValidityToolStripMenuItem,
            this.přesunoutZcelaNahoruToolStripMenuItem,
            this.přesunoutZcelaDolůToolStripMenuItem,
            this.přesunoutOJedenGrafNahoruToolStripMenuItem,
            this.přesunoutOJedenGrafDolůToolStripMenuItem,
            this.deleteChnnelToolStripMenuItem,
            this.toolStripMenuItem3,
            this.copyToClipboardToolStripMenuItem});
            this.contextMenuGP.Name = "contextMenuGP";
            this.contextMenuGP.Size = new System.Drawing.Size(261, 258);
            this.contextMenuGP.Tag = "ch";
            this.contextMenuGP.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuGP_Opening_1);
            // 
            // markerDeleteItem
            // 
            this.markerDeleteItem.Name = "markerDeleteItem";
            this.markerDeleteItem.Size = new System.Drawing.Size(260, 22);
            this.markerDeleteItem.Tag = "se";
            this.markerDeleteItem.Text = "Delete this marker";
            this.markerDeleteItem.Click += new System.EventHandler(this.odstranitVýběrToolStripMenuItem_Click);
            // 
            // markerDeleteAllItem
            // 
            this.markerDeleteAllItem.Name = "markerDeleteAllItem";
            this.markerDeleteAllItem.Size = new System.Drawing.Size(260, 22);
            this.markerDeleteAllItem.Tag = "se";
            this.markerDeleteAllItem.Text = "Delete all markers";
            this.markerDeleteAllItem.Click += new System.EventHandler(this.odstranitVšechnyVybranéOblastiToolStripMenuItem_Click);
            // 
            // markerSetParentage
            // 
            this.markerSetParentage.Name = "markerSetParentage";
            this.markerSetParentage.Size = new System.Drawing.Size(260, 22);
            this.markerSetParentage.Tag = "se";
            this.markerSetParentage.Text = "Set parentage to this channel";
            this.markerSetParentage.Click += new System.EventHandler(this.předefinovatPůvodToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(257, 6);
            this.toolStripMenuItem2.Tag = "ch";
            // 
            // createChannelFromDatacacheToolStripMenuItem
            // 
            this.createChannelFromDatacacheToolStripMenuItem.Name = "createChannelFromDatacacheToolStripMenuItem";
            this.createChannelFromDatacacheToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.createChannelFromDatacacheToolStripMenuItem.Text = "Clone datacache as new channel";
            this.createChannelFromDatacacheToolStripMenuItem.Click += new System.EventHandler(this.createChannelFromDatacacheToolStripMenuItem_Click);
            // 
            // switchChannelValidityToolStripMenuItem
            // 
            this.switchChannelValidityToolStripMenuItem.Name = "switchChannelValidityToolStripMenuItem";
            this.switchChannelValidityToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.switchChannelValidityToolStripMenuItem.Text = "Switch channel validity";
            this.switchChannelValidityToolStripMenuItem.Click += new System.EventHandler(this.switchChannelValidityToolStripMenuItem_Click);
            // 
            // přesunoutZcelaNahoruToolStripMenuItem
            // 
            this.přesunoutZcelaNahoruToolStripMenuItem.Enabled = false;
            this.přesunoutZcelaNahoruToolStripMenuItem.Name = "přesunoutZcelaNahoruToolStripMenuItem";
            this.přesunoutZcelaNahoruToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.přesunoutZcelaNahoruToolStripMenuItem.Tag = "ch";
            this.přesunoutZcelaNahoruToolStripMenuItem.Text = "Move to start";
            this.přesunoutZcelaNahoruToolStripMenuItem.Visible = false;
            this.přesunoutZcelaNahoruToolStripMenuItem.Click += new System.EventHandler(this.přesunoutZcelaNahoruToolStripMenuItem_Click);
            // 
            // přesunoutZcelaDolůToolStripMenuItem
            // 
            this.přesunoutZcelaDolůToolStripMenuItem.Enabled = false;
            this.přesunoutZcelaDolůToolStripMenuItem.Name = "přesunoutZcelaDolůToolStripMenuItem";
            this.přesunoutZcelaDolůToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.přesunoutZcelaDolůToolStripMenuItem.Tag = "ch";
            this.přesunoutZcelaDolůToolStripMenuItem.Text = "Move to bottom";
            this.přesunoutZcelaDolůToolStripMenuItem.Visible = false;
            this.přesunoutZcelaDolůToolStripMenuItem.Click += new System.EventHandler(this.přesunoutZcelaDolůToolStripMenuItem_Click);
            // 
            // přesunoutOJedenGrafNahoruToolStripMenuItem
            // 
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Enabled = false;
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Name = "přesunoutOJedenGrafNahoruToolStripMenuItem";
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Tag = "ch";
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Text = "Move one up";
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Visible = false;
            this.přesunoutOJedenGrafNahoruToolStripMenuItem.Click += new System.EventHandler(this.přesunoutOJedenGrafNahoruToolStripMenuItem_Click);
            // 
            // přesunoutOJedenGrafDolůToolStripMenuItem
            // 
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Enabled = false;
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Name = "přesunoutOJedenGrafDolůToolStripMenuItem";
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Tag = "ch";
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Text = "Move one down";
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Visible = false;
            this.přesunoutOJedenGrafDolůToolStripMenuItem.Click += new System.EventHandler(this.přesunoutOJedenGrafDolůToolStripMenuItem_Click);
            // 
            // deleteChnnelToolStripMenuItem
            // 
            this.deleteChnnelToolStripMenuItem.Name = "deleteChnnelToolStripMenuItem";
            this.deleteChnnelToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.deleteChnnelToolStripMenuItem.Tag = "ch";
            this.deleteChnnelToolStripMenuItem.Text = "Delete Channel";
            this.deleteChnnelToolStripMenuItem.Click += new System.EventHandler(this.deleteChnnelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(257, 6);
            this.toolStripMenuItem3.Tag = "ch";
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.copyToClipboardToolStripMenuItem.Tag = "ch";
            this.copyToClipboardToolStripMenuItem.Text = "Copy picture - graphs (SHIFT to all)";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // sfd
            // 
            this.sfd.DefaultExt = "sel";
            this.sfd.Filter = "Selection (*.sel)|*.sel";
            // 
            // ifd
            // 
            this.ifd.Filter = "Signal Viewer Selection|*.sel|Physionet Annotation|*.txt";
            this.ifd.FileOk += new System.ComponentModel.CancelEventHandler(this.ifd_FileOk);
            // 
            // sysan
            // 
            this.sysan.Interval = 200;
            this.sysan.Tick += new System.EventHandler(this.sysan_Tick);
            // 
            // contextMenuCache
            // 
            this.contextMenuCache.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cACHE1ToolStripMenuItem});
            this.contextMenuCache.Name = "contextMenuCache";
            this.contextMenuCache.Size = new System.Drawing.Size(120, 26);
            // 
            // cACHE1ToolStripMenuItem
            // 
            this.cACHE1ToolStripMenuItem.Name = "cACHE1ToolStripMenuItem";
            this.cACHE1ToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.cACHE1ToolStripMenuItem.Text = "CACHE1";
            // 
            // sfpic
            // 
            this.sfpic.Filter = "PNG picture|*.png";
            // 
            // saveDownload
            // 
            this.saveDownload.DefaultExt = "*.rar";
            this.saveDownload.Filter = "rar archive|*.rar";
            // 
            // mainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1494, 953);
            this.Controls.Add(this.TopPart);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "mainView";
            this.Text = "SignalPlant";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainView_FormClosing);
            this.Load += new System.EventHandler(this.mainView_Load);
            this.Shown += new System.EventHandler(this.mainView_Shown);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.mainView_GiveFeedback);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainView_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mainView_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.mainView_KeyUp);
            this.Resize += new System.EventHandler(this.mainView_Resize);
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.stStr.ResumeLayout(false);
            this.stStr.PerformLayout();
            this.TopPart.ResumeLayout(false);
            this.selectPanel.ResumeLayout(false);
            this.selectPanel.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuGP.ResumeLayout(false);
            this.contextMenuCache.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.StatusStrip stStr;
        private System.Windows.Forms.ToolStripStatusLabel lbMEM;
        private System.Windows.Forms.ToolStripStatusLabel tsFileName;
        private System.Windows.Forms.ToolStripStatusLabel lra;
        private System.Windows.Forms.ToolStripStatusLabel sfLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsINFO;
        private System.Windows.Forms.ToolStripProgressBar tsPB;
        private System.Windows.Forms.ToolStripStatusLabel tsYgrid;
        private System.Windows.Forms.ToolStripStatusLabel tcYscale;
        private System.Windows.Forms.ToolStripStatusLabel tsDisplaySpeed;
        private System.Windows.Forms.ToolStripStatusLabel tslb;
        private System.Windows.Forms.CheckBox autoscaleCHB;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox chbFill;
        private System.Windows.Forms.ComboBox cbDrawStyle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel TopPart;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel selectPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem filemenu;
        private System.Windows.Forms.ToolStripMenuItem otevřítToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openSegmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLastFiles;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuitem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem importMarkersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMarkersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportPictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ukončitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editmenu;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem viewmenu;
        private System.Windows.Forms.ToolStripMenuItem pressAllChannelsToWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem osaXVšeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ygridTSI;
        private System.Windows.Forms.ToolStripMenuItem autoscaleTSI;
        private System.Windows.Forms.ToolStripMenuItem výběryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vvb;
        private System.Windows.Forms.ToolStripMenuItem výběryPouzeZdrojKanáluToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem proměřováníToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zobrazovatPravíToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zobrazovatHodnotuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pannelsmenu;
        private System.Windows.Forms.ToolStripMenuItem značkyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exactNavigationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nastaveníToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plugmenu;
        private System.Windows.Forms.ToolStripMenuItem getDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tESTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rEBREFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qualChanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oProgramuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutSignalPlantToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem funcionalitySuggestionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportABugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cudaTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goToProjectWebpageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem citingGoToJournalArticleAboutSignalPlantToolStripMenuItem;
        private System.Windows.Forms.Timer tmBW;
        public System.Windows.Forms.ContextMenuStrip contextMenuGP;
        private System.Windows.Forms.ToolStripMenuItem markerDeleteItem;
        private System.Windows.Forms.ToolStripMenuItem markerDeleteAllItem;
        private System.Windows.Forms.ToolStripMenuItem markerSetParentage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem createChannelFromDatacacheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchChannelValidityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem přesunoutZcelaNahoruToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem přesunoutZcelaDolůToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem přesunoutOJedenGrafNahoruToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem přesunoutOJedenGrafDolůToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteChnnelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.Timer sysan;
        private System.Windows.Forms.ContextMenuStrip contextMenuCache;
        private System.Windows.Forms.ToolStripMenuItem cACHE1ToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.SaveFileDialog saveDownload;
    }
}
