namespace plugins_package_1
{
    partial class SVP_PearsonCorel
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pbProt = new System.Windows.Forms.PictureBox();
            this.btProtoMark = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btProtoChannel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btWindow = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbCache = new System.Windows.Forms.RadioButton();
            this.tbName = new System.Windows.Forms.TextBox();
            this.rbChannel = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.btTargetChannel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pg = new System.Windows.Forms.ProgressBar();
            this.btProcess = new System.Windows.Forms.Button();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.bwPreview = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProt)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pbProt);
            this.groupBox1.Controls.Add(this.btProtoMark);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btProtoChannel);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(429, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(652, 330);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Prototype definition";
            // 
            // pbProt
            // 
            this.pbProt.BackColor = System.Drawing.Color.White;
            this.pbProt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbProt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbProt.Location = new System.Drawing.Point(3, 62);
            this.pbProt.Name = "pbProt";
            this.pbProt.Size = new System.Drawing.Size(646, 265);
            this.pbProt.TabIndex = 18;
            this.pbProt.TabStop = false;
            this.pbProt.Paint += new System.Windows.Forms.PaintEventHandler(this.pbProt_Paint);
            this.pbProt.Resize += new System.EventHandler(this.pbProt_Resize);
            // 
            // btProtoMark
            // 
            this.btProtoMark.AllowDrop = true;
            this.btProtoMark.Location = new System.Drawing.Point(288, 19);
            this.btProtoMark.Name = "btProtoMark";
            this.btProtoMark.Size = new System.Drawing.Size(255, 37);
            this.btProtoMark.TabIndex = 17;
            this.btProtoMark.Text = "(Click to select mark)";
            this.btProtoMark.UseVisualStyleBackColor = true;
            this.btProtoMark.Click += new System.EventHandler(this.btProtoMark_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(243, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "at mark";
            // 
            // btProtoChannel
            // 
            this.btProtoChannel.AllowDrop = true;
            this.btProtoChannel.Location = new System.Drawing.Point(6, 19);
            this.btProtoChannel.Name = "btProtoChannel";
            this.btProtoChannel.Size = new System.Drawing.Size(231, 37);
            this.btProtoChannel.TabIndex = 15;
            this.btProtoChannel.Text = "(Drag a channel here)";
            this.btProtoChannel.UseVisualStyleBackColor = true;
            this.btProtoChannel.Click += new System.EventHandler(this.btProtoChannel_Click);
            this.btProtoChannel.DragDrop += new System.Windows.Forms.DragEventHandler(this.btProtoChannel_DragDrop);
            this.btProtoChannel.DragEnter += new System.Windows.Forms.DragEventHandler(this.btProtoChannel_DragEnter);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btWindow);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.btTargetChannel);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(429, 330);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Source data";
            // 
            // btWindow
            // 
            this.btWindow.Location = new System.Drawing.Point(116, 101);
            this.btWindow.Name = "btWindow";
            this.btWindow.Size = new System.Drawing.Size(203, 30);
            this.btWindow.TabIndex = 32;
            this.btWindow.Tag = "";
            this.btWindow.Text = "Rectangular";
            this.btWindow.UseVisualStyleBackColor = true;
            this.btWindow.Visible = false;
            this.btWindow.Click += new System.EventHandler(this.btWindow_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Windowing function";
            this.label2.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbCache);
            this.groupBox3.Controls.Add(this.tbName);
            this.groupBox3.Controls.Add(this.rbChannel);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox3.Location = new System.Drawing.Point(3, 229);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(423, 98);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Export results to a new ";
            // 
            // rbCache
            // 
            this.rbCache.AutoSize = true;
            this.rbCache.Checked = true;
            this.rbCache.Location = new System.Drawing.Point(14, 29);
            this.rbCache.Name = "rbCache";
            this.rbCache.Size = new System.Drawing.Size(76, 17);
            this.rbCache.TabIndex = 17;
            this.rbCache.TabStop = true;
            this.rbCache.Text = "datacache";
            this.rbCache.UseVisualStyleBackColor = true;
            this.rbCache.CheckedChanged += new System.EventHandler(this.rbCache_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(94, 58);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(158, 20);
            this.tbName.TabIndex = 19;
            // 
            // rbChannel
            // 
            this.rbChannel.AutoSize = true;
            this.rbChannel.Location = new System.Drawing.Point(14, 58);
            this.rbChannel.Name = "rbChannel";
            this.rbChannel.Size = new System.Drawing.Size(63, 17);
            this.rbChannel.TabIndex = 18;
            this.rbChannel.Text = "channel";
            this.rbChannel.UseVisualStyleBackColor = true;
            this.rbChannel.CheckedChanged += new System.EventHandler(this.rbChannel_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(337, 25);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 25);
            this.button3.TabIndex = 16;
            this.button3.Text = "Copy ->";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btTargetChannel
            // 
            this.btTargetChannel.AllowDrop = true;
            this.btTargetChannel.Location = new System.Drawing.Point(6, 19);
            this.btTargetChannel.Name = "btTargetChannel";
            this.btTargetChannel.Size = new System.Drawing.Size(313, 37);
            this.btTargetChannel.TabIndex = 15;
            this.btTargetChannel.Text = "(Drag a channel here)";
            this.btTargetChannel.UseVisualStyleBackColor = true;
            this.btTargetChannel.Click += new System.EventHandler(this.btTargetChannel_Click);
            this.btTargetChannel.DragDrop += new System.Windows.Forms.DragEventHandler(this.btTargetChannel_DragDrop);
            this.btTargetChannel.DragEnter += new System.Windows.Forms.DragEventHandler(this.btTargetChannel_DragEnter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1081, 330);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pg);
            this.panel2.Controls.Add(this.btProcess);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 636);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1081, 38);
            this.panel2.TabIndex = 3;
            // 
            // pg
            // 
            this.pg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pg.Location = new System.Drawing.Point(224, 0);
            this.pg.Name = "pg";
            this.pg.Size = new System.Drawing.Size(857, 38);
            this.pg.TabIndex = 19;
            // 
            // btProcess
            // 
            this.btProcess.AllowDrop = true;
            this.btProcess.Dock = System.Windows.Forms.DockStyle.Left;
            this.btProcess.Location = new System.Drawing.Point(0, 0);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(224, 38);
            this.btProcess.TabIndex = 18;
            this.btProcess.Text = "Process";
            this.btProcess.UseVisualStyleBackColor = true;
            this.btProcess.Click += new System.EventHandler(this.button5_Click);
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(0, 330);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(1081, 306);
            this.pbx.TabIndex = 4;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.Resize += new System.EventHandler(this.pbx_Resize);
            // 
            // bwPreview
            // 
            this.bwPreview.WorkerReportsProgress = true;
            this.bwPreview.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPreview_DoWork);
            this.bwPreview.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwPreview_ProgressChanged);
            this.bwPreview.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwPreview_RunWorkerCompleted);
            // 
            // SVP_PearsonCorel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_PearsonCorel";
            this.Size = new System.Drawing.Size(1081, 674);
            this.Load += new System.EventHandler(this.SVP_PearsonCorel_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProt)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btProtoMark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btProtoChannel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btTargetChannel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pbx;
        private System.Windows.Forms.Button btProcess;
        private System.Windows.Forms.PictureBox pbProt;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.RadioButton rbChannel;
        private System.ComponentModel.BackgroundWorker bwPreview;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbCache;
        private System.Windows.Forms.ProgressBar pg;
        private System.Windows.Forms.Button btWindow;
        private System.Windows.Forms.Label label2;
    }
}
