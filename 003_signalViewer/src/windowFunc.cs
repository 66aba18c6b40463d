/*
 * Edits the public wf field. Load copies winType into the combo and winParam into the numeric box,
 * and OK writes both back. Cancel leaves wf as it was, so the caller sets wf before showing the
 * dialog and reads it after OK.
 */
namespace signalViewer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Picks the type of a windowing function and its parameter (wf.winType, wf.winParam).
    /// </summary>
    public class windowFunc : Form
    {
        public WindowingFunction wf = new WindowingFunction(0, WindowingFunction.windowsType.Nuttal, 0);
        private ComboBox cbType;
        private NumericUpDown nudParam;
        private Label label1;
        private Label label2;
        private Button btOK;
        private Button btCancel;

        public windowFunc()
        {
            this.InitializeComponent();
        }

        private void windowFunc_Load(object sender, EventArgs e)
        {
            // winType must be a valid index into windowNames; otherwise setting SelectedIndex
            // throws.
            this.cbType.SelectedIndex = this.wf.winType;
            // The value is clamped because NumericUpDown throws when Value lies outside its
            // Minimum and Maximum, which here are 0 and 1000.
            this.nudParam.Value = Math.Max(this.nudParam.Minimum, Math.Min(this.nudParam.Maximum, (decimal)this.wf.winParam));
        }

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The parameter box is enabled only when the chosen window type takes at least one
            // parameter. numParams is indexed by the same position as windowNames.
            this.nudParam.Enabled = WindowingFunction.numParams[this.cbType.SelectedIndex] > 0;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.wf.winType = this.cbType.SelectedIndex;
            this.wf.winParam = (float)this.nudParam.Value;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cbType = new ComboBox();
            this.label2 = new Label();
            this.nudParam = new NumericUpDown();
            this.btOK = new Button();
            this.btCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)this.nudParam).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Window :";
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(WindowingFunction.windowNames);
            this.cbType.Location = new Point(80, 12);
            this.cbType.Size = new Size(160, 21);
            this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "Parameter :";
            this.nudParam.DecimalPlaces = 2;
            this.nudParam.Location = new Point(80, 42);
            this.nudParam.Maximum = 1000;
            this.nudParam.Size = new Size(160, 20);
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(84, 76);
            this.btOK.Size = new Size(75, 23);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(165, 76);
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(254, 111);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cbType);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.nudParam);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.btCancel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "windowFunc";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "Windowing function";
            base.Load += new EventHandler(this.windowFunc_Load);
            ((System.ComponentModel.ISupportInitialize)this.nudParam).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
