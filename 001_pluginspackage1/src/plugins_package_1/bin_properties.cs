/*
 * Lays out a raw BIN file and reports the resulting sample count. Changing either control runs
 * settings_Changed, which copies the choice into numBytes and numChannels and then redraws the
 * label through checkLength. The caller sets fileLength beforehand; the label stays empty until
 * checkLength runs on a change or a direct call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace plugins_package_1
{
    /// <summary>
    /// Settings of a raw BIN file: sample type (cbxType) and number of channels (numericUpDown1);
    /// shows how many samples that gives for fileLength. OK leaves the choice in numBytes and numChannels.
    /// </summary>
    public class bin_properties : Form
    {
        /// <summary>
        /// Bytes per sample by cbxType index: 0 is 32-bit float, 1 is 16-bit integer. The order
        /// must follow the combo box items.
        /// </summary>
        private static readonly int[] typeBytes = { 4, 2 };

        public int numBytes = 4;
        public int numChannels = 1;
        public long fileLength;

        public ComboBox cbxType;
        public NumericUpDown numericUpDown1;
        private Label label1;
        private Label label2;
        private Label lbLength;
        private Button btOK;
        private Button btCancel;

        public bin_properties()
        {
            InitializeComponent();
        }

        /// <summary>Shows the number of samples per channel and whether the file length fits the settings.</summary>
        public void checkLength()
        {
            // A frame is one sample of every channel: 4 bytes x 3 channels = 12, so a 1000-byte
            // file gives 83 samples and 4 bytes left over.
            long frame = (long)numBytes * numChannels;
            lbLength.Text = "Samples: " + fileLength / frame + (fileLength % frame == 0 ? "" : " (" + fileLength % frame + " bytes left over)");
        }

        private void settings_Changed(object sender, EventArgs e)
        {
            // With no selection (index -1), the previous numBytes is kept.
            if (cbxType.SelectedIndex >= 0) numBytes = typeBytes[cbxType.SelectedIndex];
            numChannels = (int)numericUpDown1.Value;
            checkLength();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.lbLength = new Label();
            this.cbxType = new ComboBox();
            this.numericUpDown1 = new NumericUpDown();
            this.btOK = new Button();
            this.btCancel = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Data type:";
            this.cbxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxType.Items.AddRange(new object[] { "32-bit float", "16-bit integer" });
            this.cbxType.Location = new Point(100, 12);
            this.cbxType.Size = new Size(140, 21);
            this.cbxType.SelectedIndexChanged += new EventHandler(this.settings_Changed);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Text = "Channels:";
            this.numericUpDown1.Location = new Point(100, 40);
            this.numericUpDown1.Minimum = 1;
            this.numericUpDown1.Maximum = 100000;
            this.numericUpDown1.Size = new Size(140, 20);
            this.numericUpDown1.ValueChanged += new EventHandler(this.settings_Changed);
            this.lbLength.AutoSize = true;
            this.lbLength.Location = new Point(12, 70);
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(84, 96);
            this.btOK.Size = new Size(75, 23);
            this.btOK.Text = "OK";
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(165, 96);
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "Cancel";
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(252, 131);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cbxType);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.numericUpDown1);
            base.Controls.Add(this.lbLength);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.btCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "bin_properties";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "BIN file settings";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
