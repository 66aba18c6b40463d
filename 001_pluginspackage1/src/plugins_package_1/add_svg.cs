/*
 * Builds a fixed dialog of six group boxes in code, through the helpers group and item, rather
 * than through designer fields. The caller reads the public radio buttons, numeric boxes and check
 * boxes after ShowDialog. Radio buttons exclude each other only inside their own group box, so
 * each pair is a separate choice.
 */
namespace plugins_package_1
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Options of the SVG / EPS picture of the screen: background, line colours, line thickness, fill opacity,
    /// time axis in all channels or the last one, marks and the cursor ruler. OK returns DialogResult.OK.
    /// </summary>
    public class add_svg : Form
    {
        public RadioButton rbBW, rbBC, rbBcol, rbChcol, rbGAll, rbGLast;
        public GroupBox gbFillApp;
        public NumericUpDown nudLT, nudFillOpacity;
        public CheckBox chbMarks, chbRuller;

        public add_svg()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Places the controls side by side, 140 pixels apart (x 10, then 150), in a 300 by 48 box
        /// at height y. It adds the box to the form and returns it, which lets gbFillApp be kept.
        /// </summary>
        private GroupBox group(string text, int y, params Control[] items)
        {
            GroupBox gb = new GroupBox();
            gb.Text = text;
            gb.Location = new Point(12, y);
            gb.Size = new Size(300, 48);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Location = new Point(10 + 140 * i, 18);
                items[i].Size = new Size(135, 22);
                gb.Controls.Add(items[i]);
            }
            base.Controls.Add(gb);
            return gb;
        }

        private T item<T>(string text, bool check) where T : ButtonBase, new()
        {
            T b = new T();
            b.Text = text;
            if (b is RadioButton) (b as RadioButton).Checked = check;
            if (b is CheckBox) (b as CheckBox).Checked = check;
            return b;
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.rbBW = item<RadioButton>("White", true);
            this.rbBC = item<RadioButton>("Panel colour", false);
            this.rbBcol = item<RadioButton>("Black", false);
            this.rbChcol = item<RadioButton>("Channel colour", true);
            this.rbGAll = item<RadioButton>("In all channels", true);
            this.rbGLast = item<RadioButton>("In the last one", false);
            this.chbMarks = item<CheckBox>("Marks", true);
            this.chbRuller = item<CheckBox>("Cursor ruler", true);
            this.nudLT = new NumericUpDown();
            this.nudLT.DecimalPlaces = 2;
            this.nudLT.Increment = 0.05m;
            this.nudLT.Minimum = 0.05m;
            this.nudLT.Value = 0.5m;
            this.nudFillOpacity = new NumericUpDown();
            this.nudFillOpacity.DecimalPlaces = 2;
            this.nudFillOpacity.Increment = 0.05m;
            this.nudFillOpacity.Maximum = 1m;
            this.nudFillOpacity.Value = 0.5m;
            group("Background", 12, this.rbBW, this.rbBC);
            group("Line colour", 66, this.rbBcol, this.rbChcol);
            group("Line thickness", 120, this.nudLT);
            this.gbFillApp = group("Fill opacity", 174, this.nudFillOpacity);
            group("Time axis", 228, this.rbGAll, this.rbGLast);
            group("Draw", 282, this.chbMarks, this.chbRuller);
            Button btOK = new Button();
            btOK.DialogResult = DialogResult.OK;
            btOK.Location = new Point(156, 342);
            btOK.Size = new Size(75, 23);
            btOK.Text = "OK";
            Button btCancel = new Button();
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(237, 342);
            btCancel.Size = new Size(75, 23);
            btCancel.Text = "Cancel";
            base.Controls.Add(btOK);
            base.Controls.Add(btCancel);
            base.AcceptButton = btOK;
            base.CancelButton = btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(324, 377);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "add_svg";
            base.Text = "Picture of the screen";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }
    }
}
