/*
 * Dialog built around the file's sample count: both numeric boxes are capped at it, and the upper
 * one starts at it. Every panel in the main window's gpList is listed, checked. btOK_Click fills
 * the public fields before the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using signalViewer;

namespace plugins_package_1
{
    /// <summary>
    /// Asks which part of a long file (first and last sample) and which of its channels to load.
    /// OK returns DialogResult.OK with leftData, rightData and linkedChannels (members of mainView.gpList).
    /// </summary>
    public class fileSegmentSelector : Form
    {
        public long leftData;
        public long rightData;
        public IEnumerable<graphPanel> linkedChannels;

        private NumericUpDown nudFrom;
        private NumericUpDown nudTo;
        private CheckedListBox clbChannels;
        private Label label1;
        private Label label2;
        private Button btOK;
        private Button btCancel;

        public fileSegmentSelector(long totalSamples)
        {
            InitializeComponent();
            nudFrom.Maximum = totalSamples;
            nudTo.Maximum = totalSamples;
            nudTo.Value = totalSamples;
            label2.Text = "to sample (of " + totalSamples + "):";
            // The main window is taken as the first open form; the cast throws if that form is not
            // a mainView.
            foreach (graphPanel gp in ((mainView)Application.OpenForms[0]).gpList)
                clbChannels.Items.Add(gp, true);
            clbChannels.DisplayMember = "channelName";
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Min and Max accept the bounds in either order, so entering from 900 to 100 gives
            // leftData 100 and rightData 900.
            leftData = (long)Math.Min(nudFrom.Value, nudTo.Value);
            rightData = (long)Math.Max(nudFrom.Value, nudTo.Value);
            // ToList takes the checked panels now, so later changes to the list box do not alter
            // linkedChannels.
            linkedChannels = clbChannels.CheckedItems.Cast<graphPanel>().ToList();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.nudFrom = new NumericUpDown();
            this.nudTo = new NumericUpDown();
            this.clbChannels = new CheckedListBox();
            this.btOK = new Button();
            this.btCancel = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Text = "Load from sample:";
            this.nudFrom.Location = new Point(150, 12);
            this.nudFrom.Size = new Size(120, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 40);
            this.nudTo.Location = new Point(150, 38);
            this.nudTo.Size = new Size(120, 20);
            this.clbChannels.CheckOnClick = true;
            this.clbChannels.Location = new Point(12, 66);
            this.clbChannels.Size = new Size(258, 154);
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(114, 230);
            this.btOK.Size = new Size(75, 23);
            this.btOK.Text = "OK";
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(195, 230);
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "Cancel";
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(282, 265);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.nudFrom);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.nudTo);
            base.Controls.Add(this.clbChannels);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.btCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "fileSegmentSelector";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Part of the file to load";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
