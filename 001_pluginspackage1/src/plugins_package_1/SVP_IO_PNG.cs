/*
 * Exports the main window's graphs as an image file. IO_saveToFile takes the first open form as
 * the main view, renders all its graphs into one bitmap and saves that bitmap to the given path.
 * The get methods return fixed strings that describe the plugin. Errors only reach the user when
 * stopadbleByQuestions is true.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using signalViewer;


namespace plugins_package_1
{
    public partial class SVP_IO_PNG : UserControl
    {
        /// <summary>
        /// Reassigned on every save, so it holds whichever form was first open at the last call.
        /// </summary>
        private mainView mv;

        public string getDeveloperInfo() {
            return "Jane Doe, Example Institute, 2015";
        }

        public string getDescription()
        {
            return "PNG export";
        }

        public String getCategory()
        {
            return "IO_Save_file";
        }

        public String getName()
        {
            // The text has the pipe-separated form of a file dialog filter: a description followed
            // by the *.png pattern.
            return "|PNG image file of the screen|*.png";
        }


        public void IO_saveToFile(String filename, ProgressForm progForm, bool stopadbleByQuestions)
        {
            try
            {
                // If no form is open or the first form is not a mainView, this throws, and the
                // catch below handles it like any other failure.
                mv = (mainView)(Application.OpenForms[0]);
                // A null or empty graph list returns early, with no file written and no message.
                if (mv.gpList == null) return;
                if (mv.gpList.Count == 0) return;
                Bitmap bm = mv.allGRaphs();

                // A null bitmap also writes nothing and gives no message.
                if (bm != null) bm.Save(filename);
            }
            catch (Exception ex)
            {
                // When this flag is false, failures are swallowed and the caller gets no sign of
                // them.
                if (stopadbleByQuestions)
                {
                    MessageBox.Show("Error while saving png file",ex.Message);
                }
            }
            
        }
        #region windows code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Put I/O settings here, if applicable";
            // 
            // SVP_IO_W
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "SVP_IO_W";
            this.Size = new System.Drawing.Size(615, 273);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
        private Label label1;
        
    }
}
