/*
 * Shows a loading window with a text log and a progress bar that worker code can update from any
 * thread. addText and setPGbar store the new value in a public field and then call safeRefr.
 * safeRefr re-invokes itself on the UI thread and copies those fields into the controls. safeClose
 * uses the same marshalling to close the window.
 */
namespace signalViewer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ProgressForm : Form
    {
        public Button button1;
        private IContainer components = null;
        /// <summary>
        /// Last clamped percentage; it reaches pgBar only when safeRefr runs.
        /// </summary>
        public int pgVal;
        public ProgressBar pgBar;
        private TextBox tb;
        /// <summary>
        /// Pending log line; safeRefr appends it once and resets it to empty, so each line is
        /// logged a single time.
        /// </summary>
        public string transTXT = "";

        public ProgressForm()
        {
            this.InitializeComponent();
        }

        public void addText(string txt)
        {
            this.transTXT = txt;
            this.safeRefr();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Asks the main view to stop loading before this window goes away.
            mainView.cancelLoading();
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ProgressForm));
            this.pgBar = new ProgressBar();
            this.button1 = new Button();
            this.tb = new TextBox();
            base.SuspendLayout();
            this.pgBar.Location = new Point(12, 266);
            this.pgBar.Name = "pgBar";
            this.pgBar.Size = new Size(622, 23);
            this.pgBar.TabIndex = 0;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(502, 295);
            this.button1.Name = "button1";
            this.button1.Size = new Size(132, 27);
            this.button1.TabIndex = 1;
            this.button1.Text = "Cancel (ESC)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.tb.Location = new Point(12, 12);
            this.tb.Multiline = true;
            this.tb.Name = "tb";
            this.tb.ScrollBars = ScrollBars.Vertical;
            this.tb.Size = new Size(621, 248);
            this.tb.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(646, 327);
            base.Controls.Add(this.tb);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.pgBar);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "ProgressForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Loading....";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void safeClose()
        {
            try
            {
                // Calls from a worker thread are re-run on the UI thread; Invoke blocks the caller
                // until that run returns.
                if (base.InvokeRequired)
                {
                    base.Invoke(new simpleDelegate(this.safeClose));
                }
                else
                {
                    base.Close();
                }
            }
            catch
            {
            }
        }

        public void safeRefr()
        {
            try
            {
                if (base.InvokeRequired)
                {
                    base.Invoke(new simpleDelegate(this.safeRefr));
                }
                else
                {
                    base.BringToFront();
                    // Empty text means nothing new to log, so only the bar is updated.
                    if (this.transTXT.Length > 0)
                    {
                        this.tb.AppendText("\r\n" + this.transTXT);
                        this.transTXT = "";
                        this.tb.Refresh();
                    }
                    this.pgBar.Value = this.pgVal;
                    this.pgBar.Refresh();
                }
            }
            catch
            {
            }
        }

        public void setPGbar(int val)
        {
            // Clamps to 0..100, the ProgressBar's default range, since a Value outside
            // Minimum..Maximum throws; e.g. 150 becomes 100 and -5 becomes 0.
            if (val > 100)
            {
                val = 100;
            }
            if (val < 0)
            {
                val = 0;
            }
            this.pgVal = val;
            this.safeRefr();
        }

        /// <summary>
        /// Parameterless delegate that safeRefr and safeClose use to marshal themselves to the UI
        /// thread.
        /// </summary>
        private delegate void simpleDelegate();
    }
}
