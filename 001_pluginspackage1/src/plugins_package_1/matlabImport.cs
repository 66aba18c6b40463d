/*
 * Dialog filled from a running MATLAB session. registerItems must run before the dialog is shown:
 * it reads each named variable from the base workspace and sorts it by its .NET type into the
 * frequency box, the names and units boxes, or the data list. select then preselects the usual
 * names. btOK_Click converts the choices into the public fields; "(none)" becomes null because
 * that item is a string, not an mlvar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace plugins_package_1
{
    /// <summary>
    /// Lets the user say which variables of MATLAB's workspace hold the sampling frequency, the channel names and units
    /// (cell arrays) and the data (matrices). OK leaves them in freqVar, namesVar, unitsVar (null when not chosen) and dataVars.
    /// </summary>
    public class matlabImport : Form
    {
        /// <summary>
        /// One workspace variable, holding the value GetVariable returned and its size. ToString is
        /// what the boxes display, e.g. "data [1000x8]".
        /// </summary>
        public class mlvar
        {
            public string name;
            public int m;
            public int n;
            public object variable;

            public override string ToString()
            {
                return name + " [" + m + "x" + n + "]";
            }
        }

        public mlvar freqVar;
        public mlvar namesVar;
        public mlvar unitsVar;
        public mlvar[] dataVars;

        private ComboBox cbFreq;
        private ComboBox cbNames;
        private ComboBox cbUnits;
        private CheckedListBox clbData;
        private Button btOK;
        private Button btCancel;

        public matlabImport()
        {
            InitializeComponent();
        }

        /// <summary>Reads each variable from MATLAB's base workspace and offers it; the names SVP_IO_MAT saves are preselected.</summary>
        public void registerItems(string[] varNames, MLApp.MLApp matlab)
        {
            // Item 0 of each combo box is the string "(none)"; select and btOK_Click both rely on
            // that.
            foreach (ComboBox cb in new[] { cbFreq, cbNames, cbUnits }) cb.Items.Add("(none)");
            foreach (string name in varNames)
            {
                mlvar v = new mlvar();
                v.name = name;
                v.variable = matlab.GetVariable(name, "base");
                Array a = v.variable as Array;
                // A non-array value counts as 1x1, and a one-dimensional array gets n = 1.
                v.m = a == null ? 1 : a.GetLength(0);
                v.n = a == null ? 1 : (a.Rank > 1 ? a.GetLength(1) : 1);
                // Non-array values other than strings go to the frequency box, and two-dimensional
                // object arrays (cell arrays) go to names and units. Everything else, strings
                // included, goes to data, checked when it is named data or is the only variable.
                if (a == null && !(v.variable is string)) cbFreq.Items.Add(v);
                else if (v.variable is object[,]) { cbNames.Items.Add(v); cbUnits.Items.Add(v); }
                else clbData.Items.Add(v, name == "data" || varNames.Length == 1);
            }
            select(cbFreq, "samplingFrequency");
            select(cbNames, "channelNames");
            select(cbUnits, "channelUnits");
        }

        private static void select(ComboBox cb, string name)
        {
            // Falls back to "(none)"; when several items share the name, the last one is selected.
            cb.SelectedIndex = 0;
            for (int i = 1; i < cb.Items.Count; i++)
                if (((mlvar)cb.Items[i]).name == name) cb.SelectedIndex = i;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            freqVar = cbFreq.SelectedItem as mlvar;
            namesVar = cbNames.SelectedItem as mlvar;
            unitsVar = cbUnits.SelectedItem as mlvar;
            dataVars = clbData.CheckedItems.Cast<mlvar>().ToArray();
        }

        private void InitializeComponent()
        {
            this.cbFreq = new ComboBox();
            this.cbNames = new ComboBox();
            this.cbUnits = new ComboBox();
            this.clbData = new CheckedListBox();
            this.btOK = new Button();
            this.btCancel = new Button();
            base.SuspendLayout();
            string[] captions = { "Sampling frequency:", "Channel names:", "Channel units:", "Data:" };
            ComboBox[] boxes = { cbFreq, cbNames, cbUnits };
            for (int i = 0; i < captions.Length; i++)
            {
                Label l = new Label();
                l.AutoSize = true;
                l.Location = new Point(12, 15 + 28 * i);
                l.Text = captions[i];
                base.Controls.Add(l);
                if (i == 3) break;
                boxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
                boxes[i].Location = new Point(130, 12 + 28 * i);
                boxes[i].Size = new Size(180, 21);
                base.Controls.Add(boxes[i]);
            }
            this.clbData.CheckOnClick = true;
            this.clbData.Location = new Point(130, 96);
            this.clbData.Size = new Size(180, 124);
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(154, 230);
            this.btOK.Size = new Size(75, 23);
            this.btOK.Text = "OK";
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(235, 230);
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "Cancel";
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(322, 265);
            base.Controls.Add(this.clbData);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.btCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "matlabImport";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "Matlab variables";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
