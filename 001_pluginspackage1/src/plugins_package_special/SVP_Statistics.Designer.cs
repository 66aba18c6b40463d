namespace plugins_package_special
{
    partial class SVP_Statistics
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
            this.button1 = new System.Windows.Forms.Button();
            this.btMarks = new System.Windows.Forms.Button();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbMarks = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbComb = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabTable = new System.Windows.Forms.TabPage();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.tabGraph1 = new System.Windows.Forms.TabPage();
            this.pbx = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btSetFont = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.butAuto = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbGridLarge = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbGridSmall = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMax = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbMin = new System.Windows.Forms.TextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pbh = new System.Windows.Forms.PictureBox();
            this.histoSet = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.nudH = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nudW = new System.Windows.Forms.NumericUpDown();
            this.tbbins = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.fd = new System.Windows.Forms.FontDialog();
            this.chbMed = new System.Windows.Forms.CheckBox();
            this.chbAvg = new System.Windows.Forms.CheckBox();
            this.chbP90 = new System.Windows.Forms.CheckBox();
            this.chb95ptil = new System.Windows.Forms.CheckBox();
            this.chb98ptil = new System.Windows.Forms.CheckBox();
            this.chb99ptil = new System.Windows.Forms.CheckBox();
            this.chbSD = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.tabGraph1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbh)).BeginInit();
            this.histoSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudW)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.AllowDrop = true;
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(354, 37);
            this.button1.TabIndex = 15;
            this.button1.Text = "(Choose channel)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.DragDrop += new System.Windows.Forms.DragEventHandler(this.button1_DragDrop);
            this.button1.DragEnter += new System.Windows.Forms.DragEventHandler(this.button1_DragEnter);
            // 
            // btMarks
            // 
            this.btMarks.AllowDrop = true;
            this.btMarks.Location = new System.Drawing.Point(363, 2);
            this.btMarks.Name = "btMarks";
            this.btMarks.Size = new System.Drawing.Size(376, 37);
            this.btMarks.TabIndex = 16;
            this.btMarks.Text = "(Choose markers)";
            this.btMarks.UseVisualStyleBackColor = true;
            this.btMarks.Click += new System.EventHandler(this.button2_Click);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new System.Drawing.Point(363, 47);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(81, 17);
            this.rbAll.TabIndex = 17;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "Use all data";
            this.rbAll.UseVisualStyleBackColor = true;
            // 
            // rbMarks
            // 
            this.rbMarks.AutoSize = true;
            this.rbMarks.Location = new System.Drawing.Point(469, 47);
            this.rbMarks.Name = "rbMarks";
            this.rbMarks.Size = new System.Drawing.Size(75, 17);
            this.rbMarks.TabIndex = 18;
            this.rbMarks.Text = "Use marks";
            this.rbMarks.UseVisualStyleBackColor = true;
            this.rbMarks.CheckedChanged += new System.EventHandler(this.rbMarks_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chbComb);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.rbMarks);
            this.panel1.Controls.Add(this.btMarks);
            this.panel1.Controls.Add(this.rbAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(972, 76);
            this.panel1.TabIndex = 19;
            // 
            // chbComb
            // 
            this.chbComb.AutoSize = true;
            this.chbComb.Checked = true;
            this.chbComb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbComb.Location = new System.Drawing.Point(578, 48);
            this.chbComb.Name = "chbComb";
            this.chbComb.Size = new System.Drawing.Size(152, 17);
            this.chbComb.TabIndex = 19;
            this.chbComb.Tag = "Combine:Checked";
            this.chbComb.Text = "Combine data inside marks";
            this.chbComb.UseVisualStyleBackColor = true;
            this.chbComb.CheckedChanged += new System.EventHandler(this.chbComb_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabTable);
            this.tabControl1.Controls.Add(this.tabGraph1);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 76);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(972, 565);
            this.tabControl1.TabIndex = 20;
            // 
            // tabTable
            // 
            this.tabTable.Controls.Add(this.dgv);
            this.tabTable.Location = new System.Drawing.Point(4, 22);
            this.tabTable.Name = "tabTable";
            this.tabTable.Padding = new System.Windows.Forms.Padding(3);
            this.tabTable.Size = new System.Drawing.Size(964, 539);
            this.tabTable.TabIndex = 0;
            this.tabTable.Text = "Table";
            this.tabTable.UseVisualStyleBackColor = true;
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.Location = new System.Drawing.Point(3, 3);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.Size = new System.Drawing.Size(958, 533);
            this.dgv.TabIndex = 0;
            this.dgv.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            // 
            // tabGraph1
            // 
            this.tabGraph1.BackColor = System.Drawing.Color.Gainsboro;
            this.tabGraph1.Controls.Add(this.pbx);
            this.tabGraph1.Controls.Add(this.panel3);
            this.tabGraph1.Controls.Add(this.panel2);
            this.tabGraph1.Location = new System.Drawing.Point(4, 22);
            this.tabGraph1.Name = "tabGraph1";
            this.tabGraph1.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraph1.Size = new System.Drawing.Size(964, 539);
            this.tabGraph1.TabIndex = 1;
            this.tabGraph1.Text = "Box Plots";
            // 
            // pbx
            // 
            this.pbx.BackColor = System.Drawing.Color.White;
            this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbx.Location = new System.Drawing.Point(3, 52);
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(943, 484);
            this.pbx.TabIndex = 2;
            this.pbx.TabStop = false;
            this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(946, 52);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(15, 484);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Controls.Add(this.chbSD);
            this.panel2.Controls.Add(this.chb99ptil);
            this.panel2.Controls.Add(this.chb98ptil);
            this.panel2.Controls.Add(this.chb95ptil);
            this.panel2.Controls.Add(this.chbP90);
            this.panel2.Controls.Add(this.chbAvg);
            this.panel2.Controls.Add(this.chbMed);
            this.panel2.Controls.Add(this.btSetFont);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.butAuto);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.tbGridLarge);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.tbGridSmall);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.tbMax);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.tbMin);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(958, 49);
            this.panel2.TabIndex = 0;
            // 
            // btSetFont
            // 
            this.btSetFont.Location = new System.Drawing.Point(209, 6);
            this.btSetFont.Name = "btSetFont";
            this.btSetFont.Size = new System.Drawing.Size(65, 39);
            this.btSetFont.TabIndex = 10;
            this.btSetFont.Text = "Set Font";
            this.btSetFont.UseVisualStyleBackColor = true;
            this.btSetFont.Click += new System.EventHandler(this.btSetFont_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(277, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(71, 39);
            this.button3.TabIndex = 9;
            this.button3.Text = "Copy to Clipboard";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // butAuto
            // 
            this.butAuto.Location = new System.Drawing.Point(837, 5);
            this.butAuto.Name = "butAuto";
            this.butAuto.Size = new System.Drawing.Size(64, 39);
            this.butAuto.TabIndex = 8;
            this.butAuto.Text = "Autoset";
            this.butAuto.UseVisualStyleBackColor = true;
            this.butAuto.Visible = false;
            this.butAuto.Click += new System.EventHandler(this.butAuto_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(137, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Axis division";
            // 
            // tbGridLarge
            // 
            this.tbGridLarge.Location = new System.Drawing.Point(139, 23);
            this.tbGridLarge.Name = "tbGridLarge";
            this.tbGridLarge.Size = new System.Drawing.Size(64, 20);
            this.tbGridLarge.TabIndex = 6;
            this.tbGridLarge.Tag = "gridLarge:Text";
            this.tbGridLarge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMin_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(907, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "gridDiv:";
            this.label3.Visible = false;
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // tbGridSmall
            // 
            this.tbGridSmall.Location = new System.Drawing.Point(907, 25);
            this.tbGridSmall.Name = "tbGridSmall";
            this.tbGridSmall.Size = new System.Drawing.Size(43, 20);
            this.tbGridSmall.TabIndex = 4;
            this.tbGridSmall.Tag = "grid:Text";
            this.tbGridSmall.Visible = false;
            this.tbGridSmall.TextChanged += new System.EventHandler(this.tbGridSmall_TextChanged);
            this.tbGridSmall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMin_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(72, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Max:";
            // 
            // tbMax
            // 
            this.tbMax.Location = new System.Drawing.Point(72, 23);
            this.tbMax.Name = "tbMax";
            this.tbMax.Size = new System.Drawing.Size(63, 20);
            this.tbMax.TabIndex = 2;
            this.tbMax.Tag = "tbmax:Text";
            this.tbMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMin_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Min:";
            // 
            // tbMin
            // 
            this.tbMin.Location = new System.Drawing.Point(4, 23);
            this.tbMin.Name = "tbMin";
            this.tbMin.Size = new System.Drawing.Size(62, 20);
            this.tbMin.TabIndex = 0;
            this.tbMin.Tag = "tbmin:Text";
            this.tbMin.TextChanged += new System.EventHandler(this.tbMin_TextChanged);
            this.tbMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMin_KeyPress);
            this.tbMin.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbMin_KeyUp);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel5);
            this.tabPage1.Controls.Add(this.histoSet);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(964, 539);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Histograms";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Silver;
            this.panel5.Controls.Add(this.pbh);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 41);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(964, 498);
            this.panel5.TabIndex = 1;
            // 
            // pbh
            // 
            this.pbh.BackColor = System.Drawing.Color.White;
            this.pbh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbh.Location = new System.Drawing.Point(0, 0);
            this.pbh.Name = "pbh";
            this.pbh.Size = new System.Drawing.Size(964, 498);
            this.pbh.TabIndex = 0;
            this.pbh.TabStop = false;
            this.pbh.Paint += new System.Windows.Forms.PaintEventHandler(this.pbh_Paint);
            // 
            // histoSet
            // 
            this.histoSet.BackColor = System.Drawing.Color.Gainsboro;
            this.histoSet.Controls.Add(this.button4);
            this.histoSet.Controls.Add(this.nudH);
            this.histoSet.Controls.Add(this.label7);
            this.histoSet.Controls.Add(this.label6);
            this.histoSet.Controls.Add(this.nudW);
            this.histoSet.Controls.Add(this.tbbins);
            this.histoSet.Controls.Add(this.label5);
            this.histoSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.histoSet.Location = new System.Drawing.Point(0, 0);
            this.histoSet.Name = "histoSet";
            this.histoSet.Size = new System.Drawing.Size(964, 41);
            this.histoSet.TabIndex = 0;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(411, 2);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(105, 39);
            this.button4.TabIndex = 10;
            this.button4.Text = "Copy to Clipboard";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // nudH
            // 
            this.nudH.Location = new System.Drawing.Point(329, 13);
            this.nudH.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudH.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudH.Name = "nudH";
            this.nudH.Size = new System.Drawing.Size(67, 20);
            this.nudH.TabIndex = 5;
            this.nudH.Value = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudH.ValueChanged += new System.EventHandler(this.nudH_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(311, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(12, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "x";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(176, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Block size:";
            // 
            // nudW
            // 
            this.nudW.Location = new System.Drawing.Point(238, 13);
            this.nudW.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudW.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudW.Name = "nudW";
            this.nudW.Size = new System.Drawing.Size(67, 20);
            this.nudW.TabIndex = 2;
            this.nudW.Value = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudW.ValueChanged += new System.EventHandler(this.nudW_ValueChanged);
            // 
            // tbbins
            // 
            this.tbbins.Location = new System.Drawing.Point(100, 11);
            this.tbbins.Name = "tbbins";
            this.tbbins.Size = new System.Drawing.Size(55, 20);
            this.tbbins.TabIndex = 1;
            this.tbbins.Tag = "tbmin:Text";
            this.tbbins.Text = "30";
            this.tbbins.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbbins_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Number of bins";
            // 
            // bgw
            // 
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            // 
            // chbMed
            // 
            this.chbMed.AutoSize = true;
            this.chbMed.Checked = true;
            this.chbMed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbMed.Location = new System.Drawing.Point(356, 6);
            this.chbMed.Name = "chbMed";
            this.chbMed.Size = new System.Drawing.Size(90, 17);
            this.chbMed.TabIndex = 11;
            this.chbMed.Text = "Show median";
            this.chbMed.UseVisualStyleBackColor = true;
            this.chbMed.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chbAvg
            // 
            this.chbAvg.AutoSize = true;
            this.chbAvg.Checked = true;
            this.chbAvg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbAvg.Location = new System.Drawing.Point(356, 26);
            this.chbAvg.Name = "chbAvg";
            this.chbAvg.Size = new System.Drawing.Size(95, 17);
            this.chbAvg.TabIndex = 12;
            this.chbAvg.Text = "Show average";
            this.chbAvg.UseVisualStyleBackColor = true;
            this.chbAvg.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chbP90
            // 
            this.chbP90.AutoSize = true;
            this.chbP90.Location = new System.Drawing.Point(506, 6);
            this.chbP90.Name = "chbP90";
            this.chbP90.Size = new System.Drawing.Size(78, 17);
            this.chbP90.TabIndex = 13;
            this.chbP90.Text = "99th perctil";
            this.chbP90.UseVisualStyleBackColor = true;
            this.chbP90.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chb95ptil
            // 
            this.chb95ptil.AutoSize = true;
            this.chb95ptil.Location = new System.Drawing.Point(506, 26);
            this.chb95ptil.Name = "chb95ptil";
            this.chb95ptil.Size = new System.Drawing.Size(87, 17);
            this.chb95ptil.TabIndex = 14;
            this.chb95ptil.Text = "99.9th perctil";
            this.chb95ptil.UseVisualStyleBackColor = true;
            this.chb95ptil.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chb98ptil
            // 
            this.chb98ptil.AutoSize = true;
            this.chb98ptil.Location = new System.Drawing.Point(590, 6);
            this.chb98ptil.Name = "chb98ptil";
            this.chb98ptil.Size = new System.Drawing.Size(93, 17);
            this.chb98ptil.TabIndex = 15;
            this.chb98ptil.Text = "99.99th perctil";
            this.chb98ptil.UseVisualStyleBackColor = true;
            this.chb98ptil.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chb99ptil
            // 
            this.chb99ptil.AutoSize = true;
            this.chb99ptil.Location = new System.Drawing.Point(590, 25);
            this.chb99ptil.Name = "chb99ptil";
            this.chb99ptil.Size = new System.Drawing.Size(99, 17);
            this.chb99ptil.TabIndex = 16;
            this.chb99ptil.Text = "99.999th perctil";
            this.chb99ptil.UseVisualStyleBackColor = true;
            this.chb99ptil.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // chbSD
            // 
            this.chbSD.AutoSize = true;
            this.chbSD.Checked = true;
            this.chbSD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSD.Location = new System.Drawing.Point(452, 6);
            this.chbSD.Name = "chbSD";
            this.chbSD.Size = new System.Drawing.Size(48, 17);
            this.chbSD.TabIndex = 17;
            this.chbSD.Text = "STD";
            this.chbSD.UseVisualStyleBackColor = true;
            this.chbSD.CheckedChanged += new System.EventHandler(this.chbMed_CheckedChanged);
            // 
            // SVP_Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_Statistics";
            this.Size = new System.Drawing.Size(972, 641);
            this.Load += new System.EventHandler(this.SVP_Statistics_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.tabGraph1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbh)).EndInit();
            this.histoSet.ResumeLayout(false);
            this.histoSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudW)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btMarks;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbMarks;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbComb;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabTable;
        private System.Windows.Forms.TabPage tabGraph1;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.PictureBox pbx;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbGridSmall;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbMax;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbGridLarge;
        private System.Windows.Forms.Button butAuto;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btSetFont;
        private System.Windows.Forms.FontDialog fd;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel histoSet;
        private System.Windows.Forms.TextBox tbbins;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pbh;
        private System.Windows.Forms.NumericUpDown nudH;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudW;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.CheckBox chb99ptil;
        private System.Windows.Forms.CheckBox chb98ptil;
        private System.Windows.Forms.CheckBox chb95ptil;
        private System.Windows.Forms.CheckBox chbP90;
        private System.Windows.Forms.CheckBox chbAvg;
        private System.Windows.Forms.CheckBox chbMed;
        private System.Windows.Forms.CheckBox chbSD;
    }
}
