using System;
using System.ComponentModel;

namespace plugins_package_1
// -------------------------------------------------
// this file contains GUI components of the plugin
// -------------------------------------------------
{

    public partial class SVP_NeuroView
    {

        private IContainer components;


        #region Windows Form Designer generated code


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



        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.nudTOP = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.chbShowTime = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbOpacity = new System.Windows.Forms.TextBox();
            this.labRC = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.rbCS = new System.Windows.Forms.RadioButton();
            this.tbAS = new System.Windows.Forms.TextBox();
            this.tbFS = new System.Windows.Forms.TextBox();
            this.rbAS = new System.Windows.Forms.RadioButton();
            this.rbFS = new System.Windows.Forms.RadioButton();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.displayWorker = new System.ComponentModel.BackgroundWorker();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTOP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topPanel.Controls.Add(this.nudTOP);
            this.topPanel.Controls.Add(this.label3);
            this.topPanel.Controls.Add(this.chbShowTime);
            this.topPanel.Controls.Add(this.label2);
            this.topPanel.Controls.Add(this.tbOpacity);
            this.topPanel.Controls.Add(this.labRC);
            this.topPanel.Controls.Add(this.button2);
            this.topPanel.Controls.Add(this.button1);
            this.topPanel.Controls.Add(this.pgb);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.rbCS);
            this.topPanel.Controls.Add(this.tbAS);
            this.topPanel.Controls.Add(this.tbFS);
            this.topPanel.Controls.Add(this.rbAS);
            this.topPanel.Controls.Add(this.rbFS);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1084, 28);
            this.topPanel.TabIndex = 1;
            // 
            // nudTOP
            // 
            this.nudTOP.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudTOP.Location = new System.Drawing.Point(802, 3);
            this.nudTOP.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudTOP.Name = "nudTOP";
            this.nudTOP.Size = new System.Drawing.Size(51, 20);
            this.nudTOP.TabIndex = 37;
            this.nudTOP.Value = new decimal(new int[] {
            220,
            0,
            0,
            0});
            this.nudTOP.ValueChanged += new System.EventHandler(this.nudTOP_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(748, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Tim opac.";
            this.label3.Visible = false;
            // 
            // chbShowTime
            // 
            this.chbShowTime.AutoSize = true;
            this.chbShowTime.Checked = true;
            this.chbShowTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbShowTime.ForeColor = System.Drawing.Color.Black;
            this.chbShowTime.Location = new System.Drawing.Point(670, 4);
            this.chbShowTime.Name = "chbShowTime";
            this.chbShowTime.Size = new System.Drawing.Size(75, 17);
            this.chbShowTime.TabIndex = 35;
            this.chbShowTime.Text = "Show time";
            this.chbShowTime.UseVisualStyleBackColor = true;
            this.chbShowTime.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(506, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Signal opacity";
            // 
            // tbOpacity
            // 
            this.tbOpacity.Location = new System.Drawing.Point(582, 2);
            this.tbOpacity.Name = "tbOpacity";
            this.tbOpacity.Size = new System.Drawing.Size(40, 20);
            this.tbOpacity.TabIndex = 33;
            this.tbOpacity.Text = "200";
            this.tbOpacity.Enter += new System.EventHandler(this.tbOpacity_Enter);
            this.tbOpacity.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbOpacity_KeyUp);
            // 
            // labRC
            // 
            this.labRC.AutoSize = true;
            this.labRC.Location = new System.Drawing.Point(969, 7);
            this.labRC.Name = "labRC";
            this.labRC.Size = new System.Drawing.Size(35, 13);
            this.labRC.TabIndex = 31;
            this.labRC.Text = "label2";
            this.labRC.Visible = false;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(153, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(23, 23);
            this.button2.TabIndex = 30;
            this.button2.Text = "-";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(129, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(23, 23);
            this.button1.TabIndex = 29;
            this.button1.Text = "+";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // pgb
            // 
            this.pgb.Dock = System.Windows.Forms.DockStyle.Right;
            this.pgb.Location = new System.Drawing.Point(1010, 0);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(72, 26);
            this.pgb.TabIndex = 28;
            this.pgb.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(367, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "px";
            // 
            // rbCS
            // 
            this.rbCS.AutoSize = true;
            this.rbCS.Checked = true;
            this.rbCS.ForeColor = System.Drawing.Color.Black;
            this.rbCS.Location = new System.Drawing.Point(409, 3);
            this.rbCS.Name = "rbCS";
            this.rbCS.Size = new System.Drawing.Size(72, 17);
            this.rbCS.TabIndex = 26;
            this.rbCS.TabStop = true;
            this.rbCS.Text = "Autoscale";
            this.rbCS.UseVisualStyleBackColor = true;
            this.rbCS.CheckedChanged += new System.EventHandler(this.rbCS_CheckedChanged);
            // 
            // tbAS
            // 
            this.tbAS.Location = new System.Drawing.Point(306, 2);
            this.tbAS.Name = "tbAS";
            this.tbAS.Size = new System.Drawing.Size(58, 20);
            this.tbAS.TabIndex = 25;
            this.tbAS.Text = "200";
            this.tbAS.Enter += new System.EventHandler(this.tbAS_Enter);
            this.tbAS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbAS_KeyUp);
            // 
            // tbFS
            // 
            this.tbFS.Location = new System.Drawing.Point(78, 2);
            this.tbFS.Name = "tbFS";
            this.tbFS.Size = new System.Drawing.Size(48, 20);
            this.tbFS.TabIndex = 24;
            this.tbFS.Text = "1";
            this.tbFS.Enter += new System.EventHandler(this.tbFS_Enter);
            this.tbFS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbFS_KeyUp);
            this.tbFS.Leave += new System.EventHandler(this.tbFS_Leave);
            // 
            // rbAS
            // 
            this.rbAS.AutoSize = true;
            this.rbAS.ForeColor = System.Drawing.Color.Black;
            this.rbAS.Location = new System.Drawing.Point(207, 3);
            this.rbAS.Name = "rbAS";
            this.rbAS.Size = new System.Drawing.Size(93, 17);
            this.rbAS.TabIndex = 23;
            this.rbAS.Text = "Half-autoscale";
            this.rbAS.UseVisualStyleBackColor = true;
            this.rbAS.CheckedChanged += new System.EventHandler(this.rbAS_CheckedChanged);
            // 
            // rbFS
            // 
            this.rbFS.AutoSize = true;
            this.rbFS.ForeColor = System.Drawing.Color.Black;
            this.rbFS.Location = new System.Drawing.Point(3, 3);
            this.rbFS.Name = "rbFS";
            this.rbFS.Size = new System.Drawing.Size(78, 17);
            this.rbFS.TabIndex = 22;
            this.rbFS.Text = "Fixed scale";
            this.rbFS.UseVisualStyleBackColor = true;
            this.rbFS.CheckedChanged += new System.EventHandler(this.rbFS_CheckedChanged);
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(0, 28);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(1084, 642);
            this.pbx.TabIndex = 4;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseClick);
            this.pbx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseDoubleClick);
            this.pbx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseDown);
            this.pbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseMove);
            this.pbx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbx_MouseUp);
            // 
            // displayWorker
            // 
            this.displayWorker.WorkerReportsProgress = true;
            this.displayWorker.WorkerSupportsCancellation = true;
            this.displayWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.displayWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.displayWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // SVP_NeuroView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.topPanel);
            this.Name = "SVP_NeuroView";
            this.Size = new System.Drawing.Size(1084, 670);
            this.Load += new System.EventHandler(this.SVP_NeuroView_Load);
            this.VisibleChanged += new System.EventHandler(this.SVP_NeuroView_VisibleChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SVP_NeuroView_KeyUp);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.RadioButton rbCS;
        private System.Windows.Forms.TextBox tbAS;
        private System.Windows.Forms.TextBox tbFS;
        private System.Windows.Forms.RadioButton rbAS;
        private System.Windows.Forms.RadioButton rbFS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar pgb;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.PictureBox pbx;
        private System.ComponentModel.BackgroundWorker displayWorker;
        private System.Windows.Forms.Label labRC;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbOpacity;
        private System.Windows.Forms.CheckBox chbShowTime;
        private System.Windows.Forms.NumericUpDown nudTOP;
        private System.Windows.Forms.Label label3;
    }
        #endregion
}
