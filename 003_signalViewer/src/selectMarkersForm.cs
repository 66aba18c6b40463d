/*
 * Filters the shared static list graphPanel.selectionAreas. setFilter stores the trimmed filter
 * and rebuilds result by testing each mark with matches. matches either passes plain text to
 * mainView.respectsFilter or parses a single #FIELD comparison. Load, Apply and Enter in the
 * filter box run setFilter and then fillList, while OK runs only setFilter. result therefore
 * reflects the text box at closing even if Apply was never pressed.
 */
namespace signalViewer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Chooses marks (graphPanel.selectionAreas) by a text filter. Works also without being shown: setFilter, then result.
    /// Filter: empty = all marks; "#FIELD=value", "#FIELD&lt;value", "#FIELD&gt;value" where FIELD is INDEX (position in the list)
    /// or a mark property (INFO, GROUP, VALIDITY, CHANNELNAME, LEFTINDEX, RIGHTINDEX); other text is matched with the info field
    /// as the channel filter does (A;B|C;!D).
    /// </summary>
    public class selectMarkersForm : Form
    {
        /// <summary>
        /// Holds references to members of graphPanel.selectionAreas, in list order; it stays empty
        /// until setFilter runs.
        /// </summary>
        public List<selectionMember> result = new List<selectionMember>();
        public string filter = "";

        private TextBox tbf;
        private ListView lv;
        private Button btOK;
        private Button btCancel;
        private Button btApply;

        public selectMarkersForm()
        {
            this.InitializeComponent();
        }

        public void setFilter(string newFilter)
        {
            this.filter = (newFilter ?? "").Trim();
            this.result = new List<selectionMember>();
            for (int i = 0; i < graphPanel.selectionAreas.Count; i++)
            {
                if (this.matches(graphPanel.selectionAreas[i], i))
                {
                    this.result.Add(graphPanel.selectionAreas[i]);
                }
            }
            // Writing the filter back to the text box lets a caller run setFilter before showing
            // the form; Load then reapplies the same filter.
            this.tbf.Text = this.filter;
        }

        private bool matches(selectionMember sm, int index)
        {
            if (this.filter.Length == 0)
            {
                return true;
            }
            if (!this.filter.StartsWith("#"))
            {
                return mainView.respectsFilter(sm.info ?? "", this.filter);
            }
            // The first =, < or > splits the field from the value: "#VALIDITY<0.3" gives op 9,
            // field VALIDITY and value 0.3.
            int op = this.filter.IndexOfAny(new char[] { '=', '<', '>' });
            // op below 2 means there is no operator or the field name is empty ("#=5"); such a
            // filter matches no mark.
            if (op < 2)
            {
                return false;
            }
            string field = this.filter.Substring(1, op - 1).Trim();
            string value = this.filter.Substring(op + 1).Trim();
            object actual = index;
            if (!field.Equals("INDEX", StringComparison.OrdinalIgnoreCase))
            {
                // Any public instance property of selectionMember can be named,
                // case-insensitively; an unknown name matches nothing.
                PropertyInfo pi = typeof(selectionMember).GetProperty(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi == null)
                {
                    return false;
                }
                actual = pi.GetValue(sm, null);
            }
            // When both sides parse as numbers with the invariant culture, they are compared
            // numerically, with a comma in the value read as a decimal point (#VALIDITY<0,3 means
            // <0.3). Otherwise they are compared as case-insensitive ordinal text.
            string actualText = Convert.ToString(actual, CultureInfo.InvariantCulture) ?? "";
            double a, b;
            int cmp;
            if (double.TryParse(actualText, NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out b))
            {
                cmp = a.CompareTo(b);
            }
            else
            {
                cmp = string.Compare(actualText, value, StringComparison.OrdinalIgnoreCase);
            }
            // Only the single character at op is the operator, so "#A<=3" becomes a < test against
            // the text "=3".
            switch (this.filter[op])
            {
                case '<':
                    return cmp < 0;
                case '>':
                    return cmp > 0;
                default:
                    return cmp == 0;
            }
        }

        private void fillList()
        {
            this.lv.BeginUpdate();
            this.lv.Items.Clear();
            foreach (selectionMember sm in this.result)
            {
                // The # column is the mark's position in the full list, found again with IndexOf.
                ListViewItem item = new ListViewItem(graphPanel.selectionAreas.IndexOf(sm).ToString());
                item.SubItems.AddRange(new string[] { sm.channelName, sm.leftIndex.ToString(), sm.rightIndex.ToString(), sm.info, sm.group, sm.validity.ToString() });
                this.lv.Items.Add(item);
            }
            this.lv.EndUpdate();
            this.Text = "Select marks (" + this.result.Count + " of " + graphPanel.selectionAreas.Count + ")";
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            this.setFilter(this.tbf.Text);
            this.fillList();
        }

        private void selectMarkersForm_Load(object sender, EventArgs e)
        {
            this.btApply_Click(sender, e);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // fillList is skipped here because the form is closing and the caller needs only
            // result.
            this.setFilter(this.tbf.Text);
        }

        private void tbf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the filter, and marking the key handled keeps the text box from
            // processing it further.
            if (e.KeyChar == '\r')
            {
                this.btApply_Click(sender, e);
                e.Handled = true;
            }
        }

        private void InitializeComponent()
        {
            Label label1 = new Label();
            Label label2 = new Label();
            Panel panel1 = new Panel();
            Panel panel2 = new Panel();
            this.tbf = new TextBox();
            this.btApply = new Button();
            this.lv = new ListView();
            this.btOK = new Button();
            this.btCancel = new Button();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            base.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 16);
            label1.Text = "Filter :";
            this.tbf.Location = new Point(60, 13);
            this.tbf.Size = new Size(420, 20);
            this.tbf.TabIndex = 0;
            this.tbf.KeyPress += new KeyPressEventHandler(this.tbf_KeyPress);
            this.btApply.Location = new Point(490, 11);
            this.btApply.Size = new Size(90, 23);
            this.btApply.Text = "Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new EventHandler(this.btApply_Click);
            label2.AutoSize = true;
            label2.Location = new Point(57, 38);
            label2.Text = "Empty = all marks. Examples: Q;S (info), #GROUP=1, #VALIDITY<0.3, #INDEX=5";
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.tbf);
            panel1.Controls.Add(this.btApply);
            panel1.Controls.Add(label2);
            panel1.Dock = DockStyle.Top;
            panel1.Size = new Size(600, 58);
            this.lv.Columns.Add("#", 50);
            this.lv.Columns.Add("Channel", 100);
            this.lv.Columns.Add("Left", 80);
            this.lv.Columns.Add("Right", 80);
            this.lv.Columns.Add("Info", 120);
            this.lv.Columns.Add("Group", 60);
            this.lv.Columns.Add("Validity", 80);
            this.lv.Dock = DockStyle.Fill;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.View = View.Details;
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Dock = DockStyle.Right;
            this.btOK.Size = new Size(120, 34);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Size = new Size(120, 34);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            panel2.Controls.Add(this.btCancel);
            panel2.Controls.Add(this.btOK);
            panel2.Dock = DockStyle.Bottom;
            panel2.Size = new Size(600, 34);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btCancel;
            base.ClientSize = new Size(600, 400);
            base.Controls.Add(this.lv);
            base.Controls.Add(panel1);
            base.Controls.Add(panel2);
            base.Name = "selectMarkersForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select marks";
            base.TopMost = true;
            base.Load += new EventHandler(this.selectMarkersForm_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
