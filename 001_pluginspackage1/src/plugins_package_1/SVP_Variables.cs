/*
 * Shows the program's global variables in a grid and can ask the main view to log their values to
 * a text file. The manual refresh button first copies the current screen range and two display
 * flags into the global variables, then rebinds the grid to the variable list. The log button runs
 * that same refresh, then builds a command from the log file name and every variable name and
 * passes it to the main view. The log file name starts from the currently open file and can be
 * changed through a save dialog.
 */
using System;
using signalViewer;
using System.Windows.Forms;
using System.IO;

namespace plugins_package_1 {
    public class SVP_Variables : UserControl {
        public string helpNamedDest = "SignalPlant.indd:Variables:316";
        public string helpFile = "SignalPlant.pdf";
        public string logFile = "";
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btMR;
        private DataGridView dgw;
        private Button btOF;
        private Button button2;
        private SaveFileDialog sfd;


        public SVP_Variables() {
            InitializeComponent();
            // Only the bare file name is kept, with no folder: for a current file
            // "C:\data\rec1.dat" this gives "rec1_log.txt".
            logFile = Path.GetFileNameWithoutExtension(mainView.currentFile) + "_log.txt";
            refrControls();
        }


        /// <summary>
        /// Wired to btMR, so these four values are refreshed only on a manual refresh or a log
        /// request, not on load.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            globalVariables.setVar("@Screen_left", graphPanel.leftI);
            globalVariables.setVar("@Screen_right", graphPanel.rightI);
            globalVariables.setVar("@Screen_fill", graphPanel.drawFills);
            globalVariables.setVar("@Screen_marks", graphPanel.showSelection);
            refrControls();
        }


        /* - Interface methods */
        public string getDeveloperInfo() { return "Example Developer, Example Lab, 2013"; }
        public string getDescription() { return "Show variables"; }
        public string getCategory() { return "Maintenance"; }
        public string getName() { return "Variables"; }
        public void doExternalRefresh() { refrControls(); }
        public void presetBeforeLoaded() { }
        public void presetLoaded() { this.refrControls(); }

        /// <summary>
        /// Clears the current cell before rebinding. An empty list binds null, so the grid shows no
        /// columns rather than empty headers.
        /// </summary>
        private void refrControls() {
            dgw.CurrentCell = null;
            BindingSource bindingSource=new BindingSource();
            bindingSource.DataSource = globalVariables.variablesList;
            if (globalVariables.variablesList.Count > 0) {
                dgw.DataSource = bindingSource;
            } else {
                dgw.DataSource = null;
            }
            this.btOF.Text = "log File: " + logFile;
            dgw.Refresh();
        }

        private void panel1_Paint(object sender, PaintEventArgs e) {

        }

        private void btOF_Click(object sender, EventArgs e) {
            // Cancelling the dialog leaves the log file name and the button caption unchanged.
            sfd.FileName = logFile;
            if (sfd.ShowDialog() == DialogResult.OK) {
                logFile = sfd.FileName;
                refrControls();
            }
        }

        private void button2_Click(object sender, EventArgs e) {
            // Runs button1_Click first so the screen variables are current before their names go
            // into the command.
            btMR.PerformClick();
            // With log file "rec1_log.txt" and variables a and b, the command is "LOG_VARS
            // rec1_log.txt;a;b".
            string message = "LOG_VARS " + logFile;
            for (int lpos = 0; lpos < globalVariables.variablesList.Count; lpos++) {
                message += ";" + globalVariables.variablesList[lpos].name;
            }
            mainView.COMMAND_LOG_VARS( message);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btOF = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btMR = new System.Windows.Forms.Button();
            this.dgw = new System.Windows.Forms.DataGridView();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btOF);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.btMR);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1120, 31);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btOF
            // 
            this.btOF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btOF.Location = new System.Drawing.Point(278, 0);
            this.btOF.Name = "btOF";
            this.btOF.Size = new System.Drawing.Size(842, 31);
            this.btOF.TabIndex = 2;
            this.btOF.Text = "Select file";
            this.btOF.UseVisualStyleBackColor = true;
            this.btOF.Click += new System.EventHandler(this.btOF_Click);
            // 
            // button2
            // 
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.Location = new System.Drawing.Point(103, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(175, 31);
            this.button2.TabIndex = 1;
            this.button2.Text = "Manual refresh and log to file:";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btMR
            // 
            this.btMR.Dock = System.Windows.Forms.DockStyle.Left;
            this.btMR.Location = new System.Drawing.Point(0, 0);
            this.btMR.Name = "btMR";
            this.btMR.Size = new System.Drawing.Size(103, 31);
            this.btMR.TabIndex = 0;
            this.btMR.Text = "Manual refresh";
            this.btMR.UseVisualStyleBackColor = true;
            this.btMR.Click += new System.EventHandler(this.button1_Click);
            // 
            // dgw
            // 
            this.dgw.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgw.Location = new System.Drawing.Point(0, 31);
            this.dgw.Name = "dgw";
            this.dgw.Size = new System.Drawing.Size(1120, 567);
            this.dgw.TabIndex = 1;
            // 
            // sfd
            // 
            this.sfd.CreatePrompt = true;
            this.sfd.DefaultExt = "txt";
            this.sfd.Filter = "TXT file|*.txt";
            // 
            // SVP_Variables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgw);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_Variables";
            this.Size = new System.Drawing.Size(1120, 598);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
