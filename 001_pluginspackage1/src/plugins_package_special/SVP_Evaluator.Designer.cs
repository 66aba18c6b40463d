namespace plugins_package_special
{
    partial class SVP_Evaluator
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
            this.tbe = new System.Windows.Forms.TextBox();
            this.labExp = new System.Windows.Forms.Label();
            this.btProc = new System.Windows.Forms.Button();
            this.rbVal = new System.Windows.Forms.RadioButton();
            this.rbWindow = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.lbCodeCheck = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pgb = new System.Windows.Forms.ProgressBar();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.bgpre = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.SuspendLayout();
            // 
            // tbe
            // 
            this.tbe.AllowDrop = true;
            this.tbe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbe.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbe.Location = new System.Drawing.Point(0, 27);
            this.tbe.Multiline = true;
            this.tbe.Name = "tbe";
            this.tbe.Size = new System.Drawing.Size(907, 132);
            this.tbe.TabIndex = 17;
            this.tbe.Tag = "Expression:Text";
            this.tbe.TextChanged += new System.EventHandler(this.tbe_TextChanged);
            this.tbe.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbe_DragDrop);
            this.tbe.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbe_DragEnter);
            this.tbe.Enter += new System.EventHandler(this.tbe_Enter);
            this.tbe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbe_KeyPress);
            this.tbe.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbe_KeyUp);
            this.tbe.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbe_MouseMove);
            this.tbe.Validated += new System.EventHandler(this.tbe_Validated);
            // 
            // labExp
            // 
            this.labExp.AutoSize = true;
            this.labExp.Location = new System.Drawing.Point(4, 7);
            this.labExp.Name = "labExp";
            this.labExp.Size = new System.Drawing.Size(61, 13);
            this.labExp.TabIndex = 18;
            this.labExp.Text = "Expression:";
            // 
            // btProc
            // 
            this.btProc.Dock = System.Windows.Forms.DockStyle.Left;
            this.btProc.Location = new System.Drawing.Point(0, 0);
            this.btProc.Name = "btProc";
            this.btProc.Size = new System.Drawing.Size(224, 43);
            this.btProc.TabIndex = 19;
            this.btProc.Text = "Process";
            this.btProc.UseVisualStyleBackColor = true;
            this.btProc.Click += new System.EventHandler(this.button2_Click);
            // 
            // rbVal
            // 
            this.rbVal.AutoSize = true;
            this.rbVal.Dock = System.Windows.Forms.DockStyle.Right;
            this.rbVal.Location = new System.Drawing.Point(558, 0);
            this.rbVal.Name = "rbVal";
            this.rbVal.Size = new System.Drawing.Size(158, 27);
            this.rbVal.TabIndex = 22;
            this.rbVal.Text = "Preview value at cursor only";
            this.rbVal.UseVisualStyleBackColor = true;
            this.rbVal.CheckedChanged += new System.EventHandler(this.rbVal_CheckedChanged);
            // 
            // rbWindow
            // 
            this.rbWindow.AutoSize = true;
            this.rbWindow.Checked = true;
            this.rbWindow.Dock = System.Windows.Forms.DockStyle.Right;
            this.rbWindow.Location = new System.Drawing.Point(716, 0);
            this.rbWindow.Name = "rbWindow";
            this.rbWindow.Size = new System.Drawing.Size(191, 27);
            this.rbWindow.TabIndex = 23;
            this.rbWindow.TabStop = true;
            this.rbWindow.Text = "Preview values from visible window";
            this.rbWindow.UseVisualStyleBackColor = true;
            this.rbWindow.CheckedChanged += new System.EventHandler(this.rbWindow_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.lbCodeCheck);
            this.panel1.Controls.Add(this.tbe);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(907, 217);
            this.panel1.TabIndex = 26;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(765, 165);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 37);
            this.button1.TabIndex = 28;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // lbCodeCheck
            // 
            this.lbCodeCheck.AutoSize = true;
            this.lbCodeCheck.Location = new System.Drawing.Point(4, 162);
            this.lbCodeCheck.Name = "lbCodeCheck";
            this.lbCodeCheck.Size = new System.Drawing.Size(16, 13);
            this.lbCodeCheck.TabIndex = 27;
            this.lbCodeCheck.Text = "---";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbVal);
            this.panel3.Controls.Add(this.rbWindow);
            this.panel3.Controls.Add(this.labExp);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(907, 27);
            this.panel3.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(742, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "Example:  G =  Math.Sin(#TIME*30)+#BP_VAL/#BP_DT  means: sin function plus value of channel named BP divided  by the first derivative of channel BP.";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pgb);
            this.panel2.Controls.Add(this.btProc);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 398);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(907, 43);
            this.panel2.TabIndex = 27;
            // 
            // pgb
            // 
            this.pgb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgb.Location = new System.Drawing.Point(224, 0);
            this.pgb.Margin = new System.Windows.Forms.Padding(10);
            this.pgb.Name = "pgb";
            this.pgb.Size = new System.Drawing.Size(683, 43);
            this.pgb.TabIndex = 20;
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(0, 217);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(907, 181);
            this.pbx.TabIndex = 28;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            this.pbx.Resize += new System.EventHandler(this.pbx_Resize);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // bgpre
            // 
            this.bgpre.WorkerReportsProgress = true;
            this.bgpre.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgpre_DoWork);
            this.bgpre.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgpre_ProgressChanged);
            this.bgpre.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgpre_RunWorkerCompleted);
            // 
            // SVP_Evaluator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbx);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_Evaluator";
            this.Size = new System.Drawing.Size(907, 441);
            this.Load += new System.EventHandler(this.SVP_Evaluator_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox tbe;
        private System.Windows.Forms.Label labExp;
        private System.Windows.Forms.Button btProc;
        private System.Windows.Forms.RadioButton rbVal;
        private System.Windows.Forms.RadioButton rbWindow;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pbx;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.ProgressBar pgb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbCodeCheck;
        private System.ComponentModel.BackgroundWorker bgpre;
        private System.Windows.Forms.Button button1;
    }
}
