/*
 * Lets the user type a time window as start and end in seconds and applies it to the main window's
 * view. setLimits fills the boxes from graphPanel.leftI and rightI divided by
 * mainView.sampleFrequency, shows the data length, and returns false when there are no channels.
 * btApply_Click parses both boxes, converts them to an offset and a scale for mv.setView, and then
 * calls setLimits again. Both methods expect the first open form to be the mainView.
 */
namespace signalViewer
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Sets the visible time window (from, to in seconds) through mainView.setView.
    /// </summary>
    public class setViewForm : Form
    {
        private TextBox tbLeft;
        private TextBox tbRight;
        private Label label1;
        private Label label2;
        private Label lbLength;
        private Button btApply;
        private Button btClose;

        public setViewForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills in the current view; false when there is no data to view.
        /// </summary>
        public bool setLimits()
        {
            // The cast throws if the first open form is not the mainView.
            mainView mv = (mainView)Application.OpenForms[0];
            if (mv.gpList == null || mv.gpList.Count == 0)
            {
                return false;
            }
            this.tbLeft.Text = (graphPanel.leftI / mainView.sampleFrequency).ToString(CultureInfo.InvariantCulture);
            this.tbRight.Text = (graphPanel.rightI / mainView.sampleFrequency).ToString(CultureInfo.InvariantCulture);
            // The length comes from the sample count of the first channel's first cache entry; for
            // example, 5000 samples at 500 Hz show "Data length: 10 s".
            this.lbLength.Text = "Data length: " + (mv.gpList[0].dataCache[0].data.Count / mainView.sampleFrequency).ToString(CultureInfo.InvariantCulture) + " s";
            return true;
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            mainView mv = (mainView)Application.OpenForms[0];
            float left, right;
            // Commas become dots so that "1,5" and "1.5" both parse under the invariant culture.
            // Input that cannot be parsed, or a window whose end is not after its start, is
            // rejected before setView runs.
            if (!float.TryParse(this.tbLeft.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out left)
                || !float.TryParse(this.tbRight.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out right)
                || right <= left)
            {
                MessageBox.Show("Set the start and the end of the window in seconds (end > start).");
                return;
            }
            // The offset is the start in samples, negated, and the scale is the client width
            // divided by the window length in samples. For example, 2 s to 4 s at 250 Hz on a
            // 1000-pixel-wide area gives -500 and 1000 / 500 = 2.
            mv.setView(-left * mainView.sampleFrequency, mv.graphContainer.ClientRectangle.Width / ((right - left) * mainView.sampleFrequency));
            // The boxes are read back from graphPanel.leftI and rightI, and the return value is
            // ignored.
            this.setLimits();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbLeft = new TextBox();
            this.label2 = new Label();
            this.tbRight = new TextBox();
            this.lbLength = new Label();
            this.btApply = new Button();
            this.btClose = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "From [s] :";
            this.tbLeft.Location = new Point(80, 12);
            this.tbLeft.Size = new Size(120, 20);
            this.tbLeft.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Text = "To [s] :";
            this.tbRight.Location = new Point(80, 38);
            this.tbRight.Size = new Size(120, 20);
            this.tbRight.TabIndex = 1;
            this.lbLength.AutoSize = true;
            this.lbLength.Location = new Point(12, 68);
            this.btApply.Location = new Point(44, 92);
            this.btApply.Size = new Size(75, 23);
            this.btApply.TabIndex = 2;
            this.btApply.Text = "Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new EventHandler(this.btApply_Click);
            this.btClose.Location = new Point(125, 92);
            this.btClose.Size = new Size(75, 23);
            this.btClose.TabIndex = 3;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += (s, e) => this.Close();
            base.AcceptButton = this.btApply;
            base.CancelButton = this.btClose;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(214, 127);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.tbLeft);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.tbRight);
            base.Controls.Add(this.lbLength);
            base.Controls.Add(this.btApply);
            base.Controls.Add(this.btClose);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "setViewForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Set time window";
            base.TopMost = true;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
