/*
 * Lists graphPanel.selectionAreas in a grid bound to a copy of the list. Because of the copy,
 * marks added or removed elsewhere appear only after refreshTags runs again. A cell edit repaints
 * the main view, and a double click centres the view on that row's mark while keeping the current
 * zoom.
 */
namespace signalViewer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Panels > Markers: the table of the marks (graphPanel.selectionAreas). Edits go to the marks; a double click shows the mark.
    /// </summary>
    public class tagsForm : Form
    {
        public DataGridView dgw;

        public tagsForm()
        {
            this.InitializeComponent();
            this.refreshTags();
        }

        public void refreshTags()
        {
            // A new list is built each time so the grid's rows reflect the current contents of
            // selectionAreas.
            this.dgw.DataSource = new List<selectionMember>(graphPanel.selectionAreas);
            this.Text = "Markers (" + graphPanel.selectionAreas.Count + ")";
        }

        private void dgw_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ((mainView)Application.OpenForms[0]).repaintAll();
        }

        private void dgw_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the header row has index -1 and is ignored.
            if (e.RowIndex < 0)
            {
                return;
            }
            selectionMember sm = (selectionMember)this.dgw.Rows[e.RowIndex].DataBoundItem;
            // The offset centres the mark in a window of the current width. A mark from 1000 to
            // 1200 in a 400-sample window gives -(2200 - 400) / 2 = -900, so the window runs from
            // 900 to 1300 around 1100.
            int wid = graphPanel.rightI - graphPanel.leftI;
            ((mainView)Application.OpenForms[0]).setView(-(sm.leftIndex + sm.rightIndex - wid) / 2f, mainView.xScale);
        }

        private void InitializeComponent()
        {
            this.dgw = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)this.dgw).BeginInit();
            base.SuspendLayout();
            this.dgw.AllowUserToAddRows = false;
            this.dgw.AllowUserToDeleteRows = false;
            this.dgw.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgw.Dock = DockStyle.Fill;
            this.dgw.Name = "dgw";
            this.dgw.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgw.CellValueChanged += new DataGridViewCellEventHandler(this.dgw_CellValueChanged);
            this.dgw.CellDoubleClick += new DataGridViewCellEventHandler(this.dgw_CellDoubleClick);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 400);
            base.Controls.Add(this.dgw);
            base.Name = "tagsForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Markers";
            ((System.ComponentModel.ISupportInitialize)this.dgw).EndInit();
            base.ResumeLayout(false);
        }
    }
}
