/*
 * Lets the user pick channels from the main window's channel list in a list view, by hand or with
 * a filter string. regenerateList rebuilds the rows from the main form's gpList and preselects the
 * passed channels. Pressing Enter in the filter box or clicking Refresh replaces the selection
 * with the rows that match the filter. OK or a double-click closes the dialog with
 * DialogResult.OK.
 */
namespace signalViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class selectChannelForm : Form
    {
        private Button button1;
        private Button button2;
        private Button button3;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private IContainer components = null;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ImageList iml;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Rows are added in gpList order, so row i stands for gpList[i] until the list is rebuilt.
        /// </summary>
        public ListView lv;
        private ImageList mml;
        private Panel panel1;
        private Panel panel2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private TextBox tbf;

        public selectChannelForm()
        {
            this.InitializeComponent();
        }

        public void regenerateList(List<graphPanel> selectedChannels)
        {
            // The first open form is cast to mainView, and the cast throws if it is another form.
            // A null gpList leaves the existing rows untouched.
            mainView view = (mainView) Application.OpenForms[0];
            if (view.gpList != null)
            {
                this.lv.Items.Clear();
                int index = 0;
                while (index < view.gpList.Count)
                {
                    // Index 1 is the visible icon and 0 the invisible one, matching the key names
                    // set for both image lists.
                    int imageIndex = 1;
                    if (!view.gpList[index].Visible)
                    {
                        imageIndex = 0;
                    }
                    ListViewItem item = new ListViewItem();
                    // These sub-items fill the second and third columns: the name of the channel's
                    // current data cache and the cache count, e.g. "3" when dataCache holds three
                    // entries.
                    ListViewItem.ListViewSubItem[] items = new ListViewItem.ListViewSubItem[] { new ListViewItem.ListViewSubItem(item, view.gpList[index].dataCache[view.gpList[index].currentDataChace].name), new ListViewItem.ListViewSubItem(item, view.gpList[index].dataCache.Count.ToString()) };
                    item = new ListViewItem(view.gpList[index].channelName, imageIndex) {
                        Selected = selectedChannels.Contains(view.gpList[index])
                    };
                    item.SubItems.AddRange(items);
                    this.lv.Items.Add(item);
                    index++;
                }
                this.lv.Refresh();
            }
        }

        /// <summary>
        /// Shared by all five view radio buttons; it checks every button, so the checked one
        /// decides the view whichever button raised the event.
        /// </summary>
        private void radioButton1_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.radioButton1.Checked)
            {
                this.lv.View = System.Windows.Forms.View.LargeIcon;
            }
            if (this.radioButton2.Checked)
            {
                this.lv.View = System.Windows.Forms.View.Details;
            }
            if (this.radioButton3.Checked)
            {
                this.lv.View = System.Windows.Forms.View.SmallIcon;
            }
            if (this.radioButton4.Checked)
            {
                this.lv.View = System.Windows.Forms.View.List;
            }
            if (this.radioButton5.Checked)
            {
                this.lv.View = System.Windows.Forms.View.Tile;
            }
        }

        private void selectChannelForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the selection rather than adding to it: every row is set selected or unselected
        /// by mainView.respectsFilter on its channel name, using the syntax shown in label2.
        /// </summary>
        private void doSelection(string filtr)
        {
            this.lv.SelectedItems.Clear();
            int selectedCount = 0;
            for (int i = 0; i < this.lv.Items.Count; i++)
            {
                this.lv.Items[i].Selected = mainView.respectsFilter(this.lv.Items[i].Text, filtr);
                if (this.lv.Items[i].Selected)
                {
                    selectedCount++;
                }
            }
            this.lv.Refresh();
        }

        /// <summary>
        /// The filter panel docks at the top, the OK/Cancel panel at the bottom, and the list fills
        /// the rest. HideSelection is off, so matched rows stay highlighted while focus is in the
        /// filter box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(selectChannelForm));
            this.label1 = new Label();
            this.tbf = new TextBox();
            this.label2 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.iml = new ImageList(this.components);
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.mml = new ImageList(this.components);
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.button3 = new Button();
            this.lv = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter :";
            this.tbf.Location = new Point(53, 13);
            this.tbf.Name = "tbf";
            this.tbf.Size = new Size(712, 20);
            this.tbf.TabIndex = 1;
            this.tbf.KeyPress += new KeyPressEventHandler(this.tbf_KeyPress);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(50, 36);
            this.label2.Name = "label2";
            this.label2.Size = new Size(360, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Example: A;V|C;!2 chooses channels VA, VC, BC, VBC but not channel A2.";
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Dock = DockStyle.Right;
            this.button1.Location = new Point(788, 0);
            this.button1.Margin = new Padding(5);
            this.button1.Name = "button1";
            this.button1.Size = new Size(126, 38);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Dock = DockStyle.Right;
            this.button2.Location = new Point(651, 0);
            this.button2.Margin = new Padding(5);
            this.button2.Name = "button2";
            this.button2.Padding = new Padding(3);
            this.button2.Size = new Size(137, 38);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new Point(564, 36);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(190, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Show all channels (include hidden)";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox2.AutoSize = true;
            this.checkBox2.Enabled = false;
            this.checkBox2.Location = new Point(443, 32);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(88, 17);
            this.checkBox2.TabIndex = 7;
            this.checkBox2.Text = "Make groups";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            this.iml.ImageStream = (ImageListStreamer) manager.GetObject("iml.ImageStream");
            this.iml.TransparentColor = Color.Transparent;
            this.iml.Images.SetKeyName(0, "inivisible.png");
            this.iml.Images.SetKeyName(1, "visible.png");
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(16, 11);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(69, 17);
            this.radioButton1.TabIndex = 8;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "largeIcon";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Visible = false;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged_1);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(96, 11);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(55, 17);
            this.radioButton2.TabIndex = 9;
            this.radioButton2.Text = "details";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Visible = false;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged_1);
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new Point(161, 10);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(69, 17);
            this.radioButton3.TabIndex = 10;
            this.radioButton3.Text = "smallIcon";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Visible = false;
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged_1);
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new Point(244, 10);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new Size(37, 17);
            this.radioButton4.TabIndex = 11;
            this.radioButton4.Text = "list";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.Visible = false;
            this.radioButton4.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged_1);
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new Point(322, 10);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new Size(38, 17);
            this.radioButton5.TabIndex = 12;
            this.radioButton5.Text = "tile";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.Visible = false;
            this.radioButton5.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged_1);
            this.mml.ImageStream = (ImageListStreamer) manager.GetObject("mml.ImageStream");
            this.mml.TransparentColor = Color.Transparent;
            this.mml.Images.SetKeyName(0, "inivisible_16x16.png");
            this.mml.Images.SetKeyName(1, "ivisible_16x16.png");
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.radioButton5);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.radioButton4);
            this.panel1.Controls.Add(this.radioButton3);
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 700);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(914, 38);
            this.panel1.TabIndex = 13;
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.tbf);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.checkBox2);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.checkBox1);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(914, 58);
            this.panel2.TabIndex = 14;
            this.button3.Location = new Point(771, 11);
            this.button3.Name = "button3";
            this.button3.Size = new Size(131, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "Refresh";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.lv.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.lv.Dock = DockStyle.Fill;
            this.lv.GridLines = true;
            this.lv.HideSelection = false;
            this.lv.LargeImageList = this.iml;
            this.lv.Location = new Point(0, 58);
            this.lv.Name = "lv";
            this.lv.Size = new Size(914, 642);
            this.lv.SmallImageList = this.mml;
            this.lv.TabIndex = 15;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.DrawItem += new DrawListViewItemEventHandler(this.lv_DrawItem);
            this.lv.DoubleClick += new EventHandler(this.lv_DoubleClick);
            this.columnHeader1.Text = "Kanál";
            this.columnHeader1.Width = 300;
            this.columnHeader2.Text = "Akt. cache";
            this.columnHeader2.Width = 200;
            this.columnHeader3.Text = "Počet cache";
            this.columnHeader3.Width = 120;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(914, 738);
            base.Controls.Add(this.lv);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "selectChannelForm";
            this.Text = "Select channel";
            base.TopMost = true;
            base.Load += new EventHandler(this.selectChannelForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
        }

        private void tbf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter applies the filter; other keys just edit the text.
            if (e.KeyChar == '\r')
            {
                this.doSelection(this.tbf.Text);
            }
        }

        private void lv_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        private void lv_DoubleClick(object sender, EventArgs e)
        {
            // A double-click accepts the current selection as if OK were pressed.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Re-applies the filter text to the existing rows; it does not rebuild them from
            // gpList.
            this.doSelection(this.tbf.Text);
        }
    }
}
