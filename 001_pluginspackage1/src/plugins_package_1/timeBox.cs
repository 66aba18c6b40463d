/*
 * A text box filling the control, with a narrow button captioned "s" docked on its right; this
 * file attaches no handlers to either control.
 */
using signalViewer;
using System.Windows.Forms;

namespace plugins_package_1
{
    public class timeBox : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private Button but;
        private Panel panel1;

        public timeBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.but = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(192, 20);
            this.textBox1.TabIndex = 0;
            // 
            // but
            // 
            this.but.Dock = System.Windows.Forms.DockStyle.Right;
            this.but.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.but.Location = new System.Drawing.Point(192, 0);
            this.but.Margin = new System.Windows.Forms.Padding(0);
            this.but.Name = "but";
            this.but.Size = new System.Drawing.Size(44, 23);
            this.but.TabIndex = 1;
            this.but.Text = "s";
            this.but.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 23);
            this.panel1.TabIndex = 2;
            // 
            // timeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.but);
            this.Name = "timeBox";
            this.Size = new System.Drawing.Size(236, 23);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
