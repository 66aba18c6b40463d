namespace plugins_package_1
{
    partial class SVP_detectAFIB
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btChannels = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.chbPCM = new System.Windows.Forms.CheckBox();
            this.chbOA = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nudTHR = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudITOFF = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudITON = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudWinStep = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nudWinSize = new System.Windows.Forms.NumericUpDown();
            this.btMarks = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btExpProbs = new System.Windows.Forms.Button();
            this.btProcess = new System.Windows.Forms.Button();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.shPCM = new System.Windows.Forms.ToolStripMenuItem();
            this.shPAC = new System.Windows.Forms.ToolStripMenuItem();
            this.showAdditionalSwitchesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.pbaxis = new System.Windows.Forms.PictureBox();
            this.chbBigemy = new System.Windows.Forms.CheckBox();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTHR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudITOFF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudITON)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWinStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWinSize)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.cms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbaxis)).BeginInit();
            this.SuspendLayout();
            // 
            // btChannels
            // 
            this.btChannels.AllowDrop = true;
            this.btChannels.Location = new System.Drawing.Point(3, 3);
            this.btChannels.Name = "btChannels";
            this.btChannels.Size = new System.Drawing.Size(313, 54);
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
            this.topPanel.Controls.Add(this.chbBigemy);
            this.topPanel.Controls.Add(this.chbPCM);
            this.topPanel.Controls.Add(this.chbOA);
            this.topPanel.Controls.Add(this.label5);
            this.topPanel.Controls.Add(this.nudTHR);
            this.topPanel.Controls.Add(this.label3);
            this.topPanel.Controls.Add(this.nudITOFF);
            this.topPanel.Controls.Add(this.label4);
            this.topPanel.Controls.Add(this.nudITON);
            this.topPanel.Controls.Add(this.label2);
            this.topPanel.Controls.Add(this.nudWinStep);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.nudWinSize);
            this.topPanel.Controls.Add(this.btMarks);
            this.topPanel.Controls.Add(this.btChannels);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1084, 62);
            this.topPanel.TabIndex = 1;
            // 
            // chbPCM
            // 
            this.chbPCM.AutoSize = true;
            this.chbPCM.Checked = true;
            this.chbPCM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbPCM.Location = new System.Drawing.Point(942, 24);
            this.chbPCM.Name = "chbPCM";
            this.chbPCM.Size = new System.Drawing.Size(117, 17);
            this.chbPCM.TabIndex = 28;
            this.chbPCM.Text = "Ignore pacemakers";
            this.chbPCM.UseVisualStyleBackColor = true;
            this.chbPCM.Visible = false;
            // 
            // chbOA
            // 
            this.chbOA.AutoSize = true;
            this.chbOA.Checked = true;
            this.chbOA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbOA.Location = new System.Drawing.Point(942, 8);
            this.chbOA.Name = "chbOA";
            this.chbOA.Size = new System.Drawing.Size(125, 17);
            this.chbOA.TabIndex = 27;
            this.chbOA.Text = "Ignore AVB and PAC";
            this.chbOA.UseVisualStyleBackColor = true;
            this.chbOA.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(820, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Threshold probability";
            // 
            // nudTHR
            // 
            this.nudTHR.DecimalPlaces = 3;
            this.nudTHR.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.nudTHR.Location = new System.Drawing.Point(844, 31);
            this.nudTHR.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudTHR.Name = "nudTHR";
            this.nudTHR.Size = new System.Drawing.Size(53, 20);
            this.nudTHR.TabIndex = 25;
            this.nudTHR.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudTHR.ValueChanged += new System.EventHandler(this.nudTHR_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(657, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "turn off AF event";
            // 
            // nudITOFF
            // 
            this.nudITOFF.Location = new System.Drawing.Point(749, 33);
            this.nudITOFF.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudITOFF.Name = "nudITOFF";
            this.nudITOFF.Size = new System.Drawing.Size(53, 20);
            this.nudITOFF.TabIndex = 23;
            this.nudITOFF.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudITOFF.ValueChanged += new System.EventHandler(this.nudITOFF_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(599, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Iterations to turn on AF event";
            // 
            // nudITON
            // 
            this.nudITON.Location = new System.Drawing.Point(749, 11);
            this.nudITON.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudITON.Name = "nudITON";
            this.nudITON.Size = new System.Drawing.Size(53, 20);
            this.nudITON.TabIndex = 21;
            this.nudITON.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudITON.ValueChanged += new System.EventHandler(this.nudITON_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(348, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Analyze window offset [sec]";
            // 
            // nudWinStep
            // 
            this.nudWinStep.Location = new System.Drawing.Point(492, 33);
            this.nudWinStep.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudWinStep.Name = "nudWinStep";
            this.nudWinStep.Size = new System.Drawing.Size(53, 20);
            this.nudWinStep.TabIndex = 19;
            this.nudWinStep.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(377, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Analyze window [sec]";
            // 
            // nudWinSize
            // 
            this.nudWinSize.Location = new System.Drawing.Point(492, 11);
            this.nudWinSize.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudWinSize.Name = "nudWinSize";
            this.nudWinSize.Size = new System.Drawing.Size(53, 20);
            this.nudWinSize.TabIndex = 17;
            this.nudWinSize.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // btMarks
            // 
            this.btMarks.Location = new System.Drawing.Point(266, 3);
            this.btMarks.Name = "btMarks";
            this.btMarks.Size = new System.Drawing.Size(87, 25);
            this.btMarks.TabIndex = 16;
            this.btMarks.Text = "(Choose marks)";
            this.btMarks.UseVisualStyleBackColor = true;
            this.btMarks.Visible = false;
            this.btMarks.Click += new System.EventHandler(this.btMarks_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomPanel.Controls.Add(this.button1);
            this.bottomPanel.Controls.Add(this.btExpProbs);
            this.bottomPanel.Controls.Add(this.btProcess);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 633);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(1084, 37);
            this.bottomPanel.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.Location = new System.Drawing.Point(382, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(160, 35);
            this.button1.TabIndex = 22;
            this.button1.Text = "Export marks";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btExpProbs
            // 
            this.btExpProbs.Dock = System.Windows.Forms.DockStyle.Left;
            this.btExpProbs.Location = new System.Drawing.Point(160, 0);
            this.btExpProbs.Name = "btExpProbs";
            this.btExpProbs.Size = new System.Drawing.Size(222, 35);
            this.btExpProbs.TabIndex = 21;
            this.btExpProbs.Text = "Export probabilities as new channel";
            this.btExpProbs.UseVisualStyleBackColor = true;
            this.btExpProbs.Click += new System.EventHandler(this.btExpProbs_Click);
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
            this.pbx.ContextMenuStrip = this.cms;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(20, 62);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(1064, 571);
            this.pbx.TabIndex = 4;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseClick);
            this.pbx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseDown);
            this.pbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseMove);
            this.pbx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseUp);
            this.pbx.Resize += new System.EventHandler(this.pbx_Resize);
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shPCM,
            this.shPAC,
            this.showAdditionalSwitchesToolStripMenuItem});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(370, 92);
            // 
            // shPCM
            // 
            this.shPCM.CheckOnClick = true;
            this.shPCM.Name = "shPCM";
            this.shPCM.Size = new System.Drawing.Size(298, 22);
            this.shPCM.Text = "Show pacemaker detection probabilities";
            this.shPCM.Click += new System.EventHandler(this.shPCM_Click);
            // 
            // shPAC
            // 
            this.shPAC.CheckOnClick = true;
            this.shPAC.Name = "shPAC";
            this.shPAC.Size = new System.Drawing.Size(369, 22);
            this.shPAC.Text = "Show AVB, PAC and PVC bigemy detection probabilities";
            this.shPAC.Click += new System.EventHandler(this.shPAC_Click);
            // 
            // showAdditionalSwitchesToolStripMenuItem
            // 
            this.showAdditionalSwitchesToolStripMenuItem.Name = "showAdditionalSwitchesToolStripMenuItem";
            this.showAdditionalSwitchesToolStripMenuItem.Size = new System.Drawing.Size(298, 22);
            this.showAdditionalSwitchesToolStripMenuItem.Text = "Show additional switches";
            this.showAdditionalSwitchesToolStripMenuItem.Click += new System.EventHandler(this.showAdditionalSwitchesToolStripMenuItem_Click);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // pbaxis
            // 
            this.pbaxis.BackColor = System.Drawing.Color.White;
            this.pbaxis.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbaxis.Location = new System.Drawing.Point(0, 62);
            this.pbaxis.Name = "pbaxis";
            this.pbaxis.Size = new System.Drawing.Size(20, 571);
            this.pbaxis.TabIndex = 5;
            this.pbaxis.TabStop = false;
            this.pbaxis.Paint += new System.Windows.Forms.PaintEventHandler(this.pbaxis_Paint);
            // 
            // chbBigemy
            // 
            this.chbBigemy.AutoSize = true;
            this.chbBigemy.Checked = true;
            this.chbBigemy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBigemy.Location = new System.Drawing.Point(942, 40);
            this.chbBigemy.Name = "chbBigemy";
            this.chbBigemy.Size = new System.Drawing.Size(116, 17);
            this.chbBigemy.TabIndex = 29;
            this.chbBigemy.Text = "Ignore PVC bigemy";
            this.chbBigemy.UseVisualStyleBackColor = true;
            this.chbBigemy.Visible = false;
            // 
            // SVP_detectAFIB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.pbaxis);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "SVP_detectAFIB";
            this.Size = new System.Drawing.Size(1084, 670);
            this.Load += new System.EventHandler(this.SVP_plugin_v3_Load);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTHR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudITOFF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudITON)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWinStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWinSize)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.cms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbaxis)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btChannels;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button btProcess;
        private System.Windows.Forms.PictureBox pbx;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Button btMarks;
        private System.Windows.Forms.NumericUpDown nudWinSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudWinStep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudITOFF;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudITON;
        private System.Windows.Forms.Button btExpProbs;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudTHR;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox chbOA;
        private System.Windows.Forms.CheckBox chbPCM;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem shPCM;
        private System.Windows.Forms.ToolStripMenuItem shPAC;
        private System.Windows.Forms.PictureBox pbaxis;
        private System.Windows.Forms.ToolStripMenuItem showAdditionalSwitchesToolStripMenuItem;
        private System.Windows.Forms.CheckBox chbBigemy;
    }
}
