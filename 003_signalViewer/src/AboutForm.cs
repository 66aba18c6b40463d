/*
 * Fixed dialog showing the logo resource, the name and version from mainView's static fields, and
 * a read-only licence text. OK is both the accept and the cancel button, so Enter and Escape both
 * close it.
 */
namespace signalViewer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// About the program and its licence agreement.
    /// </summary>
    public class AboutForm : Form
    {
        private PictureBox pbLogo;
        private Label lbName;
        private TextBox tbLicense;
        private Button btOK;

        public AboutForm()
        {
            this.InitializeComponent();
            this.lbName.Text = mainView.programName + "  ver. " + mainView.programVersion;
            this.Text = "About " + mainView.programName + " and license agreement";
        }

        private void InitializeComponent()
        {
            this.pbLogo = new PictureBox();
            this.lbName = new Label();
            this.tbLicense = new TextBox();
            this.btOK = new Button();
            base.SuspendLayout();
            this.pbLogo.Image = Properties.Resources.logo;
            this.pbLogo.Location = new Point(12, 12);
            this.pbLogo.Size = new Size(460, 100);
            this.pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.lbName.AutoSize = true;
            this.lbName.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.lbName.Location = new Point(12, 120);
            this.tbLicense.Location = new Point(12, 150);
            this.tbLicense.Multiline = true;
            this.tbLicense.ReadOnly = true;
            this.tbLicense.ScrollBars = ScrollBars.Vertical;
            this.tbLicense.Size = new Size(460, 200);
            this.tbLicense.Text = "License agreement\r\n\r\n(the text of the license agreement)";
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(397, 360);
            this.btOK.Size = new Size(75, 23);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(484, 395);
            base.Controls.Add(this.pbLogo);
            base.Controls.Add(this.lbName);
            base.Controls.Add(this.tbLicense);
            base.Controls.Add(this.btOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AboutForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
