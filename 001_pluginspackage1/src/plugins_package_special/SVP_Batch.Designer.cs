namespace plugins_package_special {
    partial class SVP_Batch {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.avgLabel = new System.Windows.Forms.Label();
            this.btProc = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tbd = new System.Windows.Forms.TextBox();
            this.cbs = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lbFS = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbRem = new System.Windows.Forms.TextBox();
            this.lb = new System.Windows.Forms.ListBox();
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pbar);
            this.panel1.Controls.Add(this.avgLabel);
            this.panel1.Controls.Add(this.btProc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 587);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1094, 38);
            this.panel1.TabIndex = 1;
            // 
            // pbar
            // 
            this.pbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbar.Location = new System.Drawing.Point(172, 15);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(922, 23);
            this.pbar.TabIndex = 32;
            // 
            // avgLabel
            // 
            this.avgLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.avgLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.avgLabel.Location = new System.Drawing.Point(172, 0);
            this.avgLabel.Margin = new System.Windows.Forms.Padding(3);
            this.avgLabel.Name = "avgLabel";
            this.avgLabel.Padding = new System.Windows.Forms.Padding(1);
            this.avgLabel.Size = new System.Drawing.Size(922, 15);
            this.avgLabel.TabIndex = 31;
            this.avgLabel.Text = "Time prediction will be available after first processed file";
            this.avgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btProc
            // 
            this.btProc.AllowDrop = true;
            this.btProc.Dock = System.Windows.Forms.DockStyle.Left;
            this.btProc.Location = new System.Drawing.Point(0, 0);
            this.btProc.Name = "btProc";
            this.btProc.Size = new System.Drawing.Size(172, 38);
            this.btProc.TabIndex = 19;
            this.btProc.Text = "Process";
            this.btProc.UseVisualStyleBackColor = true;
            this.btProc.Click += new System.EventHandler(this.btProc_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbOutput);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.tbd);
            this.panel2.Controls.Add(this.cbs);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(651, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(443, 587);
            this.panel2.TabIndex = 2;
            // 
            // tbOutput
            // 
            this.tbOutput.BackColor = System.Drawing.Color.Gainsboro;
            this.tbOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOutput.Location = new System.Drawing.Point(5, 306);
            this.tbOutput.Multiline = true;
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(433, 276);
            this.tbOutput.TabIndex = 22;
            this.tbOutput.Text = "Output:";
            // 
            // button1
            // 
            this.button1.AllowDrop = true;
            this.button1.Dock = System.Windows.Forms.DockStyle.Top;
            this.button1.Location = new System.Drawing.Point(5, 267);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(433, 39);
            this.button1.TabIndex = 20;
            this.button1.Text = "OuputDirectory";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tbd
            // 
            this.tbd.BackColor = System.Drawing.Color.Gainsboro;
            this.tbd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbd.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbd.Location = new System.Drawing.Point(5, 49);
            this.tbd.Multiline = true;
            this.tbd.Name = "tbd";
            this.tbd.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbd.Size = new System.Drawing.Size(433, 218);
            this.tbd.TabIndex = 6;
            this.tbd.Text = "Desctiption:";
            // 
            // cbs
            // 
            this.cbs.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbs.FormattingEnabled = true;
            this.cbs.Location = new System.Drawing.Point(5, 28);
            this.cbs.Name = "cbs";
            this.cbs.Size = new System.Drawing.Size(433, 21);
            this.cbs.TabIndex = 5;
            this.cbs.SelectedIndexChanged += new System.EventHandler(this.cbs_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5);
            this.label1.Size = new System.Drawing.Size(93, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Choose a script:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button4);
            this.panel3.Controls.Add(this.button3);
            this.panel3.Controls.Add(this.button2);
            this.panel3.Controls.Add(this.lbFS);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.tbRem);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(651, 84);
            this.panel3.TabIndex = 4;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(483, 51);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(150, 23);
            this.button4.TabIndex = 8;
            this.button4.Text = "Load selection...";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(315, 51);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(150, 23);
            this.button3.TabIndex = 7;
            this.button3.Text = "Save selection...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(483, 25);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "Load non-computed";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // lbFS
            // 
            this.lbFS.AutoSize = true;
            this.lbFS.Location = new System.Drawing.Point(4, 49);
            this.lbFS.Name = "lbFS";
            this.lbFS.Padding = new System.Windows.Forms.Padding(5);
            this.lbFS.Size = new System.Drawing.Size(20, 23);
            this.lbFS.TabIndex = 5;
            this.lbFS.Text = "-";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 1);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(5);
            this.label2.Size = new System.Drawing.Size(462, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "Type filter and press Enter do delete items containg typed text (or press SHIFT+ENTER to inv.)";
            // 
            // tbRem
            // 
            this.tbRem.Location = new System.Drawing.Point(7, 25);
            this.tbRem.Name = "tbRem";
            this.tbRem.Size = new System.Drawing.Size(458, 20);
            this.tbRem.TabIndex = 3;
            this.tbRem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRem_KeyPress);
            // 
            // lb
            // 
            this.lb.AllowDrop = true;
            this.lb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb.FormattingEnabled = true;
            this.lb.Location = new System.Drawing.Point(0, 84);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(651, 503);
            this.lb.TabIndex = 5;
            this.lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_DrawItem);
            this.lb.SelectedIndexChanged += new System.EventHandler(this.lb_SelectedIndexChanged);
            this.lb.DragDrop += new System.Windows.Forms.DragEventHandler(this.lb_DragDrop);
            this.lb.DragEnter += new System.Windows.Forms.DragEventHandler(this.lb_DragEnter);
            this.lb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_KeyDown);
            this.lb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lb_KeyPress);
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            // 
            // ofd
            // 
            this.ofd.FileName = "openFileDialog1";
            this.ofd.Filter = "TXT file|*.txt";
            // 
            // sfd
            // 
            this.sfd.Filter = "TXT file|*.txt";
            // 
            // SVP_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_Batch";
            this.Size = new System.Drawing.Size(1094, 625);
            this.Load += new System.EventHandler(this.SVP_Batch_Load);
            this.LocationChanged += new System.EventHandler(this.SVP_Batch_LocationChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btProc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbs;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox tbd;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListBox lb;
        private System.Windows.Forms.TextBox tbRem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbFS;
        private System.Windows.Forms.TextBox tbOutput;
        private System.ComponentModel.BackgroundWorker bw;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.Label avgLabel;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
    }
}
