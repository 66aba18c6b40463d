using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using signalViewer;
namespace plugins_package_1
{
  partial class SVP_ColorAmp
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btChannels = new System.Windows.Forms.Button();
      this.topPanel = new System.Windows.Forms.Panel();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.nudFixThr = new System.Windows.Forms.NumericUpDown();
      this.nudMedX = new System.Windows.Forms.NumericUpDown();
      this.rbTFixed = new System.Windows.Forms.RadioButton();
      this.rbTMED = new System.Windows.Forms.RadioButton();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.nudWstep = new System.Windows.Forms.NumericUpDown();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.nudWsize = new System.Windows.Forms.NumericUpDown();
      this.button4 = new System.Windows.Forms.Button();
      this.btMarks = new System.Windows.Forms.Button();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.rbAVG = new System.Windows.Forms.RadioButton();
      this.rbMax = new System.Windows.Forms.RadioButton();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.nudSens = new System.Windows.Forms.NumericUpDown();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.chbInverse = new System.Windows.Forms.CheckBox();
      this.label5 = new System.Windows.Forms.Label();
      this.chbGLines = new System.Windows.Forms.CheckBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.nudInt = new System.Windows.Forms.NumericUpDown();
      this.chbXaxis = new System.Windows.Forms.CheckBox();
      this.btSet11 = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.nudGH = new System.Windows.Forms.NumericUpDown();
      this.nudGW = new System.Windows.Forms.NumericUpDown();
      this.cbJet = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.rbAllData = new System.Windows.Forms.RadioButton();
      this.rbActView = new System.Windows.Forms.RadioButton();
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.pgb = new System.Windows.Forms.ProgressBar();
      this.button2 = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.btProcess = new System.Windows.Forms.Button();
      this.pbx = new System.Windows.Forms.PictureBox();
      this.bgw = new System.ComponentModel.BackgroundWorker();
      this.sfd = new System.Windows.Forms.SaveFileDialog();
      this.bgw2 = new System.ComponentModel.BackgroundWorker();
      this.topPanel.SuspendLayout();
      this.groupBox5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudFixThr)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMedX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudWstep)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudWsize)).BeginInit();
      this.groupBox4.SuspendLayout();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudSens)).BeginInit();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudInt)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudGH)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudGW)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.bottomPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
      this.SuspendLayout();
      // 
      // btChannels
      // 
      this.btChannels.AllowDrop = true;
      this.btChannels.Location = new System.Drawing.Point(3, 3);
      this.btChannels.Name = "btChannels";
      this.btChannels.Size = new System.Drawing.Size(221, 54);
      this.btChannels.TabIndex = 15;
      this.btChannels.Text = "(Choose channel)";
      this.btChannels.UseVisualStyleBackColor = true;
      this.btChannels.Click += new System.EventHandler(this.btChannels_Click);
      this.btChannels.DragDrop += new System.Windows.Forms.DragEventHandler(this.btChannels_DragDrop);
      this.btChannels.DragEnter += new System.Windows.Forms.DragEventHandler(this.btChannels_DragEnter);
      // 
      // topPanel
      // 
      this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.topPanel.Controls.Add(this.groupBox5);
      this.topPanel.Controls.Add(this.label8);
      this.topPanel.Controls.Add(this.label9);
      this.topPanel.Controls.Add(this.nudWstep);
      this.topPanel.Controls.Add(this.label7);
      this.topPanel.Controls.Add(this.label6);
      this.topPanel.Controls.Add(this.nudWsize);
      this.topPanel.Controls.Add(this.button4);
      this.topPanel.Controls.Add(this.btMarks);
      this.topPanel.Controls.Add(this.groupBox4);
      this.topPanel.Controls.Add(this.groupBox3);
      this.topPanel.Controls.Add(this.groupBox2);
      this.topPanel.Controls.Add(this.groupBox1);
      this.topPanel.Controls.Add(this.btChannels);
      this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.topPanel.Location = new System.Drawing.Point(0, 0);
      this.topPanel.Name = "topPanel";
      this.topPanel.Size = new System.Drawing.Size(1754, 62);
      this.topPanel.TabIndex = 1;
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.nudFixThr);
      this.groupBox5.Controls.Add(this.nudMedX);
      this.groupBox5.Controls.Add(this.rbTFixed);
      this.groupBox5.Controls.Add(this.rbTMED);
      this.groupBox5.Location = new System.Drawing.Point(1543, 1);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(113, 56);
      this.groupBox5.TabIndex = 29;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Threshold";
      this.groupBox5.Visible = false;
      // 
      // nudFixThr
      // 
      this.nudFixThr.Location = new System.Drawing.Point(64, 33);
      this.nudFixThr.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
      this.nudFixThr.Name = "nudFixThr";
      this.nudFixThr.Size = new System.Drawing.Size(43, 20);
      this.nudFixThr.TabIndex = 25;
      this.nudFixThr.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
      // 
      // nudMedX
      // 
      this.nudMedX.Location = new System.Drawing.Point(64, 12);
      this.nudMedX.Name = "nudMedX";
      this.nudMedX.Size = new System.Drawing.Size(43, 20);
      this.nudMedX.TabIndex = 24;
      this.nudMedX.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
      // 
      // rbTFixed
      // 
      this.rbTFixed.AutoSize = true;
      this.rbTFixed.Location = new System.Drawing.Point(8, 33);
      this.rbTFixed.Name = "rbTFixed";
      this.rbTFixed.Size = new System.Drawing.Size(50, 17);
      this.rbTFixed.TabIndex = 2;
      this.rbTFixed.Tag = "methodAVG:rbChecked";
      this.rbTFixed.Text = "Fixed";
      this.rbTFixed.UseVisualStyleBackColor = true;
      // 
      // rbTMED
      // 
      this.rbTMED.AutoSize = true;
      this.rbTMED.Checked = true;
      this.rbTMED.Location = new System.Drawing.Point(8, 13);
      this.rbTMED.Name = "rbTMED";
      this.rbTMED.Size = new System.Drawing.Size(60, 17);
      this.rbTMED.TabIndex = 1;
      this.rbTMED.TabStop = true;
      this.rbTMED.Tag = "methodmax:rbChecked";
      this.rbTMED.Text = "MED x ";
      this.rbTMED.UseVisualStyleBackColor = true;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Enabled = false;
      this.label8.Location = new System.Drawing.Point(1418, 37);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(41, 13);
      this.label8.TabIndex = 28;
      this.label8.Text = "W step";
      this.label8.Visible = false;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Enabled = false;
      this.label9.Location = new System.Drawing.Point(1513, 37);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(24, 13);
      this.label9.TabIndex = 27;
      this.label9.Text = "sec";
      this.label9.Visible = false;
      // 
      // nudWstep
      // 
      this.nudWstep.Enabled = false;
      this.nudWstep.Location = new System.Drawing.Point(1460, 35);
      this.nudWstep.Name = "nudWstep";
      this.nudWstep.Size = new System.Drawing.Size(49, 20);
      this.nudWstep.TabIndex = 26;
      this.nudWstep.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.nudWstep.Visible = false;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Enabled = false;
      this.label7.Location = new System.Drawing.Point(1418, 14);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(39, 13);
      this.label7.TabIndex = 25;
      this.label7.Text = "W size";
      this.label7.Visible = false;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Enabled = false;
      this.label6.Location = new System.Drawing.Point(1513, 14);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(24, 13);
      this.label6.TabIndex = 24;
      this.label6.Text = "sec";
      this.label6.Visible = false;
      // 
      // nudWsize
      // 
      this.nudWsize.Enabled = false;
      this.nudWsize.Location = new System.Drawing.Point(1460, 12);
      this.nudWsize.Name = "nudWsize";
      this.nudWsize.Size = new System.Drawing.Size(49, 20);
      this.nudWsize.TabIndex = 23;
      this.nudWsize.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
      this.nudWsize.Visible = false;
      // 
      // button4
      // 
      this.button4.Location = new System.Drawing.Point(1662, 8);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(75, 46);
      this.button4.TabIndex = 22;
      this.button4.Text = "Detect";
      this.button4.UseVisualStyleBackColor = true;
      this.button4.Visible = false;
      this.button4.Click += new System.EventHandler(this.button4_Click);
      // 
      // btMarks
      // 
      this.btMarks.AllowDrop = true;
      this.btMarks.Location = new System.Drawing.Point(1301, 11);
      this.btMarks.Name = "btMarks";
      this.btMarks.Size = new System.Drawing.Size(112, 43);
      this.btMarks.TabIndex = 21;
      this.btMarks.Text = "(Choose markers)";
      this.btMarks.UseVisualStyleBackColor = true;
      this.btMarks.Click += new System.EventHandler(this.button3_Click_1);
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.rbAVG);
      this.groupBox4.Controls.Add(this.rbMax);
      this.groupBox4.Location = new System.Drawing.Point(397, 3);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(62, 51);
      this.groupBox4.TabIndex = 20;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Method";
      // 
      // rbAVG
      // 
      this.rbAVG.AutoSize = true;
      this.rbAVG.Location = new System.Drawing.Point(8, 31);
      this.rbAVG.Name = "rbAVG";
      this.rbAVG.Size = new System.Drawing.Size(44, 17);
      this.rbAVG.TabIndex = 2;
      this.rbAVG.Tag = "methodAVG:rbChecked";
      this.rbAVG.Text = "Avg";
      this.rbAVG.UseVisualStyleBackColor = true;
      // 
      // rbMax
      // 
      this.rbMax.AutoSize = true;
      this.rbMax.Checked = true;
      this.rbMax.Location = new System.Drawing.Point(8, 13);
      this.rbMax.Name = "rbMax";
      this.rbMax.Size = new System.Drawing.Size(45, 17);
      this.rbMax.TabIndex = 1;
      this.rbMax.TabStop = true;
      this.rbMax.Tag = "methodmax:rbChecked";
      this.rbMax.Text = "Max";
      this.rbMax.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.nudSens);
      this.groupBox3.Location = new System.Drawing.Point(465, 3);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(87, 51);
      this.groupBox3.TabIndex = 19;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Sensitivity";
      // 
      // nudSens
      // 
      this.nudSens.DecimalPlaces = 6;
      this.nudSens.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
      this.nudSens.Location = new System.Drawing.Point(6, 19);
      this.nudSens.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.nudSens.Name = "nudSens";
      this.nudSens.Size = new System.Drawing.Size(75, 20);
      this.nudSens.TabIndex = 0;
      this.nudSens.Tag = "sensitivity:NUD_Value";
      this.nudSens.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.chbInverse);
      this.groupBox2.Controls.Add(this.label5);
      this.groupBox2.Controls.Add(this.chbGLines);
      this.groupBox2.Controls.Add(this.label4);
      this.groupBox2.Controls.Add(this.label3);
      this.groupBox2.Controls.Add(this.nudInt);
      this.groupBox2.Controls.Add(this.chbXaxis);
      this.groupBox2.Controls.Add(this.btSet11);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.nudGH);
      this.groupBox2.Controls.Add(this.nudGW);
      this.groupBox2.Controls.Add(this.cbJet);
      this.groupBox2.Location = new System.Drawing.Point(552, 3);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(747, 51);
      this.groupBox2.TabIndex = 18;
      this.groupBox2.TabStop = false;
      this.groupBox2.Tag = "";
      this.groupBox2.Text = "Image properties";
      // 
      // chbInverse
      // 
      this.chbInverse.AutoSize = true;
      this.chbInverse.Checked = true;
      this.chbInverse.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chbInverse.Location = new System.Drawing.Point(477, 24);
      this.chbInverse.Name = "chbInverse";
      this.chbInverse.Size = new System.Drawing.Size(64, 17);
      this.chbInverse.TabIndex = 12;
      this.chbInverse.Tag = "drawTickLines:Checked";
      this.chbInverse.Text = "inverted";
      this.chbInverse.UseVisualStyleBackColor = true;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(274, 25);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(44, 13);
      this.label5.TabIndex = 11;
      this.label5.Text = "Jet-map";
      // 
      // chbGLines
      // 
      this.chbGLines.AutoSize = true;
      this.chbGLines.Location = new System.Drawing.Point(545, 31);
      this.chbGLines.Name = "chbGLines";
      this.chbGLines.Size = new System.Drawing.Size(61, 17);
      this.chbGLines.TabIndex = 10;
      this.chbGLines.Tag = "drawTickLines:Checked";
      this.chbGLines.Text = "as lines";
      this.chbGLines.UseVisualStyleBackColor = true;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(713, 12);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(24, 13);
      this.label4.TabIndex = 9;
      this.label4.Text = "sec";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(623, 12);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(40, 13);
      this.label3.TabIndex = 8;
      this.label3.Text = "ticks in";
      // 
      // nudInt
      // 
      this.nudInt.DecimalPlaces = 2;
      this.nudInt.Location = new System.Drawing.Point(664, 9);
      this.nudInt.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.nudInt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.nudInt.Name = "nudInt";
      this.nudInt.Size = new System.Drawing.Size(49, 20);
      this.nudInt.TabIndex = 7;
      this.nudInt.Tag = "ticksDiv:NUD_Value";
      this.nudInt.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
      // 
      // chbXaxis
      // 
      this.chbXaxis.AutoSize = true;
      this.chbXaxis.Checked = true;
      this.chbXaxis.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chbXaxis.Location = new System.Drawing.Point(545, 11);
      this.chbXaxis.Name = "chbXaxis";
      this.chbXaxis.Size = new System.Drawing.Size(84, 17);
      this.chbXaxis.TabIndex = 6;
      this.chbXaxis.Tag = "drawGrid:Checked";
      this.chbXaxis.Text = "Draw X-grid,";
      this.chbXaxis.UseVisualStyleBackColor = true;
      this.chbXaxis.CheckedChanged += new System.EventHandler(this.chbXaxis_CheckedChanged);
      // 
      // btSet11
      // 
      this.btSet11.Location = new System.Drawing.Point(146, 19);
      this.btSet11.Name = "btSet11";
      this.btSet11.Size = new System.Drawing.Size(113, 23);
      this.btSet11.TabIndex = 5;
      this.btSet11.Text = "Set to actual size";
      this.btSet11.UseVisualStyleBackColor = true;
      this.btSet11.Click += new System.EventHandler(this.btSet11_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(79, 21);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(12, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "x";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(2, 22);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(27, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "Size";
      // 
      // nudGH
      // 
      this.nudGH.Location = new System.Drawing.Point(91, 19);
      this.nudGH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.nudGH.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
      this.nudGH.Name = "nudGH";
      this.nudGH.Size = new System.Drawing.Size(49, 20);
      this.nudGH.TabIndex = 2;
      this.nudGH.Tag = "imageHeight:NUD_Value";
      this.nudGH.Value = new decimal(new int[] {
            1500,
            0,
            0,
            0});
      // 
      // nudGW
      // 
      this.nudGW.Location = new System.Drawing.Point(29, 19);
      this.nudGW.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.nudGW.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
      this.nudGW.Name = "nudGW";
      this.nudGW.Size = new System.Drawing.Size(49, 20);
      this.nudGW.TabIndex = 1;
      this.nudGW.Tag = "imageWidth:NUD_Value";
      this.nudGW.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
      // 
      // cbJet
      // 
      this.cbJet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbJet.FormattingEnabled = true;
      this.cbJet.Location = new System.Drawing.Point(318, 21);
      this.cbJet.Name = "cbJet";
      this.cbJet.Size = new System.Drawing.Size(153, 21);
      this.cbJet.TabIndex = 0;
      this.cbJet.Tag = "jetMap:ComboIndex";
      this.cbJet.SelectedIndexChanged += new System.EventHandler(this.cbJet_SelectedIndexChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.rbAllData);
      this.groupBox1.Controls.Add(this.rbActView);
      this.groupBox1.Location = new System.Drawing.Point(230, 4);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(161, 51);
      this.groupBox1.TabIndex = 17;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Source time window";
      // 
      // rbAllData
      // 
      this.rbAllData.AutoSize = true;
      this.rbAllData.Checked = true;
      this.rbAllData.Location = new System.Drawing.Point(95, 22);
      this.rbAllData.Name = "rbAllData";
      this.rbAllData.Size = new System.Drawing.Size(60, 17);
      this.rbAllData.TabIndex = 1;
      this.rbAllData.TabStop = true;
      this.rbAllData.Tag = "rangeAll:rbChecked";
      this.rbAllData.Text = "All data";
      this.rbAllData.UseVisualStyleBackColor = true;
      this.rbAllData.CheckedChanged += new System.EventHandler(this.rbAllData_CheckedChanged);
      // 
      // rbActView
      // 
      this.rbActView.AutoSize = true;
      this.rbActView.Location = new System.Drawing.Point(10, 22);
      this.rbActView.Name = "rbActView";
      this.rbActView.Size = new System.Drawing.Size(80, 17);
      this.rbActView.TabIndex = 0;
      this.rbActView.Tag = "activeView:rbChecked";
      this.rbActView.Text = "Active view";
      this.rbActView.UseVisualStyleBackColor = true;
      this.rbActView.CheckedChanged += new System.EventHandler(this.rbActView_CheckedChanged);
      // 
      // bottomPanel
      // 
      this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.bottomPanel.Controls.Add(this.pgb);
      this.bottomPanel.Controls.Add(this.button2);
      this.bottomPanel.Controls.Add(this.button1);
      this.bottomPanel.Controls.Add(this.btProcess);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 1099);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(1754, 37);
      this.bottomPanel.TabIndex = 3;
      // 
      // pgb
      // 
      this.pgb.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgb.Location = new System.Drawing.Point(480, 0);
      this.pgb.Name = "pgb";
      this.pgb.Size = new System.Drawing.Size(1272, 35);
      this.pgb.TabIndex = 22;
      // 
      // button2
      // 
      this.button2.Dock = System.Windows.Forms.DockStyle.Left;
      this.button2.Location = new System.Drawing.Point(320, 0);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(160, 35);
      this.button2.TabIndex = 23;
      this.button2.Text = "Save as image file";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // button1
      // 
      this.button1.Dock = System.Windows.Forms.DockStyle.Left;
      this.button1.Location = new System.Drawing.Point(160, 0);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(160, 35);
      this.button1.TabIndex = 21;
      this.button1.Text = "Copy to clipboard";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // btProcess
      // 
      this.btProcess.Dock = System.Windows.Forms.DockStyle.Left;
      this.btProcess.Location = new System.Drawing.Point(0, 0);
      this.btProcess.Name = "btProcess";
      this.btProcess.Size = new System.Drawing.Size(160, 35);
      this.btProcess.TabIndex = 20;
      this.btProcess.Text = "Compute";
      this.btProcess.UseVisualStyleBackColor = true;
      this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
      // 
      // pbx
      // 
      this.pbx.BackColor = System.Drawing.Color.White;
      this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pbx.Location = new System.Drawing.Point(0, 62);
      this.pbx.Name = "pbx";
      this.pbx.Size = new System.Drawing.Size(1754, 1037);
      this.pbx.TabIndex = 4;
      this.pbx.TabStop = false;
      this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
      this.pbx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseDown);
      this.pbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseMove);
      this.pbx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseUp);
      this.pbx.Resize += new System.EventHandler(this.pbx_Resize);
      // 
      // bgw
      // 
      this.bgw.WorkerReportsProgress = true;
      this.bgw.WorkerSupportsCancellation = true;
      this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
      this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
      this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
      // 
      // sfd
      // 
      this.sfd.Filter = "PNG|*.png|JPG|*.jpg";
      // 
      // bgw2
      // 
      this.bgw2.WorkerReportsProgress = true;
      this.bgw2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw2_DoWork);
      this.bgw2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw2_ProgressChanged);
      this.bgw2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw2_RunWorkerCompleted);
      // 
      // SVP_ColorAmp
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pbx);
      this.Controls.Add(this.bottomPanel);
      this.Controls.Add(this.topPanel);
      this.Name = "SVP_ColorAmp";
      this.Size = new System.Drawing.Size(1754, 1136);
      this.Load += new System.EventHandler(this.SVP_plugin_v3_Load);
      this.topPanel.ResumeLayout(false);
      this.topPanel.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudFixThr)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMedX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudWstep)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudWsize)).EndInit();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.nudSens)).EndInit();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudInt)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudGH)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudGW)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.bottomPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btChannels;
    private System.Windows.Forms.Panel topPanel;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Button btProcess;
    private System.Windows.Forms.PictureBox pbx;
    private System.ComponentModel.BackgroundWorker bgw;
    private System.Windows.Forms.NumericUpDown nudSens;
    private System.Windows.Forms.ComboBox cbJet;
    private System.Windows.Forms.NumericUpDown nudGH;
    private System.Windows.Forms.NumericUpDown nudGW;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btSet11;
    private System.Windows.Forms.CheckBox chbXaxis;
    private System.Windows.Forms.NumericUpDown nudInt;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox chbGLines;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.ProgressBar pgb;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.SaveFileDialog sfd;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox chbInverse;
    private System.Windows.Forms.RadioButton rbAllData;
    private System.Windows.Forms.RadioButton rbActView;
    private System.Windows.Forms.Button btMarks;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.RadioButton rbAVG;
    private System.Windows.Forms.RadioButton rbMax;
    private System.Windows.Forms.Button button4;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.NumericUpDown nudWsize;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.NumericUpDown nudWstep;
    private System.ComponentModel.BackgroundWorker bgw2;

    private GroupBox groupBox5;
    private NumericUpDown nudFixThr;
    private NumericUpDown nudMedX;
    private RadioButton rbTFixed;
    private RadioButton rbTMED;
  }
}
