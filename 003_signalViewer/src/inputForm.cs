/*
 * The caption serves as both the window title and the prompt. The text box is first in tab order,
 * and Escape returns DialogResult.Cancel through the cancel button.
 */
namespace signalViewer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for one text value; OK (or Enter) returns DialogResult.OK, the value is in tb.
    /// </summary>
    public class inputForm : Form
    {
        public TextBox tb;
        private Label label1;
        private Button btOK;
        private Button btCancel;

        public inputForm(string caption, string defaultText)
        {
            this.InitializeComponent();
            this.Text = caption;
            this.label1.Text = caption;
            this.tb.Text = defaultText;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tb = new TextBox();
            this.btOK = new Button();
            this.btCancel = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.tb.Location = new Point(12, 32);
            this.tb.Size = new Size(300, 20);
            this.tb.TabIndex = 0;
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Location = new Point(156, 62);
            this.btOK.Size = new Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(237, 62);
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btOK;
            base.CancelButton = this.btCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(324, 97);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.tb);
            base.Controls.Add(this.btOK);
            base.Controls.Add(this.btCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "inputForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
