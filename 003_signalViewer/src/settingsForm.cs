/*
 * Shows Properties.Settings.Default in a PropertyGrid that edits the shared settings object in
 * place, so changes are live at once. OK saves them. Any other way of closing reloads the stored
 * values in FormClosed, which drops the edits.
 */
namespace signalViewer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Edits Properties.Settings.Default; OK saves, Cancel drops the changes.
    /// </summary>
    public class settingsForm : Form
    {
        private PropertyGrid pg;
        private Button btOK;
        private Button btCancel;

        public settingsForm()
        {
            this.InitializeComponent();
            this.pg.SelectedObject = Properties.Settings.Default;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        private void settingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // DialogResult is OK only when the form is closed through btOK. Cancel, Escape and the
            // title-bar close all lead to Reload.
            if (base.DialogResult != DialogResult.OK)
            {
                Properties.Settings.Default.Reload();
            }
        }

        private void InitializeComponent()
        {
            Panel panel1 = new Panel();
            this.pg = new PropertyGrid();
            this.btOK = new Button();
            this.btCancel = new Button();
            panel1.SuspendLayout();
            base.SuspendLayout();
            this.pg.Dock = DockStyle.Fill;
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Dock = DockStyle.Right;
            this.btOK.Size = new Size(100, 30);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Size = new Size(100, 30);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            panel1.Controls.Add(this.btCancel);
            panel1.Controls.Add(this.btOK);
            panel1.Dock = DockStyle.Bottom;
            panel1.Size = new Size(450, 30);
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(450, 500);
            base.Controls.Add(this.pg);
            base.Controls.Add(panel1);
            base.Name = "settingsForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            base.FormClosed += new FormClosedEventHandler(this.settingsForm_FormClosed);
            panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
