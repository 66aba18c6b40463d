namespace plugins_package_1
{
    partial class SVP_accumulate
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
            this.btChooseC = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbAllMArks = new System.Windows.Forms.CheckBox();
            this.nudRad = new System.Windows.Forms.NumericUpDown();
            this.nudTI = new System.Windows.Forms.NumericUpDown();
            this.nudFI = new System.Windows.Forms.NumericUpDown();
            this.lbRad = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btSourceM = new System.Windows.Forms.Button();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.button3 = new System.Windows.Forms.Button();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.btTargetM = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFI)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.SuspendLayout();
            // 
            // btChooseC
            // 
            this.btChooseC.AllowDrop = true;
            this.btChooseC.Location = new System.Drawing.Point(3, 3);
            this.btChooseC.Name = "btChooseC";
            this.btChooseC.Size = new System.Drawing.Size(169, 37);
            this.btChooseC.TabIndex = 14;
            this.btChooseC.Text = "(Choose channel)";
            this.btChooseC.UseVisualStyleBackColor = true;
            this.btChooseC.Click += new System.EventHandler(this.button1_Click);
            this.btChooseC.DragDrop += new System.Windows.Forms.DragEventHandler(this.panel1_DragDrop);
            this.btChooseC.DragEnter += new System.Windows.Forms.DragEventHandler(this.panel1_DragEnter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btTargetM);
            this.panel1.Controls.Add(this.chbAllMArks);
            this.panel1.Controls.Add(this.nudRad);
            this.panel1.Controls.Add(this.nudTI);
            this.panel1.Controls.Add(this.nudFI);
            this.panel1.Controls.Add(this.lbRad);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.btSourceM);
            this.panel1.Controls.Add(this.btChooseC);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(902, 46);
            this.panel1.TabIndex = 15;
            // 
            // chbAllMArks
            // 
            this.chbAllMArks.AutoSize = true;
            this.chbAllMArks.Checked = true;
            this.chbAllMArks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbAllMArks.Enabled = false;
            this.chbAllMArks.Location = new System.Drawing.Point(774, 3);
            this.chbAllMArks.Name = "chbAllMArks";
            this.chbAllMArks.Size = new System.Drawing.Size(89, 17);
            this.chbAllMArks.TabIndex = 33;
            this.chbAllMArks.Text = "Use all marks";
            this.chbAllMArks.UseVisualStyleBackColor = true;
            this.chbAllMArks.CheckedChanged += new System.EventHandler(this.chbAllMArks_CheckedChanged);
            // 
            // nudRad
            // 
            this.nudRad.Enabled = false;
            this.nudRad.Location = new System.Drawing.Point(821, 23);
            this.nudRad.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudRad.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRad.Name = "nudRad";
            this.nudRad.Size = new System.Drawing.Size(60, 20);
            this.nudRad.TabIndex = 32;
            this.nudRad.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudRad.ValueChanged += new System.EventHandler(this.nudRad_ValueChanged);
            // 
            // nudTI
            // 
            this.nudTI.DecimalPlaces = 4;
            this.nudTI.Location = new System.Drawing.Point(647, 23);
            this.nudTI.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudTI.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudTI.Name = "nudTI";
            this.nudTI.Size = new System.Drawing.Size(72, 20);
            this.nudTI.TabIndex = 31;
            this.nudTI.Value = new decimal(new int[] {
            15,
            0,
            0,
            131072});
            this.nudTI.ValueChanged += new System.EventHandler(this.nudTI_ValueChanged);
            // 
            // nudFI
            // 
            this.nudFI.DecimalPlaces = 4;
            this.nudFI.Location = new System.Drawing.Point(647, 3);
            this.nudFI.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudFI.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.nudFI.Name = "nudFI";
            this.nudFI.Size = new System.Drawing.Size(72, 20);
            this.nudFI.TabIndex = 30;
            this.nudFI.Value = new decimal(new int[] {
            15,
            0,
            0,
            -2147352576});
            this.nudFI.ValueChanged += new System.EventHandler(this.nudFI_ValueChanged);
            // 
            // lbRad
            // 
            this.lbRad.AutoSize = true;
            this.lbRad.Enabled = false;
            this.lbRad.Location = new System.Drawing.Point(771, 25);
            this.lbRad.Name = "lbRad";
            this.lbRad.Size = new System.Drawing.Size(47, 13);
            this.lbRad.TabIndex = 29;
            this.lbRad.Text = "or radius";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(610, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "Right:";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(613, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "Left:";
            // 
            // btSourceM
            // 
            this.btSourceM.AllowDrop = true;
            this.btSourceM.Location = new System.Drawing.Point(176, 3);
            this.btSourceM.Name = "btSourceM";
            this.btSourceM.Size = new System.Drawing.Size(165, 37);
            this.btSourceM.TabIndex = 15;
            this.btSourceM.Text = "(Choose source marks)";
            this.btSourceM.UseVisualStyleBackColor = true;
            this.btSourceM.Click += new System.EventHandler(this.button2_Click);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pbar);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 475);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(902, 36);
            this.panel2.TabIndex = 33;
            // 
            // pbar
            // 
            this.pbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbar.Location = new System.Drawing.Point(172, 0);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(730, 36);
            this.pbar.TabIndex = 29;
            // 
            // button3
            // 
            this.button3.AllowDrop = true;
            this.button3.Dock = System.Windows.Forms.DockStyle.Left;
            this.button3.Location = new System.Drawing.Point(0, 0);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(172, 36);
            this.button3.TabIndex = 18;
            this.button3.Text = "Process";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(0, 46);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(902, 429);
            this.pbx.TabIndex = 34;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.Resize += new System.EventHandler(this.pbx_Resize);
            // 
            // btTargetM
            // 
            this.btTargetM.AllowDrop = true;
            this.btTargetM.Location = new System.Drawing.Point(346, 3);
            this.btTargetM.Name = "btTargetM";
            this.btTargetM.Size = new System.Drawing.Size(180, 37);
            this.btTargetM.TabIndex = 34;
            this.btTargetM.Text = "(Choose target marks)";
            this.btTargetM.UseVisualStyleBackColor = true;
            this.btTargetM.Click += new System.EventHandler(this.btTargetM_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(541, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Borders [sec]:";
            // 
            // SVP_accumulate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_accumulate";
            this.Size = new System.Drawing.Size(902, 511);
            this.Load += new System.EventHandler(this.SVP_accumulate_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFI)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btChooseC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btSourceM;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.PictureBox pbx;
        private System.Windows.Forms.Label lbRad;
        private System.Windows.Forms.NumericUpDown nudRad;
        private System.Windows.Forms.NumericUpDown nudTI;
        private System.Windows.Forms.NumericUpDown nudFI;
        private System.Windows.Forms.CheckBox chbAllMArks;
        private System.Windows.Forms.Button btTargetM;
        private System.Windows.Forms.Label label1;
    }
}
