namespace plugins_package_1
{
    partial class SVP_flames
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.chbAkt = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.labPos = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbPower = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbInvert = new System.Windows.Forms.CheckBox();
            this.nudQuant = new System.Windows.Forms.NumericUpDown();
            this.chbQuant = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rbFM = new System.Windows.Forms.RadioButton();
            this.rbFAVG = new System.Windows.Forms.RadioButton();
            this.rbFNone = new System.Windows.Forms.RadioButton();
            this.nudFilterSize = new System.Windows.Forms.NumericUpDown();
            this.cbjet = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rbWin = new System.Windows.Forms.RadioButton();
            this.chbDetrend = new System.Windows.Forms.CheckBox();
            this.labTs = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbTS = new System.Windows.Forms.TextBox();
            this.ngroup = new System.Windows.Forms.GroupBox();
            this.chbLogScale = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbMin = new System.Windows.Forms.TextBox();
            this.tbMax = new System.Windows.Forms.TextBox();
            this.lbglbs = new System.Windows.Forms.Label();
            this.rbManualNorm = new System.Windows.Forms.RadioButton();
            this.rbNormGlobal = new System.Windows.Forms.RadioButton();
            this.rbNormRow = new System.Windows.Forms.RadioButton();
            this.radCursor = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.button2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.chbSmooth = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cbFD = new System.Windows.Forms.ComboBox();
            this.labPs = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labR = new System.Windows.Forms.Label();
            this.labL = new System.Windows.Forms.Label();
            this.labF = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbw = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbr = new System.Windows.Forms.TextBox();
            this.tbl = new System.Windows.Forms.TextBox();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pglbl = new System.Windows.Forms.Label();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.pbc = new System.Windows.Forms.PictureBox();
            this.chbMedNorm = new System.Windows.Forms.CheckBox();
            this.chbLAPP = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQuant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFilterSize)).BeginInit();
            this.ngroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbc)).BeginInit();
            this.SuspendLayout();
            // 
            // chbAkt
            // 
            this.chbAkt.AutoSize = true;
            this.chbAkt.Location = new System.Drawing.Point(206, 79);
            this.chbAkt.Name = "chbAkt";
            this.chbAkt.Size = new System.Drawing.Size(69, 17);
            this.chbAkt.TabIndex = 0;
            this.chbAkt.Text = "Actualize";
            this.chbAkt.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.AllowDrop = true;
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(319, 37);
            this.button1.TabIndex = 16;
            this.button1.Text = "(Choose a channel)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.DragDrop += new System.Windows.Forms.DragEventHandler(this.button1_DragDrop);
            this.button1.DragEnter += new System.Windows.Forms.DragEventHandler(this.button1_DragEnter);
            // 
            // labPos
            // 
            this.labPos.AutoSize = true;
            this.labPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labPos.Location = new System.Drawing.Point(470, 106);
            this.labPos.Name = "labPos";
            this.labPos.Size = new System.Drawing.Size(35, 13);
            this.labPos.TabIndex = 18;
            this.labPos.Text = "label1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chbPower);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.rbWin);
            this.panel1.Controls.Add(this.chbDetrend);
            this.panel1.Controls.Add(this.labTs);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.tbTS);
            this.panel1.Controls.Add(this.ngroup);
            this.panel1.Controls.Add(this.radCursor);
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.chbSmooth);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.cbFD);
            this.panel1.Controls.Add(this.labPs);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.labR);
            this.panel1.Controls.Add(this.labL);
            this.panel1.Controls.Add(this.labF);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.tbw);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tbr);
            this.panel1.Controls.Add(this.tbl);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.labPos);
            this.panel1.Controls.Add(this.chbAkt);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(683, 306);
            this.panel1.TabIndex = 19;
            // 
            // chbPower
            // 
            this.chbPower.AutoSize = true;
            this.chbPower.Location = new System.Drawing.Point(93, 159);
            this.chbPower.Name = "chbPower";
            this.chbPower.Size = new System.Drawing.Size(56, 17);
            this.chbPower.TabIndex = 49;
            this.chbPower.Tag = "";
            this.chbPower.Text = "Power";
            this.chbPower.UseVisualStyleBackColor = true;
            this.chbPower.CheckedChanged += new System.EventHandler(this.chbPower_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbInvert);
            this.groupBox1.Controls.Add(this.nudQuant);
            this.groupBox1.Controls.Add(this.chbQuant);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.rbFM);
            this.groupBox1.Controls.Add(this.rbFAVG);
            this.groupBox1.Controls.Add(this.rbFNone);
            this.groupBox1.Controls.Add(this.nudFilterSize);
            this.groupBox1.Controls.Add(this.cbjet);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Location = new System.Drawing.Point(364, 156);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 120);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Appearance";
            // 
            // chbInvert
            // 
            this.chbInvert.AutoSize = true;
            this.chbInvert.Location = new System.Drawing.Point(241, 42);
            this.chbInvert.Name = "chbInvert";
            this.chbInvert.Size = new System.Drawing.Size(65, 17);
            this.chbInvert.TabIndex = 48;
            this.chbInvert.Tag = "";
            this.chbInvert.Text = "Inverted";
            this.chbInvert.UseVisualStyleBackColor = true;
            this.chbInvert.CheckedChanged += new System.EventHandler(this.chbInvert_CheckedChanged);
            // 
            // nudQuant
            // 
            this.nudQuant.Location = new System.Drawing.Point(247, 93);
            this.nudQuant.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudQuant.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudQuant.Name = "nudQuant";
            this.nudQuant.Size = new System.Drawing.Size(50, 20);
            this.nudQuant.TabIndex = 46;
            this.nudQuant.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudQuant.ValueChanged += new System.EventHandler(this.nudQuant_ValueChanged);
            // 
            // chbQuant
            // 
            this.chbQuant.AutoSize = true;
            this.chbQuant.Location = new System.Drawing.Point(82, 94);
            this.chbQuant.Name = "chbQuant";
            this.chbQuant.Size = new System.Drawing.Size(142, 17);
            this.chbQuant.TabIndex = 45;
            this.chbQuant.Text = "Quantize values. Levels:";
            this.chbQuant.UseVisualStyleBackColor = true;
            this.chbQuant.CheckedChanged += new System.EventHandler(this.chbQuant_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 70);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 13);
            this.label11.TabIndex = 44;
            this.label11.Text = "Filter";
            // 
            // rbFM
            // 
            this.rbFM.AutoSize = true;
            this.rbFM.Enabled = false;
            this.rbFM.Location = new System.Drawing.Point(233, 15);
            this.rbFM.Name = "rbFM";
            this.rbFM.Size = new System.Drawing.Size(60, 17);
            this.rbFM.TabIndex = 43;
            this.rbFM.Text = "Median";
            this.rbFM.UseVisualStyleBackColor = true;
            this.rbFM.Visible = false;
            this.rbFM.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // rbFAVG
            // 
            this.rbFAVG.AutoSize = true;
            this.rbFAVG.Checked = true;
            this.rbFAVG.Location = new System.Drawing.Point(148, 68);
            this.rbFAVG.Name = "rbFAVG";
            this.rbFAVG.Size = new System.Drawing.Size(80, 17);
            this.rbFAVG.TabIndex = 42;
            this.rbFAVG.TabStop = true;
            this.rbFAVG.Text = "Average ▲";
            this.rbFAVG.UseVisualStyleBackColor = true;
            this.rbFAVG.CheckedChanged += new System.EventHandler(this.rbFAVG_CheckedChanged);
            // 
            // rbFNone
            // 
            this.rbFNone.AutoSize = true;
            this.rbFNone.Location = new System.Drawing.Point(82, 68);
            this.rbFNone.Name = "rbFNone";
            this.rbFNone.Size = new System.Drawing.Size(51, 17);
            this.rbFNone.TabIndex = 41;
            this.rbFNone.Text = "None";
            this.rbFNone.UseVisualStyleBackColor = true;
            this.rbFNone.CheckedChanged += new System.EventHandler(this.rbFNone_CheckedChanged);
            // 
            // nudFilterSize
            // 
            this.nudFilterSize.Location = new System.Drawing.Point(247, 68);
            this.nudFilterSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudFilterSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFilterSize.Name = "nudFilterSize";
            this.nudFilterSize.Size = new System.Drawing.Size(50, 20);
            this.nudFilterSize.TabIndex = 40;
            this.nudFilterSize.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudFilterSize.ValueChanged += new System.EventHandler(this.nudFilterSize_ValueChanged);
            // 
            // cbjet
            // 
            this.cbjet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbjet.FormattingEnabled = true;
            this.cbjet.Location = new System.Drawing.Point(13, 38);
            this.cbjet.Name = "cbjet";
            this.cbjet.Size = new System.Drawing.Size(215, 21);
            this.cbjet.TabIndex = 39;
            this.cbjet.SelectedIndexChanged += new System.EventHandler(this.cbjet_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 13);
            this.label10.TabIndex = 38;
            this.label10.Text = "Color map:";
            // 
            // rbWin
            // 
            this.rbWin.AutoSize = true;
            this.rbWin.Checked = true;
            this.rbWin.Location = new System.Drawing.Point(561, 44);
            this.rbWin.Name = "rbWin";
            this.rbWin.Size = new System.Drawing.Size(87, 17);
            this.rbWin.TabIndex = 47;
            this.rbWin.TabStop = true;
            this.rbWin.Text = "From window";
            this.rbWin.UseVisualStyleBackColor = true;
            this.rbWin.CheckedChanged += new System.EventHandler(this.rbWin_CheckedChanged);
            // 
            // chbDetrend
            // 
            this.chbDetrend.AutoSize = true;
            this.chbDetrend.Checked = true;
            this.chbDetrend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbDetrend.Enabled = false;
            this.chbDetrend.Location = new System.Drawing.Point(206, 106);
            this.chbDetrend.Name = "chbDetrend";
            this.chbDetrend.Size = new System.Drawing.Size(90, 17);
            this.chbDetrend.TabIndex = 46;
            this.chbDetrend.Tag = "";
            this.chbDetrend.Text = "Detrend input";
            this.chbDetrend.UseVisualStyleBackColor = true;
            this.chbDetrend.Visible = false;
            // 
            // labTs
            // 
            this.labTs.AutoSize = true;
            this.labTs.Location = new System.Drawing.Point(163, 136);
            this.labTs.Name = "labTs";
            this.labTs.Size = new System.Drawing.Size(45, 13);
            this.labTs.TabIndex = 45;
            this.labTs.Text = "samples";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(34, 136);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 13);
            this.label9.TabIndex = 44;
            this.label9.Text = "Time step:";
            // 
            // tbTS
            // 
            this.tbTS.Location = new System.Drawing.Point(93, 133);
            this.tbTS.Name = "tbTS";
            this.tbTS.Size = new System.Drawing.Size(64, 20);
            this.tbTS.TabIndex = 43;
            this.tbTS.Tag = "TimeStep:Text";
            this.tbTS.Text = "16";
            this.tbTS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbTS_KeyPress);
            // 
            // ngroup
            // 
            this.ngroup.Controls.Add(this.chbLAPP);
            this.ngroup.Controls.Add(this.chbMedNorm);
            this.ngroup.Controls.Add(this.chbLogScale);
            this.ngroup.Controls.Add(this.label8);
            this.ngroup.Controls.Add(this.label7);
            this.ngroup.Controls.Add(this.tbMin);
            this.ngroup.Controls.Add(this.tbMax);
            this.ngroup.Controls.Add(this.lbglbs);
            this.ngroup.Controls.Add(this.rbManualNorm);
            this.ngroup.Controls.Add(this.rbNormGlobal);
            this.ngroup.Controls.Add(this.rbNormRow);
            this.ngroup.Location = new System.Drawing.Point(6, 185);
            this.ngroup.Name = "ngroup";
            this.ngroup.Size = new System.Drawing.Size(340, 114);
            this.ngroup.TabIndex = 41;
            this.ngroup.TabStop = false;
            this.ngroup.Text = "Normalisation";
            // 
            // chbLogScale
            // 
            this.chbLogScale.AutoSize = true;
            this.chbLogScale.Location = new System.Drawing.Point(9, 19);
            this.chbLogScale.Name = "chbLogScale";
            this.chbLogScale.Size = new System.Drawing.Size(75, 17);
            this.chbLogScale.TabIndex = 47;
            this.chbLogScale.Tag = "";
            this.chbLogScale.Text = "Log. scale";
            this.chbLogScale.UseVisualStyleBackColor = true;
            this.chbLogScale.CheckedChanged += new System.EventHandler(this.chbLogScale_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(192, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Min";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(72, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Max";
            // 
            // tbMin
            // 
            this.tbMin.Location = new System.Drawing.Point(225, 89);
            this.tbMin.Name = "tbMin";
            this.tbMin.Size = new System.Drawing.Size(64, 20);
            this.tbMin.TabIndex = 28;
            this.tbMin.Tag = "ManualMin:Text";
            this.tbMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMin_KeyPress);
            // 
            // tbMax
            // 
            this.tbMax.Location = new System.Drawing.Point(105, 89);
            this.tbMax.Name = "tbMax";
            this.tbMax.Size = new System.Drawing.Size(66, 20);
            this.tbMax.TabIndex = 27;
            this.tbMax.Tag = "ManualMax:Text";
            this.tbMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMax_KeyPress);
            // 
            // lbglbs
            // 
            this.lbglbs.AutoSize = true;
            this.lbglbs.Location = new System.Drawing.Point(222, 67);
            this.lbglbs.Name = "lbglbs";
            this.lbglbs.Size = new System.Drawing.Size(22, 13);
            this.lbglbs.TabIndex = 26;
            this.lbglbs.Text = "(-,-)";
            // 
            // rbManualNorm
            // 
            this.rbManualNorm.AutoSize = true;
            this.rbManualNorm.Location = new System.Drawing.Point(6, 90);
            this.rbManualNorm.Name = "rbManualNorm";
            this.rbManualNorm.Size = new System.Drawing.Size(69, 17);
            this.rbManualNorm.TabIndex = 2;
            this.rbManualNorm.Text = "Manual : ";
            this.rbManualNorm.UseVisualStyleBackColor = true;
            this.rbManualNorm.CheckedChanged += new System.EventHandler(this.rbManualNorm_CheckedChanged);
            // 
            // rbNormGlobal
            // 
            this.rbNormGlobal.AutoSize = true;
            this.rbNormGlobal.Location = new System.Drawing.Point(7, 65);
            this.rbNormGlobal.Name = "rbNormGlobal";
            this.rbNormGlobal.Size = new System.Drawing.Size(219, 17);
            this.rbNormGlobal.TabIndex = 1;
            this.rbNormGlobal.Text = "Automated - between global max and min";
            this.rbNormGlobal.UseVisualStyleBackColor = true;
            this.rbNormGlobal.CheckedChanged += new System.EventHandler(this.rbNormRow_CheckedChanged);
            // 
            // rbNormRow
            // 
            this.rbNormRow.AutoSize = true;
            this.rbNormRow.Checked = true;
            this.rbNormRow.Location = new System.Drawing.Point(7, 37);
            this.rbNormRow.Name = "rbNormRow";
            this.rbNormRow.Size = new System.Drawing.Size(251, 17);
            this.rbNormRow.TabIndex = 0;
            this.rbNormRow.Text = "Automated - each row separately using min/max";
            this.rbNormRow.UseVisualStyleBackColor = true;
            this.rbNormRow.CheckedChanged += new System.EventHandler(this.rbNormRow_CheckedChanged);
            // 
            // radCursor
            // 
            this.radCursor.AutoSize = true;
            this.radCursor.Location = new System.Drawing.Point(470, 44);
            this.radCursor.Name = "radCursor";
            this.radCursor.Size = new System.Drawing.Size(55, 17);
            this.radCursor.TabIndex = 39;
            this.radCursor.Text = "Cursor";
            this.radCursor.UseVisualStyleBackColor = true;
            this.radCursor.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(376, 44);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(63, 17);
            this.radioButton1.TabIndex = 38;
            this.radioButton1.Text = "Markers";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // button2
            // 
            this.button2.AllowDrop = true;
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(364, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(313, 37);
            this.button2.TabIndex = 37;
            this.button2.Text = "(Choose a marker)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 36;
            this.label6.Text = "FFT Wind. func";
            // 
            // chbSmooth
            // 
            this.chbSmooth.AutoSize = true;
            this.chbSmooth.Checked = true;
            this.chbSmooth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSmooth.Enabled = false;
            this.chbSmooth.Location = new System.Drawing.Point(206, 129);
            this.chbSmooth.Name = "chbSmooth";
            this.chbSmooth.Size = new System.Drawing.Size(81, 17);
            this.chbSmooth.TabIndex = 30;
            this.chbSmooth.Tag = "FFTSmooth:Checked";
            this.chbSmooth.Text = "Intersmooth";
            this.chbSmooth.UseVisualStyleBackColor = true;
            this.chbSmooth.Visible = false;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(93, 75);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 23);
            this.button3.TabIndex = 35;
            this.button3.Text = "Nuttal";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "FFT Division";
            // 
            // cbFD
            // 
            this.cbFD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFD.FormattingEnabled = true;
            this.cbFD.Location = new System.Drawing.Point(93, 106);
            this.cbFD.Name = "cbFD";
            this.cbFD.Size = new System.Drawing.Size(100, 21);
            this.cbFD.TabIndex = 32;
            this.cbFD.SelectedIndexChanged += new System.EventHandler(this.cbFD_SelectedIndexChanged);
            // 
            // labPs
            // 
            this.labPs.AutoSize = true;
            this.labPs.Location = new System.Drawing.Point(470, 126);
            this.labPs.Name = "labPs";
            this.labPs.Size = new System.Drawing.Size(12, 13);
            this.labPs.TabIndex = 29;
            this.labPs.Text = "s";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(467, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "Center";
            // 
            // labR
            // 
            this.labR.AutoSize = true;
            this.labR.Location = new System.Drawing.Point(554, 125);
            this.labR.Name = "labR";
            this.labR.Size = new System.Drawing.Size(12, 13);
            this.labR.TabIndex = 27;
            this.labR.Text = "s";
            // 
            // labL
            // 
            this.labL.AutoSize = true;
            this.labL.Location = new System.Drawing.Point(358, 125);
            this.labL.Name = "labL";
            this.labL.Size = new System.Drawing.Size(12, 13);
            this.labL.TabIndex = 26;
            this.labL.Text = "s";
            // 
            // labF
            // 
            this.labF.AutoSize = true;
            this.labF.Location = new System.Drawing.Point(203, 51);
            this.labF.Name = "labF";
            this.labF.Size = new System.Drawing.Size(12, 13);
            this.labF.TabIndex = 25;
            this.labF.Text = "s";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "FFT Window";
            // 
            // tbw
            // 
            this.tbw.Location = new System.Drawing.Point(93, 46);
            this.tbw.Name = "tbw";
            this.tbw.Size = new System.Drawing.Size(100, 20);
            this.tbw.TabIndex = 23;
            this.tbw.Tag = "FFTwindow:Text";
            this.tbw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbw_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(555, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "To the right";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(359, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "To the left";
            // 
            // tbr
            // 
            this.tbr.Location = new System.Drawing.Point(555, 102);
            this.tbr.Name = "tbr";
            this.tbr.Size = new System.Drawing.Size(68, 20);
            this.tbr.TabIndex = 20;
            this.tbr.Tag = "toRight:Text";
            this.tbr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbr_KeyPress);
            // 
            // tbl
            // 
            this.tbl.Location = new System.Drawing.Point(359, 102);
            this.tbl.Name = "tbl";
            this.tbl.Size = new System.Drawing.Size(64, 20);
            this.tbl.TabIndex = 19;
            this.tbl.Tag = "ToLeft:Text";
            this.tbl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbl_KeyPress);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(0, 306);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(683, 574);
            this.pbx.TabIndex = 20;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseDown);
            this.pbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseMove);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pglbl);
            this.panel2.Controls.Add(this.pgb);
            this.panel2.Controls.Add(this.button5);
            this.panel2.Controls.Add(this.button4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 966);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(683, 30);
            this.panel2.TabIndex = 22;
            // 
            // pglbl
            // 
            this.pglbl.AutoSize = true;
            this.pglbl.BackColor = System.Drawing.Color.Transparent;
            this.pglbl.Location = new System.Drawing.Point(210, 9);
            this.pglbl.Name = "pglbl";
            this.pglbl.Size = new System.Drawing.Size(16, 13);
            this.pglbl.TabIndex = 38;
            this.pglbl.Text = "...";
            // 
            // pgb
            // 
            this.pgb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgb.Location = new System.Drawing.Point(200, 0);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(483, 30);
            this.pgb.TabIndex = 22;
            // 
            // button5
            // 
            this.button5.Dock = System.Windows.Forms.DockStyle.Left;
            this.button5.Location = new System.Drawing.Point(100, 0);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(100, 30);
            this.button5.TabIndex = 37;
            this.button5.Text = "Copy to clipboard";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Dock = System.Windows.Forms.DockStyle.Left;
            this.button4.Location = new System.Drawing.Point(0, 0);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 30);
            this.button4.TabIndex = 36;
            this.button4.Text = "Complete refresh";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // pbc
            // 
            this.pbc.BackColor = System.Drawing.Color.White;
            this.pbc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbc.Location = new System.Drawing.Point(0, 880);
            this.pbc.Name = "pbc";
            this.pbc.Size = new System.Drawing.Size(683, 86);
            this.pbc.TabIndex = 35;
            this.pbc.TabStop = false;
            this.pbc.Paint += new System.Windows.Forms.PaintEventHandler(this.pbc_Paint);
            // 
            // chbMedNorm
            // 
            this.chbMedNorm.AutoSize = true;
            this.chbMedNorm.Location = new System.Drawing.Point(111, 19);
            this.chbMedNorm.Name = "chbMedNorm";
            this.chbMedNorm.Size = new System.Drawing.Size(76, 17);
            this.chbMedNorm.TabIndex = 48;
            this.chbMedNorm.Tag = "";
            this.chbMedNorm.Text = "Med. norm";
            this.chbMedNorm.UseVisualStyleBackColor = true;
            this.chbMedNorm.CheckedChanged += new System.EventHandler(this.chbMedNorm_CheckedChanged);
            // 
            // chbLAPP
            // 
            this.chbLAPP.AutoSize = true;
            this.chbLAPP.Enabled = false;
            this.chbLAPP.Location = new System.Drawing.Point(200, 19);
            this.chbLAPP.Name = "chbLAPP";
            this.chbLAPP.Size = new System.Drawing.Size(81, 17);
            this.chbLAPP.TabIndex = 49;
            this.chbLAPP.Tag = "";
            this.chbLAPP.Text = "Lin. approx.";
            this.chbLAPP.UseVisualStyleBackColor = true;
            // 
            // SVP_flames
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.pbc);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_flames";
            this.Size = new System.Drawing.Size(683, 996);
            this.Load += new System.EventHandler(this.SVP_flames_Load);
            this.SizeChanged += new System.EventHandler(this.SVP_flames_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.SVP_flames_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQuant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFilterSize)).EndInit();
            this.ngroup.ResumeLayout(false);
            this.ngroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbc)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chbAkt;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labPos;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbr;
        private System.Windows.Forms.TextBox tbl;
        private System.Windows.Forms.Label labF;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbw;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labR;
        private System.Windows.Forms.Label labL;
        private System.Windows.Forms.Label labPs;
        private System.Windows.Forms.PictureBox pbx;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.CheckBox chbSmooth;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbFD;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton radCursor;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox ngroup;
        private System.Windows.Forms.RadioButton rbManualNorm;
        private System.Windows.Forms.RadioButton rbNormGlobal;
        private System.Windows.Forms.RadioButton rbNormRow;
        private System.Windows.Forms.Label lbglbs;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbMin;
        private System.Windows.Forms.TextBox tbMax;
        private System.Windows.Forms.Label labTs;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbTS;
        private System.Windows.Forms.CheckBox chbDetrend;
        private System.Windows.Forms.ComboBox cbjet;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton rbWin;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ProgressBar pgb;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbFM;
        private System.Windows.Forms.RadioButton rbFAVG;
        private System.Windows.Forms.RadioButton rbFNone;
        private System.Windows.Forms.NumericUpDown nudFilterSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudQuant;
        private System.Windows.Forms.CheckBox chbQuant;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label pglbl;
        private System.Windows.Forms.CheckBox chbLogScale;
        private System.Windows.Forms.PictureBox pbc;
        private System.Windows.Forms.CheckBox chbInvert;
        private System.Windows.Forms.CheckBox chbPower;
        private System.Windows.Forms.CheckBox chbMedNorm;
        private System.Windows.Forms.CheckBox chbLAPP;
    }
}
